/*
 * Lets the app exit only on a second back press within one second: Feed stamps the time and
 * CanExit compares the current time against it.
 */
using Acr.UserDialogs;
using System;

namespace ESelf.Models
{
    public class BackToExitInfo
    {
        /// <summary>
        /// MinValue keeps CanExit false until Feed is first called.
        /// </summary>
        private DateTime _lastClicked = DateTime.MinValue;
        private const int _delayInMs = 1000;

        public void Feed()
        {
            _lastClicked = DateTime.Now;
        }

        public void DisplayFeedMessage()
        {
            UserDialogs.Instance.Toast("Wciśnij wstecz ponownie aby wyjść!");
        }


        public bool CanExit()
        {
            return _lastClicked.AddMilliseconds(_delayInMs) > DateTime.Now;
        }
    }
}
