/*
 * Grey, rounded placeholder bar that pulses. The constructor sets its look and attaches a
 * LifecycleEffect, and once the view is loaded StartAnimation runs a repeating one-second fade.
 */
using Xamarin.Forms;
using System;
using Xamarin.CommunityToolkit.Effects;

namespace ESelf.Views
{
    public class SkeletonControl : BoxView
    {
        public SkeletonControl()
        {
            CornerRadius = 6;
            BackgroundColor = Color.FromHex("#cccccc");
            HorizontalOptions = LayoutOptions.Fill;
            HeightRequest = 20;

            var effect = new LifecycleEffect();
            effect.Loaded += StartAnimation;

            Effects.Add(effect);
        }

        private void StartAnimation(object sender, EventArgs e)
        {
            var animation = new Animation();

            // The first half fades in, the second fades out again.
            animation.WithConcurrent(f => Opacity = f, 0.2, 1, Easing.Linear, 0, 0.5);
            // Each segment covers half of the 1000 ms length: 500 ms from opacity 0.2 up to 1,
            // then 500 ms back down.
            animation.WithConcurrent(f => Opacity = f, 1, 0.2, Easing.Linear, 0.5, 1);

            // repeat always returns true, so the pulse never stops by itself; it runs under the
            // handle name "FadeInOut".
            this.Animate("FadeInOut", animation, length: 1000, repeat: () => true);
        }
    }
}
