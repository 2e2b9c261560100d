/*
 * Extension methods that wait on a ManualResetEvent with a timeout without exiting the
 * synchronization context. They return true if the event is signaled before the timeout runs out.
 */
using System.Threading;

namespace UnityThreading
{
    public static class WaitOneExtension
    {
        public static bool InterWaitOne(this ManualResetEvent that, int ms)
        {
            return that.WaitOne(ms, false);
        }

        public static bool InterWaitOne(this ManualResetEvent that, System.TimeSpan duration)
        {
            return that.WaitOne(duration, false);
        }
    }
}
