using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;


namespace BriviNex.EasyOpc.UA.Application.ComTypes
{


/// <summary>
/// Contains arguments for ingesting a new application certificate.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains arguments for ingesting a new application certificate.")]
[Guid("F863E242-D441-426F-89A1-E74949181DB0")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UACertificateArguments))]
public interface _UAIngestCertificateArguments // interface is generated for COM exposure
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        // DispId 0 makes this the default member, so COM and scripting clients that use the object
        // without naming a property get this string, which is the same text ToString returns.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// An arbitrary object associated with the operation.
    /// </summary>
    [CanBeNull]
    object State
    {
        // The library never reads State; it only carries it so a caller can tie its own data to
        // this set of arguments. It may be null.
        [Description("An arbitrary object associated with the operation.")]
        get;
        // Assigning null here clears any state that was stored before.
        set;
    }

    /// <summary>
    /// Creates a new object that is a memberwise copy of the current instance.
    /// </summary>
    [NotNull]
    [Description("Creates a new object that is a memberwise copy of the current instance.")]
    OperationArguments MemberwiseClone();

    /// <summary>
    /// Sets an arbitrary object associated with the operation.
    /// </summary>
    [Description("Sets an arbitrary object associated with the operation.")]
    void SetState([CanBeNull] object state);

    /// <summary>
    /// The sub-id of the certificate. Normally an empty string.
    /// </summary>
    [CanBeNull]
    string CertificateSubId
    {
        // The annotation allows null, but the usual value is an empty string, so code that reads
        // this should handle both.
        [Description("The sub-id of the certificate. Normally an empty string.")]
        get;
        set;
    }

    /// <summary>
    /// The Id of the certificate type of the certificate.
    /// </summary>
    [CanBeNull]
    UANodeId CertificateTypeId
    {
        // May be null, so callers must check before using it as a node ID.
        [Description("The Id of the certificate type of the certificate.")]
        get;
        set;
    }

    /// <summary>
    /// The new password needed to access the private key (optional).
    /// </summary>
    [CanBeNull]
    string NewPrivateKeyPassword
    {
        // This value is separate from SetNewPassword, and the interface alone does not show that
        // setting it turns SetNewPassword on.
        [Description("The new password needed to access the private key (optional).")]
        get;
        set;
    }

    /// <summary>
    /// Set new private key password for the created certificate.
    /// </summary>
    bool SetNewPassword
    {
        // Controls whether NewPrivateKeyPassword is applied to the created certificate, so the two
        // members are set together.
        [Description("Set new private key password for the created certificate.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether the trusted peers certificate store will also be updated.
    /// </summary>
    bool UpdateTrustedPeerCertificates
    {
        // When true, the operation changes the trusted peers store as well as the application
        // certificate.
        [Description("Determines whether the trusted peers certificate store will also be updated.")]
        get;
        set;
    }

}


} // namespace BriviNex.EasyOpc.UA.Application.ComTypes
