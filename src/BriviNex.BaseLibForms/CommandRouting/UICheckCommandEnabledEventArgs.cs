using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

namespace BriviNex.BaseLib.Forms.CommandRouting;

/// <summary>
/// Check command enabled event arguments.
/// </summary>
[ComVisible(false)]
public class UICheckCommandEnabledEventArgs : UIExecuteCommandEventArgs
{
    /// <summary>
    /// Constructs a new instance of the <see cref="UICheckCommandEnabledEventArgs"/> class.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="commandEventArgs">The command event arguments.</param>
    public UICheckCommandEnabledEventArgs([NotNull] UICommand command,
        [NotNull] UICommandEventArgs commandEventArgs)
        : base(Always.PassThroughNonNull(command), Always.PassThroughNonNull(commandEventArgs))
    {
    }

    /// <summary>
    /// Flag whether the underlying command should be enabled or not.
    /// </summary>
    public bool IsEnabled { get; set; }
}
