using System.Diagnostics;

using BriviNex.BaseLib.Diagnostics.Managed;


namespace BriviNex.BaseLib.Diagnostics
{

/// <summary>
/// Contains the switch, trace source and trace listeners used to trace listeners.
/// </summary>
/// <remarks>
/// This class is necessary due to a restriction that the <see cref="SwitchAttribute"/>
/// <see cref="TraceSourceAttribute"/> and <see cref="SwitchDefaultAttribute"/> cannot validly
/// annotate other declarations than classes.
/// </remarks>
[SwitchDefault("$ImplicitListeners", "Off")]
[Switch("$ImplicitListeners", typeof(SourceSwitch),
    SwitchDescription="Listeners implicitly added to all managed trace sources."),
 TraceSource("$ImplicitListeners")]
internal class ImplicitListeners
{
}

}
