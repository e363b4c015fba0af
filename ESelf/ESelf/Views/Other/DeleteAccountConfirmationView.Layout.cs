/*
 * Builds the delete-account confirmation screen in code: an info card, six one-digit entries bound
 * two-way to view model properties, resend and timer labels that swap visibility depending on
 * whether the timer text is empty, and a bottom menu with decline and accept buttons. Accept
 * passes the view model's Code to ConfirmSMSCodeCommand.
 */
using ESelf.Commands;
using ESelf.ViewModels.Other;
using ESelf.Views.Base;
using FFImageLoading.Svg.Forms;
using Sharpnado.Shades;
using Xamarin.CommunityToolkit.Converters;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Other
{
    public partial class DeleteAccountConfirmationView : ViewWithMenu
    {
        private static readonly Color SecondaryTextColor = Color.FromHex("#01366A");
        private static readonly Color SeparatorColor = Color.FromHex("#EDEDED");

        /// <summary>
        /// Created in InitializeComponent and linked through NextElement and PreviousElement in
        /// on-screen order.
        /// </summary>
        private PinEntry FirstChar;
        private PinEntry SecondChar;
        private PinEntry ThirdChar;
        private PinEntry FourthChar;
        private PinEntry FifthChar;
        private PinEntry SixthChar;

        private void InitializeComponent()
        {
            var isNullOrEmptyConverter = new IsNullOrEmptyConverter();
            var isNotNullOrEmptyConverter = new IsNotNullOrEmptyConverter();
            var entryStyle = new Style(typeof(Entry));
            entryStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 55d });

            var resources = new ResourceDictionary();
            resources.Add("IsNullOrEmptyConverter", isNullOrEmptyConverter);
            resources.Add("IsNotNullOrEmptyConverter", isNotNullOrEmptyConverter);
            resources.Add(entryStyle);
            Resources = resources;

            FirstChar = CreatePinEntry("FirstChar");
            SecondChar = CreatePinEntry("SecondChar");
            ThirdChar = CreatePinEntry("ThirdChar");
            FourthChar = CreatePinEntry("FourthChar");
            FifthChar = CreatePinEntry("FifthChar");
            SixthChar = CreatePinEntry("SixthChar");

            FirstChar.NextElement = SecondChar;
            SecondChar.NextElement = ThirdChar;
            SecondChar.PreviousElement = FirstChar;
            ThirdChar.NextElement = FourthChar;
            ThirdChar.PreviousElement = SecondChar;
            FourthChar.NextElement = FifthChar;
            FourthChar.PreviousElement = ThirdChar;
            FifthChar.NextElement = SixthChar;
            FifthChar.PreviousElement = FourthChar;
            SixthChar.PreviousElement = FifthChar;

            var headerStack = new StackLayout
            {
                BackgroundColor = Resource<Color>("DeletionBackgroundColor"),
                Style = Resource<Style>("CardHeaderStackLayoutStyle"),
                Children =
                {
                    new Label { Text = "USUWANIE KONTA", Style = Resource<Style>("CardHeaderLabelStyle") },
                    new Label { Text = "UŻYTKOWNIKA", Style = Resource<Style>("CardSubHeaderLabelStyle") }
                }
            };

            var detailsLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextType = TextType.Html,
                Style = Resource<Style>("DeletionDetails"),
                Padding = new Thickness(20),
                Text = "Potwierdź usunięcie swojego konta, wprowadzając kod z wiadomości SMS."
            };

            var lifecycleEffect = new LifecycleEffect();
            lifecycleEffect.Loaded += Appearing;

            var card = new PancakeView
            {
                Margin = new Thickness(20, 0, 20, 20),
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                CornerRadius = new CornerRadius(40, 0, 0, 40),
                Border = new Border { Color = Color.LightGray, Thickness = 1 },
                Shadow = new DropShadow { BlurRadius = 3f },
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0,
                    Children = { headerStack, detailsLabel }
                }
            };
            card.Effects.Add(lifecycleEffect);

            var enterCodeLabel = new Label
            {
                Text = "Wprowadź kod z SMS",
                VerticalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 0, 5),
                FontSize = 20,
                HorizontalTextAlignment = TextAlignment.Center,
                FontFamily = Resource<string>("LatoBold"),
                TextColor = Resource<Color>("PrimaryColor")
            };

            var codeRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                Children =
                {
                    WrapPinEntry(FirstChar),
                    WrapPinEntry(SecondChar),
                    WrapPinEntry(ThirdChar),
                    WrapPinEntry(FourthChar),
                    WrapPinEntry(FifthChar),
                    WrapPinEntry(SixthChar)
                }
            };

            var resendLabel = new Label
            {
                Margin = new Thickness(40, 30, 40, 10),
                FontSize = 16,
                HeightRequest = 48,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                BackgroundColor = Color.Transparent,
                TextColor = SecondaryTextColor,
                FontFamily = Resource<string>("RobotoBold"),
                Text = "Wyślij ponownie"
            };
            resendLabel.SetBinding(IsVisibleProperty, new Binding("PhoneVerificationTimer.TimeText", converter: isNullOrEmptyConverter));
            resendLabel.SetBinding(TouchEffect.CommandProperty, "RequestPhoneVerificationCodeCommand");

            var timerLabel = new Label
            {
                Margin = new Thickness(40, 30, 40, 10),
                HeightRequest = 48,
                FontSize = 15,
                TextType = TextType.Html,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            timerLabel.SetBinding(Label.TextProperty, "PhoneVerificationTimer.TimeText");
            timerLabel.SetBinding(IsVisibleProperty, new Binding("PhoneVerificationTimer.TimeText", converter: isNotNullOrEmptyConverter));

            var wrongCodeLabel = new Label
            {
                Text = "Wprowadzony kod jest nieprawidłowy!",
                FontSize = 17,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.DarkRed,
                FontFamily = Resource<string>("LatoBold"),
                HorizontalTextAlignment = TextAlignment.Center
            };
            wrongCodeLabel.SetBinding(IsVisibleProperty, "WrongCode");

            Content = new ScrollView
            {
                Padding = new Thickness(0, 60, 0, 0),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.Center,
                    Children = { card, enterCodeLabel, codeRow, resendLabel, timerLabel, wrongCodeLabel }
                }
            };

            var declineButton = new PancakeView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = new SvgCachedImage
                {
                    Source = Resource<ImageSource>("DeclineIcon"),
                    Style = Resource<Style>("InteractionImageStyle")
                }
            };
            TouchEffect.SetNativeAnimation(declineButton, true);
            declineButton.SetBinding(TouchEffect.CommandProperty, "NavigateToAccountDeleteCommand");

            var separator = new BoxView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = SeparatorColor
            };
            Grid.SetColumn(separator, 1);

            var acceptButton = new PancakeView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = new SvgCachedImage
                {
                    Source = Resource<ImageSource>("AcceptIcon"),
                    Style = Resource<Style>("InteractionImageStyle")
                }
            };
            Grid.SetColumn(acceptButton, 2);
            TouchEffect.SetNativeAnimation(acceptButton, true);
            acceptButton.SetBinding(TouchEffect.CommandParameterProperty, "Code");
            acceptButton.SetBinding(TouchEffect.CommandProperty, "ConfirmSMSCodeCommand");

            var menu = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = 2 },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                BackgroundColor = Resource<Color>("PrimaryColor"),
                ColumnSpacing = 0
            };
            menu.Children.Add(declineButton);
            menu.Children.Add(separator);
            menu.Children.Add(acceptButton);

            MenuView = menu;
        }

        private static PinEntry CreatePinEntry(string path)
        {
            var entry = new PinEntry
            {
                Keyboard = Keyboard.Numeric,
                HorizontalTextAlignment = TextAlignment.Center,
                ReturnType = ReturnType.Next,
                MaxLength = 1,
                WidthRequest = 40
            };
            // The binding path is the field name, so the view model needs properties FirstChar
            // through SixthChar.
            entry.SetBinding(Entry.TextProperty, path, BindingMode.TwoWay);
            return entry;
        }

        private static Shadows WrapPinEntry(PinEntry entry)
        {
            return new Shadows
            {
                Content = new Frame
                {
                    Padding = new Thickness(4, 0),
                    Content = entry
                }
            };
        }

        private static T Resource<T>(string key)
        {
            var value = Application.Current.Resources[key];
            // An OnPlatform value is converted to T for the running platform; anything else is
            // cast directly, which throws if the stored type differs.
            if (value is OnPlatform<T> onPlatform)
            {
                return onPlatform;
            }
            return (T)value;
        }
    }
}
