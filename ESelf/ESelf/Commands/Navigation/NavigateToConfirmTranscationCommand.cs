/*
 * Slides in an acceptance view from the left, and the view's type depends on the transaction DTO
 * passed as the command parameter. Execute keeps the DTO through a weak reference and then
 * delegates to the base. The base calls CreateTarget to build the view.
 */
using System;
using ESelf.Models;
using ESelf.Services;
using ESelf.ViewModels.Base;
using ESelf.Views;
using ESelf.Views.Profiles;
using Xamarin.Forms;

namespace ESelf.Commands.Navigation
{
    public class NavigateToConfirmTranscationCommand : SlideFromLeftCommand<ContentView, ContentView>
    {
        /// <summary>
        /// Weak, so this command does not keep the DTO alive once the caller drops it.
        /// </summary>
        private WeakReference<ITransactionRequestDTO> _transactionDTO;

        /// <summary>
        /// Yields a shopping or newsletter acceptance view. It returns null when Execute has not
        /// run yet, when the DTO has been collected, or when the DTO is of another
        /// ITransactionRequestDTO type.
        /// </summary>
        private ContentView CreateTarget()
        {
            if (_transactionDTO != null && _transactionDTO.TryGetTarget(out var dto))
            {
                if (dto is ShoppingTransactionRequestForMobileDTO shoppingTr)
                {
                    return new Views.Request.ShoppingAcceptanceView(shoppingTr);
                }
                else if (dto is NewsletterTransactionRequestForMobileDTO newsletterTr)
                {
                    return new Views.Request.NewsletterAcceptanceView(newsletterTr);
                }
            }

            return null;
        }

        public NavigateToConfirmTranscationCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        {
            // Installs CreateTarget in the base so it is used in place of the parameterless Target
            // constructor.
            this._targetPageCreator = this.CreateTarget;
        }

        public override bool CanExecute(object parameter)
        {
            return parameter is ShoppingTransactionRequestForMobileDTO ||
                parameter is NewsletterTransactionRequestForMobileDTO;
        }

        public override void Execute(object parameter)
        {
            if (parameter is ITransactionRequestDTO dto)
            {
                // The DTO must be stored before base.Execute, because the base builds the target
                // view from it.
                this._transactionDTO = new WeakReference<ITransactionRequestDTO>(dto);
                base.Execute(parameter);
            }
        }
    }
}
