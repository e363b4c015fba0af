/*
 * Numeric entry box meant to be chained with others for PIN input, holding one character each.
 * Text with two characters keeps the first here, puts the second into NextElement and moves focus
 * there; a single accepted character also moves focus on. NextCommand runs in both cases. Two
 * private fields remember the last change that was handled, so that repeats and reversals, such as
 * those raised by the control's own SetValue calls, are ignored.
 */
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ESelf.Views
{
    public class PinEntry : Entry
    {
        /// <summary>
        /// The oldValue/value pair from the last handled change, compared against each new change.
        /// </summary>
        private string _previousOldValue = string.Empty;
        private string _previousValue = string.Empty;

        public PinEntry()
        {
            Keyboard = Keyboard.Numeric;
        }

        public static readonly BindableProperty NextElementProperty =
            BindableProperty.Create(nameof(NextElement), typeof(PinEntry), typeof(PinEntry), null,
                BindingMode.OneWay);

        public PinEntry NextElement
        {
            set => SetValue(NextElementProperty, value);
            get => (PinEntry)GetValue(NextElementProperty);
        }

        public static readonly BindableProperty NextCommandProperty =
            BindableProperty.Create(nameof(NextCommand), typeof(ICommand), typeof(ICommand), null,
                BindingMode.OneWay);

        public ICommand NextCommand
        {
            set => SetValue(NextCommandProperty, value);
            get => (ICommand)GetValue(NextCommandProperty);
        }

        public static readonly BindableProperty NextCommandParameterProperty =
            BindableProperty.Create(nameof(NextCommandParameter), typeof(object), typeof(object), null,
                BindingMode.OneWay);

        public object NextCommandParameter
        {
            set => SetValue(NextCommandParameterProperty, value);
            get => GetValue(NextCommandParameterProperty);
        }

        public static readonly BindableProperty PreviousElementProperty =
            BindableProperty.Create(nameof(PreviousElement), typeof(PinEntry), typeof(PinEntry), null,
                BindingMode.OneWay);

        public PinEntry PreviousElement
        {
            set => SetValue(PreviousElementProperty, value);
            get => (PinEntry)GetValue(PreviousElementProperty);
        }

        /// <summary>
        /// Clears only the remembered change so the next edit is always handled; Text itself is
        /// left as it is.
        /// </summary>
        public void Clear()
        {
            _previousOldValue = null;
            _previousValue = null;
        }

        protected override void OnTextChanged(string oldValue, string value)
        {
            if(oldValue != value)
            {
                // A change identical to the last handled one is skipped, and so is its exact
                // reversal: after handling "3" → "", a change "" → "3" is ignored.
                if(_previousOldValue == oldValue && _previousValue == value)
                {
                    return;
                }

                if (_previousValue == oldValue && _previousOldValue == value)
                {
                    return;
                }
            }

            // Characters after the second are dropped, e.g. "478" leaves "4" here and "7" in the
            // next box. Setting NextElement.Text runs that entry's own OnTextChanged.
            if (value?.Length > 1)
            {
                SetValue(TextProperty, value.First().ToString());
                if (NextElement != null)
                {
                    NextElement.Text = value[1].ToString();
                    NextElement.Focus();
                }

                // Runs even when there is no NextElement, with NextCommandParameter as its
                // argument.
                NextCommand?.Execute(NextCommandParameter);
            }
            else if(value?.Length == 1)
            {
                // A lone ".", "," or "-" is stripped and leaves empty text, so focus and the
                // command fire only for other characters.
                SetValue(TextProperty, value?.Replace(".", "").Replace(",", "").Replace("-", ""));
                if (Text?.Length > 0)
                {
                    NextElement?.Focus();
                    NextCommand?.Execute(NextCommandParameter);
                }
            }
            else
            {
                // Empty or null text gets the same stripping, with no focus change and no command.
                SetValue(TextProperty, value?.Replace(".", "").Replace(",", "").Replace("-", ""));
            }

            // Only handled changes are recorded; skipped ones return before this point.
            _previousOldValue = oldValue;
            _previousValue = value;
        }
    }
}
