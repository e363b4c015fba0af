/*
 * Tracks which of four mutually exclusive screens the profile selection shows: list, deletion,
 * edit or creation. Each mode method clears the other three flags and sets its own flag last, so
 * after any call exactly one flag is true. The list flag starts as true.
 */
using ESelf.Models;

namespace ESelf.ViewModels.Request
{
    public class ProfileSelectionStateViewModel : Bindable
    {
        private bool _isDeletionView;
        private bool _isListView = true;
        private bool _isEditMode;
        private bool _isCreationMode;

        public bool IsDeletionView
        {
            get => _isDeletionView;
            // The setters are private, so the flags change only through the mode methods, which
            // keep one flag true at a time.
            private set => SetProperty(ref _isDeletionView, value);
        }

        public bool IsListView
        {
            get => _isListView;
            private set => SetProperty(ref _isListView, value);
        }

        public bool IsEditMode
        {
            get => _isEditMode;
            private set => SetProperty(ref _isEditMode, value);
        }

        public bool IsCreationMode
        {
            get => _isCreationMode;
            private set => SetProperty(ref _isCreationMode, value);
        }

        public void ListMode()
        {
            IsCreationMode = false;
            IsEditMode = false;
            IsDeletionView = false;
            // Because the target flag is set last, a handler that rebuilds on each notification
            // sees the final state on the last one.
            IsListView = true;
        }

        public void DeletionMode()
        {
            IsCreationMode = false;
            IsListView = false;
            IsEditMode = false;
            IsDeletionView = true;
        }

        public void EditMode()
        {
            IsCreationMode = false;
            IsListView = false;
            IsDeletionView = false;
            IsEditMode = true;
        }

        public void CreationMode()
        {
            IsDeletionView = false;
            IsListView = false;
            IsEditMode = false;
            IsCreationMode = true;
        }
    }
}
