/*
 * Builds the profile list page in code. It shows a carousel of profiles bound to ListViewModel, a
 * paging indicator, a history popup and a bottom menu. InitializeComponent creates the controls,
 * binds them against the page's binding context and stacks them in one grid cell. It sets
 * Resources before any FindResource call, because that lookup searches the page's dictionary first
 * and the application's second. The helpers build the carousel's empty view, whose no-data, error
 * and loading states follow the view model's flags, and build the menu icons and command buttons.
 */
namespace ESelf.Views.Profiles
{
    using Converters;

    using FFImageLoading.Svg.Forms;

    using Models;

    using ViewModels.Profiles;

    using Xamarin.CommunityToolkit.Converters;
    using Xamarin.CommunityToolkit.Effects;
    using Xamarin.Forms;
    using Xamarin.Forms.PancakeView;
    using Xamarin.Forms.Xaml;

    public partial class ListView : Base.ViewWithMenu
    {
        /// <summary>
        /// Holds the page itself; it is assigned first in InitializeComponent, together with the
        /// carousel and indicator fields.
        /// </summary>
        private ListView listView;
        private CarouselView carouselView;
        private IndicatorView indicatorView;

        /// <summary>
        /// Position binds two-way to CurrentProfileIndex, so a swipe updates the view model and a
        /// new index moves the carousel. Each item template is loaded on demand through its
        /// loader's LoadDataTemplate and handed to the selector, which becomes the ItemTemplate.
        /// The carousel, indicator and history popup share the grid's single star row, so they
        /// overlap. End alignment pins the indicator to the bottom, and the popup, added last,
        /// draws above the others.
        /// </summary>
        private void InitializeComponent()
        {
            listView = this;
            carouselView = new CarouselView();
            indicatorView = new IndicatorView();

            Resources = new ResourceDictionary
            {
                { "IsNotNullOrEmptyConverter", new IsNotNullOrEmptyConverter() }
            };
            Padding = new Thickness(0, 60, 0, 0);

            var rootGrid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                RowSpacing = 0
            };

            carouselView.Loop = false;
            carouselView.SetBinding(ItemsView.ItemsSourceProperty, nameof(ListViewModel.Profiles));
            carouselView.VerticalOptions = LayoutOptions.Center;
            carouselView.SetBinding(CarouselView.PositionProperty, nameof(ListViewModel.CurrentProfileIndex), BindingMode.TwoWay);
            carouselView.IndicatorView = indicatorView;
            carouselView.Margin = new Thickness(0, 0, 0, 25);

            var lifecycleEffect = new LifecycleEffect();
            lifecycleEffect.Loaded += ViewLoaded;
            carouselView.Effects.Add(lifecycleEffect);

            carouselView.EmptyView = CreateEmptyView();

            var createProfileTemplate = new DataTemplate();
            var userProfileTemplate = new DataTemplate();
            var templateSelector = new UserProfilesTemplateSelector();

            var createProfileLoader = new CreateProfileTemplateLoader
            {
                parentValues = new object[] { createProfileTemplate, templateSelector, carouselView, rootGrid, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)createProfileTemplate).LoadTemplate = createProfileLoader.LoadDataTemplate;
            templateSelector.CreateProfileTemplate = createProfileTemplate;

            var userProfileLoader = new UserProfileTemplateLoader
            {
                parentValues = new object[] { userProfileTemplate, templateSelector, carouselView, rootGrid, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)userProfileTemplate).LoadTemplate = userProfileLoader.LoadDataTemplate;
            templateSelector.UserProfileTemplate = userProfileTemplate;

            carouselView.ItemTemplate = templateSelector;
            rootGrid.Children.Add(carouselView);

            indicatorView.IndicatorsShape = IndicatorShape.Circle;
            indicatorView.SelectedIndicatorColor = FindResource<Color>("PrimaryColor");
            indicatorView.IndicatorColor = Color.White;
            indicatorView.IndicatorSize = 20;
            indicatorView.Margin = new Thickness(0, 0, 0, 20);
            indicatorView.HorizontalOptions = LayoutOptions.Center;
            indicatorView.VerticalOptions = LayoutOptions.End;

            var indicatorTemplate = new DataTemplate();
            var indicatorLoader = new IndicatorTemplateLoader
            {
                parentValues = new object[] { indicatorTemplate, indicatorView, rootGrid, this },
                root = this
            };
            ((Xamarin.Forms.Internals.IDataTemplate)indicatorTemplate).LoadTemplate = indicatorLoader.LoadDataTemplate;
            indicatorView.IndicatorTemplate = indicatorTemplate;
            rootGrid.Children.Add(indicatorView);

            var historyPopup = new PancakeView();
            historyPopup.SetBinding(IsVisibleProperty, "Main.DisplayHistoryEmptyMessage");
            historyPopup.Style = FindResource<Style>("HistoryPopupPancake");
            historyPopup.Shadow = new DropShadow();
            historyPopup.Content = new Label
            {
                Style = FindResource<Style>("HistoryPopupText")
            };
            rootGrid.Children.Add(historyPopup);

            Content = rootGrid;

            var menu = new StackLayout { Orientation = StackOrientation.Horizontal };

            menu.Children.Add(new ContentView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = CreateMenuIcon("SelectedUserIcon")
            });
            menu.Children.Add(CreateMenuButton(nameof(ListViewModel.NavigateToMainPersonalScreenCommand), "FingerprintWhite"));
            menu.Children.Add(CreateMenuButton(nameof(ListViewModel.NavigateToHistoryCommand), "FolderIcon"));

            MenuView = menu;
        }

        /// <summary>
        /// The carousel shows this grid while Profiles has no items. Its three children share one
        /// cell, each visible only while IsEmpty, IsError or IsLoading is true. If several flags
        /// are true at once, the children overlap.
        /// </summary>
        private Grid CreateEmptyView()
        {
            var emptyView = new Grid();

            var emptyLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = FindResource<Style>("CardHeaderLabelStyle"),
                Text = "Brak danych."
            };
            emptyLabel.SetBinding(IsVisibleProperty, nameof(ListViewModel.IsEmpty));
            emptyView.Children.Add(emptyLabel);

            var errorLabel = new Label
            {
                TextColor = Color.DarkRed,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = FindResource<Style>("CardHeaderLabelStyle"),
                Text = "Podczas ładowania wystąpił problem."
            };
            errorLabel.SetBinding(IsVisibleProperty, nameof(ListViewModel.IsError));
            emptyView.Children.Add(errorLabel);

            // The loading state is a mock profile card whose fields are skeleton placeholders.
            var loadingCard = new PancakeView
            {
                Margin = new Thickness(15, 5, 15, 20),
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(40, 0, 0, 40),
                Border = new Border { Color = Color.LightGray, Thickness = 1 },
                Shadow = new DropShadow { BlurRadius = 3f }
            };
            loadingCard.SetBinding(IsVisibleProperty, nameof(ListViewModel.IsLoading));

            var cardLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };

            var header = new StackLayout
            {
                Style = FindResource<Style>("CardHeaderStackLayoutStyle")
            };
            header.Children.Add(new Label
            {
                Text = "PRZEGLĄD",
                Style = FindResource<Style>("CardHeaderLabelStyle")
            });
            header.Children.Add(new Label
            {
                Text = "DANYCH OSOBOWYCH",
                Style = FindResource<Style>("CardSubHeaderLabelStyle")
            });
            cardLayout.Children.Add(header);

            // Cell layout: row 0 holds the skeleton fields across columns 1–2, and row 1 holds the
            // separator across all three columns. Rows 2–3 hold the padlock in column 0, plus the
            // profile-name caption and its skeleton in column 1. The 100-wide column 2 stays empty
            // in those rows.
            var bodyGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = 11 },
                    new RowDefinition { Height = 25 },
                    new RowDefinition { Height = 30 }
                },
                Padding = new Thickness(0, 25, 0, 0),
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = 40 },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 100 }
                }
            };

            var fields = new StackLayout
            {
                Padding = new Thickness(20, 0),
                Orientation = StackOrientation.Vertical
            };
            Grid.SetColumn(fields, 1);
            Grid.SetColumnSpan(fields, 2);

            // Markers alternate these two colors by field; the pairing per caption is fixed here.
            var green = Color.FromHex("#01AB5A");
            var orange = Color.FromHex("#EC9C02");
            fields.Children.Add(CreateSkeletonField("IMIĘ", green));
            fields.Children.Add(CreateSkeletonField("NAZWISKO", orange));
            fields.Children.Add(CreateSkeletonField("E-MAIL", green));
            fields.Children.Add(CreateSkeletonField("TELEFON KOM.", orange));
            fields.Children.Add(CreateSkeletonField("ADRES DOSTAWY", orange));
            bodyGrid.Children.Add(fields);

            var separator = new BoxView
            {
                Margin = new Thickness(0, 5),
                BackgroundColor = Color.FromHex("#B9B9B9")
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 3);
            bodyGrid.Children.Add(separator);

            // No column is set, so the padlock sits in column 0, which is 40 wide. End alignment
            // pushes it against column 1.
            var padlock = new SvgCachedImage
            {
                HeightRequest = 30,
                Source = FindResource<ImageSource>("PadlockIcon"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(padlock, 2);
            Grid.SetRowSpan(padlock, 2);
            bodyGrid.Children.Add(padlock);

            var profileNameLabel = new Label
            {
                Style = FindResource<Style>("LabelProfileEditor"),
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0, 10, 0, 0),
                Text = "NAZWA PROFILU"
            };
            Grid.SetRow(profileNameLabel, 2);
            Grid.SetColumn(profileNameLabel, 1);
            bodyGrid.Children.Add(profileNameLabel);

            var profileNameSkeleton = new SkeletonControl
            {
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(profileNameSkeleton, 3);
            Grid.SetColumn(profileNameSkeleton, 1);
            bodyGrid.Children.Add(profileNameSkeleton);

            cardLayout.Children.Add(bodyGrid);
            loadingCard.Content = cardLayout;
            emptyView.Children.Add(loadingCard);

            return emptyView;
        }

        /// <summary>
        /// Builds one placeholder field. The caption fills the 15-high top row beside a 15-wide
        /// coloured marker, and a skeleton bar spans both columns in the auto-height row below.
        /// </summary>
        private Grid CreateSkeletonField(string caption, Color markerColor)
        {
            var grid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = 15 },
                    new RowDefinition { Height = GridLength.Auto }
                },
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 15 }
                }
            };

            grid.Children.Add(new Label
            {
                Text = caption,
                Style = FindResource<Style>("LabelProfileEditor")
            });

            var marker = new BoxView
            {
                CornerRadius = new CornerRadius(10),
                Margin = new Thickness(2),
                BackgroundColor = markerColor
            };
            Grid.SetColumn(marker, 1);
            grid.Children.Add(marker);

            var skeleton = new SkeletonControl();
            Grid.SetRow(skeleton, 1);
            Grid.SetColumnSpan(skeleton, 2);
            grid.Children.Add(skeleton);

            return grid;
        }

        /// <summary>
        /// Static, so it passes null as the local dictionary and only application resources are
        /// searched. A missing key leaves Source null.
        /// </summary>
        private static SvgCachedImage CreateMenuIcon(string resourceKey)
        {
            return new SvgCachedImage
            {
                Source = FindResource<ImageSource>(null, resourceKey),
                HeightRequest = 40,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent
            };
        }

        /// <summary>
        /// The icon is wrapped in a PancakeView whose TouchEffect command binds to commandPath on
        /// the binding context, with native tap animation. FillAndExpand makes the button share the
        /// menu's width with its siblings.
        /// </summary>
        private PancakeView CreateMenuButton(string commandPath, string iconKey)
        {
            var button = new PancakeView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            TouchEffect.SetNativeAnimation(button, true);
            button.SetBinding(TouchEffect.CommandProperty, commandPath);
            button.Content = CreateMenuIcon(iconKey);
            return button;
        }

        /// <summary>
        /// Searches the page's own Resources first. InitializeComponent fills that dictionary with
        /// only the converter, so styles, colors and images resolve from the application.
        /// </summary>
        private T FindResource<T>(string key)
        {
            return FindResource<T>(Resources, key);
        }

        /// <summary>
        /// The local dictionary wins over the application's. A missing key returns default: null
        /// for Style or ImageSource, default(Color) for Color. A value of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        private static T FindResource<T>(ResourceDictionary local, string key)
        {
            if (local != null && local.TryGetValue(key, out var localValue))
            {
                return (T)localValue;
            }

            // Application.Current can be null when no application is running; the method then
            // falls through to default.
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            return default;
        }
    }
}
