using JetBrains.Annotations;

#pragma warning disable 1591 // ReSharper disable InconsistentNaming

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Defines UA standard variable identifiers.
/// </summary>
public static partial class UAVariableIds
{
    /// <summary>
    /// UA standard method TimedShelve2 argument ShelvingTime.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;

    /// <summary>
    /// UA standard method Unshelve2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;

    /// <summary>
    /// UA standard method OneShotShelve2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;

    /// <summary>
    /// UA standard variable SuppressedOrShelved.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_SuppressedOrShelved =>
        LazyCertificateGroupType_TrustListOutOfDate_SuppressedOrShelved.Value;

    /// <summary>
    /// UA standard variable Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_SilenceState_Id =>
        LazyCertificateGroupType_TrustListOutOfDate_SilenceState_Id.Value;

    /// <summary>
    /// UA standard variable Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_LatchedState_Id =>
        LazyCertificateGroupType_TrustListOutOfDate_LatchedState_Id.Value;

    /// <summary>
    /// UA standard method Suppress2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_Suppress2_InputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_Suppress2_InputArguments.Value;

    /// <summary>
    /// UA standard method Unsuppress2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_Unsuppress2_InputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_Unsuppress2_InputArguments.Value;

    /// <summary>
    /// UA standard method RemoveFromService2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_RemoveFromService2_InputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;

    /// <summary>
    /// UA standard method PlaceInService2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_PlaceInService2_InputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_PlaceInService2_InputArguments.Value;

    /// <summary>
    /// UA standard method Reset2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_Reset2_InputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_Reset2_InputArguments.Value;

    /// <summary>
    /// UA standard method GetGroupMemberships argument Memberships.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_GetGroupMemberships_OutputArguments =>
        LazyCertificateGroupType_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;

    /// <summary>
    /// UA standard variable NormalState.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_NormalState =>
        LazyCertificateGroupType_TrustListOutOfDate_NormalState.Value;

    /// <summary>
    /// UA standard variable TrustListId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_TrustListId =>
        LazyCertificateGroupType_TrustListOutOfDate_TrustListId.Value;

    /// <summary>
    /// UA standard variable LastUpdateTime.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_LastUpdateTime =>
        LazyCertificateGroupType_TrustListOutOfDate_LastUpdateTime.Value;

    /// <summary>
    /// UA standard variable UpdateFrequency.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_TrustListOutOfDate_UpdateFrequency =>
        LazyCertificateGroupType_TrustListOutOfDate_UpdateFrequency.Value;

    /// <summary>
    /// UA standard method GetRejectedList argument RejectedList.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupType_GetRejectedList_OutputArguments =>
        LazyCertificateGroupType_GetRejectedList_OutputArguments.Value;

    /// <summary>
    /// UA standard variable TrustList.Size.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Size =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Size.Value;

    /// <summary>
    /// UA standard variable TrustList.Writable.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Writable =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Writable.Value;

    /// <summary>
    /// UA standard variable TrustList.UserWritable.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_UserWritable =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_UserWritable.Value;

    /// <summary>
    /// UA standard variable TrustList.OpenCount.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenCount =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenCount.Value;

    /// <summary>
    /// UA standard method TrustList.Open argument Mode.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Open_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Open_InputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.Open argument FileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Open_OutputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Open_OutputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.Close argument FileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Close_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Close_InputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.Read argument FileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Read_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Read_InputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.Read argument Data.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Read_OutputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Read_OutputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.Write argument FileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_Write_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_Write_InputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.GetPosition argument FileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_GetPosition_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_GetPosition_InputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.GetPosition argument Position.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_GetPosition_OutputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_GetPosition_OutputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.SetPosition argument FileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_SetPosition_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_SetPosition_InputArguments.Value;

    /// <summary>
    /// UA standard variable TrustList.LastUpdateTime.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_LastUpdateTime =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_LastUpdateTime.Value;

    /// <summary>
    /// UA standard method TrustList.OpenWithMasks argument FileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenWithMasks_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenWithMasks_InputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.OpenWithMasks argument CertificateFileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.CloseAndUpdate argument FileHandle.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.CloseAndUpdate argument ApplyChangesRequired.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.AddCertificate argument Certificate.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments.Value;

    /// <summary>
    /// UA standard method TrustList.RemoveCertificate argument Thumbprint.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments.Value;

    /// <summary>
    /// UA standard variable CertificateTypes.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateTypes =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateTypes.Value;

    /// <summary>
    /// UA standard variable EventId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EventId =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EventId.Value;

    /// <summary>
    /// UA standard variable EventType.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EventType =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EventType.Value;

    /// <summary>
    /// UA standard variable SourceNode.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SourceNode =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SourceNode.Value;

    /// <summary>
    /// UA standard variable SourceName.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SourceName =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SourceName.Value;

    /// <summary>
    /// UA standard variable Time.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Time =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Time.Value;

    /// <summary>
    /// UA standard variable ReceiveTime.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ReceiveTime =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ReceiveTime.Value;

    /// <summary>
    /// UA standard variable Message.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Message =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Message.Value;

    /// <summary>
    /// UA standard variable Severity.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Severity =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Severity.Value;

    /// <summary>
    /// UA standard variable ConditionClassId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionClassId =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionClassId.Value;
    /// <summary>
    /// UA standard variable ConditionClassName.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionClassName =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionClassName.Value;

    /// <summary>
    /// UA standard variable ConditionName.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionName =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConditionName.Value;

    /// <summary>
    /// UA standard variable BranchId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_BranchId =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_BranchId.Value;

    /// <summary>
    /// UA standard variable Retain.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Retain =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Retain.Value;

    /// <summary>
    /// UA standard variable EnabledState.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EnabledState =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EnabledState.Value;

    /// <summary>
    /// UA standard variable EnabledState.Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EnabledState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_EnabledState_Id.Value;

    /// <summary>
    /// UA standard variable Quality.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Quality =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Quality.Value;

    /// <summary>
    /// UA standard variable Quality.SourceTimestamp.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp.Value;

    /// <summary>
    /// UA standard variable LastSeverity.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_LastSeverity =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_LastSeverity.Value;

    /// <summary>
    /// UA standard variable LastSeverity/SourceTimestamp.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;

    /// <summary>
    /// UA standard variable Comment.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Comment =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Comment.Value;

    /// <summary>
    /// UA standard variable Comment/SourceTimestamp.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp.Value;

    /// <summary>
    /// UA standard variable ClientUserId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ClientUserId =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ClientUserId.Value;

    /// <summary>
    /// UA standard method AddComment argument EventId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments.Value;

    /// <summary>
    /// UA standard variable AckedState.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_AckedState =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_AckedState.Value;

    /// <summary>
    /// UA standard variable AckedState.Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_AckedState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_AckedState_Id.Value;

    /// <summary>
    /// UA standard variable ConfirmedState.Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id.Value;

    /// <summary>
    /// UA standard method Acknowledge argument EventId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments.Value;

    /// <summary>
    /// UA standard method Confirm argument EventId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments.Value;

    /// <summary>
    /// UA standard variable ActiveState.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ActiveState =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ActiveState.Value;

    /// <summary>
    /// UA standard variable ActiveState.Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ActiveState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ActiveState_Id.Value;

    /// <summary>
    /// UA standard variable InputNode.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_InputNode =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_InputNode.Value;

    /// <summary>
    /// UA standard variable SuppressedState.Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id.Value;

    /// <summary>
    /// UA standard variable OutOfServiceState.Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id.Value;

    /// <summary>
    /// UA standard variable ShelvingState.CurrentState.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState.Value;
    
    /// <summary>
    /// UA standard variable ShelvingState.CurrentState.Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;

    /// <summary>
    /// UA standard variable ShelvingState.LastTransition.Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;

    /// <summary>
    /// UA standard variable UnshelveTime.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;

    /// <summary>
    /// UA standard method ShelvingState.TimedShelve argument ShelvingTime.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;

    /// <summary>
    /// UA standard method ShelvingState.TimedShelve2 argument ShelvingTime.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;

    /// <summary>
    /// UA standard method ShelvingState.Unshelve2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;

    /// <summary>
    /// UA standard method ShelvingState.OneShotShelve2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;

    /// <summary>
    /// UA standard variable SuppressedOrShelved.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved.Value;

    /// <summary>
    /// UA standard variable Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SilenceState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_SilenceState_Id.Value;

    /// <summary>
    /// UA standard variable Id.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_LatchedState_Id =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_LatchedState_Id.Value;

    /// <summary>
    /// UA standard method Suppress2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments.Value;

    /// <summary>
    /// UA standard method Unsuppress2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments.Value;

    /// <summary>
    /// UA standard method RemoveFromService2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;

    /// <summary>
    /// UA standard method PlaceInService2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments.Value;

    /// <summary>
    /// UA standard method Reset2.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments.Value;

    /// <summary>
    /// UA standard method GetGroupMemberships argument Memberships.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;

    /// <summary>
    /// UA standard variable NormalState.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_NormalState =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_NormalState.Value;

    /// <summary>
    /// UA standard variable ExpirationDate.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ExpirationDate =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_ExpirationDate.Value;

    /// <summary>
    /// UA standard variable CertificateType.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_CertificateType =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_CertificateType.Value;

    /// <summary>
    /// UA standard variable Certificate.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Certificate =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_CertificateExpired_Certificate.Value;

    /// <summary>
    /// UA standard variable EventId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_EventId =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_EventId.Value;

    /// <summary>
    /// UA standard variable EventType.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_EventType =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_EventType.Value;

    /// <summary>
    /// UA standard variable SourceNode.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SourceNode =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SourceNode.Value;

    /// <summary>
    /// UA standard variable SourceName.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SourceName =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_SourceName.Value;

    /// <summary>
    /// UA standard variable Time.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Time =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Time.Value;

    /// <summary>
    /// UA standard variable ReceiveTime.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime.Value;

    /// <summary>
    /// UA standard variable Message.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Message =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Message.Value;

    /// <summary>
    /// UA standard variable Severity.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Severity =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_Severity.Value;

    /// <summary>
    /// UA standard variable ConditionClassId.
    /// </summary>
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId =>
        LazyCertificateGroupFolderType_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId.Value;
}
