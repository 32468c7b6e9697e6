using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Navigation.Internal;

/// <summary>
/// A node that can be navigated by an <see cref="INavigable"/>.
/// </summary>
/// <remarks>
/// The interface has no members; each <see cref="INavigable"/> recognizes the node types it creates.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
public interface INavigableNode
{
}
