using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard;

public static partial class UAVariableIds
{
    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4625/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4626/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4629/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4632/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateTypes' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_12007/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateTypes" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateTypes { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateTypes.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_EventId' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_EventId" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_EventId { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_EventId.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_EventType' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_EventType" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_EventType { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_EventType.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SourceNode' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SourceNode" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SourceNode { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SourceNode.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SourceName' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SourceName" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SourceName { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SourceName.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Time' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Time" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Time { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Time.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ReceiveTime' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ReceiveTime" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ReceiveTime { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ReceiveTime.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Message' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Message" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Message { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Message.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Severity' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Severity" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Severity { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Severity.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ConditionClassId' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ConditionClassId" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ConditionClassId { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ConditionClassId.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ConditionClassName' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ConditionClassName" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ConditionClassName { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ConditionClassName.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ConditionName' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ConditionName" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ConditionName { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ConditionName.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_BranchId' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_BranchId" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_BranchId { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_BranchId.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Retain' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Retain" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Retain { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Retain.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_EnabledState' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_EnabledState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_EnabledState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_EnabledState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_EnabledState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Quality' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Quality" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Quality { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Quality.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Quality/SourceTimestamp' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_LastSeverity' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_LastSeverity" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_LastSeverity { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_LastSeverity.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_LastSeverity/SourceTimestamp' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Comment' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Comment" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Comment { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Comment.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Comment/SourceTimestamp' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ClientUserId' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ClientUserId" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ClientUserId { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ClientUserId.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4670/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_AckedState' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_AckedState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_AckedState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_AckedState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_AckedState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_AckedState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_AckedState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_AckedState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ConfirmedState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4683/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4684/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ActiveState' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ActiveState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ActiveState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ActiveState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_InputNode' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_InputNode" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_InputNode { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_InputNode.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SuppressedState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState/TimedShelve_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4972/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState/TimedShelve2_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4975/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState/Unshelve2_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4978/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState/OneShotShelve2_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4979/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SilenceState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_LatchedState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_5015/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_5020/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_5022/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_5024/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_5025/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_5026/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_NormalState' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_11604/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_NormalState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_NormalState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_NormalState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ExpirationDate' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_11609/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_ExpirationDate" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ExpirationDate { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_CertificateType' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_11610/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_CertificateType" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_CertificateType { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_CertificateType.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Certificate' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_11611/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_CertificateExpired_Certificate" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Certificate { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_CertificateExpired_Certificate.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_EventId' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_EventId" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EventId { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EventId.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_EventType' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_EventType" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EventType { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EventType.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_SourceName' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_SourceName" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SourceName { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Time' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Time" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Time { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Time.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Message' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Message" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Message { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Message.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Severity' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Severity" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Severity { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Severity.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConditionName.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_BranchId' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_BranchId" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_BranchId { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_BranchId.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Retain' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Retain" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Retain { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Retain.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_EnabledState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Quality' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Quality" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Quality { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Quality.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Quality/SourceTimestamp' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Quality_SourceTimestamp.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity/SourceTimestamp' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_LastSeverity_SourceTimestamp.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Comment' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Comment" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Comment { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Comment.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Comment/SourceTimestamp' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Comment_SourceTimestamp.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ClientUserId.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4650/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AddComment_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_AckedState' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_AckedState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AckedState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AckedState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_AckedState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_AckedState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ConfirmedState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_4663/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Acknowledge_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments' variable.
    /// </summary>
    /// <seealso href="https://reference.opcfoundation.org/GDS/Variable/i_11602/"/>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_Confirm_InputArguments.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ActiveState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_InputNode' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_InputNode" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_InputNode { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_InputNode.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_SuppressedState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_OutOfServiceState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_CurrentState_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition/Id' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_LastTransition_Id.Value; }

    /// <summary>
    /// Gets a node id for the 'CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime' variable.
    /// </summary>
    /// <seealso cref="CertificateGroup_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime" />
    [NotNull]
    public static UANodeId CertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime { get => LazyCertificateGroupFolderType_DefaultUserTokenGroup_TrustListOutOfDate_ShelvingState_UnshelveTime.Value; }

    // ReSharper restore InconsistentNaming
}
