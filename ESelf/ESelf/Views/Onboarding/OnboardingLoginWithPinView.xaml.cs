/*
 * Code-behind for a four-field PIN entry page that binds a new view model and, when the PIN view
 * model reports "Cleaned", focuses the first field and empties all four fields after a short
 * pause.
 */
namespace ESelf.Views.Onboarding;

using System.ComponentModel;
using System.Threading.Tasks;
using ViewModels.Onboarding;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class OnboardingLoginWithPinView
{
    private const int FocusDelay = 100;

    private readonly OnboardingLoginWithPinViewModel _vm;

    public OnboardingLoginWithPinView()
    {
        this.InitializeComponent();
        // The same instance serves as binding context and as the field the subscription below
        // uses.
        this.BindingContext = this._vm = new OnboardingLoginWithPinViewModel(this);

        this._vm.PinViewModel.PropertyChanged += this.OnPinPropertyChanged;
    }

    private async void OnPinPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Leaves the fields untouched for any other property, or when the first field fails to
        // take focus.
        if (e.PropertyName is not "Cleaned" || !this.FirstChar.Focus())
        {
            return;
        }

        // Fields are cleared 100 ms after focus is granted.
        await Task.Delay(FocusDelay);

        this.FirstChar.Clear();
        this.SecondChar.Clear();
        this.ThirdChar.Clear();
        this.FourthChar.Clear();
    }
}
