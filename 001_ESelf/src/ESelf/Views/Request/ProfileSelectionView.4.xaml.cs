using System.Reactive.Subjects;
using ESelf.Models;
using ESelf.ViewModels;
using ESelf.ViewModels.Request;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ESelf.Views.Request
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ProfileSelectionView : ContentView
    {
        /// <summary>
        /// Card bound to a UserProfile; edit and use buttons reach the command via the "listView"
        /// reference.
        /// </summary>
        public ProfileSelectionView()
        {
            InitializeComponent();
        }
    }
}
