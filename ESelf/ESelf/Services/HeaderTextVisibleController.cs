using System.ComponentModel;

namespace ESelf.Services
{
    /// <summary>
    /// Whether the title view shows its heading text; screens set it, the title view follows it.
    /// </summary>
    public class HeaderTextVisibleController : INotifyPropertyChanged
    {
        private bool _visible;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Visible)));
            }
        }
    }
}
