// Part of the phone stand-in: the screen as text, and the user's taps and typing. Every call
// runs on the main thread and returns once the page has settled.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;

namespace ESelf.Host
{
    /// <summary>
    /// Gives the console driver its view of the page. OnMain queues each public call on the main
    /// loop, then waits for a second queued step, so anything the call queued before that step has
    /// also run. RenderNow renumbers the tappable elements and the entries in walk order, and Tap
    /// and Type render first, so #N and &lt;N&gt; match the text just printed.
    /// </summary>
    public class Screen
    {
        private readonly PlatformServices _platform;
        private List<InputView> _entries = new List<InputView>();
        private List<Element> _tappables = new List<Element>();

        public Screen(PlatformServices platform)
        {
            _platform = platform;
        }

        private static UserDialogsImplementation Dialogs => (UserDialogsImplementation)UserDialogs.Instance;

        /// <summary>Runs work on the main thread and waits for it and the work it queued.</summary>
        public T OnMain<T>(Func<T> work)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            _platform.BeginInvokeOnMainThread(() =>
            {
                try { done.SetResult(work()); }
                catch (Exception exception) { done.SetException(exception); }
            });
            var result = done.Task.GetAwaiter().GetResult();
            var settled = new ManualResetEventSlim();
            _platform.BeginInvokeOnMainThread(settled.Set);
            settled.Wait();
            return result;
        }

        public string Render() => OnMain(RenderNow);

        private string RenderNow()
        {
            var text = new StringBuilder();
            _entries = new List<InputView>();
            _tappables = new List<Element>();
            foreach (var root in ScreenTree.Roots())
            {
                if (root is Rg.Plugins.Popup.Pages.PopupPage)
                    text.AppendLine("--- popup ---");
                foreach (var element in ScreenTree.Walk(new[] { root }, visibleOnly: true))
                    Describe(element, text);
            }
            foreach (var dialog in Dialogs.Dialogs)
                text.AppendLine($"*** {dialog.Message} [{(dialog.CanCancel ? "ok/cancel" : "ok")}]");
            if (Dialogs.LoadingTitle != null)
                text.AppendLine($"... {Dialogs.LoadingTitle}");
            if (Dialogs.LastToast != null)
                text.AppendLine($"~~ {Dialogs.LastToast}");
            return text.ToString();
        }

        private void Describe(Element element, StringBuilder text)
        {
            string tap = null, off = string.Empty;
            if (TouchEffect.GetCommand(element) != null || element is Button || (element as View)?.GestureRecognizers.Count > 0 || IsSelectableItem(element))
            {
                _tappables.Add(element);
                tap = "#" + _tappables.Count;
                if (TouchEffect.GetCommand(element)?.CanExecute(TouchEffect.GetCommandParameter(element)) == false)
                    off = " (disabled)";
            }
            switch (element)
            {
                case Button button:
                    text.AppendLine($"[{tap} {button.Text}]{(button.IsEnabled && (button.Command?.CanExecute(button.CommandParameter) ?? true) ? "" : " (disabled)")}");
                    break;
                case InputView input:
                    _entries.Add(input);
                    text.AppendLine($"<{_entries.Count}> {input.Placeholder}: {input.Text}");
                    break;
                case Label label when !string.IsNullOrWhiteSpace(LabelText(label)):
                    text.AppendLine(tap == null ? LabelText(label) : $"{LabelText(label)} ({tap}){off}");
                    foreach (var span in label.FormattedText?.Spans.Where(span => span.GestureRecognizers.Count > 0) ?? Enumerable.Empty<Span>())
                    {
                        _tappables.Add(span);
                        text.AppendLine($"  {span.Text.Trim()} (#{_tappables.Count})");
                    }
                    break;
                case CachedImage image when tap != null:
                    text.AppendLine($"({tap} {ImageName(image.Source)}){off}");
                    break;
                default:
                    var inside = ScreenTree.Walk(ScreenTree.Children(element), true).ToList();
                    if (tap != null && !inside.Any(IsText))
                        text.AppendLine($"({tap} {string.Join(" ", inside.OfType<CachedImage>().Select(i => ImageName(i.Source)))}){off}");
                    else if (tap != null)
                        text.AppendLine($"{tap}:{off}");
                    break;
            }
        }

        private static bool IsSelectableItem(Element element) =>
            element.Parent is SelectableItemsView items && items.SelectionMode != SelectionMode.None;

        private static bool IsText(Element element) =>
            element is Button || element is InputView || element is Label label && !string.IsNullOrWhiteSpace(LabelText(label));

        private static string LabelText(Label label)
        {
            var text = label.FormattedText?.ToString() ?? label.Text ?? string.Empty;
            if (label.TextType == TextType.Html)
                text = Regex.Replace(Regex.Replace(text, "<br\\s*/?>", " "), "<[^>]+>", string.Empty);
            return Regex.Replace(text, "\\s+", " ").Trim();
        }

        private static string ImageName(ImageSource source) =>
            source is FileImageSource file ? System.IO.Path.GetFileNameWithoutExtension(file.File) :
            source is UriImageSource uri ? uri.Uri.ToString() : "image";

        /// <summary>Taps #N, or the first button, tappable text or image that reads TEXT.</summary>
        public bool Tap(string what) => OnMain(() =>
        {
            RenderNow();
            Element target;
            if (what.StartsWith("#") && int.TryParse(what.Substring(1), out var number))
                target = number >= 1 && number <= _tappables.Count ? _tappables[number - 1] : null;
            else
                target = _tappables.FirstOrDefault(e => (e as Button)?.Text?.Equals(what, StringComparison.OrdinalIgnoreCase) == true
                    || (e is Label label && LabelText(label).Equals(what, StringComparison.OrdinalIgnoreCase))
                    || (e as Span)?.Text.Trim().Equals(what, StringComparison.OrdinalIgnoreCase) == true)
                    ?? _tappables.FirstOrDefault(e => ScreenTree.Walk(new[] { e }, true)
                        .Any(l => l is Label label && LabelText(label).Equals(what, StringComparison.OrdinalIgnoreCase)
                            || l is CachedImage image && ImageName(image.Source) == what));
            return target != null && Fire(target);
        });

        private static bool Fire(Element target)
        {
            // A carousel shows one item at a time: the user swipes to the item before tapping in it.
            for (var element = target; element?.Parent != null; element = element.Parent)
                if (element.Parent is CarouselView carousel)
                    carousel.CurrentItem = element.BindingContext;

            if (target is VisualElement visual && !visual.IsEnabled)
                return false;
            if (target is Button button)
            {
                ((IButtonController)button).SendClicked();
                return true;
            }
            if (TouchEffect.Tap(target))
                return true;
            if (IsSelectableItem(target))
            {
                ((SelectableItemsView)target.Parent).SelectedItem = target.BindingContext;
                return true;
            }
            var view = target as View ?? (View)target.Parent.Parent;
            var gestures = ((IGestureRecognizers)target).GestureRecognizers;
            foreach (var gesture in gestures.OfType<TapGestureRecognizer>())
                gesture.SendTapped(view);
            return gestures.Count > 0;
        }

        /// <summary>Types VALUE into entry N, as the keyboard does.</summary>
        public bool Type(int number, string value) => OnMain(() =>
        {
            RenderNow();
            if (number < 1 || number > _entries.Count)
                return false;
            var entry = _entries[number - 1];
            entry.Focus();
            // The whole value replaces the text in one change, and Completed follows at once. A
            // keyboard edits the text key by key and sends Completed only on its return key.
            entry.Text = value;
            (entry as Entry)?.SendCompleted();
            return true;
        });

        /// <summary>The back button; false when the app would close.</summary>
        public bool Back() => OnMain(() =>
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
                return true;
            }
            return Application.Current.MainPage.SendBackButtonPressed();
        });

        /// <summary>Answers the open dialog; false when there is none.</summary>
        public bool Answer(bool ok) => OnMain(() =>
        {
            var dialog = Dialogs.Dialogs.LastOrDefault();
            dialog?.Answer(ok || !dialog.CanCancel);
            return dialog != null;
        });

        public void Sleep() => OnMain(() => { Application.Current.SendSleep(); return true; });

        public void Resume() => OnMain(() => { Application.Current.SendResume(); return true; });

        /// <summary>Waits until the screen shows TEXT; the screen then, or null after the timeout.</summary>
        public string WaitFor(string what, int seconds = 20)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < until)
            {
                var screen = Render();
                if (screen.Contains(what, StringComparison.OrdinalIgnoreCase))
                    return screen;
                Thread.Sleep(100);
            }
            return null;
        }
    }
}
