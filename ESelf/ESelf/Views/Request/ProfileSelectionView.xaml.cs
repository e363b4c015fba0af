/*
 * A Xamarin.Forms view that keeps a profile list as its first child and slides create, edit or
 * delete subviews in and out of a container as flags on the view model's state object change. The
 * constructor that takes a DTO builds the view model and subscribes to those flags; any property
 * change runs a swap that animates the old view out, the new one in, then trims the container.
 */
using ESelf.ViewModels.Request;
using ESelf.Views.Request.Profiles;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileSelectionView : ContentView
    {
        private readonly ProfileSelectionViewModel _vm;

        public ProfileSelectionView()
        {
            App.Current.HeaderTextVisibleController.Visible = false;
            // Registered before InitializeComponent so the resource already exists when the markup
            // is loaded.
            Resources.Add("listViewEntryTemplate", new DataTemplate(CreateAddProfileTemplate));
            InitializeComponent();
            indicatorView.IndicatorTemplate = CreateIndicatorTemplate();
        }

        /// <summary>
        /// Only this constructor sets _vm and the state handler; the parameterless one leaves both
        /// unset.
        /// </summary>
        public ProfileSelectionView(Models.ITransactionRequestDTO dto) : this()
        {
            BindingContext = _vm = new ProfileSelectionViewModel(this, dto);
            _vm.States.PropertyChanged += States;
        }

        private async void States(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!_vm.States.IsListView)
                if (!_vm.States.IsCreationMode)
                    if (!_vm.States.IsEditMode)
                        if (!_vm.States.IsDeletionView)
                            return;

            // Captured before any insert, so it is whichever view is currently last.
            View hideView = contentPresenter.Children.Last();
            View displayView = new ContentView();
            if (_vm.States.IsListView)
            {
                // A lone child means only the list is shown, so there is nothing to slide back
                // from.
                if (contentPresenter.Children.Count == 1)
                    return;

                displayView = contentPresenter.Children[0];
                hideView = contentPresenter.Children[1];
            }

            if (_vm.States.IsCreationMode)
            {
                displayView = new CreateProfileView { BindingContext = _vm.CreateProfileFromRequestViewModel };
            }
            else if (_vm.States.IsEditMode)
            {
                displayView = new EditProfileView { BindingContext = _vm.EditProfileFromRequestViewModel };
            }
            else if (_vm.States.IsDeletionView)
            {
                displayView = new DeleteProfileView { BindingContext = _vm.DeleteProfileFromRequestViewModel };
            }
            if (!_vm.States.IsListView)
            {
                _vm.LoadUserProfilesCommand.Execute(null);
                // Inserting at 1 pushes any previous subview to 2. Example: [list, edit] becomes
                // [list, create, edit], with edit as hideView.
                contentPresenter.Children.Insert(1, displayView);
            }

            new Animation(v => hideView.TranslationX = v, 0, -hideView.Width, Easing.CubicInOut)
                .Commit(hideView, "slideLeft", 16, 500);
            new Animation(v => displayView.TranslationX = v, displayView.Width, 0, Easing.CubicInOut)
                .Commit(displayView, "slideRight", 16, 500);

            // Matches the 500 ms animations so views are removed only after sliding out.
            await Task.Delay(500);

            // Keeps the list alone, or the list plus the new subview, e.g. trimming [list, create,
            // edit] to [list, create].
            for (int i = _vm.States.IsListView ? 1 : 2; contentPresenter.Children.Count > i;)
                contentPresenter.Children.RemoveAt(i);
        }

        async void ViewLoaded(object sender, EventArgs e)
        {
            App.Current.HeaderTextVisibleController.Visible = false;

            if (BindingContext is ProfileSelectionViewModel vm)
                vm.LoadUserProfilesCommand.Execute(null);
        }
    }
}
