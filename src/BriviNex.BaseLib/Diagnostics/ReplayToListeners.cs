using System.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
///  Specifies the destination trace listeners for trace entries replay from <see cref="ListTraceListener"/>.
/// </summary>
[Switch("$ReplayToListeners", typeof(SourceSwitch), SwitchDescription = "Listeners that can be used for replaying the trace entries.")]
[SwitchDefault("$ReplayToListeners", "Off")]
[TraceSource("$ReplayToListeners")]
internal class ReplayToListeners
{
}
