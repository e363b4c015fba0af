/*
 * Lets a Device.StartTimer loop be stopped or restarted: each Start tags its callback with a fresh
 * object, and the callback keeps firing only while that object is current.
 */
using System;
using Xamarin.Forms;

namespace ESelf.Services
{
    /// <summary>
    /// Runs tick on the main thread every interval from Start until Stop.
    /// </summary>
    public class MyTimer
    {
        private readonly TimeSpan _interval;
        private readonly Action _tick;
        private object _run;

        public MyTimer(TimeSpan interval, Action tick)
        {
            _interval = interval;
            _tick = tick;
        }

        public void Start()
        {
            var run = new object();
            _run = run;
            Device.StartTimer(_interval, () =>
            {
                if (_run != run)
                    return false;
                _tick();
                // Checked again after tick, so a Stop or Start made from inside tick ends this
                // loop at once.
                return _run == run;
            });
        }

        public void Stop()
        {
            _run = null;
        }
    }
}
