using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
namespace BriviNex.EasyOpc.UA.Application.ComTypes
{


/// <summary>
/// Contains arguments for obtaining a new application certificate from the OPC UA Global Discovery Server (GDS).
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains arguments for obtaining a new application certificate from the OPC UA Global Discovery Server (GDS).")]
[Guid("DED308CF-6087-4FA9-ABE7-4884279C1576")]
[InterfaceKind(ComInterfaceKind.DualInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAIngestCertificateArguments))]
public interface _UAObtainCertificateArguments // interface is generated for COM exposure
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
        // DispId 0 makes this the default member for COM and scripting callers. It returns the
        // same text as ToString.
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
        // The library does not interpret State; it only carries it for the caller and accepts
        // null.
        [Description("An arbitrary object associated with the operation.")]
        get;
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
        // Normally an empty string, but the annotation also allows null.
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
        [Description("The new password needed to access the private key (optional).")]
        get;
        set;
    }

    /// <summary>
    /// Set new private key password for the created certificate.
    /// </summary>
    bool SetNewPassword
    {
        [Description("Set new private key password for the created certificate.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether the trusted peers certificate store will also be updated.
    /// </summary>
    bool UpdateTrustedPeerCertificates
    {
        // When true, the trusted peers store is updated in addition to the obtained certificate.
        [Description("Determines whether the trusted peers certificate store will also be updated.")]
        get;
        set;
    }

    /// <summary>
    /// Determines whether certificate will be updated regardless of its status in CM.
    /// </summary>
    [ThrowsNothing]
    bool ForceUpdateCertificate
    {
        // Annotated as never throwing on get or set, so toggling it carries no validation cost.
        [Description("Determines whether certificate will be updated regardless of its status in CM.")]
        get;
        set;
    }

    /// <summary>
    /// A collection of host names for the application instance.
    /// </summary>
    [NotNull, ItemNotNull]
    StringCollection HostNames
    {
        // Neither the collection nor its items may be null. It holds the same host names that
        // HostNamesString shows joined by commas.
        [Description("A collection of host names for the application instance.")]
        get;
        // Assigning null throws ArgumentNullException; to clear the list, assign an empty
        // collection instead.
        [Throws(typeof(ArgumentNullException))]
        set;
    }

    /// <summary>
    /// A comma-separated list of host names for the application instance.
    /// </summary>
    [NotNull]
    string HostNamesString
    {
        // The getter never returns null, although the setter accepts it.
        [Description("A comma-separated list of host names for the application instance.")]
        get;
        // This setter is annotated to accept null, unlike HostNames. Example: "a,b" stands for the
        // two host names a and b.
        [CanBeNull]
        set;
    }

    /// <summary>
    /// Contains parameters for the operation.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UACertificateRequestParameters Parameters
    {
        // Null is an invalid value here and causes ArgumentNullException, so replace the object
        // rather than clearing it.
        [Description("Contains parameters for the operation.")]
        get;
        set;
    }

}


} // namespace BriviNex.EasyOpc.UA.Application.ComTypes
