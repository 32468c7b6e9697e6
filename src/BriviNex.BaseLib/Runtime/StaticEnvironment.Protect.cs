using BriviNex.BaseLib.VisualStudio;

namespace BriviNex.BaseLib.Runtime;

/// <content>
/// Contains the <see cref="Protect"/> property.
/// </content>
public static partial class StaticEnvironment
{
    /// <summary>
    /// If set to <b>true</b>, the module extra-conservatively protects global state; this may lead to local
    /// performance loss in order to get a higher robustness.
    /// If set to <b>false</b>, the module doesn't extra-conservatively protect global state; this may lead to local
    /// performance and robustness gain at the expense of having to call the <b>Reset</b> method every time
    /// global state is changed.
    /// The default value is <c paramref="VisualStudioUtilities.RunningInVS">true</c> (if the application
    /// is running in Visual Studio), or <c>false</c> (otherwise).
    /// </summary>
    public static bool Protect { get; set; } = VisualStudioUtilities.RunningInVS;
}
