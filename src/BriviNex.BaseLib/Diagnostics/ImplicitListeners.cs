using System.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.BaseLib.Diagnostics;

/// <exclude/>
[TraceSource("$ImplicitListeners")]
[Switch("$ImplicitListeners", typeof(SourceSwitch),
    SwitchDescription = "Listeners implicitly added to all managed trace sources.")]
[SwitchDefault("$ImplicitListeners", "Off")]
internal class ImplicitListeners
{
}
