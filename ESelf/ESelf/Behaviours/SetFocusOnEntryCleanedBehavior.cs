/*
 * Moves keyboard focus between Entry fields as the user types. One attached property sends focus
 * back to a previous element when a focused field is emptied. The other sends focus on to a next
 * element when a focused field reaches its maximum length. Setting either property subscribes a
 * TextChanged handler, and that handler reads the property's current value each time it fires.
 */
using System;
using System.Linq;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;

namespace ESelf.Behaviours
{
    public class SetFocusOnEntryCleanedBehavior
    {
        public static readonly BindableProperty PreviousElementProperty =
            BindableProperty.CreateAttached(
                "PreviousElement",
                typeof(VisualElement),
                typeof(SetFocusOnEntryCleanedBehavior),
                default(VisualElement),
                propertyChanged: OnNextElementChanged);

        public static VisualElement GetPreviousElement(BindableObject view) => (VisualElement)view.GetValue(PreviousElementProperty);

        public static void SetPreviousElement(BindableObject view, VisualElement value) => view.SetValue(PreviousElementProperty, value);

        private static void OnNextElementChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not Entry entry)
            {
                return;
            }

            // The closure reaches the entry only through this weak reference. Each change of the
            // attached value subscribes one more handler.
            var weakEntry = new WeakReference<Entry>(entry);

            entry.TextChanged += (sender, e) =>
            {
                if (weakEntry.TryGetTarget(out var entry))
                {
                    // Text changes on an unfocused field, such as text set from code, are ignored.
                    if (!entry.IsFocused)
                    {
                        return;
                    }

                    // Only a change from non-empty to empty counts: deleting the "7" from "7"
                    // moves focus back, while a null new value or an already empty field does
                    // nothing.
                    if (e.NewTextValue?.Length == 0 && e.OldTextValue?.Length > 0)
                    {
                        if (entry?.GetValue(PreviousElementProperty) is VisualElement nextElement)
                        {
                            nextElement.Focus();
                            if (nextElement is Entry entrye)
                            {
                                // Puts the caret after the previous field's existing text, or at 0
                                // when that text is null.
                                entrye.CursorPosition = entrye.Text?.Length ?? 0;
                            }
                        }
                    }
                }
            };
        }
    }

    public class SetFocusOnEntryFilledBehavior
    {
        public static readonly BindableProperty NextElementProperty =
            BindableProperty.CreateAttached(
                "NextElement",
                typeof(VisualElement),
                typeof(SetFocusOnEntryFilledBehavior),
                default(VisualElement),
                propertyChanged: OnNextElementChanged);

        public static VisualElement GetNextElement(BindableObject view) => (VisualElement)view.GetValue(NextElementProperty);

        public static void SetNextElement(BindableObject view, VisualElement value) => view.SetValue(NextElementProperty, value);

        private static void OnNextElementChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Attaching this property to anything but an Entry throws InvalidCastException here.
            var entry = (Entry)bindable;
            var weakEntry = new WeakReference<Entry>(entry);

            entry.TextChanged += (sender, e) =>
            {
                if (weakEntry.TryGetTarget(out var entry))
                {
                    if (!entry.IsFocused)
                    {
                        return;
                    }

                    // The limit is the MaximumCharacterCount of a behavior whose runtime type is
                    // exactly CharactersValidationBehavior, so subclasses are skipped; otherwise
                    // it is Entry.MaxLength. With a limit of 4, typing the fourth character moves
                    // focus on.
                    var maxLength = (entry?.Behaviors.FirstOrDefault(a =>
                        a.GetType() == typeof(CharactersValidationBehavior)) as CharactersValidationBehavior)
                        ?.MaximumCharacterCount ?? entry.MaxLength;

                    if (e.NewTextValue?.Length == maxLength)
                    {
                        if (entry?.GetValue(NextElementProperty) is VisualElement nextElement)
                        {
                            nextElement.Focus();
                        }
                    }
                }
            };
        }
    }
}
