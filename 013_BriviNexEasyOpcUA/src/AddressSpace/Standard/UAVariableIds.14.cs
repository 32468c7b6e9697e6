using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.AddressSpace.Standard
{
    [ComVisible(false)]
    public static partial class UAVariableIds
    {
        /// <summary>
        /// 'KeyLifetime' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_SecurityGroupName_Placeholder_KeyLifetime { get => LazySecurityGroupFolderType_SecurityGroupName_Placeholder_KeyLifetime.Value; }

        /// <summary>
        /// 'SecurityPolicyUri' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_SecurityGroupName_Placeholder_SecurityPolicyUri { get => LazySecurityGroupFolderType_SecurityGroupName_Placeholder_SecurityPolicyUri.Value; }

        /// <summary>
        /// 'MaxFutureKeyCount' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_SecurityGroupName_Placeholder_MaxFutureKeyCount { get => LazySecurityGroupFolderType_SecurityGroupName_Placeholder_MaxFutureKeyCount.Value; }

        /// <summary>
        /// 'MaxPastKeyCount' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_SecurityGroupName_Placeholder_MaxPastKeyCount { get => LazySecurityGroupFolderType_SecurityGroupName_Placeholder_MaxPastKeyCount.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_AddSecurityGroup_InputArguments { get => LazySecurityGroupFolderType_AddSecurityGroup_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_AddSecurityGroup_OutputArguments { get => LazySecurityGroupFolderType_AddSecurityGroup_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_RemoveSecurityGroup_InputArguments { get => LazySecurityGroupFolderType_RemoveSecurityGroup_InputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_AddSecurityGroupFolder_InputArguments { get => LazySecurityGroupFolderType_AddSecurityGroupFolder_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_AddSecurityGroupFolder_OutputArguments { get => LazySecurityGroupFolderType_AddSecurityGroupFolder_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_RemoveSecurityGroupFolder_InputArguments { get => LazySecurityGroupFolderType_RemoveSecurityGroupFolder_InputArguments.Value; }

        /// <summary>
        /// 'SupportedSecurityPolicyUris' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupFolderType_SupportedSecurityPolicyUris { get => LazySecurityGroupFolderType_SupportedSecurityPolicyUris.Value; }

        /// <summary>
        /// 'SecurityGroupId' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupType_SecurityGroupId { get => LazySecurityGroupType_SecurityGroupId.Value; }

        /// <summary>
        /// 'KeyLifetime' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupType_KeyLifetime { get => LazySecurityGroupType_KeyLifetime.Value; }

        /// <summary>
        /// 'SecurityPolicyUri' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupType_SecurityPolicyUri { get => LazySecurityGroupType_SecurityPolicyUri.Value; }

        /// <summary>
        /// 'MaxFutureKeyCount' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupType_MaxFutureKeyCount { get => LazySecurityGroupType_MaxFutureKeyCount.Value; }

        /// <summary>
        /// 'MaxPastKeyCount' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId SecurityGroupType_MaxPastKeyCount { get => LazySecurityGroupType_MaxPastKeyCount.Value; }

        /// <summary>
        /// 'SecurityGroupId' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_SecurityGroupName_Placeholder_SecurityGroupId { get => LazyPubSubKeyPushTargetType_SecurityGroupName_Placeholder_SecurityGroupId.Value; }

        /// <summary>
        /// 'KeyLifetime' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_SecurityGroupName_Placeholder_KeyLifetime { get => LazyPubSubKeyPushTargetType_SecurityGroupName_Placeholder_KeyLifetime.Value; }

        /// <summary>
        /// 'SecurityPolicyUri' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_SecurityGroupName_Placeholder_SecurityPolicyUri { get => LazyPubSubKeyPushTargetType_SecurityGroupName_Placeholder_SecurityPolicyUri.Value; }

        /// <summary>
        /// 'MaxFutureKeyCount' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_SecurityGroupName_Placeholder_MaxFutureKeyCount { get => LazyPubSubKeyPushTargetType_SecurityGroupName_Placeholder_MaxFutureKeyCount.Value; }

        /// <summary>
        /// 'MaxPastKeyCount' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_SecurityGroupName_Placeholder_MaxPastKeyCount { get => LazyPubSubKeyPushTargetType_SecurityGroupName_Placeholder_MaxPastKeyCount.Value; }

        /// <summary>
        /// 'ApplicationUri' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_ApplicationUri { get => LazyPubSubKeyPushTargetType_ApplicationUri.Value; }

        /// <summary>
        /// 'EndpointUrl' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_EndpointUrl { get => LazyPubSubKeyPushTargetType_EndpointUrl.Value; }

        /// <summary>
        /// 'SecurityPolicyUri' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_SecurityPolicyUri { get => LazyPubSubKeyPushTargetType_SecurityPolicyUri.Value; }

        /// <summary>
        /// 'UserTokenType' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_UserTokenType { get => LazyPubSubKeyPushTargetType_UserTokenType.Value; }

        /// <summary>
        /// 'RequestedKeyCount' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_RequestedKeyCount { get => LazyPubSubKeyPushTargetType_RequestedKeyCount.Value; }

        /// <summary>
        /// 'RetryInterval' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_RetryInterval { get => LazyPubSubKeyPushTargetType_RetryInterval.Value; }

        /// <summary>
        /// 'LastPushExecutionTime' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_LastPushExecutionTime { get => LazyPubSubKeyPushTargetType_LastPushExecutionTime.Value; }

        /// <summary>
        /// 'LastPushErrorTime' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_LastPushErrorTime { get => LazyPubSubKeyPushTargetType_LastPushErrorTime.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_ConnectSecurityGroups_InputArguments { get => LazyPubSubKeyPushTargetType_ConnectSecurityGroups_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_ConnectSecurityGroups_OutputArguments { get => LazyPubSubKeyPushTargetType_ConnectSecurityGroups_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_DisconnectSecurityGroups_InputArguments { get => LazyPubSubKeyPushTargetType_DisconnectSecurityGroups_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetType_DisconnectSecurityGroups_OutputArguments { get => LazyPubSubKeyPushTargetType_DisconnectSecurityGroups_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_AddPushTarget_InputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_AddPushTarget_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_AddPushTarget_OutputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_AddPushTarget_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_RemovePushTarget_InputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_RemovePushTarget_InputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_AddPushTargetFolder_InputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_AddPushTargetFolder_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_AddPushTargetFolder_OutputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_AddPushTargetFolder_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_RemovePushTargetFolder_InputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetFolderName_Placeholder_RemovePushTargetFolder_InputArguments.Value; }

        /// <summary>
        /// 'ApplicationUri' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_ApplicationUri { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_ApplicationUri.Value; }

        /// <summary>
        /// 'EndpointUrl' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_EndpointUrl { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_EndpointUrl.Value; }

        /// <summary>
        /// 'SecurityPolicyUri' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_SecurityPolicyUri { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_SecurityPolicyUri.Value; }

        /// <summary>
        /// 'UserTokenType' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_UserTokenType { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_UserTokenType.Value; }

        /// <summary>
        /// 'RequestedKeyCount' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_RequestedKeyCount { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_RequestedKeyCount.Value; }

        /// <summary>
        /// 'RetryInterval' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_RetryInterval { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_RetryInterval.Value; }

        /// <summary>
        /// 'LastPushExecutionTime' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_LastPushExecutionTime { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_LastPushExecutionTime.Value; }

        /// <summary>
        /// 'LastPushErrorTime' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_LastPushErrorTime { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_LastPushErrorTime.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_ConnectSecurityGroups_InputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_ConnectSecurityGroups_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_ConnectSecurityGroups_OutputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_ConnectSecurityGroups_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_DisconnectSecurityGroups_InputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_DisconnectSecurityGroups_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_PushTargetName_Placeholder_DisconnectSecurityGroups_OutputArguments { get => LazyPubSubKeyPushTargetFolderType_PushTargetName_Placeholder_DisconnectSecurityGroups_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_AddPushTarget_InputArguments { get => LazyPubSubKeyPushTargetFolderType_AddPushTarget_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_AddPushTarget_OutputArguments { get => LazyPubSubKeyPushTargetFolderType_AddPushTarget_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_RemovePushTarget_InputArguments { get => LazyPubSubKeyPushTargetFolderType_RemovePushTarget_InputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_AddPushTargetFolder_InputArguments { get => LazyPubSubKeyPushTargetFolderType_AddPushTargetFolder_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_AddPushTargetFolder_OutputArguments { get => LazyPubSubKeyPushTargetFolderType_AddPushTargetFolder_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PubSubKeyPushTargetFolderType_RemovePushTargetFolder_InputArguments { get => LazyPubSubKeyPushTargetFolderType_RemovePushTargetFolder_InputArguments.Value; }

        /// <summary>
        /// 'PublisherId' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_PublisherId { get => LazyPublishSubscribeType_ConnectionName_Placeholder_PublisherId.Value; }

        /// <summary>
        /// 'TransportProfileUri' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_TransportProfileUri { get => LazyPublishSubscribeType_ConnectionName_Placeholder_TransportProfileUri.Value; }

        /// <summary>
        /// 'Selections' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_TransportProfileUri_Selections { get => LazyPublishSubscribeType_ConnectionName_Placeholder_TransportProfileUri_Selections.Value; }

        /// <summary>
        /// 'ConnectionProperties' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_ConnectionProperties { get => LazyPublishSubscribeType_ConnectionName_Placeholder_ConnectionProperties.Value; }

        /// <summary>
        /// 'NetworkInterface' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Address_NetworkInterface { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Address_NetworkInterface.Value; }

        /// <summary>
        /// 'Selections' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Address_NetworkInterface_Selections { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Address_NetworkInterface_Selections.Value; }

        /// <summary>
        /// 'State' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Status_State { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Status_State.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'TotalInformation' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalInformation { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalInformation.Value; }

        /// <summary>
        /// 'Active' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalInformation_Active { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalInformation_Active.Value; }

        /// <summary>
        /// 'Classification' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalInformation_Classification { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalInformation_Classification.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalInformation_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'TotalError' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalError { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalError.Value; }

        /// <summary>
        /// 'Active' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalError_Active { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalError_Active.Value; }

        /// <summary>
        /// 'Classification' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalError_Classification { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalError_Classification.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_TotalError_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'SubError' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_SubError { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_SubError.Value; }

        /// <summary>
        /// 'StateError' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateError { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateError.Value; }

        /// <summary>
        /// 'Active' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateError_Active { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateError_Active.Value; }

        /// <summary>
        /// 'Classification' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateError_Classification { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateError_Classification.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateError_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'StateOperationalByMethod' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByMethod { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByMethod.Value; }

        /// <summary>
        /// 'Active' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Active.Value; }

        /// <summary>
        /// 'Classification' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_Classification.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByMethod_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'StateOperationalByParent' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent.Value; }

        /// <summary>
        /// 'Active' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Active.Value; }

        /// <summary>
        /// 'Classification' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent_Classification.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalByParent_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'StateOperationalFromError' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError.Value; }

        /// <summary>
        /// 'Active' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Active.Value; }

        /// <summary>
        /// 'Classification' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_Classification.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateOperationalFromError_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'StatePausedByParent' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent.Value; }

        /// <summary>
        /// 'Active' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_Active.Value; }

        /// <summary>
        /// 'Classification' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_Classification.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StatePausedByParent_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'StateDisabledByMethod' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod.Value; }

        /// <summary>
        /// 'Active' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Active.Value; }

        /// <summary>
        /// 'Classification' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_Classification.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_Counters_StateDisabledByMethod_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'ResolvedAddress' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues_ResolvedAddress { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues_ResolvedAddress.Value; }

        /// <summary>
        /// 'DiagnosticsLevel' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues_ResolvedAddress_DiagnosticsLevel { get => LazyPublishSubscribeType_ConnectionName_Placeholder_Diagnostics_LiveValues_ResolvedAddress_DiagnosticsLevel.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_AddWriterGroup_InputArguments { get => LazyPublishSubscribeType_ConnectionName_Placeholder_AddWriterGroup_InputArguments.Value; }

        /// <summary>
        /// 'OutputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_AddWriterGroup_OutputArguments { get => LazyPublishSubscribeType_ConnectionName_Placeholder_AddWriterGroup_OutputArguments.Value; }

        /// <summary>
        /// 'InputArguments' Variable.
        /// </summary>
        [NotNull]
        public static UANodeId PublishSubscribeType_ConnectionName_Placeholder_AddReaderGroup_InputArguments { get => LazyPublishSubscribeType_ConnectionName_Placeholder_AddReaderGroup_InputArguments.Value; }
    }
}
