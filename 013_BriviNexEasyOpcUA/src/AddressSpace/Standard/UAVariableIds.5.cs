using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// UA Builtin Variable Ids for the
    /// Standard UA Address Space.
    /// </summary>
    public static partial class UAVariableIds
    {
        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_InputNode</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_InputNode
        {
            // This identifier names an instance declaration under the type
            // CertificateGroupFolderType. Reading it gives the type's template node, not a live
            // value. A real certificate group folder's InputNode has its own NodeId, which a
            // client finds by browsing the same path from that folder.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_InputNode.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_SuppressedState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id
        {
            // Every getter in this class returns the Value of a member named "Lazy" followed by
            // the property's own name. Keep both names in step when renaming either one.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
        {
            // [NotNull] comes from JetBrains.Annotations and only informs static analysis. Nothing
            // checks it at run time, so the non-null promise rests entirely on what the backing
            // Value returns.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
        {
            // Each public name is "CertificateGroupFolderType_" followed by the name quoted in the
            // summary. For example,
            // DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState becomes
            // CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
        {
            // For the shelving state machine, CurrentState_Id holds the NodeId of the current
            // state, while CurrentState holds only its localized display name. Compare the Id, not
            // the text, because the text depends on locale.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
        {
            // LastTransition_Id identifies the most recent transition of the shelving state
            // machine rather than the state it led to.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
        {
            // UnshelveTime is a Duration in milliseconds left before the alarm unshelves itself.
            // For example, 60000 means one minute remains.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
        {
            // Names ending in _InputArguments denote the argument list of a method, not a process
            // value. The list describes parameters and does not follow the alarm's state, so one
            // read is enough and monitoring it gains nothing.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
        {
            // TimedShelve2 is the variant that also takes a comment. Its input list differs from
            // TimedShelve's, so the two identifiers are not interchangeable.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
        {
            // This is the argument list of Unshelve2, the comment-taking form of Unshelve.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
        {
            // This is the argument list of OneShotShelve2, the comment-taking form of
            // OneShotShelve.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
        {
            // SuppressedOrShelved is a single Boolean that combines suppression and shelving, so a
            // client can test it instead of reading both state machines.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_SilenceState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
        {
            // SilenceState_Id is the Boolean behind SilenceState and reads true while the alarm is
            // silenced.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SilenceState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_LatchedState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
        {
            // LatchedState_Id is the Boolean behind LatchedState. It stays true after the alarm
            // clears until a reset.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LatchedState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
        {
            // This is the argument list of Suppress2, the comment-taking form of Suppress.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
        {
            // This is the argument list of Unsuppress2, the comment-taking form of Unsuppress.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments
        {
            // This is the argument list of RemoveFromService2, which takes a comment along with
            // the request.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments
        {
            // This is the argument list of PlaceInService2, which takes a comment along with the
            // request.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments
        {
            // This is the argument list of Reset2, the comment-taking form of Reset, which clears
            // a latched alarm.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments
        {
            // Unlike the _InputArguments identifiers, this one describes what GetGroupMemberships
            // returns, not what it accepts.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_NormalState</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_NormalState
        {
            // NormalState holds a NodeId that points at the node whose value counts as normal. It
            // does not hold the normal value itself.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_NormalState.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_ExpirationDate</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ExpirationDate
        {
            // ExpirationDate is the DateTime at which the watched certificate expires. Compare it
            // against UTC time, because OPC UA DateTime values are UTC.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ExpirationDate.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_CertificateType</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_CertificateType
        {
            // CertificateType holds a NodeId naming the kind of certificate being watched, not the
            // certificate data.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_CertificateType.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_CertificateExpired_Certificate</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Certificate
        {
            // Certificate holds the watched certificate as a ByteString in DER encoding.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Certificate.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_EventId</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EventId
        {
            // EventId is a ByteString that is new for every event notification. Acknowledge and
            // Confirm must be given the latest one, so a stale EventId is rejected.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EventId.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_EventType</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EventType
        {
            // EventType holds the NodeId of the event's type, which a client can use to filter
            // notifications.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EventType.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_SourceNode</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SourceNode
        {
            // SourceNode holds the NodeId of the node that raised the event. That NodeId differs
            // from this identifier, which belongs to the type definition.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SourceNode.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_SourceName</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SourceName
        {
            // SourceName is display text for the source. Use SourceNode when an exact match is
            // needed.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SourceName.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Time</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Time
        {
            // Time is when the event occurred at its source. ReceiveTime is when the server
            // learned of it, so the two can differ.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Time.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime
        {
            // ReceiveTime is stamped by the server, so ordering events by it reflects arrival at
            // the server, not occurrence.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Message</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Message
        {
            // Message is LocalizedText meant for display. Its wording varies by locale and must
            // not be parsed.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Message.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Severity</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Severity
        {
            // Severity is a UInt16 from 1 to 1000, where a higher number means more urgent. For
            // example, 800 outranks 200.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Severity.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId
        {
            // ConditionClassId holds a NodeId that groups conditions by class. Filter on it rather
            // than on ConditionClassName.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName
        {
            // ConditionClassName is the display name that matches ConditionClassId.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ConditionName</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionName
        {
            // ConditionName distinguishes conditions that share a source. It is text, not a
            // NodeId.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConditionName.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_BranchId</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_BranchId
        {
            // BranchId is a null NodeId on the main condition and non-null only on branches, so a
            // null value marks the current state.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_BranchId.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Retain</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Retain
        {
            // Retain is true while the condition remains of interest to clients. A condition
            // refresh reports only conditions with Retain set.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Retain.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_EnabledState</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EnabledState
        {
            // EnabledState holds display text. Its Boolean counterpart is EnabledState_Id.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EnabledState.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id
        {
            // EnabledState_Id is false while the condition is disabled. During that time the
            // condition reports no state changes.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Quality</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Quality
        {
            // Quality is a StatusCode that reflects how reliable the data behind the condition is,
            // separate from the alarm state.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Quality.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp
        {
            // Quality_SourceTimestamp records when Quality last changed, not when it was read.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_LastSeverity</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity
        {
            // LastSeverity keeps the previous Severity, so a client can see whether urgency rose
            // or fell.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
        {
            // LastSeverity_SourceTimestamp records when LastSeverity last changed.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Comment</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Comment
        {
            // Comment holds only the most recent comment. Earlier comments are replaced, not
            // appended.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Comment.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp
        {
            // Comment_SourceTimestamp records when Comment was last set.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ClientUserId</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId
        {
            // ClientUserId names the user linked to the latest comment or acknowledgement. It is
            // text and is not verified here.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments
        {
            // The argument list of AddComment pairs an EventId with a comment, so the comment
            // attaches to one specific notification.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_AckedState</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_AckedState
        {
            // AckedState holds display text. Its Boolean counterpart is AckedState_Id.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_AckedState.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id
        {
            // AckedState_Id is false until the condition is acknowledged, and it becomes false
            // again on a new activation.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id
        {
            // ConfirmedState_Id is the Boolean behind ConfirmedState. Confirmation is a separate
            // step that follows acknowledgement.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments
        {
            // The argument list of Acknowledge takes an EventId and a comment. The EventId must
            // match the latest notification.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments
        {
            // The argument list of Confirm takes an EventId and a comment, like Acknowledge.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ActiveState</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ActiveState
        {
            // ActiveState holds display text. Its Boolean counterpart is ActiveState_Id.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ActiveState.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id
        {
            // ActiveState_Id is true while the alarm condition currently holds.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_InputNode</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_InputNode
        {
            // This InputNode belongs to the trust-list alarm. It is distinct from the
            // certificate-expired InputNode, even though the two paths look alike apart from one
            // segment.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_InputNode.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id
        {
            // The TrustListOutOfDate alarm repeats the CertificateExpired layout, but every
            // identifier differs. Swapping the middle segment selects a different node.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id
        {
            // OutOfServiceState_Id is the Boolean that reads true while the trust-list alarm is
            // out of service.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState
        {
            // CurrentState is locale-dependent display text. Use CurrentState_Id for comparisons.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
        {
            // CurrentState_Id holds the NodeId of the trust-list alarm's current shelving state.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
        {
            // LastTransition_Id identifies the trust-list alarm's most recent shelving transition.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
        {
            // UnshelveTime is in milliseconds. For example, 300000 means the trust-list alarm
            // unshelves in five minutes.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
        {
            // This argument list belongs to TimedShelve without a comment. Do not confuse it with
            // TimedShelve2 below.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
        {
            // TimedShelve2 adds a comment to TimedShelve, so its argument list is longer.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
        {
            // This is the argument list of Unshelve2 for the trust-list alarm.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
        {
            // This is the argument list of OneShotShelve2 for the trust-list alarm.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved
        {
            // SuppressedOrShelved gives one Boolean for whether the trust-list alarm is suppressed
            // or shelved.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id
        {
            // SilenceState_Id is true while the trust-list alarm is silenced.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id
        {
            // LatchedState_Id stays true after the trust-list alarm clears until a reset.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments
        {
            // This is the argument list of Suppress2 for the trust-list alarm.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments
        {
            // This is the argument list of Unsuppress2 for the trust-list alarm.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
        {
            // This is the argument list of RemoveFromService2 for the trust-list alarm.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments
        {
            // This is the argument list of PlaceInService2 for the trust-list alarm.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments
        {
            // This is the argument list of Reset2, which clears the trust-list alarm's latched
            // state.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
        {
            // This is the output list of GetGroupMemberships for the trust-list alarm.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_NormalState</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_NormalState
        {
            // NormalState points at the node that holds the normal value, not at the value itself.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_NormalState.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_TrustListId</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_TrustListId
        {
            // TrustListId holds the NodeId of the trust list that this alarm watches.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_TrustListId.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime
        {
            // LastUpdateTime is the time the watched trust list was last updated. The alarm
            // compares it against UpdateFrequency.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency
        {
            // UpdateFrequency is a Duration in milliseconds. For example, 86400000 is one day, so
            // a trust list last updated more than 24 hours ago counts as out of date.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultHttpsGroup_GetRejectedList_OutputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_GetRejectedList_OutputArguments
        {
            // This identifier describes what GetRejectedList returns, which is a list of
            // certificates. It is not the list itself.
            get => LazyCertificateGroupFolderType_DefaultHttpsGroup_GetRejectedList_OutputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_Size</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Size
        {
            // Size is the trust list file's length in bytes, as a UInt64.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Size.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_Writable</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Writable
        {
            // Writable tells whether the trust list file can be written at all. UserWritable
            // narrows that to the current user.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Writable.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_UserWritable</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_UserWritable
        {
            // UserWritable can be false even when Writable is true, because it reflects the
            // session user's rights.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_UserWritable.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_OpenCount</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_OpenCount
        {
            // OpenCount is the number of file handles currently open on the trust list. Handles
            // that are never closed keep it raised.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_OpenCount.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_Open_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Open_InputArguments
        {
            // Open takes a mode bitmask: Read is 1, Write is 2, EraseExisting is 4 and Append is
            // 8. For example, 6 means Write combined with EraseExisting.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Open_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_Open_OutputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Open_OutputArguments
        {
            // Open returns a UInt32 file handle. Read, Write, GetPosition, SetPosition and Close
            // all require that handle.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Open_OutputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_Close_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Close_InputArguments
        {
            // Close takes the handle returned by Open or OpenWithMasks. After Close, that handle
            // is no longer valid.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Close_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_Read_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Read_InputArguments
        {
            // Read takes a handle and a byte count to read from the current position.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Read_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_Read_OutputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Read_OutputArguments
        {
            // Read returns the bytes as a ByteString. Near the end of the file it may return fewer
            // bytes than requested.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Read_OutputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_Write_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Write_InputArguments
        {
            // Write takes a handle and the bytes to write at the current position.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_Write_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_GetPosition_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments
        {
            // GetPosition takes a file handle and reports that handle's position.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments
        {
            // GetPosition returns the position as a UInt64 byte offset.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_SetPosition_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments
        {
            // SetPosition takes a handle and a UInt64 byte offset for the next Read or Write.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_LastUpdateTime</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_LastUpdateTime
        {
            // LastUpdateTime records when this trust list's content last changed.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_LastUpdateTime.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments
        {
            // OpenWithMasks takes a UInt32 mask that selects which parts of the trust list to
            // read.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments.Value;
        }

        /// <summary>
        /// The NodeId of the UA Variable named <c>DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments</c>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The name of the variable was qualified based on a special variable name qualification
        /// algorithm.
        /// </para>
        /// </remarks>
        [NotNull]
        public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments
        {
            // OpenWithMasks returns a file handle, which is closed with Close like a handle from
            // Open.
            get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments.Value;
        }
    }
}
