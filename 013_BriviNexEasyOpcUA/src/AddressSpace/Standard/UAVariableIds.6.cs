using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
// Warning: This file is generated from an XML file.

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Contains identifiers of all Variable nodes, as defined in OPC UA specification.
/// </summary>
[ComVisible(false)]
public static partial class UAVariableIds {
	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments {
		// Each getter returns the Value of its own backing member and has no setter, so callers
		// cannot swap an identifier. The getter adds no work of its own, and every read of one
		// property goes through the same member.
		get {
			// The NotNull annotation above promises callers a non-null identifier, so analysers
			// will flag null checks on it as redundant. That promise holds only while the backing
			// member never yields null.
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments {
		// TimedShelve2 is a different method from TimedShelve, so its InputArguments node is a
		// separate identifier. Mixing the two when calling the method sends arguments against the
		// wrong signature.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments {
		// Only the "2" variant of Unshelve has an InputArguments identifier in this part of the
		// class. Callers of the plain Unshelve should not look here for one.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments {
		// OneShotShelve2 and OneShotShelve are distinct methods, just like the TimedShelve pair
		// above.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// Comment string from (sub)type 'SuppressedOrShelvedStateType'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved {
		// This identifier names the SuppressedOrShelved variable of the TrustListOutOfDate
		// condition itself, not a child of the ShelvingState machine. The path has no
		// ShelvingState segment.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved.Value;
		}
	}

	/// <summary>
	/// SilenceStateMachine: Node Id of the Variable 'Id' [Property]. Comment string from type 'SilenceStateType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id {
		// The Id property of SilenceState is a different node from the Id of LatchedState below.
		// Both end in "_Id", so the full path segment decides which state is read.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[LatchedState]: Node Id of the Variable 'Id' [Property]. Comment string from type 'LatchedStateType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id {
		// Identifier of the Id property under LatchedState on the DefaultUserTokenGroup's
		// TrustListOutOfDate condition.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments {
		// Suppress2, Unsuppress2, RemoveFromService2, PlaceInService2 and Reset2 each have their
		// own InputArguments node. None of them shares an identifier with another.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Reset2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments.Value;
		}
	}

	/// <summary>
	/// OutputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments {
		// GetGroupMemberships exposes OutputArguments here rather than InputArguments. Use this
		// node to learn the shape of its results, not what to pass in.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;
		}
	}

	/// <summary>
	/// Comment string from (sub)type 'NormalStateType'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_NormalState {
		// NormalState sits directly under the TrustListOutOfDate condition, next to TrustListId,
		// LastUpdateTime and UpdateFrequency.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_NormalState.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'TrustListId' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId {
		// TrustListId, LastUpdateTime and UpdateFrequency are properties of the TrustListOutOfDate
		// condition under DefaultUserTokenGroup. The LastUpdateTime below under
		// AdditionalGroup_Placeholder_TrustList is a different node.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'LastUpdateTime' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime {
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'UpdateFrequency' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency {
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency.Value;
		}
	}

	/// <summary>
	/// OutputArguments of Method 'CertificateGroupFolderType_DefaultUserTokenGroup_GetRejectedList'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_GetRejectedList_OutputArguments {
		// GetRejectedList hangs directly off DefaultUserTokenGroup, not off its TrustListOutOfDate
		// condition. Only its OutputArguments identifier appears here.
		get {
			return LazyCertificateGroupFolderType_DefaultUserTokenGroup_GetRejectedList_OutputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Size' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Size {
		// From here on, the paths run through AdditionalGroup_Placeholder. These identifiers refer
		// to nodes of the type's placeholder declaration, not to one concrete extra group a server
		// may create.
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Size.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Writable' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Writable {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Writable.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'UserWritable' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_UserWritable {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_UserWritable.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'OpenCount' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenCount {
		// OpenCount is read from the TrustList under the placeholder group. It is a separate node
		// from Size, Writable and UserWritable, even though all four are plain properties.
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenCount.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open_InputArguments {
		get {
			// Open has both an InputArguments and an OutputArguments identifier. They are two
			// different nodes, so pick the one matching the direction being inspected.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open_InputArguments.Value;
		}
	}

	/// <summary>
	/// OutputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open_OutputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Open_OutputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Close'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Close_InputArguments {
		get {
			// Close appears only with InputArguments; no OutputArguments identifier for it is
			// declared here.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Close_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read_InputArguments.Value;
		}
	}

	/// <summary>
	/// OutputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read_OutputArguments {
		get {
			// Read has both argument nodes, while Write below has only InputArguments.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Read_OutputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Write'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Write_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_Write_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition_InputArguments {
		get {
			// GetPosition and SetPosition are separate methods. GetPosition has both argument
			// identifiers and SetPosition only InputArguments.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition_InputArguments.Value;
		}
	}

	/// <summary>
	/// OutputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition_OutputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_GetPosition_OutputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_SetPosition'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_SetPosition_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_SetPosition_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'LastUpdateTime' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_LastUpdateTime {
		get {
			// This LastUpdateTime belongs to the placeholder group's TrustList. It must not be
			// mixed up with the TrustListOutOfDate property of the same name under
			// DefaultUserTokenGroup.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_LastUpdateTime.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks_InputArguments {
		get {
			// OpenWithMasks is a different method from Open, with its own input and output
			// argument nodes.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks_InputArguments.Value;
		}
	}

	/// <summary>
	/// OutputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks_OutputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks_OutputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate_InputArguments {
		get {
			// CloseAndUpdate has both argument nodes, unlike Close, which has only inputs.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate_InputArguments.Value;
		}
	}

	/// <summary>
	/// OutputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate_OutputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate_OutputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_AddCertificate'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_AddCertificate_InputArguments {
		get {
			// AddCertificate and RemoveCertificate each expose only InputArguments here.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_AddCertificate_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_RemoveCertificate'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_RemoveCertificate_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_RemoveCertificate_InputArguments.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'CertificateTypes' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateTypes {
		get {
			// CertificateTypes is a property of the placeholder group itself, not of its
			// TrustList.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateTypes.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'EventId' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EventId {
		get {
			// From here on, the identifiers belong to the CertificateExpired condition under the
			// placeholder group. The event fields EventId through Severity come first.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EventId.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'EventType' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EventType {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EventType.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'SourceNode' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SourceNode {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SourceNode.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'SourceName' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SourceName {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SourceName.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Time' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Time {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Time.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'ReceiveTime' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ReceiveTime {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ReceiveTime.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Message' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Message {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Message.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Severity' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Severity {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Severity.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'ConditionClassId' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionClassId {
		get {
			// ConditionClassId, ConditionClassName and ConditionName are separate properties. Each
			// has its own identifier.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionClassId.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'ConditionClassName' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionClassName {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionClassName.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'ConditionName' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionName {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionName.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'BranchId' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_BranchId {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_BranchId.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Retain' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Retain {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Retain.Value;
		}
	}

	/// <summary>
	/// EnabledStateMachine: Node Id of the Variable 'EnabledState' [Variable]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EnabledState {
		get {
			// EnabledState is the variable itself, while EnabledState_Id below is its Id property.
			// Reading one when the other is meant returns a different value.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EnabledState.Value;
		}
	}

	/// <summary>
	/// EnabledStateMachine: Node Id of the Variable 'Id' [Property]. Comment string from type 'TwoStateVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EnabledState_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EnabledState_Id.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Quality' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Quality {
		get {
			// Quality, LastSeverity and Comment each have a SourceTimestamp child with its own
			// identifier. The parent and its timestamp are two separate nodes.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Quality.Value;
		}
	}

	/// <summary>
	/// Comment string from type 'ConditionVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Quality_SourceTimestamp {
		get {
			// SourceTimestamp of Quality, not of the condition event.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Quality_SourceTimestamp.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'LastSeverity' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LastSeverity {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LastSeverity.Value;
		}
	}

	/// <summary>
	/// Comment string from type 'ConditionVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LastSeverity_SourceTimestamp {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LastSeverity_SourceTimestamp.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Comment' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Comment {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Comment.Value;
		}
	}

	/// <summary>
	/// Comment string from type 'ConditionVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Comment_SourceTimestamp {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Comment_SourceTimestamp.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'ClientUserId' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ClientUserId {
		get {
			// ClientUserId is a plain property. AddComment below is a method and appears only
			// through its InputArguments.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ClientUserId.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AddComment'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AddComment_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AddComment_InputArguments.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[AcknowledgeableConditionState.AckedState]: Node Id of the Variable 'AckedState' [Variable]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AckedState {
		get {
			// AckedState is the state variable itself, and AckedState_Id is its Id property.
			// ConfirmedState appears only as its Id property.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AckedState.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[AcknowledgeableConditionState.AckedState]: Node Id of the Variable 'Id' [Property]. Comment string from type 'TwoStateVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AckedState_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AckedState_Id.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[AcknowledgeableConditionState.ConfirmedState]: Node Id of the Variable 'Id' [Property]. Comment string from type 'TwoStateVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConfirmedState_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConfirmedState_Id.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Acknowledge'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Acknowledge_InputArguments {
		get {
			// Acknowledge and Confirm each expose InputArguments only.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Acknowledge_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Confirm'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Confirm_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Confirm_InputArguments.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[AlarmConditionState.ActiveState]: Node Id of the Variable 'ActiveState' [Variable]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ActiveState {
		get {
			// ActiveState and ActiveState_Id are two nodes, just like the AckedState pair.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ActiveState.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[AlarmConditionState.ActiveState]: Node Id of the Variable 'Id' [Property]. Comment string from type 'TwoStateVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ActiveState_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ActiveState_Id.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[AlarmConditionState.InputNode]: Node Id of the Variable 'InputNode' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_InputNode {
		get {
			// InputNode is a property of the CertificateExpired condition and is unrelated to the
			// InputArguments nodes of its methods.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_InputNode.Value;
		}
	}

	/// <summary>
	/// SuppressibleAlarmConditionState[SuppressibleAlarmConditionState.SuppressedState]: Node Id of the Variable 'Id' [Property]. Comment string from type 'TwoStateVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SuppressedState_Id {
		get {
			// SuppressedState and OutOfServiceState appear here only through their Id properties.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SuppressedState_Id.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[AlarmConditionState.OutOfServiceState]: Node Id of the Variable 'Id' [Property]. Comment string from type 'TwoStateVariableType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_OutOfServiceState_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_OutOfServiceState_Id.Value;
		}
	}

	/// <summary>
	/// SuppressibleAlarmConditionState[ShelvingState.CurrentState]: Node Id of the Variable 'CurrentState' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_CurrentState {
		get {
			// CurrentState of the ShelvingState machine is separate from its Id child and from
			// LastTransition_Id below.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_CurrentState.Value;
		}
	}

	/// <summary>
	/// SuppressibleAlarmConditionState[ShelvingState.CurrentState]: Node Id of the Variable 'Id' [Property]. Comment string from type 'ShelvedStateMachineType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_CurrentState_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_CurrentState_Id.Value;
		}
	}

	/// <summary>
	/// SuppressibleAlarmConditionState[ShelvingState.LastTransition]: Node Id of the Variable 'Id' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_LastTransition_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_LastTransition_Id.Value;
		}
	}

	/// <summary>
	/// SuppressibleAlarmConditionState[ShelvingState.UnshelveTime]: Node Id of the Variable 'UnshelveTime' [Property]. Comment string from type 'ShelvedStateMachineType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_UnshelveTime {
		get {
			// UnshelveTime is a property of the ShelvingState machine, not an argument of any
			// shelving method.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_UnshelveTime.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve_InputArguments {
		get {
			// The shelving method argument identifiers under CertificateExpired mirror those under
			// DefaultUserTokenGroup_TrustListOutOfDate at the top of the class, but they point at
			// different nodes.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_Unshelve2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_Unshelve2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_OneShotShelve2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;
		}
	}

	/// <summary>
	/// Comment string from (sub)type 'SuppressedOrShelvedStateType'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SuppressedOrShelved {
		get {
			// SuppressedOrShelved here belongs to the CertificateExpired condition, not to its
			// ShelvingState machine.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SuppressedOrShelved.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[SilenceStateMachine]: Node Id of the Variable 'Id' [Property]. Comment string from type 'SilenceStateType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SilenceState_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SilenceState_Id.Value;
		}
	}

	/// <summary>
	/// AlarmConditionState[LatchedState]: Node Id of the Variable 'Id' [Property]. Comment string from type 'LatchedStateType'.
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LatchedState_Id {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LatchedState_Id.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Suppress2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Suppress2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Suppress2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Unsuppress2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Unsuppress2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Unsuppress2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_RemoveFromService2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_RemoveFromService2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_RemoveFromService2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_PlaceInService2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_PlaceInService2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_PlaceInService2_InputArguments.Value;
		}
	}

	/// <summary>
	/// InputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Reset2'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Reset2_InputArguments {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Reset2_InputArguments.Value;
		}
	}

	/// <summary>
	/// OutputArguments of Method 'CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_GetGroupMemberships'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_GetGroupMemberships_OutputArguments {
		get {
			// As with TrustListOutOfDate, GetGroupMemberships exposes only OutputArguments.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_GetGroupMemberships_OutputArguments.Value;
		}
	}

	/// <summary>
	/// Comment string from (sub)type 'NormalStateType'
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_NormalState {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_NormalState.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'ExpirationDate' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ExpirationDate {
		get {
			// ExpirationDate, CertificateType and Certificate are properties specific to
			// CertificateExpired and sit beside the common condition fields above.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ExpirationDate.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'CertificateType' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_CertificateType {
		get {
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_CertificateType.Value;
		}
	}

	/// <summary>
	/// Node Id of the Variable 'Certificate' [Property]
	/// </summary>
	[NotNull]
	public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Certificate {
		get {
			// Certificate is a separate node from CertificateType. One names the certificate and
			// the other its type.
			return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Certificate.Value;
		}
	}
}
