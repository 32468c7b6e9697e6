/*
 * Declares an empty class whose attributes set up a "ReplayTo" trace source and its SourceSwitch,
 * which defaults to "Off".
 */
using System.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.BaseLib.Diagnostics
{
    [Switch("ReplayTo", typeof(SourceSwitch), SwitchDescription = "Listeners that can be used for replaying the trace entries.")]
    [SwitchDefault("ReplayTo", "Off")]
    [TraceSource("ReplayTo")]
    internal class ReplayTo { }
}
