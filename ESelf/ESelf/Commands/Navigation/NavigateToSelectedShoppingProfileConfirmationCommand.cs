/*
 * Slides a ShoppingConfirmationView in from the left for a model that pairs a profile with a
 * shopping DTO. CanExecute allows navigation only when the profile reports that it is filled for
 * the DTO's fields. ExecuteAsync keeps the model through a weak reference and delegates to the
 * base, which builds the view through CreateTarget.
 */
using System;
using System.Threading.Tasks;
using ESelf.Models;
using ESelf.ViewModels.Base;
using ESelf.Views.Request;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToSelectedShoppingProfileConfirmationCommand : SlideFromLeftCommand<ContentView, ShoppingConfirmationView>
    {
        private WeakReference<ShoppingProfileAndDtoModel> _shoppingProfileAndDtoModel;

        public NavigateToSelectedShoppingProfileConfirmationCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        {
            this._targetPageCreator = this.CreateTarget;
        }

        public override bool CanExecute(object parameter)
        {
            if (parameter is ShoppingProfileAndDtoModel dtoModel)
            {
                // SetFilledStatus is called each time CanExecute is evaluated. A null Profile
                // yields false.
                return dtoModel.Profile?.SetFilledStatus(dtoModel.Dto.Fields) ?? false;
            }

            return false;
        }

        private ShoppingConfirmationView CreateTarget()
        {
            // The null-conditional handles the case where ExecuteAsync has never stored a model,
            // and returns null.
            if (this._shoppingProfileAndDtoModel?.TryGetTarget(out var data) == true)
            {
                return new ShoppingConfirmationView(data);
            }

            return null;
        }

        /// <summary>
        /// Parameters of any other type return a completed task without navigating.
        /// </summary>
        public override Task ExecuteAsync(object parameter = null)
        {
            if (parameter is ShoppingProfileAndDtoModel dtoModel)
            {
                this._shoppingProfileAndDtoModel = new WeakReference<ShoppingProfileAndDtoModel>(dtoModel);
                return base.ExecuteAsync(parameter);
            }

            return Task.CompletedTask;
        }
    }
}
