/*
 * Hosts the phone verification screen, binding it to a view model built with a reference to this
 * view. A wrong-SMS notification from the view model returns focus to the first code entry, and
 * appearing starts the view model's initialisation once.
 */
using ESelf.Behaviours;
using ESelf.ViewModels;
using System;
using Xamarin.Forms;

namespace ESelf.Views
{
    public partial class PhoneVerificationView : ContentView
    {
        /// <summary>
        /// Keeps OnAppearing to a single run even if appearing fires repeatedly.
        /// </summary>
        bool _inited = false;
        private readonly PhoneVerificationViewModel _vm;

        public string MenuContainerViewElementName => "MenuContainer";

        public PhoneVerificationView()
        {
            InitializeComponent();

            this.BindingContext = _vm = new PhoneVerificationViewModel(this);

            _vm.PropertyChanged += OnPinPropertyChanged;

        }

        private void OnPinPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if(e.PropertyName == PhoneVerificationViewModel.WrongSmsProperty)
            {
                this.FirstChar.Focus();
            }
        }

        private async void Apperaing(object sender, EventArgs e)
        {
            if (!_inited)
            {
                // Set before the await, so an appearing event during initialisation does not start
                // a second run.
                _inited = true;
                await _vm.OnAppearing();
            }
        }
    }
}
