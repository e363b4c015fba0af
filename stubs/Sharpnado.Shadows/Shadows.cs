// Stand-in for the Sharpnado.Shadows package (not served by the registry; namespace
// Sharpnado.Shades): a content view holding its shades; nothing is drawn here.
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Sharpnado.Shades
{
    public class Shadows : ContentView
    {
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(int), typeof(Shadows), 0);

        public static readonly BindableProperty ShadesProperty =
            BindableProperty.Create(nameof(Shades), typeof(IEnumerable<Shade>), typeof(Shadows), null);

        public int CornerRadius
        {
            get => (int)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public IEnumerable<Shade> Shades
        {
            get => (IEnumerable<Shade>)GetValue(ShadesProperty);
            set => SetValue(ShadesProperty, value);
        }
    }

    /// <summary>
    /// These are plain properties here, whereas the package makes each one bindable, so a XAML
    /// binding on a shade's colour, offset, opacity or blur cannot target it.
    /// </summary>
    public class Shade : Element
    {
        public double BlurRadius { get; set; }
        public double Opacity { get; set; }
        public Point Offset { get; set; }
        public Color Color { get; set; }
    }

    [ContentProperty(nameof(Items))]
    public class ImmutableShadesExtension : IMarkupExtension<IReadOnlyCollection<Shade>>
    {
        public List<Shade> Items { get; } = new List<Shade>();

        public IReadOnlyCollection<Shade> ProvideValue(System.IServiceProvider serviceProvider) => Items.AsReadOnly();

        object IMarkupExtension.ProvideValue(System.IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
