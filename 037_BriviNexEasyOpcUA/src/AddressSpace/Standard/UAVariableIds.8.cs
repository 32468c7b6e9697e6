namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{

#pragma warning disable 1591

public static partial class UAVariableIds
{
  /// <summary>
  /// From here down to
  /// ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate,
  /// every property shares the CertificateExpired path prefix. The getter and its backing member
  /// are paired only by name, so renaming one means renaming the other, and a rename also changes
  /// the public surface that callers compile against. A trailing _Id segment names a node one level
  /// below the segment before it, so ShelvingState_LastTransition_Id is a separate property from
  /// any property ending at LastTransition.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;
  /// <summary>
  /// TimedShelve_InputArguments and TimedShelve2_InputArguments differ only by the 2 in the method
  /// segment, yet they read different backing members and return different node ids. Merging or
  /// swapping them would silently hand callers the wrong node; the same holds for the other
  /// segments ending in 2 further down, such as Unshelve2 and OneShotShelve2.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;
  /// <summary>
  /// This property and the next two have no InputArguments or OutputArguments suffix, so they name
  /// nodes directly under the CertificateExpired path, not argument nodes of a method segment.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.Value;
  /// <summary>
  /// The four properties from Suppress2_InputArguments to PlaceInService2_InputArguments, plus
  /// Reset2_InputArguments below, follow the same Method_InputArguments naming. A caller that needs
  /// the node listing a method's input arguments picks the property whose middle segment matches
  /// that method's name.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.Value;
  /// <summary>
  /// This is the only CertificateExpired entry in this stretch ending in OutputArguments. The
  /// suffix is part of the name, so a caller looking for the output-argument node of
  /// GetGroupMemberships must use this property and not an InputArguments one.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState.Value;
  /// <summary>
  /// ExpirationDate, CertificateType and Certificate close the CertificateExpired group. The next
  /// property switches the fourth path segment to TrustListOutOfDate, so a copied line must have
  /// that segment changed in both the property name and the Lazy member name, or it will keep
  /// returning a CertificateExpired node.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate.Value;
  /// <summary>
  /// The TrustListOutOfDate group runs from here to UpdateFrequency. Many of its suffixes repeat
  /// ones used under CertificateExpired above, for example ShelvingState_UnshelveTime and
  /// Reset2_InputArguments. The two groups read separate backing members, so equal suffixes do not
  /// mean equal node ids.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.Value;
  /// <summary>
  /// Time and ReceiveTime are two properties backed by two distinct Lazy members. Each get returns
  /// only that member's Value, so nothing here keeps the two node ids related.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity.Value;
  /// <summary>
  /// The four ConditionClass and ConditionSubClass properties come in Id and Name pairs by suffix.
  /// Each still returns a UANodeId, the identifier of the node, and never the class id or name
  /// stored in that node.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_BranchId.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Retain.Value;
  /// <summary>
  /// EnabledState and EnabledState_Id are two properties over two backing members. The first names
  /// the state node itself, the second the node one segment below it, and the same split holds for
  /// AckedState, ActiveState and ShelvingState_CurrentState further down.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality.Value;
  /// <summary>
  /// Quality_SourceTimestamp, LastSeverity_SourceTimestamp and Comment_SourceTimestamp each name a
  /// node below the segment before them. The property returns that node's id, not a timestamp, so a
  /// caller still has to read the node to get a time value.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId.Value;
  /// <summary>
  /// AddComment_InputArguments follows the same Method_InputArguments shape as
  /// Acknowledge_InputArguments and Confirm_InputArguments below, and all three differ only in the
  /// method segment.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id.Value;
  /// <summary>
  /// ConfirmedState appears here only with the _Id suffix, unlike AckedState just above, which has
  /// both forms. A caller needing the ConfirmedState node itself will not find a property for it in
  /// this listing.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_InputNode.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id.Value;
  /// <summary>
  /// ShelvingState_CurrentState and ShelvingState_CurrentState_Id are the deepest pair in the
  /// group, with the _Id entry one level below CurrentState. Both stay under the TrustListOutOfDate
  /// prefix, so they must not be confused with the CertificateExpired ShelvingState members at the
  /// top.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_TimedShelve2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_Unshelve2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_OneShotShelve2_InputArguments.Value;
  /// <summary>
  /// SuppressedOrShelved has no _Id or arguments suffix, while the SilenceState and LatchedState
  /// entries that follow exist here only in their _Id form.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedOrShelved.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SilenceState_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LatchedState_Id.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Suppress2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Unsuppress2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_RemoveFromService2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_PlaceInService2_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Reset2_InputArguments.Value;
  /// <summary>
  /// As in the CertificateExpired group, GetGroupMemberships is the only method segment here paired
  /// with OutputArguments. Every other method segment in this group ends in InputArguments.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_GetGroupMemberships_OutputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_NormalState
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_NormalState.Value;
  /// <summary>
  /// TrustListId, LastUpdateTime and UpdateFrequency are the only suffixes that appear under
  /// TrustListOutOfDate but not under CertificateExpired in this listing. They end the long
  /// per-group section.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_TrustListId.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_LastUpdateTime.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency
    => LazyServerConfigurationType_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_UpdateFrequency.Value;


  /// <summary>
  /// From here on, each property sits directly under ServerConfigurationType with no
  /// CertificateGroups segment. Each is written on one line, but it has the same shape as the
  /// two-line entries above: a NotNull static getter returning the Value of its Lazy counterpart on
  /// every access.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_ApplicationUri => LazyServerConfigurationType_ApplicationUri.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_ProductUri => LazyServerConfigurationType_ProductUri.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_ApplicationType => LazyServerConfigurationType_ApplicationType.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_ServerCapabilities => LazyServerConfigurationType_ServerCapabilities.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_SupportedPrivateKeyFormats => LazyServerConfigurationType_SupportedPrivateKeyFormats.Value;
  /// <summary>
  /// MaxTrustListSize, MulticastDnsEnabled and HasSecureElement return node ids like all the
  /// others, not a size or a flag. A caller must read the named node to get the value itself.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_MaxTrustListSize => LazyServerConfigurationType_MaxTrustListSize.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_MulticastDnsEnabled => LazyServerConfigurationType_MulticastDnsEnabled.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_HasSecureElement => LazyServerConfigurationType_HasSecureElement.Value;
  /// <summary>
  /// UpdateCertificate, GetCertificates and CreateSigningRequest each have both an InputArguments
  /// and an OutputArguments property. Each of these pairs uses two backing members that must stay
  /// matched by name with their getters.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_UpdateCertificate_InputArguments => LazyServerConfigurationType_UpdateCertificate_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_UpdateCertificate_OutputArguments => LazyServerConfigurationType_UpdateCertificate_OutputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_GetCertificates_InputArguments => LazyServerConfigurationType_GetCertificates_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_GetCertificates_OutputArguments => LazyServerConfigurationType_GetCertificates_OutputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CreateSigningRequest_InputArguments => LazyServerConfigurationType_CreateSigningRequest_InputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_CreateSigningRequest_OutputArguments => LazyServerConfigurationType_CreateSigningRequest_OutputArguments.Value;
  /// <summary>
  /// GetRejectedList has only an OutputArguments property here, with no InputArguments counterpart.
  /// </summary>
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_GetRejectedList_OutputArguments => LazyServerConfigurationType_GetRejectedList_OutputArguments.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_TransactionDiagnostics_StartTime => LazyServerConfigurationType_TransactionDiagnostics_StartTime.Value;
  [JetBrains.Annotations.NotNull]
  public static UANodeId ServerConfigurationType_TransactionDiagnostics_EndTime => LazyServerConfigurationType_TransactionDiagnostics_EndTime.Value;
}

#pragma warning restore 1591

}
