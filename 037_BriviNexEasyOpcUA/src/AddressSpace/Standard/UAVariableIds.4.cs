using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

/// <summary>
/// Contains strongly-typed variable identifiers of known variables pertaining to an OPC-UA server.
/// </summary>
public static partial class UAVariableIds
{
  /// <summary>
  /// Gets the identifier of the "Certificate Group Folder" group folder, "Open With Masks" method, "Output Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks_OutputArguments
  {
    // The value comes from the field that shares this property's name with a "Lazy" prefix, so
    // renaming one means renaming the other. Every property in this class follows the same
    // pairing.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_OpenWithMasks_OutputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Group Folder" group folder, "Close And Update" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate_InputArguments
  {
    // The input and output arguments of the same method are separate nodes with separate
    // identifiers. Callers must pick the Input or Output variant to match what they read.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Group Folder" group folder, "Close And Update" method, "Output Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate_OutputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_CloseAndUpdate_OutputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Group Folder" group folder, "Add Certificate" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_AddCertificate_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_AddCertificate_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Group Folder" group folder, "Remove Certificate" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_RemoveCertificate_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustList_RemoveCertificate_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Group Folder" group folder, "Certificate Types" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateTypes
  {
    // This returns the "Certificate Types" node directly under the group, not under its trust
    // list. Its name therefore has no TrustList segment.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateTypes.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Group Folder" group folder, "Get Rejected List" method, "Output Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_GetRejectedList_OutputArguments
  {
    // GetRejectedList sits on the group itself rather than on the trust list. That is why its path
    // has no TrustList segment, unlike the other method arguments above.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_GetRejectedList_OutputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Event Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EventId
  {
    // From here on, each condition member exists once for "Certificate Expired" and once for
    // "Trust List Out Of Date". A change to one of these identifiers usually has a matching change
    // in the other block.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EventId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Event Type" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EventType
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EventType.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Source Node" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SourceNode
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SourceNode.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Source Name" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SourceName
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SourceName.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Time" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Time
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Time.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Receive Time" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ReceiveTime
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ReceiveTime.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Message" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Message
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Message.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Severity" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Severity
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Severity.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Condition Class Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionClassId
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionClassId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Condition Class Name" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionClassName
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionClassName.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Condition SubClass Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionSubClassId
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionSubClassId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Condition SubClass Name" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionSubClassName
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionSubClassName.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Condition Name" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionName
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConditionName.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Branch Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_BranchId
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_BranchId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Retain" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Retain
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Retain.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "EnabledState" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EnabledState
  {
    // The state object and its "Id" child are distinct nodes. Reading the object gives its display
    // value, while the "Id" child gives the state as a boolean-style value, so the two are not
    // interchangeable.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EnabledState.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "EnabledState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EnabledState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_EnabledState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Quality" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Quality
  {
    // "Quality", "LastSeverity" and "Comment" each come as an object plus a "SourceTimestamp"
    // child. The child carries the timestamp of the parent's value, not of the event.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Quality.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Quality" object, "SourceTimestamp" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Quality_SourceTimestamp
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Quality_SourceTimestamp.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "LastSeverity" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LastSeverity
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LastSeverity.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "LastSeverity" object, "SourceTimestamp" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LastSeverity_SourceTimestamp
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LastSeverity_SourceTimestamp.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Comment" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Comment
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Comment.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Comment" object, "SourceTimestamp" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Comment_SourceTimestamp
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Comment_SourceTimestamp.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ClientUserId" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ClientUserId
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ClientUserId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Add Comment" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AddComment_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AddComment_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "AckedState" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AckedState
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AckedState.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "AckedState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AckedState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_AckedState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ConfirmedState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConfirmedState_Id
  {
    // Only the "Id" child of ConfirmedState is exposed here, unlike AckedState, which also has an
    // identifier for its object.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ConfirmedState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Acknowledge" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Acknowledge_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Acknowledge_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Confirm" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Confirm_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Confirm_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ActiveState" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ActiveState
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ActiveState.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ActiveState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ActiveState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ActiveState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "InputNode" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_InputNode
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_InputNode.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "SuppressedState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SuppressedState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SuppressedState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "OutOfServiceState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_OutOfServiceState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_OutOfServiceState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ShelvingState" object, "Current State" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_CurrentState
  {
    // ShelvingState's "Current State" is listed both as a variable and as the parent of an "Id"
    // variable. These are two different identifiers.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_CurrentState.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ShelvingState" object, "Current State" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_CurrentState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_CurrentState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ShelvingState" object, "Last Transition" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_LastTransition_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_LastTransition_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ShelvingState" object, "Unshelve Time" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_UnshelveTime
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_UnshelveTime.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ShelvingState" object, "TimedShelve" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve_InputArguments
  {
    // TimedShelve and TimedShelve2 are different methods with different input argument nodes.
    // Choosing the wrong one addresses a different method's arguments.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ShelvingState" object, "TimedShelve2" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ShelvingState" object, "Unshelve2" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_Unshelve2_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ShelvingState" object, "OneShotShelve2" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "SuppressedOrShelved" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SuppressedOrShelved
  {
    // SuppressedOrShelved is a single variable on the condition, separate from the SuppressedState
    // and ShelvingState members.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SuppressedOrShelved.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "SilenceState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SilenceState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_SilenceState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "LatchedState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LatchedState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_LatchedState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Suppress2" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Suppress2_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Suppress2_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Unsuppress2" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Unsuppress2_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Unsuppress2_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "RemoveFromService2" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_RemoveFromService2_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_RemoveFromService2_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "PlaceInService2" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_PlaceInService2_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_PlaceInService2_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Reset2" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Reset2_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Reset2_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "GetGroupMemberships" method, "Output Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_GetGroupMemberships_OutputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "NormalState" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_NormalState
  {
    // NormalState is exposed only as an object here, with no "Id" child listed.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_NormalState.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "ExpirationDate" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ExpirationDate
  {
    // ExpirationDate, CertificateType and Certificate exist only for "Certificate Expired". The
    // "Trust List Out Of Date" block below has no counterparts for them.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_ExpirationDate.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "CertificateType" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_CertificateType
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_CertificateType.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Certificate Expired" condition, "Certificate" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Certificate
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_CertificateExpired_Certificate.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Event Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_EventId
  {
    // This block mirrors the "Certificate Expired" members for the "Trust List Out Of Date"
    // condition. It ends after the Confirm arguments, so no shelving, suppression or service
    // members are defined for this condition here.
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_EventId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Event Type" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_EventType
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_EventType.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Source Node" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_SourceNode
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_SourceNode.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Source Name" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_SourceName
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_SourceName.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Time" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Time
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Time.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Receive Time" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ReceiveTime
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ReceiveTime.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Message" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Message
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Message.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Severity" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Severity
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Severity.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Condition Class Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionClassId
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionClassId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Condition Class Name" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionClassName
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionClassName.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Condition SubClass Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionSubClassId
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionSubClassId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Condition SubClass Name" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionSubClassName
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionSubClassName.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Condition Name" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionName
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConditionName.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Branch Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_BranchId
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_BranchId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Retain" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Retain
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Retain.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "EnabledState" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_EnabledState
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_EnabledState.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "EnabledState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_EnabledState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_EnabledState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Quality" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Quality
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Quality.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Quality" object, "SourceTimestamp" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Quality_SourceTimestamp
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Quality_SourceTimestamp.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "LastSeverity" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_LastSeverity
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_LastSeverity.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "LastSeverity" object, "SourceTimestamp" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_LastSeverity_SourceTimestamp
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Comment" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Comment
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Comment.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Comment" object, "SourceTimestamp" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Comment_SourceTimestamp
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Comment_SourceTimestamp.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "ClientUserId" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ClientUserId
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ClientUserId.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Add Comment" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_AddComment_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_AddComment_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "AckedState" object.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_AckedState
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_AckedState.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "AckedState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_AckedState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_AckedState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "ConfirmedState" object, "Id" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConfirmedState_Id
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_ConfirmedState_Id.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Acknowledge" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Acknowledge_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Acknowledge_InputArguments.Value; }
  }


  /// <summary>
  /// Gets the identifier of the "Trust List Out Of Date" condition, "Confirm" method, "Input Arguments" variable.
  /// </summary>
  [NotNull]
  public static UANodeId CertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Confirm_InputArguments
  {
    get { return LazyCertificateGroupFolderType_AdditionalGroup_Placeholder_TrustListOutOfDate_Confirm_InputArguments.Value; }
  }


}
