using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Navigation.Internal;

/// <summary>
/// A reference from one navigable node to another, as given by an <see cref="INavigable"/>.
/// </summary>
/// <remarks>
/// The interface has no members; each <see cref="INavigable"/> recognizes the reference types it creates.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
public interface INavigableReference
{
}
