using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Contains <see cref="UANodeId"/> constants for all <see cref="UAVariableNode"/> node identifiers
/// from the <c>Standard</c> namespace.
/// </summary>
public static partial class UAVariableIds
{
    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>CertificateType</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType
    {
        // The getter keeps no state of its own and returns the backing field's Value on every
        // read. Creating the id and reusing it afterwards are both left to that field. The
        // [NotNull] promise above holds only as long as that Value can never be null, because
        // callers that trust the attribute skip their own null checks.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Certificate</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate
    {
        // Certificate and CertificateType both sit under CertificateExpired. They belong to the
        // DefaultApplicationGroup but not to the TrustListOutOfDate fields that follow, even
        // though both groups share the same prefix up to the group name.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>EventId</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId
    {
        // This is the first of the TrustListOutOfDate fields. Every property from here down to
        // UpdateFrequency shares the DefaultApplicationGroup_TrustListOutOfDate prefix and differs
        // only in the trailing segments.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>EventType</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>SourceNode</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode
    {
        // Every getter names its backing field by hand. A getter pasted with another property's
        // backing field still compiles and quietly returns the wrong node, so the Lazy-prefixed
        // name must end in exactly the same path as the property.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>SourceName</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Time</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ReceiveTime</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Message</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Severity</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ConditionClassId</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId
    {
        // ConditionClassId and ConditionClassName are separate fields. The SubClass pair below
        // follows the same shape under a different name.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ConditionClassName</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ConditionSubClassId</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassId
    {
        // ConditionSubClassId differs from ConditionClassId above only by the SubClass segment,
        // but it is a separate node.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassId.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ConditionSubClassName</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassName
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassName.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ConditionName</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName
    {
        // ConditionName is its own field, distinct from the ConditionClassName and
        // ConditionSubClassName fields above.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>BranchId</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Retain</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>EnabledState</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState
    {
        // EnabledState and EnabledState_Id come in a pair, with the state and its Id child
        // identified separately. AckedState and ActiveState below follow the same pattern.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>EnabledState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id
    {
        // EnabledState_Id keeps the underscore path of the property name. It is the Id beneath
        // EnabledState and a different node from the EnabledState property just above, so the two
        // ids are not interchangeable.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Quality</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality
    {
        // Quality and Quality_SourceTimestamp come in a pair: the value itself and its timestamp
        // child each get their own identifier.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Quality_SourceTimestamp</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp
    {
        // Quality_SourceTimestamp, LastSeverity_SourceTimestamp and Comment_SourceTimestamp each
        // name the SourceTimestamp under their own parent. They share a leaf but are three
        // distinct nodes.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>LastSeverity</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>LastSeverity_SourceTimestamp</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    {
        // This is the SourceTimestamp beneath LastSeverity. Only the middle segment separates it
        // from the Quality and Comment timestamps.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Comment</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Comment_SourceTimestamp</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp
    {
        // This is the SourceTimestamp beneath Comment. It is a different node from the Comment
        // property just above.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ClientUserId</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>AddComment_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments
    {
        // This is the argument variable of AddComment under TrustListOutOfDate. Like every
        // InputArguments property in this class, it names a variable, not the method.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>AckedState</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState
    {
        // AckedState and AckedState_Id are separate nodes, just as EnabledState and its Id are.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>AckedState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id
    {
        // This is the Id beneath AckedState. ConfirmedState_Id, which follows, is a different
        // node.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ConfirmedState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Acknowledge_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments
    {
        // Acknowledge and Confirm below each have their own argument variable. One id cannot stand
        // in for the other.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Confirm_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ActiveState</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState
    {
        // ActiveState and ActiveState_Id are separate nodes. The Id one follows directly.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ActiveState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>InputNode</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>SuppressedState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id
    {
        // Like the other _Id properties, this names the Id beneath SuppressedState.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>OutOfServiceState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id
    {
        // This is the Id beneath OutOfServiceState. It follows the same underscore path form as
        // the other state ids.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ShelvingState_CurrentState</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ShelvingState_CurrentState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
    {
        // This is the Id beneath CurrentState, not ShelvingState_CurrentState itself, which is the
        // property above.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ShelvingState_LastTransition_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
    {
        // ShelvingState_LastTransition_Id sits three levels below TrustListOutOfDate. It differs
        // from ShelvingState_CurrentState_Id only in the middle segment.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ShelvingState_UnshelveTime</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ShelvingState_TimedShelve_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ShelvingState_TimedShelve2_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
    {
        // TimedShelve2 and TimedShelve have separate argument variables. The trailing 2 is part of
        // the node name and selects a different node.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ShelvingState_Unshelve2_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
    {
        // The trailing 2 belongs to the method name, so Unshelve2's arguments are a node of their
        // own.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>ShelvingState_OneShotShelve2_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
    {
        // This is OneShotShelve2's argument list. The 2 is part of the name, as with TimedShelve2
        // above.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>SuppressedOrShelved</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved
    {
        // SuppressedOrShelved is a single field with no _Id child in this class.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>SilenceState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id
    {
        // This is the Id beneath SilenceState. LatchedState_Id below is a different node with the
        // same leaf.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>LatchedState_Id</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Suppress2_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments
    {
        // The 2 is part of the method name Suppress2. Unsuppress2 below has its own argument
        // variable.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Unsuppress2_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>RemoveFromService2_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
    {
        // RemoveFromService2 and PlaceInService2 below each have their own argument variable, with
        // the 2 kept as part of the name.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>PlaceInService2_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Reset2_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments
    {
        // The 2 in Reset2 is part of the method name and picks out a node of its own.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>GetGroupMemberships_OutputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
    {
        // This is an output-argument list, unlike the input-argument properties around it. It is
        // still a variable id, not the GetGroupMemberships method.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>NormalState</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState
    {
        // NormalState is the last field before the trust-list-specific ones: TrustListId,
        // LastUpdateTime and UpdateFrequency.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>TrustListId</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId
    {
        // This TrustListId is a field of the TrustListOutOfDate alarm under
        // DefaultApplicationGroup. It does not identify the DefaultHttpsGroup trust list, whose
        // members start after UpdateFrequency.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>LastUpdateTime</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime
    {
        // The summary names only LastUpdateTime, the same leaf as the DefaultHttpsGroup trust-list
        // property further down. The two are different nodes. Only the
        // DefaultApplicationGroup_TrustListOutOfDate part of the property name tells them apart,
        // so pick by the full name, not by the summary.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>UpdateFrequency</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency
    {
        // UpdateFrequency is the last TrustListOutOfDate field. The next property moves to the
        // DefaultHttpsGroup trust list.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Size</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Size
    {
        // From here on, the path switches from DefaultApplicationGroup to DefaultHttpsGroup, and
        // from alarm fields to the members of that group's TrustList.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Size.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Writable</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Writable
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Writable.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>UserWritable</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable
    {
        // Writable and UserWritable are separate nodes. An id for one does not answer for the
        // other.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>OpenCount</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount
    {
        // OpenCount is a member of the DefaultHttpsGroup trust list. It has no counterpart among
        // the DefaultApplicationGroup properties in this class.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Open_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments
    {
        // Open_InputArguments identifies the argument-list variable of Open, not Open itself. The
        // class holds variable ids only, so this value cannot stand in where a method node is
        // expected.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Open_OutputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments
    {
        // The input and output argument lists of one method are two separate variables with two
        // ids. Swapping them reads the other list.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Close_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments
    {
        // Close has an input list only. No Close_OutputArguments property exists alongside it.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Read_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments
    {
        // Read has both an input list and an output list. The output one follows directly.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Read_OutputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>Write_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments
    {
        // Write has an input list only, unlike Read above.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>GetPosition_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments
    {
        // GetPosition and SetPosition have different argument sets. Only GetPosition has an output
        // list.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>GetPosition_OutputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments
    {
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>SetPosition_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments
    {
        // SetPosition's input list is a node of its own, separate from GetPosition's.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>LastUpdateTime</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime
    {
        // This LastUpdateTime belongs to the DefaultHttpsGroup trust list, not to the
        // TrustListOutOfDate alarm fields above. Choosing between the two properties by summary
        // text alone would return the other node.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>OpenWithMasks_InputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
    {
        // OpenWithMasks has argument variables of its own, separate from those of Open above, even
        // though both open the same trust list.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments.Value; }
    }

    /// <summary>
    /// The lazy <see cref="UANodeId"/> value in the <c>Standard</c> namespace that
    /// identifies the node <c>OpenWithMasks_OutputArguments</c>.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
    {
        // This is the output counterpart of OpenWithMasks_InputArguments just above. The two
        // differ only in the Input or Output segment.
        get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments.Value; }
    }
}
