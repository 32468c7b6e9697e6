using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Navigation.Internal;

/// <summary>
/// Flags enumeration of navigable node reference directions.
/// </summary>

[ComVisible(false), CLSCompliant(true)]
[Flags]
public enum NavigableReferenceDirections
{
    /// <summary>
    /// None.
    /// </summary>
    None = 0,

    /// <summary>
    /// Forward references.
    /// </summary>
    Forward = 1 << 0,

    /// <summary>
    /// Inverse references.
    /// </summary>
    Inverse = 1 << 1,

    /// <summary>
    /// Both forward and inverse references.
    /// </summary>
    Both = Forward | Inverse,

    /// <summary>
    /// Subsidiary (scoped) references.
    /// </summary>
    Subsidiary = 1 << 2,

    /// <summary>
    /// Any kind of references.
    /// </summary>
    All = Both | Subsidiary
}
