/*
 * Shows a countdown to TargetTime as formatted text. Setting the target replaces any running timer
 * with a new one built on a 500 ms interval. Each tick rewrites TimeText until the target passes,
 * then clears it and stops.
 */
using System;
using ESelf.Models;
using ESelf.Services;

namespace ESelf.ViewModels
{
    public class PhoneVerificationTimer : Bindable
    {
        private string _timeText;
        private DateTime _targetTime;
        private MyTimer _timer;

        public string TimeText
        {
            get => _timeText;
            set => SetProperty(ref _timeText, value);
        }

        public DateTime TargetTime
        {
            get => _targetTime;
            set
            {
                SetProperty(ref _targetTime, value);

                if (_timer != null)
                {
                    _timer.Stop();
                }

                _timer = new MyTimer(TimeSpan.FromMilliseconds(500), UpdateText);
                _timer.Start();
            }
        }

        private void UpdateText()
        {
            var now = DateTime.Now;

            var timeLeft = TargetTime.Subtract(now);

            // Time left is shown as minutes:seconds, so with 12.4 s remaining the bold part reads
            // 00:12.
            TimeText = $"Przed ponownym przesłaniem odczekaj: <b>{timeLeft:mm\\:ss}</b>";

            // Once the target has passed, the text just written is replaced with null and this
            // timer is stopped.
            if (TargetTime < DateTime.Now)
            {
                TimeText = null;
                _timer.Stop();
            }
        }

        public void Stop()
        {
            _timer?.Stop();
        }
    }
}
