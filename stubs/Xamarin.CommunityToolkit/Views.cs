// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): layout states,
// the state layout that swaps a layout's children for the matching StateView, the focus behaviour
// and the converters the app declares.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum LayoutState
    {
        None,
        Loading,
        Saving,
        Success,
        Error,
        Empty,
        NoInternet,
        Unauthorized,
        Custom
    }

    public class StateView : ContentView
    {
        public static readonly BindableProperty StateKeyProperty =
            BindableProperty.Create(nameof(StateKey), typeof(LayoutState), typeof(StateView), LayoutState.None);

        public LayoutState StateKey
        {
            get => (LayoutState)GetValue(StateKeyProperty);
            set => SetValue(StateKeyProperty, value);
        }
    }

    public static class StateLayout
    {
        private static readonly BindableProperty OriginalChildrenProperty =
            BindableProperty.CreateAttached("OriginalChildren", typeof(List<View>), typeof(StateLayout), null);

        public static readonly BindableProperty StateViewsProperty =
            BindableProperty.CreateAttachedReadOnly("StateViews", typeof(IList<StateView>), typeof(StateLayout), null,
                defaultValueCreator: b => new ObservableCollection<StateView>()).BindableProperty;

        public static readonly BindableProperty CurrentStateProperty =
            BindableProperty.CreateAttached("CurrentState", typeof(LayoutState), typeof(StateLayout), LayoutState.None,
                propertyChanged: OnCurrentStateChanged);

        public static IList<StateView> GetStateViews(BindableObject bindable) => (IList<StateView>)bindable.GetValue(StateViewsProperty);
        public static LayoutState GetCurrentState(BindableObject bindable) => (LayoutState)bindable.GetValue(CurrentStateProperty);
        public static void SetCurrentState(BindableObject bindable, LayoutState value) => bindable.SetValue(CurrentStateProperty, value);

        private static void OnCurrentStateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is Layout<View> layout))
                return;
            var original = (List<View>)layout.GetValue(OriginalChildrenProperty);
            if (original == null)
                layout.SetValue(OriginalChildrenProperty, original = layout.Children.ToList());
            var stateView = GetStateViews(layout).FirstOrDefault(v => v.StateKey == (LayoutState)newValue);
            layout.Children.Clear();
            foreach (var child in stateView != null ? new List<View> { stateView } : original)
                layout.Children.Add(child);
        }
    }
}

namespace Xamarin.CommunityToolkit.Behaviors
{
    public static class SetFocusOnEntryCompletedBehavior
    {
        public static readonly BindableProperty NextElementProperty =
            BindableProperty.CreateAttached("NextElement", typeof(VisualElement), typeof(SetFocusOnEntryCompletedBehavior), null,
                propertyChanged: OnNextElementChanged);

        public static VisualElement GetNextElement(BindableObject bindable) => (VisualElement)bindable.GetValue(NextElementProperty);
        public static void SetNextElement(BindableObject bindable, VisualElement value) => bindable.SetValue(NextElementProperty, value);

        private static void OnNextElementChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is Entry entry))
                return;
            entry.Completed -= OnCompleted;
            if (newValue != null)
                entry.Completed += OnCompleted;
        }

        private static void OnCompleted(object sender, EventArgs e) => GetNextElement((BindableObject)sender)?.Focus();
    }
}

namespace Xamarin.CommunityToolkit.Converters
{
    public class IsNotNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text ? !string.IsNullOrWhiteSpace(text) : value != null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotImplementedException();
    }

    public class IsNullOrEmptyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value == null || (value is string text && string.IsNullOrWhiteSpace(text));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotImplementedException();
    }

    public class InvertedBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is bool flag ? !flag : throw new ArgumentException("Value is not a valid boolean", nameof(value));

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            Convert(value, targetType, parameter, culture);
    }
}

namespace Xamarin.CommunityToolkit.Behaviors
{
    /// <summary>Only its character limit is read by the app.</summary>
    public class CharactersValidationBehavior : Behavior<Entry>
    {
        /// <summary>
        /// The stub only stores this limit. The toolkit's behaviour checks the entry's text length
        /// against it and marks the entry invalid when the limit is exceeded, while this one has no
        /// validation and never touches the entry.
        /// </summary>
        public int MaximumCharacterCount { get; set; } = int.MaxValue;
    }
}
