/*
 * Bindable state shared by main-screen commands and views: whether the user has created a profile,
 * and a history-empty message that hides itself after three seconds.
 */
using ESelf.Models;
using System;
using Xamarin.Forms;

namespace ESelf.ViewModels.Main
{
    public class DataStateInformtion : Bindable
    {
        private const int MessagePromptTime = 3;

        bool _userCreatedProfile;
        public bool UserCreatedProfile { get => _userCreatedProfile; set => SetProperty(ref _userCreatedProfile, value); }

        bool _displayHistoryEmptyMessage;
        public bool DisplayHistoryEmptyMessage
        {
            get => _displayHistoryEmptyMessage;
            set
            {
                if (value)
                {
                    // A one-shot timer: the callback returns false so it does not repeat, and it
                    // resets the flag after MessagePromptTime seconds. Each true assignment starts
                    // another timer.
                    Device.StartTimer(TimeSpan.FromSeconds(MessagePromptTime), () =>
                    {
                        DisplayHistoryEmptyMessage = false;
                        return false;
                    });
                }
                SetProperty(ref _displayHistoryEmptyMessage, value);
            } 
        }
    }
}
