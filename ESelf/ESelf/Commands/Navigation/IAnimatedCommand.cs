/*
 * Declares a command over a ContentView type that builds a Target view, which needs a
 * parameterless constructor. The fade, duration and factory setters return the command so calls
 * can be chained.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ESelf.Commands.Navigation
{
    public interface IAnimatedCommand<ViewType, Target> : IBaseAsyncCommand
        where ViewType : ContentView
        where Target : ContentView, new()
    {
        IAnimatedCommand<ViewType, Target> SetFadeEnabled(bool state);

        IAnimatedCommand<ViewType, Target> SetAnimationDuration(uint time);
        IAnimatedCommand<ViewType, Target> SetTargetFactory(Func<Target> func);
        void UseLayer(int layer);
    }
}
