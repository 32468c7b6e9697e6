/*
 * Exposes OPC UA node identifiers as read-only static properties. They cover variables under the
 * server configuration type's default HTTPS certificate group: its certificate-expired and
 * trust-list-out-of-date alarms, its rejected-list method, and the trust list of the default user
 * token group. Every getter has the same one-expression body: it dereferences a static field named
 * after the property with a Lazy prefix and returns that field's Value. No property takes input,
 * has a setter or keeps state of its own. Because the class is partial, these properties merge
 * with every other declaration of UAVariableIds into a single static type.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Identifiers of variables defined by the UA specification.
    /// </summary>
    public static partial class UAVariableIds
    {
        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
        {
            // Reads the Value of the matching Lazy-prefixed field. The ! operator only silences
            // the compiler's nullable warning and adds no runtime check, so a null field would
            // throw a NullReferenceException here.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
        {
            // There is no setter, so callers cannot replace the identifier. Only the backing field
            // decides what object comes back.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
        {
            // This differs from the property just above. That one names CurrentState itself, while
            // this one names the Id child beneath it, so mixing them up addresses a different
            // node.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
        {
            // Identifies the Id beneath ShelvingState's LastTransition. The getter adds nothing
            // beyond one static field load and the Value access.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
        {
            // Identifies the UnshelveTime variable of the shelving state. Like each getter here,
            // it reads the backing field's Value on every call and caches nothing locally.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
        {
            // In OPC UA, a method's InputArguments property describes the arguments a caller must
            // pass. This id points at that property for TimedShelve under the certificate-expired
            // alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
        {
            // TimedShelve2 has its own InputArguments node, separate from TimedShelve's. The two
            // ids are not interchangeable even though the names differ by one digit.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
        {
            // Points at the argument list of Unshelve2. Only its InputArguments id is declared for
            // this method under the certificate-expired alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
        {
            // The shelving ids of the certificate-expired alarm run in this order: CurrentState,
            // its Id, the LastTransition Id, UnshelveTime, then four method argument lists ending
            // with this one for OneShotShelve2.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
        {
            // This is a direct variable of the certificate-expired alarm. Unlike the state entries
            // around it, it has no _Id suffix, so it addresses the variable node itself.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
        {
            // The _Id suffix marks the child under the SilenceState variable, not the state
            // variable's own node.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
        {
            // Follows the same pattern as SilenceState_Id: the Id child of LatchedState, reached
            // through its own backing field.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
        {
            // The input argument list of Suppress2 on the certificate-expired alarm. The next four
            // properties have the same shape for the other version-2 alarm methods.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
        {
            // Pairs with Suppress2 above, but each maps to a separate node, so reading one never
            // yields the other's identifier.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments
        {
            // The argument list of RemoveFromService2. Together with PlaceInService2 it relates to
            // the OutOfServiceState whose Id opens this alarm's block.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments
        {
            // The [NotNull] attribute tells JetBrains analyzers that the result is never null. The
            // compiler does not enforce this at runtime.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments
        {
            // Reset2 closes the run of version-2 method argument ids for the certificate-expired
            // alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments
        {
            // Unlike the entries before it, this is an OutputArguments node. It describes what
            // GetGroupMemberships returns, not what it accepts.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState
        {
            // The NormalState of the certificate-expired alarm has no _Id suffix, so it names the
            // variable rather than a child of it.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate
        {
            // ExpirationDate, CertificateType and Certificate are specific to the
            // certificate-expired alarm. In the trust-list alarm block, TrustListId,
            // LastUpdateTime and UpdateFrequency take their place.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType
        {
            // Identifies the CertificateType variable of the certificate-expired alarm. The read
            // takes no argument and does nothing beyond the field's Value access.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate
        {
            // This is the last member of the certificate-expired alarm block. The next property
            // begins the TrustListOutOfDate alarm under the same default HTTPS group.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId
        {
            // Opens the TrustListOutOfDate block with the base event fields. The ids from EventId
            // through Severity each resolve through their own backing field.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType
        {
            // The property name encodes the browse path from ServerConfigurationType down through
            // CertificateGroups, DefaultHttpsGroup and the alarm, with each step joined by an
            // underscore.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode
        {
            // Belongs to the trust-list alarm, so it is a different node from the SourceNode of
            // the certificate-expired alarm, even though the final segment is the same.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName
        {
            // The getter body is a single expression, so any exception on first use comes from the
            // backing field's initialization.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time
        {
            // This is the event Time of the trust-list alarm. ReceiveTime below is a separate node
            // with its own id.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime
        {
            // Identifies the ReceiveTime variable of the trust-list alarm, read through its own
            // backing field.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message
        {
            // Identifies the Message variable of the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity
        {
            // Severity holds the current value. LastSeverity and its SourceTimestamp appear
            // further down as separate nodes, so current and previous severity are addressed
            // independently.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId
        {
            // ConditionClassId and ConditionClassName form a pair describing the condition's
            // class. Each has its own backing field and identifier.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName
        {
            // The name counterpart of ConditionClassId above. It is a separate node id.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName
        {
            // Identifies the ConditionName variable of the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId
        {
            // Identifies the BranchId variable of the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain
        {
            // Identifies the Retain variable of the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState
        {
            // EnabledState is listed here as the state variable and, in the next property, as its
            // Id child. The two ids address different nodes.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id
        {
            // The Id child of EnabledState, not the EnabledState variable itself.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality
        {
            // Quality and its SourceTimestamp use the same variable-then-child layout that
            // LastSeverity and Comment use below.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp
        {
            // The SourceTimestamp child of Quality, which is distinct from the Quality node above.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity
        {
            // The previous severity of the trust-list alarm, kept apart from Severity.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
        {
            // The SourceTimestamp child of LastSeverity.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment
        {
            // The Comment variable of the trust-list alarm. Its timestamp child follows.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp
        {
            // The SourceTimestamp child of Comment.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId
        {
            // Identifies the ClientUserId variable of the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments
        {
            // The InputArguments node of AddComment, describing what a caller passes when adding a
            // comment.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState
        {
            // AckedState is listed both as the state variable and, next, as its Id child.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id
        {
            // The Id child of AckedState.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id
        {
            // Only the Id child of ConfirmedState is declared, while AckedState has both its state
            // and its Id listed.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments
        {
            // The input argument list of Acknowledge on the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments
        {
            // The input argument list of Confirm on the trust-list alarm, separate from
            // Acknowledge's list.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState
        {
            // The ActiveState variable of the trust-list alarm. Its Id child follows as a separate
            // property.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id
        {
            // The Id child of ActiveState.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode
        {
            // Identifies the InputNode variable of the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id
        {
            // Only the Id child of SuppressedState is declared for this alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id
        {
            // The OutOfServiceState Id of the trust-list alarm. The certificate-expired alarm has
            // a counterpart with the same final segment but a different path.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState
        {
            // Starts the trust-list alarm's shelving ids, in the same order as the
            // certificate-expired alarm's shelving block above.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
        {
            // The Id child of the shelving CurrentState, distinct from the CurrentState node just
            // above.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
        {
            // The Id beneath the shelving state's LastTransition for the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
        {
            // Identifies the UnshelveTime variable of the trust-list alarm's shelving state.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
        {
            // The input argument list of TimedShelve on the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
        {
            // The input argument list of TimedShelve2. It is a separate node from TimedShelve's
            // list.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
        {
            // The input argument list of Unshelve2 on the trust-list alarm's shelving state.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
        {
            // The input argument list of OneShotShelve2. This ends the trust-list alarm's shelving
            // ids.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved
        {
            // The SuppressedOrShelved variable of the trust-list alarm. It has no _Id suffix, so
            // it addresses the variable itself.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id
        {
            // The Id child of the trust-list alarm's SilenceState.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id
        {
            // The Id child of the trust-list alarm's LatchedState.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments
        {
            // Starts the trust-list alarm's version-2 method argument ids, mirroring the
            // certificate-expired block.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments
        {
            // The input argument list of Unsuppress2 on the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
        {
            // The input argument list of RemoveFromService2 on the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments
        {
            // The input argument list of PlaceInService2 on the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments
        {
            // The input argument list of Reset2, the last of the version-2 method ids for this
            // alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
        {
            // An OutputArguments node describing what the trust-list alarm's GetGroupMemberships
            // returns.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState
        {
            // The NormalState variable of the trust-list alarm, with no _Id suffix.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId
        {
            // TrustListId, LastUpdateTime and UpdateFrequency are specific to the trust-list
            // alarm. They take the place of the certificate fields in the other alarm block.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime
        {
            // Identifies the LastUpdateTime variable of the trust-list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency
        {
            // Identifies the UpdateFrequency variable, the last entry of the trust-list alarm
            // block.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments
        {
            // Belongs to DefaultHttpsGroup itself rather than to either alarm. It is the output
            // argument list of the group's GetRejectedList method.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Size.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Size
        {
            // Moves to DefaultUserTokenGroup. The ids that follow belong to its TrustList, which
            // OPC UA models as a file object, starting with the Size variable.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Size!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable
        {
            // Identifies the Writable variable of the user token group's trust list.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable
        {
            // UserWritable is a separate node from Writable. In the OPC UA file model it reflects
            // what the current user may do.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount
        {
            // Identifies the OpenCount variable of the user token group's trust list.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments
        {
            // Open has both an InputArguments and an OutputArguments id. Together they describe
            // what Open accepts and what it returns.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments
        {
            // The output side of Open, separate from its input argument node just above.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments
        {
            // Only an InputArguments id is declared for Close.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments
        {
            // Read has an input list here and an output list in the next property.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments
        {
            // Describes what Read returns, not what it takes.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments
        {
            // Only an InputArguments id is declared for Write.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments!.Value; }
        }

        /// <summary>
        /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments.
        /// </summary>
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments
        {
            // The input argument list of the trust list's GetPosition method. No output id for it
            // follows in this class.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments!.Value; }
        }
    }
}
