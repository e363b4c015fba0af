// Stand-in for the Rg.Plugins.Popup package (not served by the registry): popup pages kept on a
// stack over the app, which the phone stand-in prints above the current screen.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Pages")]
[assembly: XmlnsDefinition("http://rotorgames.com", "Rg.Plugins.Popup.Animations")]

namespace Rg.Plugins.Popup.Interfaces.Animations
{
    public interface IPopupAnimation
    {
    }
}

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public class MoveAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        [TypeConverter(typeof(UintTypeConverter))]
        public uint DurationIn { get; set; }
        [TypeConverter(typeof(UintTypeConverter))]
        public uint DurationOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }

    public class UintTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => uint.Parse(value);
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public IPopupAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        private sealed class PopupStackNavigation : IPopupNavigation
        {
            private readonly List<PopupPage> _stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => _stack.ToArray();

            /// <summary>
            /// The animate argument is ignored and the page's Animation never runs, whereas the
            /// plugin plays it when animate is true. A page already on the stack is pushed again
            /// here, which the plugin refuses with an InvalidOperationException.
            /// </summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                // Parented to the application, as the platform does, so resources and bindings resolve.
                page.Parent = Application.Current;
                _stack.Add(page);
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                var page = _stack[_stack.Count - 1];
                _stack.RemoveAt(_stack.Count - 1);
                page.SendDisappearing();
                page.Parent = null;
                return Task.CompletedTask;
            }
        }
    }
}
