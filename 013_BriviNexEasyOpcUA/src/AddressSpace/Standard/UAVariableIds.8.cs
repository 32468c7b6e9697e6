using JetBrains.Annotations;
#pragma warning disable IDE1006
#pragma warning disable IDE0040
#pragma warning disable CA1707

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Identifiers (NodeIds) of well-known UA namespace 0 variables.
/// </summary>
/// <remarks>
/// Members of this class contain the actual NodeIds.
/// If you prefer to work with expanded NodeIds (ExpandedNodeId class), use members of <see cref="UAVariableExpandedIds"/> class instead.
/// </remarks>
public static partial class UAVariableIds
{
    /// <summary>
    /// Gets the 'SourceTimestamp' variable node (namespace 0).
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;

    /// <summary>
    /// Gets the 'Comment' variable node (namespace 0; NodeId serializes as 'i=3874').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment.Value;

    /// <summary>
    /// Gets the 'SourceTimestamp' variable node (namespace 0).
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;

    /// <summary>
    /// Gets the 'ClientUserId' variable node (namespace 0; NodeId serializes as 'i=3875').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15511').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments.Value;

    /// <summary>
    /// Gets the 'AckedState' variable node (namespace 0; NodeId serializes as 'i=9318').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9319').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9321').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15512').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15513').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments.Value;

    /// <summary>
    /// Gets the 'ActiveState' variable node (namespace 0; NodeId serializes as 'i=9323').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9324').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id.Value;

    /// <summary>
    /// Gets the 'InputNode' variable node (namespace 0; NodeId serializes as 'i=17528').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9326').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9325').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;

    /// <summary>
    /// Gets the 'CurrentState' variable node (namespace 0; NodeId serializes as 'i=9328').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9329').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9334').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;

    /// <summary>
    /// Gets the 'UnshelveTime' variable node (namespace 0; NodeId serializes as 'i=9335').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=9338').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15235').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15255').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15275').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;

    /// <summary>
    /// Gets the 'SuppressedOrShelved' variable node (namespace 0; NodeId serializes as 'i=9341').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9330').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9333').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15332').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15333').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15334').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15335').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=15336').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments.Value;

    /// <summary>
    /// Gets the 'OutputArguments' variable node (namespace 0; NodeId serializes as 'i=15423').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;

    /// <summary>
    /// Gets the 'NormalState' variable node (namespace 0; NodeId serializes as 'i=9340').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState.Value;

    /// <summary>
    /// Gets the 'TrustListId' variable node (namespace 0; NodeId serializes as 'i=22462').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId.Value;

    /// <summary>
    /// Gets the 'LastUpdateTime' variable node (namespace 0; NodeId serializes as 'i=22479').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime.Value;

    /// <summary>
    /// Gets the 'UpdateFrequency' variable node (namespace 0; NodeId serializes as 'i=22480').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency.Value;

    /// <summary>
    /// Gets the 'OutputArguments' variable node (namespace 0; NodeId serializes as 'i=15654').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultApplicationGroup_GetRejectedList_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultApplicationGroup_GetRejectedList_OutputArguments.Value;

    /// <summary>
    /// Gets the 'Size' variable node (namespace 0; NodeId serializes as 'i=22514').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Size => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Size.Value;

    /// <summary>
    /// Gets the 'Writable' variable node (namespace 0; NodeId serializes as 'i=22515').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Writable => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Writable.Value;

    /// <summary>
    /// Gets the 'UserWritable' variable node (namespace 0; NodeId serializes as 'i=22516').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable.Value;

    /// <summary>
    /// Gets the 'OpenCount' variable node (namespace 0; NodeId serializes as 'i=22518').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22530').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments.Value;

    /// <summary>
    /// Gets the 'OutputArguments' variable node (namespace 0; NodeId serializes as 'i=22531').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22533').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22535').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments.Value;

    /// <summary>
    /// Gets the 'OutputArguments' variable node (namespace 0; NodeId serializes as 'i=22536').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22539').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22542').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments.Value;

    /// <summary>
    /// Gets the 'OutputArguments' variable node (namespace 0; NodeId serializes as 'i=22543').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22545').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments.Value;

    /// <summary>
    /// Gets the 'LastUpdateTime' variable node (namespace 0; NodeId serializes as 'i=22546').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22548').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments.Value;

    /// <summary>
    /// Gets the 'OutputArguments' variable node (namespace 0; NodeId serializes as 'i=22549').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22551').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments.Value;

    /// <summary>
    /// Gets the 'OutputArguments' variable node (namespace 0; NodeId serializes as 'i=22552').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22554').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=22556').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments.Value;

    /// <summary>
    /// Gets the 'CertificateTypes' variable node (namespace 0; NodeId serializes as 'i=25335').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateTypes => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateTypes.Value;

    /// <summary>
    /// Gets the 'EventId' variable node (namespace 0; NodeId serializes as 'i=7048').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId.Value;

    /// <summary>
    /// Gets the 'EventType' variable node (namespace 0; NodeId serializes as 'i=7049').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType.Value;

    /// <summary>
    /// Gets the 'SourceNode' variable node (namespace 0; NodeId serializes as 'i=7050').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode.Value;

    /// <summary>
    /// Gets the 'SourceName' variable node (namespace 0; NodeId serializes as 'i=7051').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName.Value;

    /// <summary>
    /// Gets the 'Time' variable node (namespace 0; NodeId serializes as 'i=7052').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time.Value;

    /// <summary>
    /// Gets the 'ReceiveTime' variable node (namespace 0; NodeId serializes as 'i=7053').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime.Value;

    /// <summary>
    /// Gets the 'Message' variable node (namespace 0; NodeId serializes as 'i=7054').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message.Value;

    /// <summary>
    /// Gets the 'Severity' variable node (namespace 0; NodeId serializes as 'i=7055').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity.Value;

    /// <summary>
    /// Gets the 'ConditionClassId' variable node (namespace 0; NodeId serializes as 'i=7057').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId.Value;

    /// <summary>
    /// Gets the 'ConditionClassName' variable node (namespace 0; NodeId serializes as 'i=7058').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName.Value;

    /// <summary>
    /// Gets the 'ConditionName' variable node (namespace 0; NodeId serializes as 'i=7059').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName.Value;

    /// <summary>
    /// Gets the 'BranchId' variable node (namespace 0; NodeId serializes as 'i=7060').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId.Value;

    /// <summary>
    /// Gets the 'Retain' variable node (namespace 0; NodeId serializes as 'i=7067').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain.Value;

    /// <summary>
    /// Gets the 'EnabledState' variable node (namespace 0; NodeId serializes as 'i=8996').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=8997').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id.Value;

    /// <summary>
    /// Gets the 'Quality' variable node (namespace 0; NodeId serializes as 'i=11224').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality.Value;

    /// <summary>
    /// Gets the 'SourceTimestamp' variable node (namespace 0; NodeId serializes as 'i=11225').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp.Value;

    /// <summary>
    /// Gets the 'LastSeverity' variable node (namespace 0; NodeId serializes as 'i=9017').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity.Value;

    /// <summary>
    /// Gets the 'SourceTimestamp' variable node (namespace 0; NodeId serializes as 'i=11226').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;

    /// <summary>
    /// Gets the 'Comment' variable node (namespace 0; NodeId serializes as 'i=9050').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment.Value;

    /// <summary>
    /// Gets the 'SourceTimestamp' variable node (namespace 0; NodeId serializes as 'i=11227').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp.Value;

    /// <summary>
    /// Gets the 'ClientUserId' variable node (namespace 0; NodeId serializes as 'i=9051').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=12911').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments.Value;

    /// <summary>
    /// Gets the 'AckedState' variable node (namespace 0; NodeId serializes as 'i=9068').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9069').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9071').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=12912').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments.Value;

    /// <summary>
    /// Gets the 'InputArguments' variable node (namespace 0; NodeId serializes as 'i=12913').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments.Value;

    /// <summary>
    /// Gets the 'ActiveState' variable node (namespace 0; NodeId serializes as 'i=9083').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9084').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id.Value;

    /// <summary>
    /// Gets the 'InputNode' variable node (namespace 0; NodeId serializes as 'i=17744').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode.Value;

    /// <summary>
    /// Gets the 'Id' variable node (namespace 0; NodeId serializes as 'i=9086').
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id => LazyServerConfigurationType_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id.Value;
}
