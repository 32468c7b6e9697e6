using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Implements a method for requesting a callback on a specific thread.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface IComponentCallback
{
    /// <summary>
    /// Performs the specified action on the specified thread.
    /// </summary>
    /// <param name="name">
    /// Symbolic identification of the callback. Cannot be <see langword="null" />.
    /// If the IComponentCallback implementation uses a queue, the name can be used as a key to avoid repeated insertion of items with the same name.
    /// </param>
    /// <param name="action">
    /// Action to perform.
    /// </param>
    /// <returns>
    /// <see langword="true"/> if the action is performed or queued for performing. <see langword="false"/> otherwise.
    /// </returns>
    [Throws(typeof(ArgumentNullException))]
    bool CallbackAction([NotNull] string name, [NotNull] Action action);

}

}
