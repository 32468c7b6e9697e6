using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Application.ComTypes;

/// <summary>
/// COM-visible interface to <see cref="UACertificatesChangedEventArgs"/>.
/// </summary>
[CLSCompliant(false), ComVisible(true), Guid("8E23CF7D-B22C-4446-B2AE-9B95DDCF1DC0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Description("Provides data for the IEasyUAClientServerApplication.CertificatesChanged event.")]
[InterfaceKind(ComInterfaceKind.DefaultDisplayString)]
public interface _UACertificatesChangedEventArgs
{
    /// <summary>
    /// Gives the textual form of this object.
    /// </summary>
    [NotNull, Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// Tells whether another object equals this one.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Gives the hash code of this object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gives the runtime type of this instance.
    /// </summary>
    [CanBeNull, Description("Gets the Type of the current instance."), ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The text used to display this object.
    /// </summary>
    [CanBeNull, DispId(0), ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Makes a copy of this instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance."), NotNull]
    object Clone();

    /// <summary>
    /// Indicates whether the event arguments represent no changes (all collections are empty and trust lists have not changed).
    /// </summary>
    bool IsEmpty { [Description("Indicates whether the event arguments represent no changes (all collections are empty and trust lists have not changed).")] get; }

    /// <summary>
    /// The set of sub-ids of own certificates that have changed.
    /// </summary>
    [ItemNotNull, NotNull]
    StringSet OwnCertificatesChangedSubIdSet { [Description("The set of sub-ids of own certificates that have changed.")] get; set; }

    /// <summary>
    /// The set of sub-ids of private keys for which the password has changed.
    /// </summary>
    [ItemNotNull, NotNull]
    StringSet PrivateKeyPasswordChangedSubIdSet { [Description("The set of sub-ids of private keys for which the password has changed.")] get; set; }

    /// <summary>
    /// Indicates whether the certificates or CRLs in the trust lists have changed.
    /// </summary>
    bool TrustListsChanged { [Description("Indicates whether the certificates or CRLs in the trust lists have changed.")] get; set; }

    /// <summary>
    /// Merges the changes from another event arguments instance into this instance.
    /// </summary>
    [Description("Merges the changes from another event arguments instance into this instance.")]
    void Merge([NotNull] object other);
}
