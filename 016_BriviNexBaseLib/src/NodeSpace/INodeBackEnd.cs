using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.NodeSpace;

/// <summary>
/// A back-end node.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface INodeBackEnd: IDisposable
{
    /// <summary>
    /// Name.
    /// </summary>
    [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
    string Name { get; }
}
