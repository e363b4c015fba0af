/*
 * Animates a double-valued property of any IAnimatable by interpolating linearly between a start
 * and an end value, with a static switch that turns animation off. AnimateDoublePropertyTo first
 * cancels an earlier run under the same handle name. It then either sets the end value at once or
 * hands off to TransmuteDoublePropertyAnimation, which turns the Xamarin.Forms Animate callbacks
 * into an awaitable Task. TransformDoubleValue supplies the interpolation.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ESelf.Converters
{
    public static class AnimationExtensions
    {
        public static async Task<bool> AnimateDoublePropertyTo(this IAnimatable self, Action<double> setter, double fromValue, 
            double newValue, uint length = 250, Easing? easing = null, bool delayIfAnimationDisabled = false)
        {
            bool ret = false;

            // Every call uses this one handle name, so a new animation on the same element
            // replaces one that is still running instead of competing with it.
            if (self.AnimationIsRunning("AnimateDoublePropertyTo"))
            {
                self.AbortAnimation("AnimateDoublePropertyTo");
            }

            if (!AnimationsEnabled)
            {
                setter(newValue);

                if (delayIfAnimationDisabled)
                {
                    // Callers that await still wait the normal duration, 250 ms by default,
                    // although the value has already jumped; the result here is always false.
                    await Task.Delay((int)length);
                }

                return ret;
            }

            try
            {
                ret = await TransmuteDoublePropertyAnimation(self, setter, "AnimateDoublePropertyTo", 
                    t => TransformDoubleValue(fromValue, newValue, t), length, easing);
            }
            catch
            {
                // If the animation throws, the property is put back to its start value and false
                // is returned.
                setter(fromValue);
            }

            return ret;
        }

        private static Task<bool> TransmuteDoublePropertyAnimation(IAnimatable element, Action<double> setter,
            string name, Func<double, double> transform,
            uint length = 250, Easing? easing = null)
        {
            easing = easing ?? Easing.Linear;

            var taskCompletionSource = new TaskCompletionSource<bool>();
            // Frames are 16 ms apart, the finished callback's flag becomes the task result, and
            // repeat returning false makes it run once.
            element.Animate<double>(name, transform, 
                v => setter(v), 
                16, length, easing, (v, c) => taskCompletionSource.SetResult(c), () => false);
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Linear interpolation, e.g. from 10 to 20 at t = 0.25 gives 10 + 0.25 × 10 = 12.5.
        /// </summary>
        private static double TransformDoubleValue(double fromValue, double newValue, double t) =>
            fromValue + t * (newValue - fromValue);

        /// <summary>
        /// Static and shared by every caller; when false, each AnimateDoublePropertyTo call sets
        /// the end value immediately.
        /// </summary>
        public static bool AnimationsEnabled { get; set; } = true;
    }
}
