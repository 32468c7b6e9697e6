using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Class

    /// <summary>
    /// Defines constant strings for the EasyOPCAE namespace identifiers.
    /// </summary>
    [ComVisible(false)]
    public static class EasyOpcAEUriStrings
    {
        #region URI strings

        /// <summary>
        /// URI for the plugin configuration object used to configure OPC AE Optimizer on per-server-instance
        /// basis &ndash; string <c>"http://brivinex.com/Plugins/EasyOpc/AlarmsAndEvents/AEOptimizer"</c>.
        /// </summary>
        public const string OptimizerPlugin = "http://brivinex.com/Plugins/EasyOpc/AlarmsAndEvents/AEOptimizer";

        /// <summary>
        /// URI for the plugin configuration object used to configure OPC AE Telemetry on per-server-instance
        /// basis &ndash; string <c>"http://brivinex.com/Plugins/EasyOpc/AlarmsAndEvents/AETelemetry"</c>.
        /// </summary>
        public const string TelemetryPlugin = "http://brivinex.com/Plugins/EasyOpc/AlarmsAndEvents/AETelemetry";

        #endregion
    }

    #endregion

}
