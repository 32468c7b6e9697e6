/*
 * Exposes fixed node IDs from the GDS information model as static properties. Every getter builds
 * a new UANodeId from the GDS namespace URI and a numeric identifier, so the class holds no state
 * and two reads of one property return distinct instances. The namespace is given by its URI
 * string, and that literal is repeated in each getter rather than shared, so changing it means
 * editing every property.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Gds.AddressSpace
{
    /// <summary>
    /// Contains node IDs of some nodes in the UA address space defined in the UA-GDS specification.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class UAGdsObjectIds
    {
        /// <summary>
        /// Node of the GDS namespace metadata object. Like every property here it never returns
        /// null, because each getter ends in a constructor call.
        /// </summary>
        [NotNull]
        public static UANodeId OPCUAGDSNamespaceMetadata
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 721);
            }
        }

        /// <summary>
        /// The five WellKnownRole properties differ only in their numeric part. When one is copied
        /// to add another role, the number is the only thing that tells the two nodes apart.
        /// </summary>
        [NotNull]
        public static UANodeId WellKnownRole_DiscoveryAdmin
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 1661);
            }
        }

        [NotNull]
        public static UANodeId WellKnownRole_CertificateAuthorityAdmin
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 1680);
            }
        }

        [NotNull]
        public static UANodeId WellKnownRole_RegistrationAuthorityAdmin
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 1699);
            }
        }

        [NotNull]
        public static UANodeId WellKnownRole_KeyCredentialAdmin
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 1718);
            }
        }

        [NotNull]
        public static UANodeId WellKnownRole_AuthorizationServiceAdmin
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 1737);
            }
        }

        // DirectoryType

        [NotNull]
        public static UANodeId DirectoryType_Applications
        {
            get
            {
                // Member on the type definition, separate from Directory_Applications (142)
                // further down on the Directory object. The two identifiers are different nodes
                // and are not interchangeable.
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 14);
            }
        }

        // CertificateDirectoryType

        [NotNull]
        public static UANodeId CertificateDirectoryType_CertificateGroups
        {
            // Type-level certificate group IDs. For the HTTPS and user token groups only the
            // TrustList children are exposed here, whereas the Directory block also exposes the
            // group nodes themselves.
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 511);
            }
        }

        [NotNull]
        public static UANodeId CertificateDirectoryType_CertificateGroups_DefaultApplicationGroup
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 512);
            }
        }

        [NotNull]
        public static UANodeId CertificateDirectoryType_CertificateGroups_DefaultApplicationGroup_TrustList
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 513);
            }
        }

        [NotNull]
        public static UANodeId CertificateDirectoryType_CertificateGroups_DefaultHttpsGroup_TrustList
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 547);
            }
        }

        [NotNull]
        public static UANodeId CertificateDirectoryType_CertificateGroups_DefaultUserTokenGroup_TrustList
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 581);
            }
        }

        // KeyCredentialManagementFolderType

        [NotNull]
        public static UANodeId KeyCredentialManagementFolderType_ServiceName_Placeholder
        {
            get
            {
                // The placeholder entries are kept apart from the KeyCredentialManagement and
                // AuthorizationServices objects below, which carry their own identifiers (1008 and
                // 959).
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 61);
            }
        }

        // KeyCredentialManagement

        [NotNull]
        public static UANodeId KeyCredentialManagement
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 1008);
            }
        }

        // AuthorizationServicesFolderType

        [NotNull]
        public static UANodeId AuthorizationServicesFolderType_ServiceName_Placeholder
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 234);
            }
        }

        // AuthorizationServices

        [NotNull]
        public static UANodeId AuthorizationServices
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 959);
            }
        }

        // Directory

        [NotNull]
        public static UANodeId Directory
        {
            // Identifiers in this block differ from their type-level namesakes above. For example,
            // CertificateGroups is 614 here but 511 on CertificateDirectoryType, and the TrustList
            // of the default application group is 616 here versus 513.
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 141);
            }
        }

        [NotNull]
        public static UANodeId Directory_Applications
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 142);
            }
        }

        [NotNull]
        public static UANodeId Directory_CertificateGroups
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 614);
            }
        }

        [NotNull]
        public static UANodeId Directory_CertificateGroups_DefaultApplicationGroup
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 615);
            }
        }

        [NotNull]
        public static UANodeId Directory_CertificateGroups_DefaultApplicationGroup_TrustList
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 616);
            }
        }

        /// <summary>
        /// Group and TrustList identifiers come in adjacent pairs (615/616, 649/650, 683/684), and
        /// each node of a pair keeps its own property.
        /// </summary>
        [NotNull]
        public static UANodeId Directory_CertificateGroups_DefaultHttpsGroup
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 649);
            }
        }

        [NotNull]
        public static UANodeId Directory_CertificateGroups_DefaultHttpsGroup_TrustList
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 650);
            }
        }

        [NotNull]
        public static UANodeId Directory_CertificateGroups_DefaultUserTokenGroup
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 683);
            }
        }

        [NotNull]
        public static UANodeId Directory_CertificateGroups_DefaultUserTokenGroup_TrustList
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 684);
            }
        }

        // ApplicationRecordDataType_Encoding_DefaultBinary

        [NotNull]
        public static UANodeId ApplicationRecordDataType_Encoding_DefaultBinary
        {
            get
            {
                // Each encoding of the same data type is a separate node, so the ID used has to
                // match the wire encoding in use: binary, XML or JSON.
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 134);
            }
        }

        // ApplicationRecordDataType_Encoding_DefaultXml

        [NotNull]
        public static UANodeId ApplicationRecordDataType_Encoding_DefaultXml
        {
            get
            {
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 127);
            }
        }

        // ApplicationRecordDataType_Encoding_DefaultJson

        [NotNull]
        public static UANodeId ApplicationRecordDataType_Encoding_DefaultJson
        {
            get
            {
                // The JSON encoding's identifier lies far from the binary and XML ones (134, 127),
                // so the order of these three properties follows the encoding names, not the
                // numbers.
                return new UANodeId("http://opcfoundation.org/UA/GDS/", 8001);
            }
        }
    }
}
