using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Gds.AddressSpace
{
    /// <summary>
    /// Contains node IDs of the methods in the UA address space defined in the UA-GDS specification, that the GDS
    /// clients call.
    /// </summary>
    /// <remarks>
    /// As in <see cref="UAGdsObjectIds"/>, each ID is made of the GDS namespace URI and the numeric identifier that the
    /// GDS specification (its NodeIds table) gives to the method node.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UAGdsMethodIds
    {
        [NotNull]
        public static UANodeId DirectoryType_FindApplications => new UANodeId("http://opcfoundation.org/UA/GDS/", 15);

        [NotNull]
        public static UANodeId DirectoryType_GetApplication => new UANodeId("http://opcfoundation.org/UA/GDS/", 210);

        [NotNull]
        public static UANodeId CertificateDirectoryType_CheckRevocationStatus => new UANodeId("http://opcfoundation.org/UA/GDS/", 126);

        [NotNull]
        public static UANodeId CertificateDirectoryType_RevokeCertificate => new UANodeId("http://opcfoundation.org/UA/GDS/", 15003);

        [NotNull]
        public static UANodeId Directory_RegisterApplication => new UANodeId("http://opcfoundation.org/UA/GDS/", 146);

        [NotNull]
        public static UANodeId Directory_UpdateApplication => new UANodeId("http://opcfoundation.org/UA/GDS/", 200);

        [NotNull]
        public static UANodeId Directory_UnregisterApplication => new UANodeId("http://opcfoundation.org/UA/GDS/", 149);

        [NotNull]
        public static UANodeId Directory_QueryServers => new UANodeId("http://opcfoundation.org/UA/GDS/", 151);

        [NotNull]
        public static UANodeId Directory_QueryApplications => new UANodeId("http://opcfoundation.org/UA/GDS/", 992);

        [NotNull]
        public static UANodeId Directory_StartNewKeyPairRequest => new UANodeId("http://opcfoundation.org/UA/GDS/", 154);

        [NotNull]
        public static UANodeId Directory_StartSigningRequest => new UANodeId("http://opcfoundation.org/UA/GDS/", 157);

        [NotNull]
        public static UANodeId Directory_FinishRequest => new UANodeId("http://opcfoundation.org/UA/GDS/", 163);

        [NotNull]
        public static UANodeId Directory_GetCertificateGroups => new UANodeId("http://opcfoundation.org/UA/GDS/", 508);

        [NotNull]
        public static UANodeId Directory_GetTrustList => new UANodeId("http://opcfoundation.org/UA/GDS/", 204);

        [NotNull]
        public static UANodeId Directory_GetCertificateStatus => new UANodeId("http://opcfoundation.org/UA/GDS/", 225);
    }
}
