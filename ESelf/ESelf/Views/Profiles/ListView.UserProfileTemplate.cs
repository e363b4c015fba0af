/*
 * Builds in code the visual tree for one user-profile card: a titled header, a column of labelled
 * fields, a divider, the profile name and an edit button, all inside a bordered card within a
 * scroll view. LoadDataTemplate assembles the card from fields made by CreateField and views
 * positioned by Place. Styles, fonts, icons and converters come from FindResource, which searches
 * the parentValues elements before the application resources and throws when a key is absent. The
 * edit button binds its parameter to the item and its command to the BindingContext of the
 * ListView returned by FindListView.
 */
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.CommunityToolkit.Effects;
using FFImageLoading.Svg.Forms;
using ESelf.Views.Base;

namespace ESelf.Views.Profiles
{
    public partial class ListView : ViewWithMenu
    {
        private sealed partial class UserProfileTemplateLoader
        {
            /// <summary>
            /// Marker dot colours: green marks first name and e-mail, orange marks last name, phone
            /// and shipping address.
            /// </summary>
            static readonly Color GreenMarker = Color.FromRgb(1, 171, 90);
            static readonly Color OrangeMarker = Color.FromRgb(236, 156, 2);

            internal object LoadDataTemplate()
            {
                // Resolved once and shared by the four text fields; the shipping-address field
                // passes no converter because its visibility path already yields a boolean.
                var isNotNullOrEmptyConverter = (IValueConverter)FindResource("IsNotNullOrEmptyConverter");

                var header = new StackLayout
                {
                    Style = (Style)FindResource("CardHeaderStackLayoutStyle"),
                    Children =
                    {
                        new Label { Text = "PRZEGLĄD", Style = (Style)FindResource("CardHeaderLabelStyle") },
                        new Label { Text = "DANYCH OSOBOWYCH", Style = (Style)FindResource("CardSubHeaderLabelStyle") }
                    }
                };

                // Fills row 0, which has star height, across columns 1 and 2. Column 0 stays empty
                // above the padlock.
                var fields = Place(new StackLayout
                {
                    Spacing = 0,
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        CreateField("IMIĘ", GreenMarker, "FirstName", isNotNullOrEmptyConverter, "FirstName"),
                        CreateField("NAZWISKO", OrangeMarker, "LastName", isNotNullOrEmptyConverter, "LastName"),
                        CreateField("E-MAIL", GreenMarker, "Email", isNotNullOrEmptyConverter, "Email"),
                        CreateField("TELEFON KOM.", OrangeMarker, "PhoneNumber", isNotNullOrEmptyConverter, "PhoneNumber"),
                        CreateField("ADRES DOSTAWY", OrangeMarker, "ShippingAddress.IsNotNull", null, "ShippingAddress")
                    }
                }, column: 1, columnSpan: 2);

                // Row 1 is 1 unit tall, so this BoxView draws a thin grey rule across all three
                // columns.
                var divider = Place(new BoxView { BackgroundColor = Color.FromRgb(185, 185, 185) }, row: 1, columnSpan: 3);

                // Column 0 is 25 wide; spanning rows 2 and 3 (24 + 30) lets the padlock centre
                // beside both the caption and the name.
                var padlock = Place(new SvgCachedImage
                {
                    Source = (ImageSource)FindResource("PadlockIcon"),
                    VerticalOptions = LayoutOptions.Center,
                    HeightRequest = 34,
                    Margin = new Thickness(0, 10),
                    HorizontalOptions = LayoutOptions.Start
                }, row: 2, rowSpan: 2);

                var profileNameCaption = Place(new Label
                {
                    Style = (Style)FindResource("LabelProfileEditor"),
                    HorizontalTextAlignment = TextAlignment.Start,
                    Margin = new Thickness(0, 12, 0, 0),
                    Text = "NAZWA PROFILU"
                }, row: 2, column: 1);

                var profileName = Place(new Label
                {
                    Style = (Style)FindResource("ProfileNameLabel"),
                    Margin = new Thickness(0, 0, 0, 12),
                    VerticalTextAlignment = TextAlignment.Center
                }, row: 3, column: 1);
                // The path is resolved against the item's BindingContext, which the template
                // inherits from the list.
                profileName.SetBinding(Label.TextProperty, "ProfileName");

                var editButton = Place(new Xamarin.Forms.PancakeView.PancakeView
                {
                    CornerRadius = 4,
                    WidthRequest = 85,
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(0, 12, 5, 12),
                    HeightRequest = 35,
                    VerticalOptions = LayoutOptions.Center,
                    BackgroundColor = Color.Transparent,
                    Border = new Xamarin.Forms.PancakeView.Border { Color = Color.FromRgb(206, 217, 229), Thickness = 1 },
                    Content = new Label
                    {
                        FontFamily = (string)FindResource("Lato"),
                        FontSize = 14,
                        TextColor = (Color)FindResource("PrimaryColor"),
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        Text = "Edytuj"
                    }
                }, row: 2, column: 2, rowSpan: 2);
                // "." binds the whole item, so the command receives the profile whose card was
                // tapped.
                editButton.SetBinding(TouchEffect.CommandParameterProperty, new Binding("."));
                // The command lives on the list page's binding context rather than on the item, so
                // the binding takes the enclosing ListView as its source and reaches through its
                // BindingContext.
                editButton.SetBinding(TouchEffect.CommandProperty, new Binding("BindingContext.NavigateToEditCommand", source: FindListView()));
                TouchEffect.SetNativeAnimation(editButton, true);

                // Rows are star, 1, 24 and 30 high, and columns are 25, star and 100 wide; the
                // attached Grid values set by Place decide each child's cell.
                var details = new Grid
                {
                    Margin = new Thickness(20, 0),
                    Padding = new Thickness(0, 10, 0, 0),
                    RowSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = 1 },
                        new RowDefinition { Height = 24 },
                        new RowDefinition { Height = 30 }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = 25 },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = 100 }
                    },
                    Children = { fields, divider, padlock, profileNameCaption, profileName, editButton }
                };

                // CornerRadius(40, 0, 0, 40) rounds only the top-left and bottom-right corners.
                var card = new Xamarin.Forms.PancakeView.PancakeView
                {
                    Margin = new Thickness(15, 5, 15, 20),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    BackgroundColor = Color.White,
                    CornerRadius = new CornerRadius(40, 0, 0, 40),
                    Border = new Xamarin.Forms.PancakeView.Border { Color = Color.LightGray, Thickness = 1 },
                    Shadow = new Xamarin.Forms.PancakeView.DropShadow { BlurRadius = 3 },
                    Content = new StackLayout
                    {
                        Spacing = 0,
                        Children = { header, details }
                    }
                };

                var scrollView = new ScrollView
                {
                    StyleId = "scrollView",
                    Content = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children = { card }
                    }
                };
                // A fresh name scope with "scrollView" registered lets FindByName locate the
                // template root, as an x:Name would in XAML.
                INameScope nameScope = new NameScope();
                NameScope.SetNameScope(scrollView, nameScope);
                nameScope.RegisterName("scrollView", scrollView);

                return scrollView;
            }

            /// <summary>
            /// Lays out one field: caption in row 0, column 0; a 15-wide marker dot in column 1;
            /// and the value in row 1 across both columns. The whole field, caption and marker
            /// included, is shown or hidden by visibilityPath after visibilityConverter, when one
            /// is given.
            /// </summary>
            Grid CreateField(string caption, Color markerColor, string visibilityPath, IValueConverter visibilityConverter, string valuePath)
            {
                var captionLabel = new Label
                {
                    Text = caption,
                    VerticalTextAlignment = TextAlignment.Center,
                    Style = (Style)FindResource("LabelProfileEditor")
                };

                // CornerRadius 10 on a box at most 11 units square once the margin of 2 is taken
                // from the 15-unit cell, so it draws as a dot.
                var marker = Place(new BoxView
                {
                    CornerRadius = 10,
                    Margin = 2,
                    BackgroundColor = markerColor
                }, column: 1);

                var valueLabel = Place(new Label
                {
                    Style = (Style)FindResource("LabelEntryValueProfileEditor")
                }, row: 1, columnSpan: 2);
                valueLabel.SetBinding(Label.TextProperty, valuePath);

                var field = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0, 0, 0, 10),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = 15 },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = 15 }
                    },
                    Children = { captionLabel, marker, valueLabel }
                };
                // With a null converter the bound value is used as it is; this is the
                // shipping-address case.
                field.SetBinding(VisualElement.IsVisibleProperty, new Binding(visibilityPath, converter: visibilityConverter));
                return field;
            }

            /// <summary>
            /// Sets all four attached properties on every call, so omitted arguments reset them to
            /// row 0, column 0 and spans of 1. For example, Place(v, row: 2, rowSpan: 2) puts v in
            /// column 0 across rows 2 and 3. It returns the same instance, so it can wrap an
            /// initializer inline.
            /// </summary>
            static T Place<T>(T view, int row = 0, int column = 0, int rowSpan = 1, int columnSpan = 1) where T : BindableObject
            {
                Grid.SetRow(view, row);
                Grid.SetColumn(view, column);
                Grid.SetRowSpan(view, rowSpan);
                Grid.SetColumnSpan(view, columnSpan);
                return view;
            }

            /// <summary>
            /// The first match wins, taken in parentValues order and checking only VisualElement
            /// entries, then the application resources. A missing key throws KeyNotFoundException
            /// instead of returning null, so a bad key fails while the template loads rather than
            /// leaving an unstyled view.
            /// </summary>
            object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var element in parentValues.OfType<VisualElement>())
                    {
                        if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            ListView FindListView()
            {
                // Returns the first ListView among parentValues, or null when parentValues is null
                // or holds none.
                return parentValues?.OfType<ListView>().FirstOrDefault();
            }
        }
    }
}
