using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.Toolkit;

/// <summary>
/// A dummy OPC UA engine that is only capable of performing procedures that do not need
/// a connection to an OPC UA server.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class UADummyEngine : UAEngine
{
    /// <summary>
    /// Name to be used by trace output, as well as by OPC UA SDK event log producer if and when
    /// it is activated.
    /// </summary>
    protected override string EventSourceName { get => "BriviNex-UADummyEngine"; }
}
