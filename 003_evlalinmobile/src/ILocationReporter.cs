/*
 * Contract for reporting locations on a settable Interval, controlled through Start and Stop, or
 * on demand through ReportLocation.
 */
using Xamarin.Forms;

namespace evlalin.mobile
{
    public interface ILocationReporter
    {
        int Interval { get; set; }

        void ReportLocation();

        void Start();

        void Stop();
    }
}
