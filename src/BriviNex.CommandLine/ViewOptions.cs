using System;

namespace BriviNex.CommandLine;

/// <summary>
/// View options.
/// (These correspond to the individual properties.)
/// </summary>
[Flags]
public enum ViewOptions
{
    /// <summary>
    /// No specific view options specified.
    /// </summary>
        None = 0,
    /// <summary>
    /// Clear the screen before running the specified view.
    /// </summary>
    Cls = 0x1,
}
