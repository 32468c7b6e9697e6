using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Application.ComTypes;

/// <summary>
/// COM-visible interface to <see cref="UACertificateTypeElement"/>.
/// </summary>
[CLSCompliant(false), ComVisible(true), Guid("A229E427-67FC-4572-8F9A-8E3669275894"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Description("Contains information gathered about an OC UA certificate type.")]
[InterfaceKind(ComInterfaceKind.DefaultDisplayString), MembersFrom(typeof(_Info))]
public interface _UACertificateTypeElement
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
    /// The node Id of the base certificate type, if there is one.
    /// </summary>
    [CanBeNull]
    UANodeId? BaseCertificateTypeId { [Description("The node Id of the base certificate type, if there is one.")] get; set; }

    /// <summary>
    /// The node Id of the certificate type.
    /// </summary>
    [NotNull]
    UANodeId CertificateTypeId { [Description("The node Id of the certificate type.")] get; set; }

    /// <summary>
    /// The display name of the certificate type.
    /// </summary>
    [NotNull]
    string DisplayName { [Description("The display name of the certificate type.")] get; [CanBeNull] set; }

    /// <summary>
    /// The minimum RSA key size.
    /// </summary>
    int MinimumRsaKeySize { [Description("The minimum RSA key size.")] get; }

    /// <summary>
    /// The name of the certificate type.
    /// </summary>
    [NotNull]
    string Name { [Description("The name of the certificate type.")] get; [CanBeNull] set; }

    /// <summary>
    /// Indicates that the certificate type is abstract.
    /// </summary>
    bool IsAbstract { [Description("Indicates that the certificate type is abstract.")] get; set; }

    /// <summary>
    /// Short text suitable for certificate type selection by the user.
    /// </summary>
    [NotNull]
    string Title { [Description("Short text suitable for certificate type selection by the user.")] get; }
}
