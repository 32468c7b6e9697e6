/*
 * Exposes OPC UA variable NodeIds as static, read-only properties. Each property returns the Value
 * of a static member with the same name prefixed with Lazy. The 72 properties share one long name
 * prefix and fall into two runs: 33 under CertificateExpired and 39 under TrustListOutOfDate. From
 * ClientUserId to ShelvingState_TimedShelve2_InputArguments, the TrustListOutOfDate run repeats
 * the CertificateExpired names in the same order. Callers read a property and use the id to
 * browse, read or call; nothing here writes state or needs a call order.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// A class containing NodeIds for OPC UA variables.
/// </summary>
public static partial class UAVariableIds
{
    /// <summary>
    /// Every property below has this shape: a static property with only a getter and a
    /// one-expression body, so no caller can assign a different id. The JetBrains NotNull attribute
    /// only tells analyzers the result is never null; it adds no runtime check.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId
    {
        // The getter runs on every access and adds no caching of its own. Whether the id is built
        // once or each time depends on the Lazy-named member it reads, not on this property.
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId.Value;
    }

    /// <summary>
    /// A name ending in InputArguments puts a method segment, here AddComment, before the final
    /// segment. The id is for that argument list variable, not for the method or for the condition
    /// that owns it.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments.Value;
    }

    /// <summary>
    /// AckedState and AckedState_Id on the next property are two different ids read from two
    /// different Lazy-named members. The _Id name is one underscore level below AckedState, so
    /// swapping them addresses a different node.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id.Value;
    }

    /// <summary>
    /// ConfirmedState_Id follows AckedState_Id here. The TrustListOutOfDate run keeps the same
    /// order, so when adding an entry to one run, put it at the matching place in the other to keep
    /// the runs aligned.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id.Value;
    }

    /// <summary>
    /// Acknowledge_InputArguments and Confirm_InputArguments differ only in the method segment.
    /// When one is copied to make the other, both the property name and the Lazy-named member in
    /// its getter must change, or the two properties return the same id.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments.Value;
    }

    /// <summary>
    /// ActiveState and ActiveState_Id follow the AckedState pattern: a bare state variable plus its
    /// _Id child. Each has its own property and its own Lazy-named backing member.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id.Value;
    }

    /// <summary>
    /// InputNode has neither an _Id nor an arguments suffix. Like every entry here, it yields a
    /// UANodeId that identifies the variable, not the value the variable holds.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode.Value;
    }

    /// <summary>
    /// SuppressedState_Id and OutOfServiceState_Id appear only as _Id children in this run. Reading
    /// either returns the id of that child variable, not of its parent state.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.Value;
    }

    /// <summary>
    /// Shelving ids sit one level deeper than the others. CurrentState, LastTransition and
    /// UnshelveTime are below ShelvingState, and CurrentState_Id is below CurrentState, giving
    /// three underscore segments after CertificateExpired.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.Value;
    }

    /// <summary>
    /// ShelvingState_CurrentState_Id and the ShelvingState_CurrentState entry above are separate
    /// properties. Code that compares ids must pick the one matching the node it actually browsed.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;
    }

    /// <summary>
    /// LastTransition appears here only through its _Id child. The property returns that child's
    /// id, read like all the others from its Lazy-named member.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;
    }

    /// <summary>
    /// UnshelveTime is a plain variable under ShelvingState with no suffix. Its id is fetched the
    /// same way as the state variables around it.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;
    }

    /// <summary>
    /// TimedShelve_InputArguments and the TimedShelve2_InputArguments below are distinct names with
    /// distinct Lazy-named members. The 2 suffix therefore marks a separate node, not an alias for
    /// the same id.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;
    }

    /// <summary>
    /// Unshelve2_InputArguments and OneShotShelve2_InputArguments continue the run of 2-suffixed
    /// shelving methods. Each returns the argument list variable under ShelvingState for that
    /// method.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;
    }

    /// <summary>
    /// SuppressedOrShelved is a direct child of CertificateExpired, not of ShelvingState. Its name
    /// therefore has one segment fewer than the shelving entries just above.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.Value;
    }

    /// <summary>
    /// SilenceState_Id and LatchedState_Id follow the _Id-only pattern of SuppressedState_Id. Each
    /// returns the child variable's id, not the state's.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.Value;
    }

    /// <summary>
    /// Suppress2, Unsuppress2, RemoveFromService2, PlaceInService2 and Reset2 give five consecutive
    /// InputArguments properties. Each is a child of CertificateExpired and reads its own
    /// Lazy-named member.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.Value;
    }

    /// <summary>
    /// GetGroupMemberships_OutputArguments is the only OutputArguments entry among the 72
    /// properties. Its id names the result list of that method, unlike the InputArguments entries
    /// that name what a caller passes in.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;
    }

    /// <summary>
    /// NormalState is a direct child of CertificateExpired with no suffix. Like InputNode, it
    /// yields the id of the variable rather than any value stored in it.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState.Value;
    }

    /// <summary>
    /// ExpirationDate, CertificateType and Certificate close the CertificateExpired run. None of
    /// the three has a counterpart in the TrustListOutOfDate run here.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate.Value;
    }

    /// <summary>
    /// This starts the TrustListOutOfDate run of 39 properties. The prefix before
    /// TrustListOutOfDate matches the CertificateExpired run exactly, so the last segments alone
    /// tell the two runs apart.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId.Value;
    }

    /// <summary>
    /// EventType, SourceNode and SourceName are one-segment children of TrustListOutOfDate. Each
    /// reads its own Lazy-named member in the same way as EventId.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.Value;
    }

    /// <summary>
    /// Time and ReceiveTime are separate ids even though both names end in Time. A caller reading
    /// timestamps must choose the property whose name matches the node it wants.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.Value;
    }

    /// <summary>
    /// Message and Severity are plain children with no suffix. As with every entry, the getter
    /// returns only the id; reading the value takes a separate server call with that id.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity.Value;
    }

    /// <summary>
    /// ConditionClassId, ConditionClassName and ConditionName are three adjacent properties with
    /// similar names. Each has its own backing member, so mixing them up silently addresses the
    /// wrong node.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName.Value;
    }

    /// <summary>
    /// BranchId and Retain below are top-level children of TrustListOutOfDate. Their ids are
    /// fetched the same way as the event fields above them.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain.Value;
    }

    /// <summary>
    /// EnabledState comes as a pair with EnabledState_Id, the same shape as AckedState and
    /// ActiveState in the CertificateExpired run.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id.Value;
    }

    /// <summary>
    /// Quality_SourceTimestamp is a child of Quality, one level deeper. The same
    /// parent-plus-SourceTimestamp pattern repeats for LastSeverity and Comment below.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;
    }

    /// <summary>
    /// LastSeverity and LastSeverity_SourceTimestamp are separate ids. The second names the
    /// timestamp variable under LastSeverity, not a timestamp value.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;
    }

    /// <summary>
    /// Comment and Comment_SourceTimestamp complete the three SourceTimestamp pairs in this run.
    /// After them, the names mirror the CertificateExpired run, starting with ClientUserId.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;
    }

    /// <summary>
    /// From here to the end of the file, each name matches a CertificateExpired property in the
    /// same order, with only the TrustListOutOfDate segment changed. Keep both runs in step when
    /// editing either.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments.Value;
    }

    /// <summary>
    /// AckedState and AckedState_Id here mirror the CertificateExpired pair. They are still
    /// distinct ids because each reads a Lazy-named member that includes TrustListOutOfDate.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id.Value;
    }

    /// <summary>
    /// Acknowledge_InputArguments and Confirm_InputArguments mirror their CertificateExpired
    /// counterparts. A getter that still named a CertificateExpired member would return that
    /// condition's argument id instead.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id.Value;
    }

    /// <summary>
    /// InputNode, SuppressedState_Id and OutOfServiceState_Id keep the CertificateExpired order.
    /// Each is fetched from its own TrustListOutOfDate member.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;
    }

    /// <summary>
    /// The shelving entries under TrustListOutOfDate use the same three-level nesting as in the
    /// CertificateExpired run: CurrentState, its _Id child, LastTransition_Id and UnshelveTime.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;
    }

    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;
    }

    /// <summary>
    /// TimedShelve2_InputArguments is the last entry and, like TimedShelve_InputArguments above it,
    /// has its own member. It completes the 18 names shared with the CertificateExpired run.
    /// </summary>
    [NotNull]
    public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
    {
        get => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;
    }
}
