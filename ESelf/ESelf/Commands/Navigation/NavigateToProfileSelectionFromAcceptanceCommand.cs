/*
 * Slides a ProfileSelectionView in from the left for a shopping or newsletter transaction DTO.
 * Execute keeps the DTO through a weak reference and delegates to the base. The base builds the
 * view through CreateTarget. Unlike most sibling commands, the constructor also selects layer 1 in
 * the base.
 */
using System;
using ESelf.Models;
using ESelf.ViewModels.Base;
using ESelf.Views.Profiles;
using Xamarin.Forms;
using ESelf.Views.Request;

namespace ESelf.Commands.Navigation
{
    public class NavigateToProfileSelectionFromAcceptanceCommand : SlideFromLeftCommand<ContentView, ProfileSelectionView>
    {
        private WeakReference<ITransactionRequestDTO> _dto;

        /// <summary>
        /// Returns null when Execute has not run yet or when the DTO has already been collected.
        /// </summary>
        private ProfileSelectionView CreateTarget()
        {
            if (_dto != null && _dto.TryGetTarget(out var dto))
            {
                return new ProfileSelectionView(dto);
            }

            return null;
        }

        public NavigateToProfileSelectionFromAcceptanceCommand(ContentView view, BaseViewModel baseViewModel)
            : base(view, baseViewModel)
        {
            UseLayer(1);
            this._targetPageCreator = this.CreateTarget;
        }

        /// <summary>
        /// Only the two concrete DTO types are accepted. Other ITransactionRequestDTO
        /// implementations are rejected here.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return parameter is ShoppingTransactionRequestForMobileDTO ||
                parameter is NewsletterTransactionRequestForMobileDTO;
        }

        /// <summary>
        /// A parameter that is not an ITransactionRequestDTO is ignored, so no navigation happens.
        /// </summary>
        public override void Execute(object parameter)
        {
            if (parameter is ITransactionRequestDTO dto)
            {
                this._dto = new WeakReference<ITransactionRequestDTO>(dto);
                base.Execute(parameter);
            }
        }
    }
}
