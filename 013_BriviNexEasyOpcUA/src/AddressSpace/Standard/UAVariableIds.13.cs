#pragma warning disable CS0618

using JetBrains.Annotations;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
/// <summary>
/// Provides access to UA VariableIds defined in UA specification.
/// </summary>

public static partial class UAVariableIds
{
	#region Public vars

	/// <summary>
	/// Property Message of UA VariableType "Variable" defined in UA specification. DisplayName: Message.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message.Value;

	/// <summary>
	/// Property Severity of UA VariableType "Variable" defined in UA specification. DisplayName: Severity.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity.Value;

	/// <summary>
	/// Property ConditionClassId of UA VariableType "PropertyType" defined in UA specification. DisplayName: ConditionClassId.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId.Value;

	/// <summary>
	/// Property ConditionClassName of UA VariableType "PropertyType" defined in UA specification. DisplayName: ConditionClassName.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName.Value;

	/// <summary>
	/// Property ConditionName of UA VariableType "PropertyType" defined in UA specification. DisplayName: ConditionName.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName.Value;

	/// <summary>
	/// Property BranchId of UA VariableType "PropertyType" defined in UA specification. DisplayName: BranchId.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId.Value;

	/// <summary>
	/// Property Retain of UA VariableType "Variable" defined in UA specification. DisplayName: Retain.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain.Value;

	/// <summary>
	/// Property EnabledState of UA VariableType "FiniteStateVariableType" defined in UA specification. DisplayName: EnabledState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id.Value;

	/// <summary>
	/// Property Quality of UA VariableType "StatusCodeType" defined in UA specification. DisplayName: Quality.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality.Value;

	/// <summary>
	/// Property SourceTimestamp of UA VariableType "PropertyType" defined in UA specification. DisplayName: SourceTimestamp.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp.Value;

	/// <summary>
	/// Property LastSeverity of UA VariableType "AlarmConditionType" defined in UA specification. DisplayName: LastSeverity.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity.Value;

	/// <summary>
	/// Property SourceTimestamp of UA VariableType "PropertyType" defined in UA specification. DisplayName: SourceTimestamp.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;

	/// <summary>
	/// Property Comment of UA VariableType "ConditionVariableType" defined in UA specification. DisplayName: Comment.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment.Value;

	/// <summary>
	/// Property SourceTimestamp of UA VariableType "PropertyType" defined in UA specification. DisplayName: SourceTimestamp.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp.Value;

	/// <summary>
	/// Property ClientUserId of UA VariableType "PropertyType" defined in UA specification. DisplayName: ClientUserId.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments.Value;

	/// <summary>
	/// Property AckedState of UA VariableType "TwoStateVariableType" defined in UA specification. DisplayName: AckedState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments.Value;

	/// <summary>
	/// Property ActiveState of UA VariableType "TwoStateVariableType" defined in UA specification. DisplayName: ActiveState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id.Value;

	/// <summary>
	/// Property InputNode of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputNode.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.Value;

	/// <summary>
	/// Property CurrentState of UA VariableType "FiniteStateVariableType" defined in UA specification. DisplayName: CurrentState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;

	/// <summary>
	/// Property UnshelveTime of UA VariableType "BaseDataVariableType" defined in UA specification. DisplayName: UnshelveTime.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;

	/// <summary>
	/// Property SuppressedOrShelved of UA VariableType "BaseDataVariableType" defined in UA specification. DisplayName: SuppressedOrShelved.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.Value;

	/// <summary>
	/// Property OutputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: OutputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;

	/// <summary>
	/// Property NormalState of UA VariableType "BaseDataVariableType" defined in UA specification. DisplayName: NormalState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState.Value;

	/// <summary>
	/// Property ExpirationDate of UA VariableType "PropertyType" defined in UA specification. DisplayName: ExpirationDate.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.Value;

	/// <summary>
	/// Property CertificateType of UA VariableType "BaseDataVariableType" defined in UA specification. DisplayName: CertificateType.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType.Value;

	/// <summary>
	/// Property Certificate of UA VariableType "BaseDataVariableType" defined in UA specification. DisplayName: Certificate.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate.Value;

	/// <summary>
	/// Property EventId of UA VariableType "PropertyType" defined in UA specification. DisplayName: EventId.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId.Value;

	/// <summary>
	/// Property EventType of UA VariableType "PropertyType" defined in UA specification. DisplayName: EventType.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType.Value;

	/// <summary>
	/// Property SourceNode of UA VariableType "PropertyType" defined in UA specification. DisplayName: SourceNode.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.Value;

	/// <summary>
	/// Property SourceName of UA VariableType "PropertyType" defined in UA specification. DisplayName: SourceName.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.Value;

	/// <summary>
	/// Property Time of UA VariableType "PropertyType" defined in UA specification. DisplayName: Time.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time.Value;

	/// <summary>
	/// Property ReceiveTime of UA VariableType "PropertyType" defined in UA specification. DisplayName: ReceiveTime.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.Value;

	/// <summary>
	/// Property Message of UA VariableType "Variable" defined in UA specification. DisplayName: Message.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message.Value;

	/// <summary>
	/// Property Severity of UA VariableType "Variable" defined in UA specification. DisplayName: Severity.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity.Value;

	/// <summary>
	/// Property ConditionClassId of UA VariableType "PropertyType" defined in UA specification. DisplayName: ConditionClassId.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.Value;

	/// <summary>
	/// Property ConditionClassName of UA VariableType "PropertyType" defined in UA specification. DisplayName: ConditionClassName.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.Value;

	/// <summary>
	/// Property ConditionName of UA VariableType "PropertyType" defined in UA specification. DisplayName: ConditionName.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName.Value;

	/// <summary>
	/// Property BranchId of UA VariableType "PropertyType" defined in UA specification. DisplayName: BranchId.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId.Value;

	/// <summary>
	/// Property Retain of UA VariableType "Variable" defined in UA specification. DisplayName: Retain.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain.Value;

	/// <summary>
	/// Property EnabledState of UA VariableType "FiniteStateVariableType" defined in UA specification. DisplayName: EnabledState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id.Value;

	/// <summary>
	/// Property Quality of UA VariableType "StatusCodeType" defined in UA specification. DisplayName: Quality.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality.Value;

	/// <summary>
	/// Property SourceTimestamp of UA VariableType "PropertyType" defined in UA specification. DisplayName: SourceTimestamp.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;

	/// <summary>
	/// Property LastSeverity of UA VariableType "AlarmConditionType" defined in UA specification. DisplayName: LastSeverity.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity.Value;

	/// <summary>
	/// Property SourceTimestamp of UA VariableType "PropertyType" defined in UA specification. DisplayName: SourceTimestamp.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;

	/// <summary>
	/// Property Comment of UA VariableType "ConditionVariableType" defined in UA specification. DisplayName: Comment.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment.Value;

	/// <summary>
	/// Property SourceTimestamp of UA VariableType "PropertyType" defined in UA specification. DisplayName: SourceTimestamp.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;

	/// <summary>
	/// Property ClientUserId of UA VariableType "PropertyType" defined in UA specification. DisplayName: ClientUserId.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments.Value;

	/// <summary>
	/// Property AckedState of UA VariableType "TwoStateVariableType" defined in UA specification. DisplayName: AckedState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments.Value;

	/// <summary>
	/// Property ActiveState of UA VariableType "TwoStateVariableType" defined in UA specification. DisplayName: ActiveState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id.Value;

	/// <summary>
	/// Property InputNode of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputNode.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;

	/// <summary>
	/// Property CurrentState of UA VariableType "FiniteStateVariableType" defined in UA specification. DisplayName: CurrentState.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;

	/// <summary>
	/// Property Id of UA VariableType "PropertyType" defined in UA specification. DisplayName: Id.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;

	/// <summary>
	/// Property UnshelveTime of UA VariableType "BaseDataVariableType" defined in UA specification. DisplayName: UnshelveTime.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;

	/// <summary>
	/// Property InputArguments of UA VariableType "PropertyType" defined in UA specification. DisplayName: InputArguments.
	/// </summary>
	[NotNull]
	public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;

	#endregion Public vars
}
}
