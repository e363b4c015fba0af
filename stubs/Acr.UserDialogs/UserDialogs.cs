// Stand-in for the Acr.UserDialogs package (not served by the registry). Dialogs, toasts and the
// loading spinner are kept as state that the phone stand-in prints; a dialog's task completes
// when the user answers it (ok / cancel on the text screen).
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black,
        Clear,
        Gradient,
        None
    }

    /// <summary>
    /// Empty here; in Acr.UserDialogs the progress dialog also has Title, PercentComplete,
    /// IsShowing, Show and Hide.
    /// </summary>
    public interface IProgressDialog : IDisposable
    {
    }

    public interface IUserDialogs
    {
        IDisposable Toast(string title, TimeSpan? dismissTimer = null);
        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null);
        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);
        void ShowLoading(string title = null, MaskType? maskType = null);
        void HideLoading();
    }

    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogsImplementation();
    }

    /// <summary>An open alert or confirm; Answer closes it.</summary>
    public class Dialog
    {
        private readonly TaskCompletionSource<bool> _answer = new TaskCompletionSource<bool>();

        public Dialog(string message, bool canCancel)
        {
            Message = message;
            CanCancel = canCancel;
        }

        public string Message { get; }
        public bool CanCancel { get; }
        public Task<bool> Result => _answer.Task;

        public void Answer(bool ok) => _answer.TrySetResult(ok);
    }

    public class UserDialogsImplementation : IUserDialogs
    {
        private readonly List<Dialog> _dialogs = new List<Dialog>();

        private string _toast;
        private DateTime _toastUntil;

        /// <summary>The toast on screen; a toast goes after its time, three seconds unless told.</summary>
        public string LastToast => DateTime.UtcNow < _toastUntil ? _toast : null;
        public string LoadingTitle { get; private set; }

        public IReadOnlyList<Dialog> Dialogs
        {
            get { lock (_dialogs) return _dialogs.ToArray(); }
        }

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            _toast = title;
            _toastUntil = DateTime.UtcNow + (dismissTimer ?? TimeSpan.FromSeconds(3));
            return new Closer(() => _toastUntil = DateTime.MinValue);
        }

        /// <summary>
        /// Here the title and button texts of AlertAsync and ConfirmAsync are ignored; the real
        /// library shows them on the dialog.
        /// </summary>
        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null) =>
            Open(new Dialog(message, false));

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null) =>
            Open(new Dialog(message, true));

        /// <summary>
        /// Here onCancel, cancelText and maskType do nothing; in Acr.UserDialogs the loading dialog
        /// shows a cancel button that calls onCancel.
        /// </summary>
        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            if (show)
                ShowLoading(title, maskType);
            return new Closer(HideLoading);
        }

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            LoadingTitle = title ?? string.Empty;
        }

        public void HideLoading()
        {
            LoadingTitle = null;
        }

        private Task<bool> Open(Dialog dialog)
        {
            lock (_dialogs) _dialogs.Add(dialog);
            dialog.Result.ContinueWith(_ => { lock (_dialogs) _dialogs.Remove(dialog); }, TaskContinuationOptions.ExecuteSynchronously);
            return dialog.Result;
        }

        private sealed class Closer : IProgressDialog
        {
            private Action _close;

            public Closer(Action close) => _close = close;

            public void Dispose() => Interlocked.Exchange(ref _close, null)?.Invoke();
        }
    }
}
