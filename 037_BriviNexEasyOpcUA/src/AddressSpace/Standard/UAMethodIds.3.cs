/*
 * Publishes fixed node identifiers for standard address-space methods as public static UANodeId
 * properties. Each property is backed by a private Lazy<UANodeId> field with the same name plus a
 * Lazy prefix. Reading a property reads Value on its field, so the UANodeId is built from its
 * "ns=0;id=N" string only on the first read, and that same instance is returned afterwards. A
 * Lazy<T> given only a factory uses its thread-safe default mode, so concurrent first reads still
 * run each factory once. The fields are private and hidden from the debugger, so a new identifier
 * needs both a field and a matching property.
 */
#nullable enable
using System;
using System.Diagnostics;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Identifiers for nodes in the standard address space.
    /// </summary>
    public static partial class UAMethodIds
    {
        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=5034"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=13007"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=2014"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=2024"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=2019"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=5033"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_ApplyChanges' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_ApplyChanges = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=5008"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=5011"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=5005"));

        /// <summary>
        /// Method identified by 'ProvisionableDevice_RequestTickets' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyProvisionableDevice_RequestTickets = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=5002"));

        /// <summary>
        /// Method identified by 'PriorityMappingTableType_AddPriorityMappingEntry' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyPriorityMappingTableType_AddPriorityMappingEntry = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=25393"));

        /// <summary>
        /// Method identified by 'PriorityMappingTableType_DeletePriorityMappingEntry' node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<UANodeId> LazyPriorityMappingTableType_DeletePriorityMappingEntry = new Lazy<UANodeId>(() => new UANodeId("ns=0;id=25394"));

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate => LazyProvisionableDeviceType_ApplicationName_Placeholder_UpdateCertificate.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_ApplyChanges' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_ApplyChanges => LazyProvisionableDeviceType_ApplicationName_Placeholder_ApplyChanges.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest => LazyProvisionableDeviceType_ApplicationName_Placeholder_CreateSigningRequest.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList => LazyProvisionableDeviceType_ApplicationName_Placeholder_GetRejectedList.Value;

        /// <summary>
        /// Method identified by 'ProvisionableDevice_RequestTickets' node.
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDevice_RequestTickets => LazyProvisionableDevice_RequestTickets.Value;

        /// <summary>
        /// Method identified by 'PriorityMappingTableType_AddPriorityMappingEntry' node.
        /// </summary>
        [NotNull]
        public static UANodeId PriorityMappingTableType_AddPriorityMappingEntry => LazyPriorityMappingTableType_AddPriorityMappingEntry.Value;

        /// <summary>
        /// Method identified by 'PriorityMappingTableType_DeletePriorityMappingEntry' node.
        /// </summary>
        [NotNull]
        public static UANodeId PriorityMappingTableType_DeletePriorityMappingEntry => LazyPriorityMappingTableType_DeletePriorityMappingEntry.Value;

        /// <summary>
        /// UsedImplicitly tells JetBrains code analysis that this method is reached without a
        /// visible call, so it is not reported as unreferenced. The body is empty, so calling it
        /// checks nothing about the lazy fields or properties above. The NotNull marks on those
        /// members are annotations for the same analysis and are not enforced at run time.
        /// </summary>
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
