// Stand-in for the Xamarin.Forms.PancakeView package (not served by the registry): a content view
// with the corner, border and shadow settings the app gives it; nothing is drawn here.
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(CornerRadius), typeof(PancakeView), default(CornerRadius));

        public static readonly BindableProperty BorderProperty =
            BindableProperty.Create(nameof(Border), typeof(Border), typeof(PancakeView), null);

        public static readonly BindableProperty ShadowProperty =
            BindableProperty.Create(nameof(Shadow), typeof(DropShadow), typeof(PancakeView), null);

        public CornerRadius CornerRadius
        {
            get => (CornerRadius)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public Border Border
        {
            get => (Border)GetValue(BorderProperty);
            set => SetValue(BorderProperty, value);
        }

        public DropShadow Shadow
        {
            get => (DropShadow)GetValue(ShadowProperty);
            set => SetValue(ShadowProperty, value);
        }
    }

    public class Border : BindableObject
    {
        /// <summary>
        /// Plain CLR properties in this stub, whereas the PancakeView package's Border defines
        /// these as bindable properties.
        /// </summary>
        public Color Color { get; set; }
        public int Thickness { get; set; }
    }

    public class DropShadow : BindableObject
    {
        public float BlurRadius { get; set; } = 10;
    }
}
