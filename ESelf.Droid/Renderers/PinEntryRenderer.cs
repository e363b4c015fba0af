/*
 * Android renderer for PinEntry, where each box holds one digit and links to PreviousElement and
 * NextElement. It strips padding and background, sets itself as the native control's key listener,
 * and sends every key-down to HandleKey. HandleKey converts the key with ToChar. Back or Delete
 * clears the box and steps focus backward. Any other key moves focus forward and writes a digit
 * into this box, or into the next box if this one already has text. The entry field must be set
 * from the element before any key arrives.
 */
using System.Linq;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ESelf.Views;

namespace ESelf.Droid.Renderers
{
    public class PinEntryRenderer : EntryRenderer, global::Android.Views.View.IOnKeyListener, IKeyListener
    {
        private PinEntry entry;
        /// <summary>
        /// Makes sure the key listener is assigned only once per renderer, even when
        /// OnElementChanged runs again.
        /// </summary>
        private bool subscribed = false;
        public new Android.Text.InputTypes InputType => Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned;

        public PinEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                Control.SetPadding(Control.PaddingLeft, 0, Control.PaddingRight, 0);
                Control.SetBackgroundColor(Android.Graphics.Color.Transparent);

                if (!subscribed)
                {
                    subscribed = true;
                    Control.KeyListener = this;
                }

                // Keeps the previously stored entry when Element is not a PinEntry.
                this.entry = (Element as PinEntry) ?? this.entry;
            }

            // NewElement wins over Element and is checked even when Control is null.
            if (e.NewElement is PinEntry customEntry)
            {
                this.entry = customEntry;
            }
        }

        /// <summary>
        /// Maps key codes in A..Z to 'a'..'z' and Num0..Num9 to '0'..'9' by their offset from the
        /// start of each range. For example, Num7 gives 48 + 7 = 55, which is '7'. Any other key
        /// yields the NUL character as a one-character string, which char.IsNumber rejects.
        /// </summary>
        public string ToChar(Keycode key)
        {
            var c = (char)0;

            if ((int)key >= (int)Keycode.A && (int)key <= (int)Keycode.Z)
            {
                c = (char)(97 + ((int)key - (int)Keycode.A));
            }
            else if ((int)key >= (int)Keycode.Num0 && (int)key <= (int)Keycode.Num9)
            {
                c = (char)(48 + ((int)key - (int)Keycode.Num0));
            }

            return c.ToString();
        }

        /// <summary>
        /// Consumes every key-down that reaches this view, so the base handling never runs.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            HandleKey(keyCode);

            return true;
        }

        public override bool OnKeyMultiple(Keycode keyCode, int repeatCount, KeyEvent e)
        {
            return base.OnKeyMultiple(keyCode, repeatCount, e);
        }

        /// <summary>
        /// Only Down actions are handled, but other actions are still reported as consumed.
        /// </summary>
        public bool OnKey(global::Android.Views.View v, Keycode keyCode, KeyEvent e)
        {
            if (e.Action != KeyEventActions.Down)
                return true;

            HandleKey(keyCode);

            return true;
        }

        /// <summary>
        /// Called because Control.KeyListener is set to this renderer, and it applies the same
        /// Down-only filter.
        /// </summary>
        public bool OnKeyDown(global::Android.Views.View view, IEditable text, Keycode keyCode, KeyEvent e)
        {
            if (e.Action != KeyEventActions.Down)
                return true;

            HandleKey(keyCode);

            return true;
        }

        private void HandleKey(Keycode keyCode)
        {
            var pressed = ToChar(keyCode);

            // Back behaves like Delete: the box is emptied and focus moves to PreviousElement, if
            // there is one.
            if (keyCode == Keycode.Back || keyCode == Keycode.Del)
            {
                entry.Text = string.Empty;
                entry.PreviousElement?.Focus();
            }
            else
            {
                // A box that already has text overflows into the next box. For example, if a box
                // holds "3" and 5 is pressed, focus moves to the next box and its Text becomes
                // "5". With no NextElement, the digit is dropped.
                if (this.EditText.Text?.Length > 0)
                {
                    entry.NextElement?.Focus();

                    if (entry.NextElement != null && char.IsNumber(pressed.FirstOrDefault()))
                    {
                        entry.NextElement.Text = pressed;
                    }
                    return;
                }

                // Focus moves on before the text is written, even for a letter key, which writes
                // nothing.
                entry.NextElement?.Focus();
                if (char.IsNumber(pressed.FirstOrDefault()))
                {
                    entry.Text = pressed;
                }
            }
        }

        /// <summary>
        /// The other-key, key-up and meta-state callbacks do nothing; the first two report the
        /// event as consumed.
        /// </summary>
        public bool OnKeyOther(global::Android.Views.View view, IEditable text, KeyEvent e)
        {
            return true;
        }

        public bool OnKeyUp(global::Android.Views.View view, IEditable text, Keycode keyCode, KeyEvent e)
        {
            return true;
        }

        public void ClearMetaKeyState(global::Android.Views.View view, IEditable content, MetaKeyStates states)
        {
            return;
        }
    }
}
