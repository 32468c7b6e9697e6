/*
 * Exposes node identifiers, as static read-only properties, for variables beneath the
 * DefaultHttpsGroup certificate group of the OPC UA server configuration type. They cover its
 * trust list method arguments, supported certificate types and rejected-list output, and the
 * fields of its certificate expiration and trust-list-out-of-date alarm instances. Each getter
 * only returns the Value of a member named the same with a Lazy prefix and computes or checks
 * nothing itself. The JetBrains NotNull attribute tells static analysis that callers need no null
 * check, but it adds no runtime check. The getters are independent and need no call order.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    public static partial class UAVariableIds
    {
        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
        {
            // A client reads the node behind this id to learn OpenWithMasks' inputs before calling
            // it. Its value is an Argument array that gives the name, data type and rank of each
            // input, including the mask that selects which trust list parts to open.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
        {
            // Argument descriptions for OpenWithMasks' output, the file handle. The client must
            // keep that handle and pass it to later reads and to CloseAndUpdate on the same trust
            // list.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
        {
            // Argument descriptions for CloseAndUpdate's input, the file handle returned by an
            // earlier open call. Renaming this property or its Lazy counterpart without the other
            // breaks the build, because the pair is matched only by name.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
        {
            // Describes CloseAndUpdate's output, a Boolean that tells the client whether
            // ApplyChanges must still be called before the updated trust list takes effect.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
        {
            // Describes AddCertificate's inputs: the encoded certificate, and a Boolean that
            // chooses whether it goes to the trusted list or the issuer list.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
        {
            // Describes RemoveCertificate's inputs. They identify the certificate by thumbprint
            // and carry the same trusted-or-issuer flag that AddCertificate takes.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateTypes
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateTypes
        {
            // Id of the variable that holds, as an array of NodeIds, the certificate types this
            // group accepts. A read returns several entries when the group allows more than one
            // key type.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateTypes.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments
        {
            // Describes GetRejectedList's output, an array of certificates the server has
            // rejected. An administrator can inspect them and then add one to the trust list with
            // AddCertificate.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId
        {
            // From here on, the ids address fields of the certificate expiration alarm instance.
            // EventId holds a server-generated byte string that is new for each event, and
            // Acknowledge, Confirm and AddComment take it to name one exact notification.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType
        {
            // Holds the NodeId of the event type. An event filter uses it to tell these alarm
            // notifications apart from other events raised by the same source.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode
        {
            // NodeId of the node that raised the event. Subscribers use it with SourceName to
            // group notifications by origin.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName
        {
            // Display text that names the event source. It mirrors SourceNode for people, so code
            // that matches sources should compare SourceNode instead.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time
        {
            // Time the source says the condition changed. Subtracting it from ReceiveTime gives
            // the delivery delay; for example, 10:00:00 against 10:00:02 means a two-second lag.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime
        {
            // Time the server received the event. It can lag Time when the source reports through
            // intermediate layers.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message
        {
            // Message for operators, held as localized text, so clients asking in different
            // locales may see different wording for the same event.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity
        {
            // Urgency of the event on the standard 1 to 1000 scale, where a larger number means
            // more urgent. LastSeverity keeps the value it replaced.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId
        {
            // NodeId that classifies the condition by domain. Clients can filter alarms by class
            // without parsing any names.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName
        {
            // Display name that pairs with ConditionClassId. Filter on the Id, because this name
            // is localized text.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId
        {
            // Optional sub-classification ids that refine ConditionClassId. The variable can hold
            // more than one entry.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName
        {
            // Names that correspond entry for entry to the ConditionSubClassId values, for display
            // only.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName
        {
            // Name of the condition instance. It tells this condition apart when one source
            // carries several conditions.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId
        {
            // BranchId is null for the condition's current state. It is non-null only on preserved
            // earlier states that still await acknowledgment or confirmation.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain
        {
            // When Retain is true, the condition is still of interest and is sent again on a
            // condition refresh. When it is false, clients may drop the condition from their alarm
            // lists.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState
        {
            // EnabledState is a two-state variable whose value is display text. Code should read
            // the Id child below to get the Boolean.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id
        {
            // Boolean behind EnabledState. While it is false, the server reports no state changes
            // for this condition other than being disabled.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality
        {
            // Status code that states how reliable the inputs driving the condition are. It is
            // separate from whether the alarm itself is active.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp
        {
            // Records when Quality last changed, so clients can tell a change apart from a mere
            // read of an unchanged value.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity
        {
            // Severity before the latest change. Comparing it with Severity shows the trend; for
            // example, 300 followed by 700 means the alarm escalated.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp
        {
            // Records when LastSeverity was last updated, which is also when Severity last
            // changed.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment
        {
            // Text of the last comment supplied through AddComment, Acknowledge or Confirm. Each
            // new comment replaces the previous one rather than adding to it.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp
        {
            // Records when Comment last changed. It moves with each comment-carrying method call.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId
        {
            // Identity of the user who last changed the condition through a method call, such as
            // acknowledging or commenting.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments
        {
            // Describes AddComment's inputs: the EventId of the notification being commented on
            // and the comment text. The EventId has to match an event the server issued.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState
        {
            // AckedState turns false when the alarm needs acknowledgment and true after
            // Acknowledge. This variable holds its text form.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id
        {
            // Boolean form of AckedState, easier to test in code than the localized text.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id
        {
            // Boolean form of ConfirmedState, which becomes true when Confirm succeeds after an
            // acknowledgment.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments
        {
            // Describes Acknowledge's inputs, the EventId and a comment. Tying the call to one
            // EventId keeps a client working from an old notification from acknowledging a newer
            // state by accident.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments
        {
            // Describes Confirm's inputs, which have the same EventId-plus-comment shape as
            // Acknowledge.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState
        {
            // Text form of ActiveState. The alarm is active while its certificate condition
            // currently holds.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id
        {
            // Boolean form of ActiveState, true while the alarm is active.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode
        {
            // NodeId of the variable whose value the alarm evaluates. It may be null when no
            // single input drives the alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id
        {
            // Boolean form of SuppressedState, true while system conditions suppress the alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
        {
            // Boolean form of OutOfServiceState, true after the alarm has been removed from
            // service, for example through RemoveFromService2.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
        {
            // Current state of the shelving state machine, which is unshelved, timed shelved or
            // one-shot shelved.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
        {
            // NodeId of the current shelving state. Unlike the text value, it stays the same
            // across locales, so code should compare this.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
        {
            // NodeId of the last shelving transition taken, such as moving from unshelved to timed
            // shelved.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
        {
            // Remaining time in milliseconds before a shelved alarm unshelves itself. For example,
            // shelving for 60000 and reading 15000 later gives about 45000.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
        {
            // Describes TimedShelve's input, the shelving duration in milliseconds, which later
            // counts down in UnshelveTime.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
        {
            // Describes TimedShelve2's inputs, which add a comment to the duration that
            // TimedShelve takes.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
        {
            // Describes Unshelve2's input, a comment that is recorded when the alarm is unshelved.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
        {
            // Describes OneShotShelve2's input, a comment. One-shot shelving lasts until the alarm
            // next becomes inactive, not for a set duration.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
        {
            // Boolean that is true when the alarm is suppressed or shelved, one flag a display can
            // filter on.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
        {
            // Boolean form of SilenceState, true once the alarm's audible annunciation has been
            // silenced.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
        {
            // Boolean form of LatchedState. A latched alarm stays active after its cause clears
            // until Reset2 is called.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
        {
            // Describes Suppress2's input, a comment stored with the suppression.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
        {
            // Describes Unsuppress2's input, a comment stored when suppression is lifted.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments
        {
            // Describes RemoveFromService2's input, a comment. A successful call sets
            // OutOfServiceState's Id to true.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments
        {
            // Describes PlaceInService2's input, a comment. The call reverses RemoveFromService2.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments
        {
            // Describes Reset2's input, a comment. Resetting clears a latched alarm so it can
            // return to normal.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments
        {
            // Describes GetGroupMemberships' output, an array of NodeIds for the alarm groups this
            // alarm belongs to.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState
        {
            // Holds the NodeId of the state regarded as normal. The off-normal alarm is active
            // whenever its input differs from that state.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate
        {
            // Expiration date of the monitored certificate. The alarm compares it with the current
            // time to decide whether to become active.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType
        {
            // NodeId of the monitored certificate's type, one of the types listed in
            // CertificateTypes.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate
        {
            // The monitored certificate itself as a byte string, letting a client identify exactly
            // which certificate is near expiry.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId
        {
            // From here on, the ids address the trust-list-out-of-date alarm instance. Its
            // EventId, like the expiration alarm's, is new for each event and keys Acknowledge and
            // Confirm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType
        {
            // NodeId of this alarm's event type, which filters use to pick out trust list
            // staleness from other events.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode
        {
            // NodeId of the node that raised this trust list alarm.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName
        {
            // Display text for this alarm's source. Matching code should use SourceNode, because
            // this text is for people.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time
        {
            // Time the source says the trust list condition changed.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime
        {
            // Time the server received this event. Subtracting Time from it gives the delivery
            // delay.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message
        {
            // Localized operator message for this alarm, which may differ in wording by client
            // locale.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity
        {
            // Urgency from 1 to 1000 for the stale trust list alarm, where a higher value means
            // more urgent.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId
        {
            // NodeId that classifies this condition by domain, the stable key for class filters.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName
        {
            // Localized display name paired with ConditionClassId.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId
        {
            // Optional sub-classification ids that refine this condition's class.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName
        {
            // Names that correspond entry for entry to ConditionSubClassId.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName
        {
            // Name that tells this condition apart from others on the same source.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId
        {
            // Null for the condition's current state, non-null only on preserved earlier states
            // that still await a response.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain
        {
            // While true, a condition refresh sends this alarm again. When it is false, clients
            // may drop it from their lists.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState
        {
            // Text form of EnabledState. The Boolean is in the Id child below.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id
        {
            // Boolean of EnabledState. When it is false, the server reports no changes for this
            // alarm other than being disabled.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality
        {
            // Status code for how reliable the data driving the trust list condition is, separate
            // from the alarm's own state.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp
        {
            // Records when this alarm's Quality last changed.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity
        {
            // Prior Severity value, so comparing it with Severity shows whether urgency rose or
            // fell.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
        {
            // Records when LastSeverity, and so Severity, last changed.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment
        {
            // Last comment supplied through a comment-carrying method call. Each new one
            // overwrites it.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp
        {
            // Records when this alarm's Comment last changed.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId
        {
            // Identity of the user who last changed this condition through a method call.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments
        {
            // Describes AddComment's inputs for this alarm: the EventId of the notification and
            // the comment text.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
        }

        // === ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState
        [NotNull]
        public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState
        {
            // Text form of AckedState for the trust list alarm. It is false while acknowledgment
            // is pending and true after Acknowledge succeeds.
            get { return LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState.Value; }
        }
    }
}
