/*
 * Declares the COM-visible face of a PKI chain object. It exposes only the Object members and a
 * display string, and no chain-building members appear in this interface.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;

/// <summary>
/// Represents a chain-building engine for PKI certificates.
/// </summary>
[ComVisible(true)]
[Guid("D6A0D353-D34C-44EC-8C8C-3F61ABB1125D")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[Description("Represents a chain-building engine for PKI certificates.")]
public interface _PkiChain
{
#pragma warning disable 1591

    /// <summary>
    /// The Object members are re-declared here because an IUnknown-based interface exposes only
    /// members it declares itself.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "ToString")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [ThrowsNothing]
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    Type GetType();

    /// <summary>
    /// DispId 0 marks the default value member. ImplementedThrough names object.ToString as its
    /// source, yet unlike ToString it may return null.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

#pragma warning restore 1591
}
