using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Aliasing
{

/// <summary>
/// Event data for the <see cref="GlobalAliasManager.AliasesChanged" /> event.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public class AliasesChangedEventArgs : EventArgs
{
    /// <summary>
    /// Initializes an instance of the <see cref="AliasesChangedEventArgs"/> class.
    /// </summary>
    /// <param name="aliasChangedNotifications">The alias changed notifications.</param>
    /// <exception cref="System.ArgumentNullException"><list type="table">
    /// <item><term><paramref name="aliasChangedNotifications"/> is <see langword="null"/></term></item>
    /// </list></exception>
    [Throws(typeof(ArgumentNullException))]
    public AliasesChangedEventArgs([ItemNotNull] [NotNull] params AliasChangedNotification[] aliasChangedNotifications)
        : base()
    {
        // Both the array and each of its elements must be non-null. The array is kept as given, so
        // the caller and this property share it and a change to one shows in the other.
        AliasChangedNotifications = Always.PassThroughAllNonNull(aliasChangedNotifications, nameof(aliasChangedNotifications));
    }

    /// <summary>
    /// Alias changed notifications.
    /// </summary>
    /// <remarks>
    /// The property cannot return <see langword="null"/>.
    /// </remarks>
    [ItemNotNull]
    [NotNull]
    [ThrowsNothing]
    public AliasChangedNotification[] AliasChangedNotifications { get; }
}

}
