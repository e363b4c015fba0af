/*
 * State for a four-box PIN entry. Each box keeps at most one character and notifies Code when it
 * changes. Editing any of the first three boxes clears the Incorrect flag. SetIncorrect empties
 * all four boxes, sets Incorrect, and raises a separate "Cleaned" notification that listeners can
 * react to.
 */
using ESelf.Commands;
using ESelf.Models;
using ESelf.Validators.Base;
using ESelf.Validators.Rules;
using ESelf.ViewModels.Base;
using Xamarin.CommunityToolkit.UI.Views;
using System.Linq;


namespace ESelf.ViewModels.Onboarding
{
    public class PinViewModel : BaseViewModel
    {
        public const string CleanedProperty = "Cleaned";

        private string _firstChar = "";
        private string _secondChar = "";
        private string _thirdChar = "";
        private string _fourthChar = "";
        private bool _incorrect;

        /// <summary>
        /// Built fresh on each read from the first character of each box. An empty box contributes
        /// '\0', for example "1", "", "3", "4" gives { '1', '\0', '3', '4' }.
        /// </summary>
        public char[] Code => new char[] { FirstChar.FirstOrDefault(), SecondChar.FirstOrDefault(), ThirdChar.FirstOrDefault(), FourthChar.FirstOrDefault() };
        public string FirstChar
        {
            get => _firstChar;
            set
            {
                // Keeps only the last character when more than one arrives, so "47" becomes "7"
                // and the box never holds two characters.
                if (value.Length > 1)
                {
                    value = value?.LastOrDefault().ToString();
                }
                // Clears the error before storing the value, so the warning disappears as soon as
                // the user edits this box.
                ClearIncorrect();
                SetProperty(ref _firstChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        public string SecondChar
        {
            get => _secondChar;
            set
            {
                if (value?.Length > 1)
                {
                    value = value?.LastOrDefault().ToString();
                }
                ClearIncorrect();
                SetProperty(ref _secondChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        public string ThirdChar
        {
            get => _thirdChar;
            set
            {
                if (value.Length > 1)
                {
                    value = value?.LastOrDefault().ToString();
                }
                ClearIncorrect();
                SetProperty(ref _thirdChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        public string FourthChar
        {
            get => _fourthChar;
            set
            {
                if (value.Length > 1)
                {
                    value = value?.LastOrDefault().ToString();
                }
                // Incorrect is not cleared here.
                SetProperty(ref _fourthChar, value);
                OnPropertyChanged(nameof(Code));
            }
        }

        public bool Incorrect { get => _incorrect; set => SetProperty(ref _incorrect, value); }

        /// <summary>
        /// Writes the backing fields directly instead of using the setters, so ClearIncorrect does
        /// not run and Incorrect can be set to true afterwards.
        /// </summary>
        public void SetIncorrect()
        {
            _firstChar = string.Empty;
            _secondChar = string.Empty;
            _thirdChar = string.Empty;
            _fourthChar = string.Empty;
            OnPropertyChanged(FirstChar);
            OnPropertyChanged(SecondChar);
            OnPropertyChanged(ThirdChar);
            OnPropertyChanged(FourthChar);
            // Raised last, after Incorrect is already true, under the name in CleanedProperty
            // rather than a real property name.
            Incorrect = true;
            OnPropertyChanged(CleanedProperty);
        }

        private void ClearIncorrect()
        {
            Incorrect = false;
        }
    }
}
