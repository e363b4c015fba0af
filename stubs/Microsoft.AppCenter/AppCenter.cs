// Stand-in for the Microsoft.AppCenter, .Analytics and .Crashes packages (not served by the
// registry): no telemetry leaves the machine; tracked errors go to the trace output.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
            Trace.WriteLine($"AppCenter started ({appSecret}) with {services.Length} services");
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class ErrorAttachmentLog
    {
    }

    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            Trace.WriteLine("AppCenter error: " + exception);
        }
    }
}
