/*
 * Common base for the app's view models. It stores busy, title and layout-state values and raises
 * PropertyChanged through a weak event manager. Derived classes use SetProperty to assign a
 * backing field and notify bindings only when the value actually changes. Computed flags such as
 * IsNotBusy, IsLoading, IsEmpty and IsError have no backing field. Their notifications are raised
 * by hand from the setters they depend on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ESelf.ViewModels.Base
{
    public class BaseViewModel : INotifyPropertyChanged, IBaseViewModel
    {
        private bool _isBusy = false;
        private string _title = string.Empty;
        private LayoutState _operationStatus;

        public bool IsBusy
        {
            get { return _isBusy; }
            // IsNotBusy is derived from IsBusy, so bindings to it only refresh because of this
            // extra notification.
            set { SetProperty(ref _isBusy, value); OnPropertyChanged(nameof(IsNotBusy)); }
        }
        public bool IsNotBusy => !IsBusy;
        public string Title
        {
            get => _title; set
            {
                SetProperty(ref _title, value);
            }
        }
        public bool IsLoading => OperationStatus == LayoutState.Loading;
        public bool IsEmpty => OperationStatus == LayoutState.Empty;
        public bool IsError => OperationStatus == LayoutState.Error;
        /// <summary>
        /// Raises notifications for the three derived state flags as well, because each of them
        /// reads OperationStatus.
        /// </summary>
        public LayoutState OperationStatus { get => _operationStatus; set { SetProperty(ref _operationStatus, value); OnPropertyChanged(nameof(IsLoading)); OnPropertyChanged(nameof(IsError)); OnPropertyChanged(nameof(IsEmpty)); } }

        public void SetOperationStatus(LayoutState state)
        {
            OperationStatus = state;
        }

        public BaseViewModel SetTitle(string title)
        {
            Title = title;
            return this;
        }

        /// <summary>
        /// Order matters: returns false without notifying when the value is equal or validateValue
        /// rejects it. Otherwise it stores the value, runs onChanged, then raises PropertyChanged
        /// under the caller's property name.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T backingStore, T value, Action onChanged = null, Func<T, T, bool> validateValue = null, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            if (validateValue != null && !validateValue(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }
        /// <summary>
        /// With a positive lengthLimit and a non-null value, it cuts the value to the limit, stores
        /// it, notifies and returns false. This path bypasses the equality check, validateValue and
        /// onChanged. For example, "abcdef" with limit 4 stores "abcd". Otherwise, null is stored
        /// as the empty string.
        /// </summary>
        protected virtual bool SetProperty(ref string backingStore, string value, int lengthLimit, Action onChanged = null, Func<string, string, bool> validateValue = null, [CallerMemberName] string propertyName = "")
        {
            if (value!=null && lengthLimit>0)
            {
                value = value.Substring(0, Math.Min(lengthLimit, value.Length));
                backingStore = value;
                OnPropertyChanged(propertyName);
                return false;
            }

            // A null backing store counts as different from any value, so the first assignment
            // always proceeds.
            if (backingStore?.Equals(value) ?? false)
                return false;

            if (validateValue != null)
            {
                if (!validateValue(backingStore ?? string.Empty, value ?? string.Empty))
                    return false;
            }

            backingStore = value ?? string.Empty;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Handlers are held through DelegateWeakEventManager, so binding to this view model does
        /// not by itself keep a subscriber alive.
        /// </summary>
        private readonly DelegateWeakEventManager _propertyChangedEventManager = new DelegateWeakEventManager();
        public event PropertyChangedEventHandler PropertyChanged
        {
            add => _propertyChangedEventManager.AddEventHandler(value);
            remove => _propertyChangedEventManager.RemoveEventHandler(value);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") =>
            _propertyChangedEventManager.RaiseEvent(this, new PropertyChangedEventArgs(propertyName), nameof(PropertyChanged));

        /// <summary>
        /// Equal when IsBusy, Title and the runtime type's simple name match. GetHashCode uses only
        /// IsBusy and Title, which keeps equal objects hashing equally.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is BaseViewModel model &&
                   IsBusy == model.IsBusy &&
                   Title == model.Title &&
                   model.GetType().Name == GetType().Name;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(IsBusy, Title);
        }
    }
}
