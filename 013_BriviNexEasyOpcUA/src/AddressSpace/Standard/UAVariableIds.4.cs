/*
 * Exposes a long run of fixed OPC UA node identifiers as static, read-only UANodeId properties of
 * UAVariableIds, one per variable node under the certificate group folder type. Each getter
 * returns the Value of a static member whose name is the property name with a Lazy prefix, so the
 * property keeps no state of its own and all construction of the id lives in that member. The
 * properties fall into runs by path: the TrustListOutOfDate condition of the default application
 * group, that group's GetRejectedList output, then the default HTTPS group's trust list,
 * certificate types and CertificateExpired condition. No call order is needed, and any property
 * may be read first.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    public static partial class UAVariableIds
    {

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ConditionClassName.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName
{
    // Returns the backing member's Value for the TrustListOutOfDate ConditionClassName variable.
    // The JetBrains NotNull attribute only informs static analysis, so nothing here checks at run
    // time that Value is non-null.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ConditionName.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ConditionName
{
    // Follows the same forwarding pattern as its neighbours. The property and its backing member
    // differ only by the Lazy prefix, so renaming one without the other stops the build.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ConditionName.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_BranchId.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_BranchId
{
    // There is no setter, so callers can read the BranchId node id but can never replace it for
    // other callers through this property.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_BranchId.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Retain.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Retain
{
    // Each read goes back to the backing member rather than to a field here, so callers get
    // exactly what that member's Value returns on that access.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Retain.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_EnabledState.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_EnabledState
{
    // EnabledState and EnabledState_Id below are separate properties with separate backing
    // members. Going by their names, the first addresses the state variable and the second its Id
    // child.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_EnabledState.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_EnabledState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id
{
    // The _Id suffix adds one more path step to EnabledState. If this line is copied and the
    // suffix is left unchanged, it still compiles whenever the other name exists, and it silently
    // returns the wrong node id.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Quality.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Quality
{
    // Quality pairs with Quality_SourceTimestamp next, in the same parent-then-child layout used
    // for LastSeverity and Comment further on.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Quality.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Quality_SourceTimestamp.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp
{
    // The name is the type name followed by each path step, joined by underscores. Here the steps
    // are DefaultApplicationGroup, TrustListOutOfDate, Quality and SourceTimestamp.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_LastSeverity.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity
{
    // LastSeverity has the same parent-then-child layout as Quality. Only the path step differs,
    // and the body forwards unchanged.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_LastSeverity_SourceTimestamp.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
{
    // Worked example of the name rule: CertificateGroupFolderType, then four steps
    // (DefaultApplicationGroup, TrustListOutOfDate, LastSeverity, SourceTimestamp) joined by
    // underscores gives this property's name. The backing member's name is that same string with
    // Lazy in front.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Comment.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Comment
{
    // Comment and the SourceTimestamp child that follows each read their own backing members, so
    // neither depends on the other having been read first.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Comment.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Comment_SourceTimestamp.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp
{
    // Reading this property does not touch the Comment property above. Each id is fetched
    // independently through its own Lazy-prefixed member.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ClientUserId.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId
{
    // ClientUserId sits one step under TrustListOutOfDate, and this run has no child properties
    // for it.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_AddComment_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments
{
    // Per its name, this is the InputArguments variable of the AddComment method. In OPC UA, such
    // a variable holds the method's argument descriptions, so this id addresses that variable and
    // not the method node itself.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_AckedState.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_AckedState
{
    // AckedState and AckedState_Id below repeat the state-then-Id pair seen with EnabledState.
    // Each has its own id, so one cannot stand in for the other.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_AckedState.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_AckedState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id
{
    // This getter has the same body form as every other, so any change to how ids are produced
    // belongs in the backing member, not here.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ConfirmedState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id
{
    // ConfirmedState_Id is the Id child of the confirmed state, fetched the same way. Its value
    // does not depend on the AckedState ids around it.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Acknowledge_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments
{
    // This is the argument-description variable of the Acknowledge method. Like the AddComment one
    // above, it is a variable id, not the id of the method node.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Confirm_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments
{
    // Confirm's InputArguments complete a group of three method-argument ids (AddComment,
    // Acknowledge, Confirm) that differ only in the method step of their names.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ActiveState.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ActiveState
{
    // ActiveState and its Id child below form the next state pair. Reading order between them does
    // not matter, since each reads only its own backing member.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ActiveState.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ActiveState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id
{
    // The Id child of ActiveState, one path step deeper than the property above.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_InputNode.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_InputNode
{
    // The id returned addresses the InputNode variable itself. Any node id stored as that
    // variable's value is a separate datum that has to be read from a server.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_InputNode.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_SuppressedState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id
{
    // The Id child of SuppressedState. Like the other _Id properties, it returns a variable id
    // distinct from its parent's.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_OutOfServiceState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id
{
    // The Id child of OutOfServiceState, forwarded through its own backing member.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ShelvingState_CurrentState.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState
{
    // ShelvingState_CurrentState nests one level deeper than the single-step variables:
    // ShelvingState first, then CurrentState.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ShelvingState_CurrentState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
{
    // The Id child of CurrentState lies three steps below TrustListOutOfDate: ShelvingState,
    // CurrentState, Id.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ShelvingState_LastTransition_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
{
    // The Id child of ShelvingState's LastTransition, also three steps below the condition.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ShelvingState_UnshelveTime.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
{
    // UnshelveTime is a direct child of ShelvingState. Its id is unrelated to the shelving
    // method-argument ids that follow.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
{
    // These are TimedShelve's input arguments. The method-argument ids under ShelvingState begin
    // here and run through OneShotShelve2.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
{
    // The 2 suffix is part of the method name as written, and it selects a different node from
    // TimedShelve above. Swapping the two properties' names would return the wrong argument list.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
{
    // Unshelve2's input arguments, under ShelvingState like the two properties above.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
{
    // OneShotShelve2's input arguments close the ShelvingState run. The next property returns to a
    // single step under the condition.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_SuppressedOrShelved.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved
{
    // SuppressedOrShelved is a direct child of TrustListOutOfDate, not of ShelvingState, even
    // though it follows the shelving entries.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_SilenceState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id
{
    // The Id child of SilenceState, forwarded like the other state ids.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_LatchedState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id
{
    // The Id child of LatchedState. This is the last state-Id property before the run of
    // 2-suffixed method arguments.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Suppress2_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments
{
    // Suppress2's input arguments begin five 2-suffixed method-argument ids directly under the
    // condition, ending with Reset2.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Unsuppress2_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments
{
    // Unsuppress2's input arguments sit at the same depth as Suppress2's, with a distinct id.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_RemoveFromService2_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
{
    // RemoveFromService2's input arguments, fetched through the backing member that carries the
    // same name with the Lazy prefix.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_PlaceInService2_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments
{
    // PlaceInService2's input arguments, the counterpart of RemoveFromService2 above, with a
    // separate id.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_Reset2_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments
{
    // Reset2's input arguments close the 2-suffixed run.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_GetGroupMemberships_OutputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
{
    // This one is OutputArguments rather than InputArguments. Per the OPC UA convention, it
    // describes what GetGroupMemberships returns, not what it takes.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_NormalState.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_NormalState
{
    // NormalState is a single-step child of the condition.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_NormalState.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_TrustListId.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_TrustListId
{
    // TrustListId is a child of TrustListOutOfDate, so it addresses the condition's variable, not
    // a trust list node.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_TrustListId.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_LastUpdateTime.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime
{
    // This LastUpdateTime is under the TrustListOutOfDate condition. The HTTPS group's
    // TrustList_LastUpdateTime further down ends in the same step but has a different path and a
    // different id.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup TrustListOutOfDate_UpdateFrequency.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency
{
    // UpdateFrequency is the last property of the TrustListOutOfDate run.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency.Value; }
}

/// <summary>
/// CertificateGroups Default ApplicationGroup GetRejectedList_OutputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_GetRejectedList_OutputArguments
{
    // GetRejectedList hangs directly off DefaultApplicationGroup, not off the condition, so its
    // name has one step fewer than the entries above.
    get { return LazyCertificateGroupFolderType_DefaultApplicationGroup_GetRejectedList_OutputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_Size.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Size
{
    // The DefaultHttpsGroup TrustList run starts here. Its ids differ from any application-group
    // ids because the group step differs.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Size.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_Writable.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Writable
{
    // Writable and UserWritable below are separate variables with separate ids, even though their
    // names share a stem.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Writable.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_UserWritable.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_UserWritable
{
    // UserWritable is read through its own backing member, independently of Writable.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_UserWritable.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_OpenCount.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenCount
{
    // OpenCount addresses the variable holding the open count, not the count itself; reading the
    // count needs a server call with this id.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenCount.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_Open_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Open_InputArguments
{
    // Open has both input and output argument ids. Using this input id where the output one is
    // needed would read the wrong argument list.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Open_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_Open_OutputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Open_OutputArguments
{
    // Open's output arguments, the counterpart of the input id above.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Open_OutputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_Close_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Close_InputArguments
{
    // Close appears here with input arguments only.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Close_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_Read_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Read_InputArguments
{
    // Read's input arguments. Read's output id follows as a separate property.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Read_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_Read_OutputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Read_OutputArguments
{
    // Read's output arguments, distinct from Read's input id.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Read_OutputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_Write_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_Write_InputArguments
{
    // Write's input arguments. In this run Write has an input id only.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_Write_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_GetPosition_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_GetPosition_InputArguments
{
    // GetPosition's input arguments. Its output id follows.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_GetPosition_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_GetPosition_OutputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments
{
    // GetPosition's output arguments.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_SetPosition_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_SetPosition_InputArguments
{
    // SetPosition's input arguments. Only the input id appears for SetPosition.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_SetPosition_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_LastUpdateTime.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_LastUpdateTime
{
    // LastUpdateTime of the HTTPS group's trust list, not of the application group's
    // TrustListOutOfDate condition.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_LastUpdateTime.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_OpenWithMasks_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
{
    // OpenWithMasks' input arguments. Its output id follows, with the same input/output pairing as
    // Open.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_OpenWithMasks_OutputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
{
    // OpenWithMasks' output arguments.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_CloseAndUpdate_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
{
    // CloseAndUpdate's input arguments, followed by its output arguments.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_CloseAndUpdate_OutputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
{
    // CloseAndUpdate's output arguments, separate from the input id above.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_AddCertificate_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
{
    // AddCertificate's input arguments, fetched through its own backing member.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup TrustList_RemoveCertificate_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
{
    // RemoveCertificate's input arguments, the last method-argument id of the HTTPS trust list
    // run.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateTypes.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateTypes
{
    // CertificateTypes is directly under DefaultHttpsGroup, outside TrustList, so it has one step
    // fewer than the trust list entries.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateTypes.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_EventId.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EventId
{
    // The CertificateExpired run under the HTTPS group starts here. Each property mirrors a field
    // name used for the application group's condition, with a different path and therefore a
    // different id.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EventId.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_EventType.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EventType
{
    // EventType is a variable id; the event type it may hold as a value is read separately.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EventType.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_SourceNode.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SourceNode
{
    // SourceNode is forwarded like every other getter here, and it returns the variable's id
    // rather than the node it names.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SourceNode.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_SourceName.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SourceName
{
    // SourceName's id, fetched through its Lazy-prefixed member.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_SourceName.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Time.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Time
{
    // Time and ReceiveTime below are separate variables, and each has its own id.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Time.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_ReceiveTime.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ReceiveTime
{
    // ReceiveTime's id, independent of the Time property above.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ReceiveTime.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Message.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Message
{
    // Message's id for the HTTPS group's CertificateExpired condition.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Message.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Severity.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Severity
{
    // Severity here and LastSeverity further down are distinct variables with distinct ids.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Severity.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_ConditionClassId.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionClassId
{
    // ConditionClassId and ConditionClassName below are separate variables with separate ids.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionClassId.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_ConditionClassName.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionClassName
{
    // This mirrors the application group's ConditionClassName at the top of the run, but the path
    // differs, so the id differs.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionClassName.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_ConditionName.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionName
{
    // ConditionName's id under CertificateExpired.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConditionName.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_BranchId.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_BranchId
{
    // BranchId, named in parallel with the TrustListOutOfDate entry, but returned from a different
    // backing member.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_BranchId.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Retain.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Retain
{
    // Retain's id, forwarded unchanged.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Retain.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_EnabledState.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EnabledState
{
    // EnabledState's id. The Id child follows as the next property.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EnabledState.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_EnabledState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EnabledState_Id
{
    // One step deeper than EnabledState, with the same copy-and-rename risk as the other _Id
    // properties.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_EnabledState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Quality.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Quality
{
    // Quality's id. Its SourceTimestamp child comes next.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Quality.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Quality_SourceTimestamp.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp
{
    // SourceTimestamp child of Quality, under CertificateExpired.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_LastSeverity.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LastSeverity
{
    // LastSeverity's id, followed by its SourceTimestamp child.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LastSeverity.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_LastSeverity_SourceTimestamp.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp
{
    // SourceTimestamp child of LastSeverity.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Comment.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Comment
{
    // Comment's id, paired with the SourceTimestamp child below.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Comment.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Comment_SourceTimestamp.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp
{
    // SourceTimestamp child of Comment, read independently of the Comment property.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_ClientUserId.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ClientUserId
{
    // ClientUserId under CertificateExpired, with no child property in this run.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ClientUserId.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_AddComment_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments
{
    // AddComment's input-argument variable for this condition, which is not the same id as the
    // application group's AddComment entry.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_AckedState.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AckedState
{
    // AckedState's id. Its Id child follows.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AckedState.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_AckedState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AckedState_Id
{
    // Id child of AckedState.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_AckedState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_ConfirmedState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id
{
    // Id child of ConfirmedState, fetched like the other state ids.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Acknowledge_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments
{
    // Acknowledge's input arguments for the CertificateExpired condition.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_Confirm_InputArguments.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments
{
    // Confirm's input arguments, at the same depth as Acknowledge's.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_ActiveState.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ActiveState
{
    // ActiveState's id, followed by its Id child.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ActiveState.Value; }
}

/// <summary>
/// CertificateGroups Default HttpsGroup CertificateExpired_ActiveState_Id.
/// </summary>
[NotNull]
public static UANodeId CertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ActiveState_Id
{
    // Id child of ActiveState, the last property in this run. Like every getter above, it only
    // forwards to the Value of its Lazy-prefixed member.
    get { return LazyCertificateGroupFolderType_DefaultHttpsGroup_CertificateExpired_ActiveState_Id.Value; }
}

    }
}
