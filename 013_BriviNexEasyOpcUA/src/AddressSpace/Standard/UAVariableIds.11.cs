using System.Collections.Frozen;
using JetBrains.Annotations;

// ReSharper disable InconsistentNaming
// ReSharper disable once CheckNamespace

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// OPC UA Standard VariableIds.
/// </summary>
public static partial class UAVariableIds
{
    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate OutOfServiceState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate ShelvingState CurrentState.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate ShelvingState CurrentState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate ShelvingState LastTransition Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate ShelvingState UnshelveTime.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate ShelvingState TimedShelve InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate ShelvingState TimedShelve2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate ShelvingState Unshelve2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate ShelvingState OneShotShelve2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate SuppressedOrShelved.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedOrShelved.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate SilenceState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SilenceState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate LatchedState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LatchedState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate Suppress2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate Unsuppress2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate RemoveFromService2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate PlaceInService2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate Reset2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Reset2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate GetGroupMemberships OutputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate NormalState.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_NormalState.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate TrustListId.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_TrustListId.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate LastUpdateTime.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastUpdateTime.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup TrustListOutOfDate UpdateFrequency.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_UpdateFrequency.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultApplicationGroup GetRejectedList OutputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_GetRejectedList_OutputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_GetRejectedList_OutputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList Size.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Size
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Size.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList Writable.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Writable
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Writable.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList UserWritable.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_UserWritable.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList OpenCount.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenCount.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList Open InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Open_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList Open OutputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Open_OutputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList Close InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Close_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList Read InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Read_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList Read OutputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Read_OutputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList Write InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_Write_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList GetPosition InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList GetPosition OutputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_GetPosition_OutputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList SetPosition InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_SetPosition_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList LastUpdateTime.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_LastUpdateTime.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList OpenWithMasks InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList OpenWithMasks OutputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_OpenWithMasks_OutputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList CloseAndUpdate InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList CloseAndUpdate OutputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList AddCertificate InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup TrustList RemoveCertificate InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateTypes.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateTypes
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateTypes.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired EventId.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired EventType.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired SourceNode.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired SourceName.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Time.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ReceiveTime.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Message.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Severity.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ConditionClassId.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ConditionClassName.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ConditionName.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired BranchId.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Retain.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired EnabledState.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired EnabledState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Quality.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Quality SourceTimestamp.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired LastSeverity.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired LastSeverity SourceTimestamp.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Comment.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Comment SourceTimestamp.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ClientUserId.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired AddComment InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired AckedState.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired AckedState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ConfirmedState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Acknowledge InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Confirm InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ActiveState.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ActiveState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired InputNode.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired SuppressedState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired OutOfServiceState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ShelvingState CurrentState.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ShelvingState CurrentState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ShelvingState LastTransition Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ShelvingState UnshelveTime.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ShelvingState TimedShelve InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ShelvingState TimedShelve2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ShelvingState Unshelve2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired ShelvingState OneShotShelve2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired SuppressedOrShelved.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired SilenceState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired LatchedState Id.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Suppress2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments.Value;

    /// <summary>VariableId for ServerConfiguration CertificateGroups DefaultHttpsGroup CertificateExpired Unsuppress2 InputArguments.</summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
        => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments.Value;
}
