using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Aliasing
{

/// <summary>
/// Alias changed notification.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
public class AliasChangedNotification
{
    /// <summary>Initializes an instance of the <see cref="AliasChangedNotification"/> class.
    /// </summary>
    /// <exception cref="System.ArgumentNullException"><list type="table">
    /// <item><term><paramref name="oldAliasName"/> is <see langword="null"/></term></item>
    /// <item><term><paramref name="newAliasName"/> is <see langword="null"/></term></item>
    /// </list></exception>
    [Throws(typeof(ArgumentNullException))]
    public AliasChangedNotification([NotNull] string oldAliasName, [NotNull] string newAliasName, bool valueChanged, bool aliasMetadataChanged)
        : base()
    {
        // Both names are checked before any property is set, so a failed construction never leaves
        // part of an object behind.
        Always.RequiresNotNull(oldAliasName, nameof(oldAliasName));
        Always.RequiresNotNull(newAliasName, nameof(newAliasName));

        // The two flags are stored as given. Nothing requires the old and new names to differ, or
        // either flag to be set.
        AliasMetadataChanged = aliasMetadataChanged;
        NewAliasName = newAliasName;
        OldAliasName = oldAliasName;
        ValueChanged = valueChanged;
    }

    /// <summary>
    /// Is alias metadata changed?
    /// </summary>
    /// <value><see langword="true"/> if the alias metadata was changed;
    /// <see langword="false"/> if it was not changed.</value>
    [ThrowsNothing]
    public bool AliasMetadataChanged { get; }

    /// <summary>
    /// New alias name.
    /// </summary>
    /// <value>The name cannot be <see langword="null"/>.</value>
    [NotNull]
    [ThrowsNothing]
    public string NewAliasName { get; }

    /// <summary>
    /// Old alias name.
    /// </summary>
    /// <value>The name cannot be <see langword="null"/>.</value>
    [NotNull]
    [ThrowsNothing]
    public string OldAliasName { get; }

    /// <summary>
    /// Is value changed?
    /// </summary>
    /// <value><see langword="true"/> if the value was changed;
    /// <see langword="false"/> if it was not changed.</value>
    [ThrowsNothing]
    public bool ValueChanged { get; }
}

}
