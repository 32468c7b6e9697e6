// ReSharper disable StringLiteralTypo
namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// UA standard variable ids.
    /// Constants or static properties for variable identifiers defined in the standard.
    /// </summary>
    public static partial class UAVariableIds
    {
        #region // Properties

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency => LazyServerConfiguration_CertificateGroups_DefaultHttpsGroup_TrustListOutOfDate_UpdateFrequency.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Size.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Size => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Size.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Writable.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_UserWritable.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenCount.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Open_OutputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Close_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Read_OutputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_Write_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_GetPosition_OutputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_SetPosition_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_LastUpdateTime.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_OpenWithMasks_OutputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_CloseAndUpdate_OutputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_AddCertificate_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustList_RemoveCertificate_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateTypes.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateTypes => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateTypes.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_GetRejectedList_OutputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_GetRejectedList_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_GetRejectedList_OutputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventId.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EventType.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceNode.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SourceName.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Time.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ReceiveTime.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Message.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Severity.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassId.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionClassName.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassId.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassName.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionSubClassName.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConditionName.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_BranchId.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Retain.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_EnabledState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Quality_SourceTimestamp.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Comment_SourceTimestamp.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ClientUserId.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AddComment_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_AckedState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ConfirmedState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Acknowledge_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Confirm_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ActiveState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_InputNode.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_OutOfServiceState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SuppressedOrShelved.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_SilenceState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_LatchedState_Id.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Suppress2_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Unsuppress2_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_PlaceInService2_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Reset2_InputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_NormalState.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_ExpirationDate.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_CertificateType.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_CertificateExpired_Certificate.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventId.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_EventType.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceNode.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_SourceName.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Time.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ReceiveTime.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Message.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_Severity.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassId.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionClassName.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassId.Value;

        /// <summary>
        /// ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static UANodeId ServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName => LazyServerConfiguration_CertificateGroups_DefaultUserTokenGroup_TrustListOutOfDate_ConditionSubClassName.Value;

        #endregion
    }
}
