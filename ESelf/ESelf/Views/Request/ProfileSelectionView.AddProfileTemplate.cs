/*
 * Builds in code a card that offers to add another personal-data profile: a rounded, bordered,
 * shadowed panel holding header labels, an HTML description and a button, wrapped in a Grid. The
 * button's command comes from the view model behind listView, and label styles are looked up by
 * key, first in this view's resources and then in the application's.
 */
using ESelf.ViewModels.Request;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request
{
    public partial class ProfileSelectionView : ContentView
    {
        private object CreateAddProfileTemplate()
        {
            Grid grid = new Grid();

            // CornerRadius takes top-left, top-right, bottom-left and bottom-right in that order,
            // so (40, 0, 5, 40) gives two large rounded corners on one diagonal, a square
            // top-right corner and a slightly rounded bottom-left one.
            Xamarin.Forms.PancakeView.PancakeView pancakeView = new Xamarin.Forms.PancakeView.PancakeView
            {
                Margin = new Thickness(20.0, 0.0, 20.0, 20.0),
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(40.0, 0.0, 5.0, 40.0),
                Border = new Xamarin.Forms.PancakeView.Border
                {
                    Color = Color.LightGray,
                    Thickness = 1
                },
                Shadow = new Xamarin.Forms.PancakeView.DropShadow
                {
                    BlurRadius = 3f
                }
            };

            StackLayout cardLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 5.0
            };

            StackLayout headerLayout = new StackLayout
            {
                Style = GetResourceStyle("CardHeaderStackLayoutStyle")
            };

            Label headerLabel = new Label
            {
                Text = "DODATKOWY",
                Style = GetResourceStyle("CardHeaderLabelStyle")
            };
            headerLayout.Children.Add(headerLabel);

            Label subHeaderLabel = new Label
            {
                Text = "PROFIL DANYCH OSOBOWYCH",
                Style = GetResourceStyle("CardSubHeaderLabelStyle")
            };
            headerLayout.Children.Add(subHeaderLabel);

            cardLayout.Children.Add(headerLayout);

            StackLayout descriptionLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };

            // With TextType.Html the line breaks come from the br tags in the text.
            Label descriptionLabel = new Label
            {
                TextType = TextType.Html,
                TextColor = Color.FromRgb(109, 109, 109),
                Padding = new Thickness(0.0, 20.0),
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = "roboto",
                FontSize = 12.0,
                Text = "Stworzenie dodatkowego profilu będzie wygodne <br/>\n                                                        jeżeli korzystasz z kilku adresów wysyłkowych<br/> \n                                                        lub kilku adresów e-mail."
            };
            descriptionLayout.Children.Add(descriptionLabel);

            cardLayout.Children.Add(descriptionLayout);

            Button button = new Button
            {
                Text = "DODAJ",
                WidthRequest = 150.0,
                Margin = new Thickness(0.0, 5.0, 0.0, 15.0)
            };
            // The binding's source is listView and its path goes through listView's
            // BindingContext, so the command comes from the list's view model and not from the
            // button's own BindingContext.
            button.SetBinding(Button.CommandProperty, new Binding("BindingContext.NavigateToCreateCommand", source: listView));

            cardLayout.Children.Add(button);

            pancakeView.Content = cardLayout;

            // A fresh Grid and card are built on each call, and the Grid is returned typed as
            // object.
            grid.Children.Add(pancakeView);
            return grid;
        }

        /// <summary>
        /// Local Resources win over application resources for the same key; if neither has the key,
        /// the application dictionary's indexer throws, and a value that is not a Style fails the
        /// cast.
        /// </summary>
        private Style GetResourceStyle(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return (Style)value;
            return (Style)Application.Current.Resources[key];
        }
    }
}
