/*
 * Holds the current token and a countdown to its expiry. SetData takes a TokenModel, formats the
 * code, and sets TargetTime; each TargetTime assignment replaces the running timer. UpdateText
 * refreshes the mm:ss text on each tick. Once the target passes, it stops the timer, raises
 * TokenExpired through a weak event manager, and runs ClearTokensCommand. Stop halts the countdown
 * without raising expiry.
 */
using ESelf.Commands.Logic;
using ESelf.Models;
using ESelf.Services;
using System;
using System.Windows.Input;
using Xamarin.CommunityToolkit.Helpers;

namespace ESelf.ViewModels.Main
{
    public class TokenData : Bindable
    {
        private string _timeText;
        private string _token = "";
        private DateTime _targetTime;
        private MyTimer _timer;

        private readonly DelegateWeakEventManager _tokenExpiredManager = new DelegateWeakEventManager();
        public event Action TokenExpired
        {
            add => _tokenExpiredManager.AddEventHandler(value);
            remove => _tokenExpiredManager.RemoveEventHandler(value);
        }

        private void OnTokenExpired()
        {
            _tokenExpiredManager.RaiseEvent(nameof(TokenExpired));
        }


        public string Token
        {
            get => _token;
            set
            {
                // A six-character code is shown with a dash after the third character, so "123456"
                // becomes "123-456". Other lengths are stored unchanged.
                if (value.Length == 6)
                {
                    value = value.Insert(3, "-");
                }
                SetProperty(ref _token, value);
            }
        }
        public string TimeText { get => _timeText; set => SetProperty(ref _timeText, value); }
        public DateTime TargetTime
        {
            get => _targetTime; set
            {
                SetProperty(ref _targetTime, value);
                // Stops the previous timer before creating a new one, so repeated assignments do
                // not leave several timers updating TimeText. The new timer is set up to call
                // UpdateText at a 500 ms interval.
                if (_timer != null)
                {
                    _timer.Stop();
                }
                _timer = new MyTimer(TimeSpan.FromMilliseconds(500), UpdateText);
                _timer.Start();
            }
        }

        public ICommand ClearTokensCommand { get; }

        public TokenData()
        {
            ClearTokensCommand = new ClearTokensCommand(ServicesProvider.ResolveType<IUserService>());
        }

        public void SetData(TokenModel token)
        {
            Token = token.Token;
            var now = DateTime.UtcNow;
            // The remaining time is capped at the token's total lifetime. For example, with a
            // 5-minute lifetime and 3 minutes left, TargetTime is now + 3 minutes and the text is
            // "03:00". If the remaining time came out as 7 minutes, the 5-minute lifetime would be
            // used instead.
            TimeSpan time = token.ValidUntil.Subtract(now);
            var totalTime = token.ValidUntil.Subtract(token.GeneretedAt);
            if (time > totalTime)
            {
                TargetTime = now.Add(totalTime);
                TimeText = totalTime.ToString("mm\\:ss");
            }
            else
            {
                TargetTime = now.Add(time);
                TimeText = time.ToString("mm\\:ss");
            }
        }

        private void UpdateText()
        {
            var now = DateTime.UtcNow;
            TimeSpan time = TargetTime.Subtract(now);
            TimeText = time.ToString("mm\\:ss");
            // After expiry the subtraction is negative, so the text is overwritten with "00:00"
            // before the timer stops and listeners are told.
            if (TargetTime < DateTime.UtcNow)
            {
                TimeText = "00:00";
                _timer.Stop();
                OnTokenExpired();
                ClearTokensCommand.Execute(null);
            }
        }

        public void Stop()
        {
            _timer?.Stop();
        }
    }
}
