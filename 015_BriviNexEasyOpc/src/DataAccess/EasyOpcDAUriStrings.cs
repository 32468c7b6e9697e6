using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
/// <summary>
/// Contains constant strings with well-known URIs used in OPC.NET API.
/// </summary>
[ComVisible(false)]
public static class EasyOpcDAUriStrings
{
    /// <summary>
    /// URI for the DAOptimizer .NET plugin.
    /// </summary>
    public const string OptimizerPlugin = "http://brivinex.com/Plugins/EasyOpc/DataAccess/DAOptimizer";

    /// <summary>
    /// URI for the DATelemetry .NET plugin.
    /// </summary>
    public const string TelemetryPlugin = "http://brivinex.com/Plugins/EasyOpc/DataAccess/DATelemetry";
}
}
