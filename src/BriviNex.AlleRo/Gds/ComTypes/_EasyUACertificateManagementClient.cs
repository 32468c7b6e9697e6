using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA.Gds.ComTypes
{
/// -------------------------------------------------------------------------------------------------
/// <summary>
/// A specialized OPC UA client object for certificate management.
/// </summary>
/// -------------------------------------------------------------------------------------------------

    [Description("A specialized OPC UA client object for certificate management.")]
    [Guid("0BD47EE3-1436-4686-A88F-9E1577FBE764")]
    [ComVisible(true)]
    [CLSCompliant(false)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Specialized)]
    [MembersFrom(typeof(_EasyUASpecializedClient))]
    public interface _EasyUACertificateManagementClient
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        new string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        new bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();


        /// <summary>
        /// Gets the <see cref="System.Type"/> of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Can be used to distinguish otherwise equal widgets.
        /// </summary>
        [NotNull]
        string CustomReference { [Description("Can be used to distinguish otherwise equal widgets.")] get; [param: CanBeNull] set; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <param name="serviceType">The type of the service object to get.</param>
        [CanBeNull]
        [Description("Gets the service object of the specified type.")]
        [Throws(typeof(ArgumentNullException))]
        object GetService([NotNull] Type serviceType);

        /// <summary>
        /// Gets the service object of the specified type, given by type name.
        /// </summary>
        /// <param name="serviceTypeName">The name of the type of the service object to get.</param>
        [CanBeNull]
        [Description("Gets the service object of the specified type, given by type name.")]
        object GetServiceByName([CanBeNull] string serviceTypeName);

        /// <summary>
        /// Determines whether this instance has the same value as a given other instance.
        /// </summary>
        /// <param name="other">The other instance.</param>
        [Description("Determines whether this instance has the same value as a given other instance.")]
        bool ValueEquals([CanBeNull] object other);

        /// <summary>
        /// The selector of the client object that is used for the specialized client operations.
        /// </summary>
        [CanBeNull]
        EasyUAClientSelector ClientSelector
        {
            // The getter is declared to throw nothing, and the CanBeNull on the property covers
            // what it returns, so a caller reading the selector must be ready for null instead of
            // catching an exception. The description is attached to the getter here, as on the
            // other properties in these interfaces, rather than to the property as a whole.
            [Description("The selector of the client object that is used for the specialized client operations.")]
            [ThrowsNothing]
            get;
            // Unlike the getter, the setter is declared to raise ArgumentNullException, so null is
            // not an accepted value on assignment even though a read may yield null. A null read
            // from the getter therefore cannot simply be written back. Only a non-null selector
            // can replace the one used for the specialized client operations. The two accessors
            // carry different contracts, so keep their annotations separate when editing either
            // one.
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Determines whether this specialized client has been derived from an OPC UA client object.
        /// </summary>
        bool IsDerived { [Description("Determines whether this specialized client has been derived from an OPC UA client object.")] get; }

        /// <summary>
        /// Returns the client object upon which this specialized client is built.
        /// </summary>
        [Description("Returns the client object upon which this specialized client is built.")]
        [NotNull]
        [Throws(typeof(NotSupportedException))]
        _EasyUAClient AsClient();

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.BrowseCertificateGroups" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [ItemNotNull, NotNull]
        [Description("Browses the certificate groups available in the Certificate Management information model.")]
        UACertificateGroupElementCollection BrowseCertificateGroups([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.CheckRevocationStatus" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [Description("Checks the revocation status of the specified certificate using the provided Global Discovery Server (GDS) endpoint descriptor.")]
        void CheckRevocationStatus([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] ref object certificate, [NotNull] [MarshalAs(UnmanagedType.Struct)] out object certificateStatus, out DateTime validityTime);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.FinishRequest" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [Description("Finishes a certificate request started with a call to StartNewKeyPairRequest or StartSigningRequest.")]
        void FinishRequest([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] object applicationId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object requestId, [NotNull] [MarshalAs(UnmanagedType.Struct)] out object certificate, [CanBeNull] [MarshalAs(UnmanagedType.Struct)] out object privateKey, [NotNull] [MarshalAs(UnmanagedType.Struct)] out object issuerCertificateArray);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.GetCertificateGroupElement" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [NotNull]
        [Description("Returns the certificate group element for a given certificate group Id.")]
        UACertificateGroupElement GetCertificateGroupElement([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateGroupId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.GetCertificateGroupIds" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [ItemNotNull, NotNull]
        [Description("Returns the Ids of certificate groups assigned to application.")]
        [return: MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Struct)]
        object[] GetCertificateGroupIds([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] object applicationId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.GetCertificateStatus" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [Description("Checks if an application needs to update its certificate.")]
        bool GetCertificateStatus([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] object applicationId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateGroupId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateTypeId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.GetTrustList" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [NotNull]
        [Description("Retrieves the node ID of a trust list assigned to an application.")]
        UANodeId GetTrustList([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] object applicationId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateGroupId);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.RevokeCertificate" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [Description("Revokes a certificate issued by the Certificate Manager.")]
        void RevokeCertificate([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] object applicationId, [NotNull] [MarshalAs(UnmanagedType.Struct)] ref object certificate);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.StartNewKeyPairRequest" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [NotNull]
        [Description("Starts a request for a new certificate and private key. The certificate and private key are returned in the FinishRequest response.")]
        UANodeId StartNewKeyPairRequest([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] object applicationId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateGroupId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateTypeId, [CanBeNull] string subjectName, [NotNull] [MarshalAs(UnmanagedType.Struct)] object domainNames, [CanBeNull] string privateKeyFormat, [CanBeNull] string privateKeyPassword);

        /// -------------------------------------------------------------------------------------------------
        /// <summary>
        /// For a description of this member, see
        /// <see cref="BriviNex.EasyOpc.UA.Gds.IEasyUACertificateManagement.StartSigningRequest" />.
        /// </summary>
        /// 
        /// -------------------------------------------------------------------------------------------------

        [NotNull]
        [Description("Initiates a request to create a certificate which uses the private key which the caller currently has. The new certificate is returned in the FinishRequest response.")]
        UANodeId StartSigningRequest([NotNull] [MarshalAs(UnmanagedType.Struct)] object gdsEndpointDescriptor, [NotNull] [MarshalAs(UnmanagedType.Struct)] object applicationId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateGroupId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateTypeId, [NotNull] [MarshalAs(UnmanagedType.Struct)] object certificateRequest);
    }
}
