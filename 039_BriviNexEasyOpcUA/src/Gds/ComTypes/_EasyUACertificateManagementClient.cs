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
