/*
 * Exposes a fixed set of node identifiers as read-only static properties of type UANodeId, so
 * callers can refer to a known address-space variable by member name instead of building an
 * identifier by hand. Each property has a getter and no setter, and each getter is a single
 * statement returning the Value of the member with the same name prefixed by Lazy. Construction
 * and caching therefore belong entirely to those backing members, and the getters themselves keep
 * no state and impose no call order. The long underscore-separated names group related identifiers
 * by shared prefixes, and declaration order has no effect on behaviour.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.OperationModel.Declarations;
using BriviNex.EasyOpc.UA.OperationModel.Implementation;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.SiUnits;

// ReSharper disable RedundantNameQualifier
// ReSharper disable LocalizableElement
// ReSharper disable MemberHidesStaticFromOuterClass
// ReSharper disable UnusedMember.Global
// ReSharper disable RedundantTypeArgumentsOfMethod
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
	/// <summary>
	/// Container for constant variable IDs.
	/// </summary>
	public static partial class UAVariableIds
	{
		/// <summary>
		/// NotNull is a JetBrains annotation read by static analysis tools and checks nothing at
		/// run time. It promises callers that this property never yields null, so they may skip
		/// null checks. That promise holds only while the backing Value never returns null, so keep
		/// it true when changing how the backing member is built.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments
		{
			// The getter reads Value on every access instead of storing a copy in the property, so
			// callers see whatever the backing member returns at that moment. With no setter, code
			// outside the class cannot swap in a different identifier through this property.
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_InputArguments.Value; }
		}

		/// <summary>
		/// This differs from the input-arguments property above only in its last name segment. If a
		/// getter were copied without changing its backing name, it would still compile and would
		/// silently return the input identifier here. Check both halves of each pair.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments
		{
			// The property name and the backing member name must match segment for segment, with
			// the Lazy prefix as the only difference. The compiler confirms that the backing
			// member exists, but not that it is the intended one.
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_CloseAndUpdate_OutputArguments.Value; }
		}

		/// <summary>
		/// Starts the AddCertificate entry, which is under the same TrustList prefix as
		/// CloseAndUpdate. Only the input-arguments identifier is exposed for it.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments
		{
			// Like every getter here, this returns the backing Value unchanged, with no argument
			// checks, fallbacks or conversions in between.
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_AddCertificate_InputArguments.Value; }
		}

		/// <summary>
		/// RemoveCertificate follows the same single input-arguments pattern as AddCertificate. The
		/// two names differ in one segment, so take care that each getter points to its own backing
		/// member.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustList_RemoveCertificate_InputArguments.Value; }
		}

		/// <summary>
		/// This name ends directly under DefaultHttpsGroup rather than under TrustList or an event.
		/// It sits one segment shallower than the properties around it, which is useful to know
		/// when searching by prefix.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateTypes
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateTypes.Value; }
		}

		/// <summary>
		/// GetRejectedList exposes an output-arguments identifier under the group itself, not under
		/// TrustList.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_GetRejectedList_OutputArguments.Value; }
		}

		/// <summary>
		/// Begins the CertificateExpired run. Its first thirteen field names, from EventId through
		/// ConditionName, appear again in the same order in the TrustListOutOfDate run near the
		/// end. When adding or renaming one of those fields, compare the two runs side by side so
		/// they stay aligned.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId
		{
			// EventType is a separate identifier from EventId. Each has its own backing member,
			// and neither property depends on the other.
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventId.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EventType.Value; }
		}

		/// <summary>
		/// SourceNode and SourceName are adjacent but independent properties. Reading one does not
		/// initialise or touch the other.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceNode.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SourceName.Value; }
		}

		/// <summary>
		/// Time and ReceiveTime end in different segments, so their getters must read different
		/// backing members even though the names look alike.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Time.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ReceiveTime.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Message.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Severity.Value; }
		}

		/// <summary>
		/// The ConditionClass and ConditionSubClass pairs each split into Id and Name identifiers,
		/// giving four properties that differ only in their last one or two segments.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassId.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionClassName.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassId.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionSubClassName.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConditionName.Value; }
		}

		/// <summary>
		/// BranchId and Retain continue the shared field list. Beyond the shared prefix, they have
		/// no link to the neighbouring properties.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_BranchId.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Retain.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState.Value; }
		}

		/// <summary>
		/// A name ending in _Id nests one level below the name before it. For example,
		/// EnabledState_Id sits under EnabledState. The child has its own backing member, so
		/// reading it does not go through the parent property.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_EnabledState_Id.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality.Value; }
		}

		/// <summary>
		/// Quality_SourceTimestamp nests under Quality in the same way that _Id names nest under
		/// states. LastSeverity and Comment below each follow the same parent-then-SourceTimestamp
		/// pattern.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Quality_SourceTimestamp.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Comment_SourceTimestamp.Value; }
		}

		/// <summary>
		/// ClientUserId is a single-level field directly under CertificateExpired, with no nested
		/// child identifiers.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ClientUserId.Value; }
		}

		/// <summary>
		/// Method argument identifiers such as AddComment_InputArguments sit among the plain fields
		/// of the CertificateExpired run. The getter treats them no differently.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AddComment_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_AckedState_Id.Value; }
		}

		/// <summary>
		/// ConfirmedState_Id follows the same _Id naming as AckedState_Id above. It still needs its
		/// own backing member whose name matches exactly.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ConfirmedState_Id.Value; }
		}

		/// <summary>
		/// Acknowledge and Confirm each expose an input-arguments identifier. The two names differ
		/// only in the method segment.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Acknowledge_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Confirm_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ActiveState_Id.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_InputNode.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedState_Id.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_OutOfServiceState_Id.Value; }
		}

		/// <summary>
		/// ShelvingState names nest up to three levels below CertificateExpired; for example,
		/// ShelvingState then CurrentState then Id. Every level still resolves through its own Lazy
		/// member.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
		}

		/// <summary>
		/// TimedShelve and TimedShelve2 are distinct identifiers with distinct backing members. The
		/// trailing 2 is part of the name, so the two must not be merged or swapped.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
		}

		/// <summary>
		/// SuppressedOrShelved is a single field directly under CertificateExpired, separate from
		/// the SuppressedState and ShelvingState names around it.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SuppressedOrShelved.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_SilenceState_Id.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_LatchedState_Id.Value; }
		}

		/// <summary>
		/// The methods ending in 2, such as Suppress2, Unsuppress2, RemoveFromService2,
		/// PlaceInService2 and Reset2, each expose only an input-arguments identifier. Each one
		/// reads its own backing member.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Suppress2_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Reset2_InputArguments.Value; }
		}

		/// <summary>
		/// GetGroupMemberships exposes an output-arguments identifier, the only output arguments
		/// inside the CertificateExpired run.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_NormalState.Value; }
		}

		/// <summary>
		/// ExpirationDate, CertificateType and Certificate close the CertificateExpired run. They
		/// are not part of the field list that the TrustListOutOfDate run below repeats.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_ExpirationDate.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_CertificateType.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_CertificateExpired_Certificate.Value; }
		}

		/// <summary>
		/// Begins the TrustListOutOfDate run. It repeats the first thirteen CertificateExpired
		/// field names in the same order, so each property here must read the backing member with
		/// TrustListOutOfDate in its name, not CertificateExpired.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId
		{
			// After copying getters from the CertificateExpired run, check that the event segment
			// was changed too. A mismatch would still compile and would return the other event's
			// identifier.
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventId.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_EventType.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceNode.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_SourceName.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Time.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ReceiveTime.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Message.Value; }
		}

		/// <summary>
		/// Severity here pairs with the CertificateExpired Severity property above. The two have
		/// identical names apart from the event segment.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_Severity.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassId.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionClassName.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassId.Value; }
		}

		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName
		{
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionSubClassName.Value; }
		}

		/// <summary>
		/// ConditionName is the last property declared in this class body, and it ends the repeated
		/// field list.
		/// </summary>
		[NotNull]
		public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName
		{
			// Returns the backing Value just as every other getter does. The NotNull promise
			// applies here as well.
			get { return LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_ConditionName.Value; }
		}
	}
}
