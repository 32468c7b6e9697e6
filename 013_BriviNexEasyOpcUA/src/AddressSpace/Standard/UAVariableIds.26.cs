using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

public static partial class UAVariableIds
{
    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time
    {
        // Node id for the Time variable of the TrustListOutOfDate alarm under
        // DefaultApplicationGroup. The getter computes nothing, so any change to which UANodeId
        // comes back belongs in the Lazy-prefixed field. The id only locates the node; reading
        // that node returns the time the event occurred.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime
    {
        // ReceiveTime is when the server received the event, as opposed to Time above, so reading
        // both through these ids shows delivery lag, e.g. Time 10:00:00.000 and ReceiveTime
        // 10:00:00.250 gives 250 ms.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message
    {
        // Id of the alarm's Message, a LocalizedText, so code that shows alarm text should expect
        // a locale and text pair rather than a plain string.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity
    {
        // Id of Severity, whose values run from 1 to 1000; LastSeverity holds the previous value,
        // so Severity 800 with LastSeverity 500 means the severity rose.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId
    {
        // Id of ConditionClassId, a variable whose value is itself a NodeId naming the condition
        // class; that read value is not the UANodeId this property returns, which only locates the
        // variable.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName
    {
        // Id of ConditionClassName, the LocalizedText companion of ConditionClassId; the two are
        // separate nodes, so a client wanting both must request both ids.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName
    {
        // Id of ConditionName. Because the path runs through the ApplicationName placeholder of a
        // type, this id locates the declaration within ProvisionableDeviceType; a concrete
        // device's own node is reached by browsing that device along the same names.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId
    {
        // Id of BranchId; a null value marks the main condition branch and a non-null value a kept
        // earlier state, so event-handling code should check it before treating a notification as
        // the current state.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain
    {
        // Id of Retain, a Boolean that is true while the condition is still of interest to
        // clients; condition refresh resends only conditions whose Retain is true.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState
    {
        // Id of EnabledState, a two-state variable whose value is text such as Enabled or
        // Disabled; code needing a flag should read EnabledState_Id rather than parse this text.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id
    {
        // Id of the Boolean Id under EnabledState, true meaning enabled. The _Id ids under
        // AckedState, ConfirmedState, ActiveState, SuppressedState, OutOfServiceState,
        // SilenceState and LatchedState follow the same Boolean pattern; the ShelvingState ones do
        // not.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality
    {
        // Id of Quality, a StatusCode about the alarm's source data; it is separate from the
        // status of the read itself, so a successful read can still return a Bad quality value.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp
    {
        // Id of the SourceTimestamp property under Quality, telling when the quality last changed;
        // it is a distinct node, so it must be requested on its own.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity
    {
        // Id of LastSeverity, the Severity value before the latest change; e.g. Severity 800 with
        // LastSeverity 500 means the severity went up by 300.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    {
        // Id of the SourceTimestamp property under LastSeverity, which records when the last
        // severity change took place.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment
    {
        // Id of Comment, the LocalizedText last attached to the condition; its value changes when
        // methods such as AddComment, Acknowledge or Confirm pass a comment, whose argument ids
        // appear in this class.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp
    {
        // Id of the SourceTimestamp under Comment, giving when the comment last changed, which
        // lets a client match a comment to the call that set it.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId
    {
        // Id of ClientUserId, a String naming the user behind the last comment or acknowledgement.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments
    {
        // Id of AddComment's InputArguments property; its value is an Argument array describing
        // the call's parameters, an EventId ByteString and a LocalizedText comment, so a client
        // can check the signature before calling.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState
    {
        // Id of AckedState, the text form of the acknowledged state; AckedState_Id gives the
        // Boolean, where false means the alarm still waits for Acknowledge.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id
    {
        // Id of the Boolean under AckedState; a successful Acknowledge call turns it true for the
        // acknowledged branch.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id
    {
        // Id of the Boolean under ConfirmedState; confirmation follows acknowledgement, so a
        // normal sequence sees AckedState_Id true first and ConfirmedState_Id true after Confirm.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments
    {
        // Id of Acknowledge's InputArguments: the EventId of the event being acknowledged and a
        // comment. The EventId must be one the server reported, so a client takes it from the
        // received event before calling.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments
    {
        // Id of Confirm's InputArguments, the same EventId and comment pair as Acknowledge, so one
        // argument-building routine can serve both methods.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState
    {
        // Id of ActiveState, the text form of whether this alarm is active, which here means the
        // watched trust list is treated as out of date.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id
    {
        // Id of the Boolean under ActiveState; together with AckedState_Id it separates
        // active-unacknowledged from active-acknowledged alarms.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode
    {
        // Id of InputNode, whose value is the NodeId of the node the alarm evaluates, so that
        // value and not this id is what a client follows to reach the input.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id
    {
        // Id of the Boolean under SuppressedState; it is one of the states summed up by
        // SuppressedOrShelved.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id
    {
        // Id of the Boolean under OutOfServiceState, set by RemoveFromService2 and cleared by
        // PlaceInService2, whose argument ids appear in this class.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState
    {
        // Id of ShelvingState's CurrentState, a LocalizedText naming the shelving state machine's
        // present state, such as Unshelved, TimedShelved or OneShotShelved.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
    {
        // Id of CurrentState's Id property; unlike the Boolean _Id nodes, its value is the NodeId
        // of the current state, so compare it with node ids, not true or false.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
    {
        // Id of LastTransition's Id property, a NodeId naming the most recent shelving transition,
        // for example from Unshelved to TimedShelved.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
    {
        // Id of UnshelveTime, a Duration in milliseconds left before a shelve lapses; e.g. after
        // TimedShelve with 60000 ms, a read 15 seconds later gives about 45000.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
    {
        // Id of TimedShelve's InputArguments, a single ShelvingTime Duration; the value passed is
        // where UnshelveTime starts counting down.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
    {
        // Id of TimedShelve2's InputArguments, which add a comment to the ShelvingTime of
        // TimedShelve, so a client moving between the two must supply the extra argument.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
    {
        // Id of Unshelve2's InputArguments, which carry a comment for the unshelve call.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
    {
        // Id of OneShotShelve2's InputArguments, a comment only; unlike TimedShelve, no duration
        // is passed.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved
    {
        // Id of SuppressedOrShelved, a Boolean true when the alarm is suppressed or shelved; a
        // display filter can read this one node instead of checking each state.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id
    {
        // Id of the Boolean under SilenceState, which concerns silencing the alarm's annunciation
        // and leaves its active and acknowledged states as they are.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id
    {
        // Id of the Boolean under LatchedState; a latched alarm stays latched after its input
        // returns to normal until Reset2 is called.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments
    {
        // Id of Suppress2's InputArguments, a comment; a successful call sets SuppressedState_Id
        // true.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments
    {
        // Id of Unsuppress2's InputArguments, the comment-only counterpart of Suppress2.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
    {
        // Id of RemoveFromService2's InputArguments, a comment; the call sets OutOfServiceState_Id
        // true.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments
    {
        // Id of PlaceInService2's InputArguments, a comment; the call reverses RemoveFromService2.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments
    {
        // Id of Reset2's InputArguments, a comment; Reset2 clears a latched alarm, turning
        // LatchedState_Id false.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
    {
        // Id of GetGroupMemberships' OutputArguments, an array of NodeIds of the alarm groups this
        // alarm belongs to.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState
    {
        // Id of NormalState, whose value is itself a node reference, so it is read and compared as
        // a NodeId rather than as text.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId
    {
        // Id of TrustListId, whose value is the NodeId of the trust list this alarm watches;
        // following that value leads to the trust list whose freshness drives the alarm.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime
    {
        // Id of the alarm's LastUpdateTime, when the watched trust list was last updated; with
        // UpdateFrequency it decides activation, e.g. a last update at 08:00 and a 24-hour
        // frequency make the alarm active after 08:00 the next day.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency
    {
        // Id of UpdateFrequency, a Duration in milliseconds; 86400000 means once every 24 hours,
        // the interval used in the LastUpdateTime example.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_GetRejectedList_OutputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_GetRejectedList_OutputArguments
    {
        // Id of GetRejectedList's OutputArguments on DefaultApplicationGroup, a single ByteString
        // array of certificates the group rejected; it is the last DefaultApplicationGroup id here
        // before the DefaultHttpsGroup ids begin.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_GetRejectedList_OutputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Size
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Size
    {
        // Id of the HTTPS group's TrustList Size, a UInt64 byte count of the trust list file; a
        // client reading it all can plan Read calls, e.g. 10000 bytes in chunks of 4096 takes
        // three calls.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Size.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Writable
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Writable
    {
        // Id of Writable, a Boolean saying whether the file can be written at all; UserWritable
        // narrows this to the session's user, so both must be true before opening for writing.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Writable.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable
    {
        // Id of UserWritable; a user may see Writable true but UserWritable false, and then an
        // Open for writing is expected to fail for that session.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount
    {
        // Id of OpenCount, a UInt16 of currently open handles; a value above zero after all of a
        // client's Close calls points to a handle still open elsewhere.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments
    {
        // Id of Open's InputArguments, a single Byte mode of bit flags (Read 1, Write 2,
        // EraseExisting 4, Append 8); e.g. mode 6 asks for write with erase.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments
    {
        // Id of Open's OutputArguments, the UInt32 file handle that later Read, Write,
        // GetPosition, SetPosition and Close calls on this file take as their first argument.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments
    {
        // Id of Close's InputArguments, just the file handle; after Close that handle no longer
        // works for Read or Write.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments
    {
        // Id of Read's InputArguments, the file handle and an Int32 Length of bytes wanted; fewer
        // bytes can come back near the end of the file.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments
    {
        // Id of Read's OutputArguments, a ByteString of data; an empty result marks the end of the
        // file, which is how a chunked read loop knows to stop.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments
    {
        // Id of Write's InputArguments, the file handle and a ByteString written at the current
        // position; the handle must come from an Open that asked for write mode.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments
    {
        // Id of GetPosition's InputArguments, the file handle whose position is requested.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments
    {
        // Id of GetPosition's OutputArguments, a UInt64 byte offset; e.g. after reading 4096 bytes
        // from the start it reports 4096.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments
    {
        // Id of SetPosition's InputArguments, the file handle and a UInt64 position; setting 0
        // rewinds so the file can be read again without reopening.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime
    {
        // Id of the TrustList's own LastUpdateTime; it belongs to the HTTPS group's trust list and
        // is distinct from the alarm's LastUpdateTime though the names end alike.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
    {
        // Id of OpenWithMasks' InputArguments, a UInt32 mask choosing which trust list parts to
        // open (TrustedCertificates 1, TrustedCrls 2, IssuerCertificates 4, IssuerCrls 8); e.g.
        // mask 5 opens trusted and issuer certificates only.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
    {
        // Id of OpenWithMasks' OutputArguments, a file handle used with Read and Close just like
        // the one from Open.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
    {
        // Id of CloseAndUpdate's InputArguments, the handle of a trust list opened for writing;
        // closing this way asks the server to apply the new content instead of only closing.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
    {
        // Id of CloseAndUpdate's OutputArguments, a Boolean ApplyChangesRequired; true means the
        // new trust list takes effect only after a separate ApplyChanges call.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
    {
        // Id of AddCertificate's InputArguments, a certificate ByteString and an
        // IsTrustedCertificate Boolean; the call adds one certificate without the open, write and
        // CloseAndUpdate sequence.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
    {
        // Id of RemoveCertificate's InputArguments, a thumbprint String and the same
        // IsTrustedCertificate flag, so removal names a certificate by thumbprint rather than by
        // its bytes.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateTypes
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateTypes
    {
        // Id of the HTTPS group's CertificateTypes, an array of NodeIds naming the certificate
        // types the group manages.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateTypes.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId
    {
        // Id of EventId on the group's CertificateExpired alarm, a ByteString identifying one
        // event; that value is what gets passed as the EventId argument when acknowledging the
        // alarm.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId.Value; }
    }

    // ------------------------------------------------------------
    // Variable: ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType
    // ------------------------------------------------------------

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType
    {
        // Id of EventType on the CertificateExpired alarm, whose value is the NodeId of the
        // event's type; a subscriber can filter on it to pick these expiration events out from
        // others.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType.Value; }
    }
}
