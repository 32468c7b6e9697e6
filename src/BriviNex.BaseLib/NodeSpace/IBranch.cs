using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.NodeSpace;

/// <summary>
/// A node that has sub-nodes.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IBranch
{
    /// <summary>
    /// Collection of sub-nodes.
    /// </summary>
    [NotNull, ElementsNotNull, InvalidValue(null, typeof(ArgumentNullException))]
    NodeCollection Nodes { get; }
}
