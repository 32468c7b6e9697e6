using BriviNex.BaseLib.ComponentModel.Linking;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Instrumentation.Internal
{
    /// <summary>
    /// Specifies an interface through which API monitoring events can be handled.
    /// </summary>
    [ComVisible(false)]
    public interface IApiMonitoring
    {
        /// <summary>
        /// Occurs when an API monitoring entry is available.
        /// </summary>
        event DataEventHandler<ApiMonitoringEntry> MonitorApi;
    }
}
