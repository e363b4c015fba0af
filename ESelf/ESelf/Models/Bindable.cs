/*
 * Base for observable models. It implements INotifyPropertyChanged through a weak event manager
 * and offers SetProperty helpers that store a new value, run an optional callback and raise
 * PropertyChanged for the calling property, whose name CallerMemberName fills in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.CommunityToolkit.Helpers;

namespace ESelf.Models
{
    public class Bindable : INotifyPropertyChanged
    {
        /// <summary>
        /// Handlers are held weakly, so a subscriber that is not otherwise referenced can be
        /// collected without unsubscribing.
        /// </summary>
        private readonly DelegateWeakEventManager _propertyChangedEventManager = new DelegateWeakEventManager();

        public event PropertyChangedEventHandler PropertyChanged
        {
            add => _propertyChangedEventManager.AddEventHandler(value);
            remove => _propertyChangedEventManager.RemoveEventHandler(value);
        }

        protected virtual bool SetProperty<T>(
            ref T backingStore, T value,
            Action onChanged = null,
            Func<T, T, bool> validateValue = null,
            [CallerMemberName] string propertyName = "")
        {
            // The order is compare, validate, store, callback, notify. validateValue receives the
            // old and new values, and a false result leaves the field unchanged with no event
            // raised.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            if (validateValue != null && !validateValue(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty(
            ref string backingStore, string value, int lengthLimit,
            Action onChanged = null,
            Func<string, string, bool> validateValue = null,
            [CallerMemberName] string propertyName = "")
        {
            // With a positive limit, the value is cut to at most lengthLimit characters and stored
            // with a notification, skipping the equality check, validateValue and onChanged.
            // Example: a limit of 5 and "abcdefgh" stores "abcde".
            if (value != null && lengthLimit > 0)
            {
                value = value.Substring(0, Math.Min(lengthLimit, value.Length));
                backingStore = value;
                OnPropertyChanged(propertyName);
                return false;
            }


            if (backingStore?.Equals(value) ?? false)
            {
                return false;
            }

            if (validateValue != null && !validateValue(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Raises the event through the weak manager, so only handlers whose targets are still
        /// alive are called.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") =>
            _propertyChangedEventManager.RaiseEvent(
                this, new PropertyChangedEventArgs(propertyName), nameof(PropertyChanged));

    }
}
