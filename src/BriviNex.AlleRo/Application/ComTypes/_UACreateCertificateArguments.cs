using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Application.ComTypes;

/// <summary>
/// COM-visible interface to <see cref="UACreateCertificateArguments"/>.
/// </summary>
[CLSCompliant(false), ComVisible(true), Guid("51F1EA7A-6F62-4756-A3CD-3183D0DE84B3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Description("Contains arguments for creating an own OPC UA certificate.")]
[InterfaceKind(ComInterfaceKind.DefaultDisplayString), MembersFrom(typeof(_UAAssureCertificateArguments))]
public interface _UACreateCertificateArguments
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
    /// Any object that the caller associates with the operation.
    /// </summary>
    [CanBeNull]
    object? State { [Description("An arbitrary object associated with the operation.")] get; set; }

    /// <summary>
    /// Makes a shallow copy of this instance.
    /// </summary>
    [Description("Creates a new object that is a memberwise copy of the current instance."), NotNull]
    OperationArguments MemberwiseClone();

    /// <summary>
    /// Associates any object with the operation.
    /// </summary>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object? state);

    /// <summary>
    /// The sub-id of the certificate. Normally an empty string.
    /// </summary>
    [CanBeNull]
    string? CertificateSubId { [Description("The sub-id of the certificate. Normally an empty string.")] get; set; }

    /// <summary>
    /// The Id of the certificate type of the certificate.
    /// </summary>
    [CanBeNull]
    UANodeId? CertificateTypeId { [Description("The Id of the certificate type of the certificate.")] get; set; }

    /// <summary>
    /// Contains parameters that determine how certificates are generated.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    CertificateGenerationParameters Parameters { [Description("Contains parameters that determine how certificates are generated.")] get; set; }

    /// <summary>
    /// Determines whether the trusted peers certificate store will also be updated.
    /// </summary>
    bool UpdateTrustedPeerCertificates { [Description("Determines whether the trusted peers certificate store will also be updated.")] get; set; }

    /// <summary>
    /// A collection of host names for the application instance.
    /// </summary>
    [ItemNotNull]
    [NotNull]
    StringCollection HostNames { [Description("A collection of host names for the application instance.")] get; [Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// A comma-separated list of host names for the application instance.
    /// </summary>
    [NotNull]
    string HostNamesString { [Description("A comma-separated list of host names for the application instance.")] get; [CanBeNull] set; }

    /// <summary>
    /// Determines whether the certificate must be absent from the certificate store.
    /// </summary>
    bool MustNotExist { [Description("Determines whether the certificate must be absent from the certificate store.")] get; set; }

    /// <summary>
    /// The new password needed to access the private key (optional).
    /// </summary>
    [CanBeNull]
    string? NewPrivateKeyPassword { [Description("The new password needed to access the private key (optional).")] get; set; }

    /// <summary>
    /// Determines whether a new private key password is set for the created certificate.
    /// </summary>
    bool SetNewPassword { [Description("Set new private key password for the created certificate.")] get; set; }
}
