using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable PreferredNamespaceProblem
// ReSharper disable RedundantNameQualifier
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
	/// <summary>
	/// Standard UA Node IDs - Variables
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public static partial class UAVariableIds
	{
		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate

		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustList.CloseAndUpdate_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments.Value;

		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustList.CloseAndUpdate_OutputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate

		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustList.AddCertificate_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments.Value;

		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate

		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustList.RemoveCertificate_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments.Value;

		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateTypes

		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateTypes.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateTypes
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateTypes.Value;

		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventId
		/// <summary>
		/// Event ID for the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventId
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventId.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventType
		/// <summary>
		/// Event type of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventType
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventType.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceNode
		/// <summary>
		/// Source node of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceNode
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceNode.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceName
		/// <summary>
		/// Source name of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceName
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceName.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Time
		/// <summary>
		/// Event Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Time
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Time.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ReceiveTime
		/// <summary>
		/// Receive Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ReceiveTime
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ReceiveTime.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Message
		/// <summary>
		/// Message of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Message
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Message.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Severity
		/// <summary>
		/// Severity of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Severity
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Severity.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassId
		/// <summary>
		/// Condition Class ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassId
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassId.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassName
		/// <summary>
		/// Condition Class Name of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassName
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassName.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionName
		/// <summary>
		/// Condition Name of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionName
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionName.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_BranchId
		/// <summary>
		/// Branch ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_BranchId
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_BranchId.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Retain
		/// <summary>
		/// Retain of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Retain
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Retain.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState
		/// <summary>
		/// Enabled State of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState_Id
		/// <summary>
		/// Enabled State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality
		/// <summary>
		/// Quality of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp
		/// <summary>
		/// Quality Source Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity
		/// <summary>
		/// Last Severity of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp
		/// <summary>
		/// Last Severity Source Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment
		/// <summary>
		/// Comment of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp
		/// <summary>
		/// Comment Source Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ClientUserId
		/// <summary>
		/// Client User ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ClientUserId
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ClientUserId.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.AddComment_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState
		/// <summary>
		/// Acked State of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState_Id
		/// <summary>
		/// Acked State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id
		/// <summary>
		/// Confirmed State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.Acknowledge_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.Confirm_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState
		/// <summary>
		/// Active State of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState_Id
		/// <summary>
		/// Active State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_InputNode
		/// <summary>
		/// Input Node of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_InputNode
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_InputNode.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id
		/// <summary>
		/// Suppressed State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id
		/// <summary>
		/// Out Of Service State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState
		/// <summary>
		/// ShelvingState/CurrentState of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id
		/// <summary>
		/// ShelvingState/CurrentState/Id of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id
		/// <summary>
		/// ShelvingState/LastTransition/Id of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime
		/// <summary>
		/// ShelvingState/UnshelveTime of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.ShelvingState.TimedShelve_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.ShelvingState.TimedShelve2_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.ShelvingState.Unshelve2_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.ShelvingState.OneShotShelve2_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved
		/// <summary>
		/// Suppressed Or Shelved of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id
		/// <summary>
		/// Silence State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id
		/// <summary>
		/// Latched State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.Suppress2_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.Unsuppress2_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.RemoveFromService2_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.PlaceInService2_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.Reset2_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired.GetGroupMemberships_OutputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState
		/// <summary>
		/// Normal State of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate
		/// <summary>
		/// Expiration Date of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType
		/// <summary>
		/// Certificate Type of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate
		/// <summary>
		/// Certificate of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.CertificateExpired event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId
		/// <summary>
		/// Event ID for the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType
		/// <summary>
		/// Event type of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode
		/// <summary>
		/// Source node of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName
		/// <summary>
		/// Source name of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time
		/// <summary>
		/// Event Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Time.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime
		/// <summary>
		/// Receive Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ReceiveTime.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message
		/// <summary>
		/// Message of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Message.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity
		/// <summary>
		/// Severity of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Severity.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId
		/// <summary>
		/// Condition Class ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassId.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName
		/// <summary>
		/// Condition Class Name of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionClassName.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName
		/// <summary>
		/// Condition Name of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConditionName.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId
		/// <summary>
		/// Branch ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_BranchId.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain
		/// <summary>
		/// Retain of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Retain.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState
		/// <summary>
		/// Enabled State of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id
		/// <summary>
		/// Enabled State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EnabledState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality
		/// <summary>
		/// Quality of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp
		/// <summary>
		/// Quality Source Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity
		/// <summary>
		/// Last Severity of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
		/// <summary>
		/// Last Severity Source Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment
		/// <summary>
		/// Comment of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp
		/// <summary>
		/// Comment Source Time of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId
		/// <summary>
		/// Client User ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ClientUserId.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate.AddComment_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AddComment_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState
		/// <summary>
		/// Acked State of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id
		/// <summary>
		/// Acked State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_AckedState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id
		/// <summary>
		/// Confirmed State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ConfirmedState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate.Acknowledge_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments
		/// <summary>
		/// ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate.Confirm_InputArguments.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_Confirm_InputArguments.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState
		/// <summary>
		/// Active State of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id
		/// <summary>
		/// Active State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_ActiveState_Id.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode
		/// <summary>
		/// Input Node of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_InputNode.Value;
		#endregion

		#region ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id
		/// <summary>
		/// Suppressed State ID of the ServerConfiguration.CertificateGroups.DefaultApplicationGroup.TrustListOutOfDate event.
		/// </summary>
		[NotNull]
		public static UANodeId ServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id
			=> LazyServerConfiguration_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SuppressedState_Id.Value;
		#endregion
	}
}
