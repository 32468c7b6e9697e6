using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    #region Class

    /// <summary>
    /// Defines constant strings for the EasyOpcDA namespace identifiers.
    /// </summary>
    [ComVisible(false)]
    public static class EasyOpcDAUriStrings
    {
        #region URI strings

        /// <summary>
        /// URI for the plugin configuration object used to configure OPC DA Optimizer on per-server-instance
        /// basis &ndash; string <c>"http://brivinex.com/Plugins/EasyOpc/DataAccess/DAOptimizer"</c>.
        /// </summary>
        public const string OptimizerPlugin = "http://brivinex.com/Plugins/EasyOpc/DataAccess/DAOptimizer";

        /// <summary>
        /// URI for the plugin configuration object used to configure OPC DA Telemetry on per-server-instance
        /// basis &ndash; string <c>"http://brivinex.com/Plugins/EasyOpc/DataAccess/DATelemetry"</c>.
        /// </summary>
        public const string TelemetryPlugin = "http://brivinex.com/Plugins/EasyOpc/DataAccess/DATelemetry";

        #endregion
    }

    #endregion

}
