/*
 * Feed sets a deadline 300 seconds ahead on the local clock, and Expired reports whether that
 * deadline has passed; both calls set RefreshApp.
 */
using System;

namespace ESelf
{
    public class SleepController
    {
        private const int LockThresholdS = 300;
        private DateTime _sleepTime;
        public bool RefreshApp = false;

        public void Feed()
        {
            RefreshApp = true;
            _sleepTime = DateTime.Now.AddSeconds(LockThresholdS);
        }

        public bool Expired()
        {
            RefreshApp = true;
            return _sleepTime < DateTime.Now;
        }
    }
}
