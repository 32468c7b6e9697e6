/*
 * Exposes standard OPC UA node identifiers as static, read-only UANodeId properties, one per
 * variable node. Each property is an expression-bodied getter that returns the Value of the member
 * with the same name prefixed by "Lazy", so none of these getters builds an id itself. Each name
 * spells a browse path joined by underscores. For example,
 * ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Size reads as
 * ServerConfigurationType, CertificateGroups, DefaultHttpsGroup, TrustList, Size. No call order is
 * needed: callers read whichever property names the node they want.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

public static partial class UAVariableIds
{
    /// <summary>
    /// [NotNull] from JetBrains.Annotations only tells static analyzers that callers can skip a
    /// null check. It adds no check at run time, so the guarantee rests on the Lazy-prefixed member
    /// always yielding a non-null UANodeId. The getter refers to that member by its exact name, so
    /// renaming either one alone stops the build.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;

    /// <summary>
    /// The InputArguments suffix marks the variable that a method node carries to describe its
    /// arguments. This id therefore names that argument-description variable under ShelvingState's
    /// TimedShelve, not the method node itself. Reading it tells a client what the arguments are,
    /// and it invokes nothing.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;

    /// <summary>
    /// TimedShelve and TimedShelve2 are separate nodes with separate ids, so use the segment
    /// exactly as written. Picking the wrong one still compiles and yields a valid id, but it
    /// points at a different node.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;

    /// <summary>
    /// SuppressedOrShelved sits directly under CertificateExpired rather than under ShelvingState,
    /// so its path is one segment shorter than the shelving ids above it. The path segments, not
    /// the position in this list, decide which node is meant.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved.Value;

    /// <summary>
    /// An id ending in _Id, such as SilenceState_Id, points at the Id property beneath a state
    /// variable, not at the state variable itself. Where both are listed, as with EnabledState and
    /// EnabledState_Id further down, they are two distinct nodes, and reading one does not return
    /// the other's value.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id.Value;

    /// <summary>
    /// Suppress2, Unsuppress2, RemoveFromService2, PlaceInService2 and Reset2 each have only an
    /// InputArguments id in this list. Code that expects both argument kinds for every method must
    /// not assume an OutputArguments property exists for these.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments.Value;

    /// <summary>
    /// Within CertificateExpired, GetGroupMemberships is the only method listed with
    /// OutputArguments rather than InputArguments. This id therefore describes what that method
    /// returns, not what it takes.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;

    /// <summary>
    /// NormalState, ExpirationDate, CertificateType and Certificate close the CertificateExpired
    /// block. Like SuppressedOrShelved, they sit directly beneath CertificateExpired with no
    /// intermediate state segment.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate.Value;

    /// <summary>
    /// From here the ids cover TrustListOutOfDate, a sibling of CertificateExpired under the same
    /// DefaultApplicationGroup. Where a member is listed for both, swapping that one segment gives
    /// the matching id in the other group. For example,
    /// ..._CertificateExpired_Reset2_InputArguments corresponds to
    /// ..._TrustListOutOfDate_Reset2_InputArguments.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassId =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassId.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassName =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionSubClassName.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain.Value;

    /// <summary>
    /// EnabledState and EnabledState_Id are both listed, so either the state variable or its Id
    /// property can be addressed. SilenceState, LatchedState, ConfirmedState, SuppressedState and
    /// OutOfServiceState appear here only through their _Id nodes.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState.Value;

    /// <summary>
    /// Keep this _Id entry separate from EnabledState above when subscribing or reading. Passing
    /// one where the other is expected gives a well-formed request for a different value.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality.Value;

    /// <summary>
    /// Ids ending in _SourceTimestamp name a property beneath Quality, LastSeverity or Comment.
    /// Quality and Quality_SourceTimestamp are separate nodes, so one read of either returns only
    /// that node's value.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId.Value;

    /// <summary>
    /// AddComment_InputArguments describes the arguments of AddComment. The Comment and
    /// Comment_SourceTimestamp ids above are the variables that hold the comment itself, so they
    /// are a different kind of node despite the shared word.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id.Value;

    /// <summary>
    /// Acknowledge and Confirm appear only through their InputArguments ids. AckedState is listed
    /// both as a state variable and as AckedState_Id, while ConfirmedState is listed only as
    /// ConfirmedState_Id.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;

    /// <summary>
    /// ShelvingState_CurrentState, its _Id and LastTransition_Id are nested two levels below
    /// TrustListOutOfDate. The CertificateExpired part of this list has no matching entries for
    /// them, so the two shelving blocks line up only from UnshelveTime onward.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;

    /// <summary>
    /// From UnshelveTime through NormalState, the TrustListOutOfDate entries follow the same names
    /// and order as the CertificateExpired block at the top. Adding an id to one block without the
    /// other makes the two groups diverge.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;

    /// <summary>
    /// As with CertificateExpired, TimedShelve, TimedShelve2, Unshelve2 and OneShotShelve2 are
    /// listed only through their InputArguments ids. Their method nodes have no entry in this list.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;

    /// <summary>
    /// SuppressedOrShelved hangs directly under TrustListOutOfDate, not under ShelvingState,
    /// mirroring the CertificateExpired entry of the same name.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments.Value;

    /// <summary>
    /// In TrustListOutOfDate too, GetGroupMemberships is the only method entry with
    /// OutputArguments. Every other method here is represented by an InputArguments id.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState.Value;

    /// <summary>
    /// TrustListId, LastUpdateTime and UpdateFrequency hold the place that ExpirationDate,
    /// CertificateType and Certificate hold in CertificateExpired. After NormalState, the two
    /// groups list different members.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId.Value;

    /// <summary>
    /// This LastUpdateTime shares its last segment with DefaultHttpsGroup_TrustList_LastUpdateTime
    /// at the end of the class, but the paths differ, so they are different nodes.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency =>
        LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency.Value;

    /// <summary>
    /// The remaining ids move to DefaultHttpsGroup's TrustList, whose path has no
    /// DefaultApplicationGroup segment and no alarm segment. Size, Writable, UserWritable and
    /// OpenCount are plain property ids with no method segment.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Size =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Size.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Writable =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Writable.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable.Value;

    /// <summary>
    /// OpenCount is a variable id like Size. Reading the property only returns the UANodeId and
    /// contacts no server.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount.Value;

    /// <summary>
    /// Open, Read and GetPosition each have both InputArguments and OutputArguments ids here, while
    /// Close, Write and SetPosition have only InputArguments. Check this list before assuming which
    /// argument variables a method exposes.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments.Value;

    /// <summary>
    /// These ids only describe method arguments, and reading them calls nothing. No open, read or
    /// close order applies to obtaining them, and they can be read in any order.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments.Value;

    /// <summary>
    /// GetPosition has ids for both argument directions. SetPosition, just below, has only an input
    /// id, so the two are not symmetric in this list.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments.Value;

    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments.Value;

    /// <summary>
    /// SetPosition_InputArguments is the last method-argument id in the DefaultHttpsGroup block.
    /// Only the LastUpdateTime variable follows it.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments.Value;

    /// <summary>
    /// This getter, like every one here, has no setter and no parameters, so callers cannot replace
    /// the id. Code that needs a different node must read a different property.
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime =>
        LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime.Value;
}
