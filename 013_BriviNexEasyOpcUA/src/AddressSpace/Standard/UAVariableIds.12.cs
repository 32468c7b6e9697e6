using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Represents key Well-Known UA Variables.
/// </summary>
[ComVisible(false)]
public static partial class UAVariableIds
{
    #region "Alarm"
    #region "ServerConfiguration"
    #region "CertificateGroups"
    #region "DefaultHttpsGroup"
    #region "CertificateExpired"
    #region "Methods"
    #region "RemoveFromService2 (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.CertificateExpired.RemoveFromService2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;

    #endregion

    #region "PlaceInService2 (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.CertificateExpired.PlaceInService2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments.Value;

    #endregion

    #region "Reset2 (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.CertificateExpired.Reset2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments.Value;

    #endregion

    #region "GetGroupMemberships (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.CertificateExpired.GetGroupMemberships.OutputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;

    #endregion
    #endregion

    #region "NormalState"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.CertificateExpired.NormalState (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState.Value;

    #endregion

    #region "ExpirationDate"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.CertificateExpired.ExpirationDate (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate.Value;

    #endregion

    #region "CertificateType"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.CertificateExpired.CertificateType (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType.Value;

    #endregion

    #region "Certificate"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.CertificateExpired.Certificate (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate.Value;

    #endregion
    #endregion
    #region "TrustListOutOfDate"
    #region "Properties (With Id, As Variable)"

    #region "EventId"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.EventId (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId.Value;

    #endregion

    #region "EventType"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.EventType (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType.Value;

    #endregion

    #region "SourceNode"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.SourceNode (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode.Value;

    #endregion

    #region "SourceName"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.SourceName (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName.Value;

    #endregion

    #region "Time"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Time (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time.Value;

    #endregion

    #region "ReceiveTime"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ReceiveTime (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime.Value;

    #endregion

    #region "Message"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Message (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message.Value;

    #endregion

    #region "Severity"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Severity (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity.Value;

    #endregion

    #region "ConditionClassId"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ConditionClassId (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId.Value;

    #endregion

    #region "ConditionClassName"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ConditionClassName (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName.Value;

    #endregion

    #region "ConditionName"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ConditionName (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName.Value;

    #endregion

    #region "BranchId"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.BranchId (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_BranchId.Value;

    #endregion

    #region "Retain"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Retain (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Retain.Value;

    #endregion

    #region "EnabledState"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.EnabledState (Variable)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.EnabledState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EnabledState_Id.Value;

    #endregion

    #region "Quality"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Quality (Variable)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Quality.SourceTimestamp (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;

    #endregion

    #region "LastSeverity"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.LastSeverity (Variable)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.LastSeverity.SourceTimestamp (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;

    #endregion

    #region "Comment"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Comment (Variable)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Comment.SourceTimestamp (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;

    #endregion

    #region "ClientUserId"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ClientUserId (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ClientUserId.Value;

    #endregion
    #endregion
    #region "Methods"
    #region "AddComment (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.AddComment.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AddComment_InputArguments.Value;

    #endregion

    #region "AckedState"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.AckedState (Variable)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.AckedState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_AckedState_Id.Value;

    #endregion

    #region "ConfirmedState.Id"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ConfirmedState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConfirmedState_Id.Value;

    #endregion
    #region "Acknowledge (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Acknowledge.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;

    #endregion
    #region "Confirm (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Confirm.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Confirm_InputArguments.Value;

    #endregion
    #endregion

    #region "ActiveState"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ActiveState (Variable)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ActiveState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ActiveState_Id.Value;

    #endregion

    #region "InputNode"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.InputNode (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_InputNode.Value;

    #endregion

    #region "SuppressedState.Id"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.SuppressedState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedState_Id.Value;

    #endregion

    #region "OutOfServiceState.Id"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.OutOfServiceState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;

    #endregion

    #region "ShelvingState"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ShelvingState.CurrentState (Variable)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ShelvingState.CurrentState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ShelvingState.LastTransition.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ShelvingState.UnshelveTime (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ShelvingState.TimedShelve.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ShelvingState.TimedShelve2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ShelvingState.Unshelve2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.ShelvingState.OneShotShelve2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;

    #endregion

    #region "SuppressedOrShelved"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.SuppressedOrShelved (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SuppressedOrShelved.Value;

    #endregion

    #region "SilenceState.Id"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.SilenceState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SilenceState_Id.Value;

    #endregion

    #region "LatchedState.Id"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.LatchedState.Id (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LatchedState_Id.Value;

    #endregion

    #region "Methods"
    #region "Suppress2 (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Suppress2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;

    #endregion

    #region "Unsuppress2 (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Unsuppress2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;

    #endregion

    #region "RemoveFromService2 (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.RemoveFromService2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;

    #endregion

    #region "PlaceInService2 (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.PlaceInService2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;

    #endregion

    #region "Reset2 (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.Reset2.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Reset2_InputArguments.Value;

    #endregion

    #region "GetGroupMemberships (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.GetGroupMemberships.OutputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;

    #endregion
    #endregion

    #region "NormalState"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.NormalState (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_NormalState.Value;

    #endregion

    #region "TrustListId"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.TrustListId (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_TrustListId.Value;

    #endregion

    #region "LastUpdateTime"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.LastUpdateTime (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_LastUpdateTime.Value;

    #endregion

    #region "UpdateFrequency"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.TrustListOutOfDate.UpdateFrequency (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency.Value;

    #endregion
    #endregion
    #region "Methods"
    #region "GetRejectedList (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultHttpsGroup.GetRejectedList.OutputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments.Value;

    #endregion
    #endregion
    #endregion
    #region "DefaultUserTokenGroup"
    #region "Properties (As Variable)"

    #region "TrustList"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.Size (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Size => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Size.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.Writable (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.UserWritable (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.OpenCount (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount.Value;

    #endregion
    #endregion
    #region "Methods"
    #region "TrustList"
    #region "Open (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.Open.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.Open.OutputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments.Value;

    #endregion

    #region "Close (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.Close.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments.Value;

    #endregion

    #region "Read (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.Read.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.Read.OutputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments.Value;

    #endregion

    #region "Write (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.Write.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments.Value;

    #endregion

    #region "GetPosition (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.GetPosition.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.GetPosition.OutputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments.Value;

    #endregion

    #region "SetPosition (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.SetPosition.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments.Value;

    #endregion

    #region "LastUpdateTime"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.LastUpdateTime (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime.Value;

    #endregion

    #region "OpenWithMasks (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.OpenWithMasks.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.OpenWithMasks.OutputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments.Value;

    #endregion

    #region "CloseAndUpdate (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.CloseAndUpdate.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.CloseAndUpdate.OutputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

    #endregion

    #region "AddCertificate (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.AddCertificate.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments.Value;

    #endregion

    #region "RemoveCertificate (Method Args)"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.TrustList.RemoveCertificate.InputArguments
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments.Value;

    #endregion
    #endregion
    #endregion
    #region "CertificateTypes"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.CertificateTypes (Variable)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateTypes => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateTypes.Value;

    #endregion

    #region "CertificateExpired"

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.CertificateExpired.EventId (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.CertificateExpired.EventType (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.CertificateExpired.SourceNode (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.CertificateExpired.SourceName (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.CertificateExpired.Time (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time.Value;

    /// <summary>
    /// ServerConfiguration.CertificateGroups.DefaultUserTokenGroup.CertificateExpired.ReceiveTime (Value)
    /// </summary>
    [NotNull]
    public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime.Value;

    #endregion
    #endregion
    #endregion
    #endregion
    #endregion
}
