using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    /// <summary>
    /// Standard UA: Variable NodeId Constants.
    /// </summary>
    [ComVisible(false)]
    public static partial class UAVariableIds
    {
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Open ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Open_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Open_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Output arguments' property of the 'Open ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Open_OutputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Open_OutputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Close ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Close_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Close_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Read ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Read_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Read_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Output arguments' property of the 'Read ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Read_OutputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Read_OutputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Write ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Write_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_Write_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'GetPosition ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Output arguments' property of the 'GetPosition ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition_OutputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_GetPosition_OutputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'SetPosition ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_SetPosition_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_SetPosition_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'LastUpdateTime' Property of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_LastUpdateTime => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_LastUpdateTime.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'OpenWithMasks ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Output arguments' property of the 'OpenWithMasks ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_OpenWithMasks_OutputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'CloseAndUpdate ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Output arguments' property of the 'CloseAndUpdate ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_CloseAndUpdate_OutputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'AddCertificate ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_AddCertificate_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'RemoveCertificate ()' method of the 'TrustListType' that is a 'Reference' of the 'TrustList' that is a 'Reference' of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustList_RemoveCertificate_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'CertificateTypes' property of the 'DefaultApplicationGroup' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateTypes => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateTypes.Value;
        /// <summary>
        /// Gets the NodeId used for the 'EventId' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventId => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventId.Value;
        /// <summary>
        /// Gets the NodeId used for the 'EventType' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventType => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EventType.Value;
        /// <summary>
        /// Gets the NodeId used for the 'SourceNode' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceNode => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceNode.Value;
        /// <summary>
        /// Gets the NodeId used for the 'SourceName' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceName => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SourceName.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Time' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Time => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Time.Value;
        /// <summary>
        /// Gets the NodeId used for the 'ReceiveTime' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ReceiveTime => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ReceiveTime.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Message' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Message => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Message.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Severity' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Severity => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Severity.Value;
        /// <summary>
        /// Gets the NodeId used for the 'ConditionClassId' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassId => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassId.Value;
        /// <summary>
        /// Gets the NodeId used for the 'ConditionClassName' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassName => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionClassName.Value;
        /// <summary>
        /// Gets the NodeId used for the 'ConditionName' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionName => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConditionName.Value;
        /// <summary>
        /// Gets the NodeId used for the 'BranchId' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_BranchId => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_BranchId.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Retain' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Retain => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Retain.Value;
        /// <summary>
        /// Gets the NodeId used for the 'EnabledState' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'EnabledState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_EnabledState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Quality' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality.Value;
        /// <summary>
        /// Gets the NodeId used for the 'SourceTimestamp' property of the 'Quality' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Quality_SourceTimestamp.Value;
        /// <summary>
        /// Gets the NodeId used for the 'LastSeverity' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity.Value;
        /// <summary>
        /// Gets the NodeId used for the 'SourceTimestamp' property of the 'LastSeverity' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LastSeverity_SourceTimestamp.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Comment' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment.Value;
        /// <summary>
        /// Gets the NodeId used for the 'SourceTimestamp' property of the 'Comment' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Comment_SourceTimestamp.Value;
        /// <summary>
        /// Gets the NodeId used for the 'ClientUserId' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ClientUserId => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ClientUserId.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'AddComment ()' method of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AddComment_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'AckedState' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'AckedState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_AckedState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'ConfirmedState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ConfirmedState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Acknowledge ()' method of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Acknowledge_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Confirm ()' method of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Confirm_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'ActiveState' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'ActiveState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ActiveState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'InputNode' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_InputNode => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_InputNode.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'SuppressedState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'OutOfServiceState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_OutOfServiceState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'CurrentState' property of the 'ShelvingState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'CurrentState' of the 'ShelvingState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_CurrentState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'LastTransition' property of the 'ShelvingState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_LastTransition_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'UnshelveTime' property of the 'ShelvingState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_UnshelveTime.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'TimedShelve ()' method of the 'ShelvingState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'TimedShelve2 ()' method of the 'ShelvingState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_TimedShelve2_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Unshelve2 ()' method of the 'ShelvingState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_Unshelve2_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'OneShotShelve2 ()' method of the 'ShelvingState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ShelvingState_OneShotShelve2_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'SuppressedOrShelved' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SuppressedOrShelved.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'SilenceState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_SilenceState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Id' property of the 'LatchedState' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_LatchedState_Id.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Suppress2 ()' method of the 'AlarmConditionType' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Suppress2_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Unsuppress2 ()' method of the 'AlarmConditionType' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Unsuppress2_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'RemoveFromService2 ()' method of the 'AlarmConditionType' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_RemoveFromService2_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'PlaceInService2 ()' method of the 'AlarmConditionType' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_PlaceInService2_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Input arguments' property of the 'Reset2 ()' method of the 'AlarmConditionType' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Reset2_InputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Output arguments' property of the 'GetGroupMemberships ()' method of the 'AlarmConditionType' of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_GetGroupMemberships_OutputArguments.Value;
        /// <summary>
        /// Gets the NodeId used for the 'NormalState' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_NormalState.Value;
        /// <summary>
        /// Gets the NodeId used for the 'ExpirationDate' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_ExpirationDate.Value;
        /// <summary>
        /// Gets the NodeId used for the 'CertificateType' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_CertificateType.Value;
        /// <summary>
        /// Gets the NodeId used for the 'Certificate' property of the 'CertificateExpired' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_CertificateExpired_Certificate.Value;
        /// <summary>
        /// Gets the NodeId used for the 'EventId' property of the 'TrustListOutOfDate' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventId.Value;
        /// <summary>
        /// Gets the NodeId used for the 'EventType' property of the 'TrustListOutOfDate' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_EventType.Value;
        /// <summary>
        /// Gets the NodeId used for the 'SourceNode' property of the 'TrustListOutOfDate' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceNode.Value;
        /// <summary>
        /// Gets the NodeId used for the 'SourceName' property of the 'TrustListOutOfDate' object of provisionable [UA] device types in general..
        /// </summary>
        [NotNull]
        public static UANodeId ProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName => LazyProvisionableDeviceType_ApplicationName_Placeholder_CertificateGroups_DefaultApplicationGroup_TrustListOutOfDate_SourceName.Value;
    }
}
