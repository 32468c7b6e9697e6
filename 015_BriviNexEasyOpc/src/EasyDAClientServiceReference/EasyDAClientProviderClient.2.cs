using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.EasyDAClientServiceReference
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName =
        "EasyDAClientServiceReference.IEasyDAClientProvider", SessionMode = SessionMode.Required)]
    internal interface IEasyDAClientProvider
    {
        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/get_SupportedTechnologies",
            ReplyAction = "http://tempuri.org/IEasyDAClient/get_SupportedTechnologiesResponse")]
        OpcTechnologies get_SupportedTechnologies();

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/get_SupportedTechnologies",
            ReplyAction = "http://tempuri.org/IEasyDAClient/get_SupportedTechnologiesResponse")]
        System.Threading.Tasks.Task<OpcTechnologies> get_SupportedTechnologiesAsync();

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/IsKnownItemSubscriptionHandle",
            ReplyAction = "http://tempuri.org/IEasyDAClient/IsKnownItemSubscriptionHandleResponse")]
        bool IsKnownItemSubscriptionHandle(int handle);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/IsKnownItemSubscriptionHandle",
            ReplyAction = "http://tempuri.org/IEasyDAClient/IsKnownItemSubscriptionHandleResponse")]
        System.Threading.Tasks.Task<bool> IsKnownItemSubscriptionHandleAsync(int handle);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/ReadMultipleItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/ReadMultipleItemsResponse")]
        ReadMultipleItemsResponse ReadMultipleItems(ReadMultipleItemsRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/ReadMultipleItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/ReadMultipleItemsResponse")]
        System.Threading.Tasks.Task<ReadMultipleItemsResponse> ReadMultipleItemsAsync(
            ReadMultipleItemsRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/ReadMultipleItemValues",
            ReplyAction = "http://tempuri.org/IEasyDAClient/ReadMultipleItemValuesResponse")]
        ReadMultipleItemValuesResponse ReadMultipleItemValues(ReadMultipleItemValuesRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/ReadMultipleItemValues",
            ReplyAction = "http://tempuri.org/IEasyDAClient/ReadMultipleItemValuesResponse")]
        System.Threading.Tasks.Task<ReadMultipleItemValuesResponse> ReadMultipleItemValuesAsync(
            ReadMultipleItemValuesRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/GetMultiplePropertyValues",
            ReplyAction = "http://tempuri.org/IEasyDAClient/GetMultiplePropertyValuesResponse")]
        GetMultiplePropertyValuesResponse GetMultiplePropertyValues(GetMultiplePropertyValuesRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/GetMultiplePropertyValues",
            ReplyAction = "http://tempuri.org/IEasyDAClient/GetMultiplePropertyValuesResponse")]
        System.Threading.Tasks.Task<GetMultiplePropertyValuesResponse> GetMultiplePropertyValuesAsync(
            GetMultiplePropertyValuesRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/WriteMultipleItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/WriteMultipleItemsResponse")]
        WriteMultipleItemsResponse WriteMultipleItems(WriteMultipleItemsRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/WriteMultipleItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/WriteMultipleItemsResponse")]
        System.Threading.Tasks.Task<WriteMultipleItemsResponse> WriteMultipleItemsAsync(
            WriteMultipleItemsRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/WriteMultipleItemValues",
            ReplyAction = "http://tempuri.org/IEasyDAClient/WriteMultipleItemValuesResponse")]
        WriteMultipleItemValuesResponse WriteMultipleItemValues(WriteMultipleItemValuesRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/WriteMultipleItemValues",
            ReplyAction = "http://tempuri.org/IEasyDAClient/WriteMultipleItemValuesResponse")]
        System.Threading.Tasks.Task<WriteMultipleItemValuesResponse> WriteMultipleItemValuesAsync(
            WriteMultipleItemValuesRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/BrowseServers",
            ReplyAction = "http://tempuri.org/IEasyDAClient/BrowseServersResponse")]
        BrowseServersResponse BrowseServers(BrowseServersRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/BrowseServers",
            ReplyAction = "http://tempuri.org/IEasyDAClient/BrowseServersResponse")]
        System.Threading.Tasks.Task<BrowseServersResponse> BrowseServersAsync(BrowseServersRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/BrowseNodes",
            ReplyAction = "http://tempuri.org/IEasyDAClient/BrowseNodesResponse")]
        BrowseNodesResponse BrowseNodes(BrowseNodesRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/BrowseNodes",
            ReplyAction = "http://tempuri.org/IEasyDAClient/BrowseNodesResponse")]
        System.Threading.Tasks.Task<BrowseNodesResponse> BrowseNodesAsync(BrowseNodesRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/BrowseAccessPaths",
            ReplyAction = "http://tempuri.org/IEasyDAClient/BrowseAccessPathsResponse")]
        BrowseAccessPathsResponse BrowseAccessPaths(BrowseAccessPathsRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/BrowseAccessPaths",
            ReplyAction = "http://tempuri.org/IEasyDAClient/BrowseAccessPathsResponse")]
        System.Threading.Tasks.Task<BrowseAccessPathsResponse> BrowseAccessPathsAsync(
            BrowseAccessPathsRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/BrowseProperties",
            ReplyAction = "http://tempuri.org/IEasyDAClient/BrowsePropertiesResponse")]
        BrowsePropertiesResponse BrowseProperties(BrowsePropertiesRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/BrowseProperties",
            ReplyAction = "http://tempuri.org/IEasyDAClient/BrowsePropertiesResponse")]
        System.Threading.Tasks.Task<BrowsePropertiesResponse> BrowsePropertiesAsync(
            BrowsePropertiesRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/SubscribeMultipleItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/SubscribeMultipleItemsResponse")]
        SubscribeMultipleItemsResponse SubscribeMultipleItems(SubscribeMultipleItemsRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/SubscribeMultipleItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/SubscribeMultipleItemsResponse")]
        System.Threading.Tasks.Task<SubscribeMultipleItemsResponse> SubscribeMultipleItemsAsync(
            SubscribeMultipleItemsRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/ChangeMultipleItemSubscriptions",
            ReplyAction = "http://tempuri.org/IEasyDAClient/ChangeMultipleItemSubscriptionsResponse")]
        ChangeMultipleItemSubscriptionsResponse ChangeMultipleItemSubscriptions(
            ChangeMultipleItemSubscriptionsRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/ChangeMultipleItemSubscriptions",
            ReplyAction = "http://tempuri.org/IEasyDAClient/ChangeMultipleItemSubscriptionsResponse")]
        System.Threading.Tasks.Task<ChangeMultipleItemSubscriptionsResponse> ChangeMultipleItemSubscriptionsAsync(
            ChangeMultipleItemSubscriptionsRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/UnsubscribeMultipleItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/UnsubscribeMultipleItemsResponse")]
        UnsubscribeMultipleItemsResponse UnsubscribeMultipleItems(
            UnsubscribeMultipleItemsRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/UnsubscribeMultipleItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/UnsubscribeMultipleItemsResponse")]
        System.Threading.Tasks.Task<UnsubscribeMultipleItemsResponse> UnsubscribeMultipleItemsAsync(
            UnsubscribeMultipleItemsRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/UnsubscribeAllItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/UnsubscribeAllItemsResponse")]
        void UnsubscribeAllItems();

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/UnsubscribeAllItems",
            ReplyAction = "http://tempuri.org/IEasyDAClient/UnsubscribeAllItemsResponse")]
        System.Threading.Tasks.Task UnsubscribeAllItemsAsync();

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/PullItemChanged",
            ReplyAction = "http://tempuri.org/IEasyDAClient/PullItemChangedResponse")]
        System.Threading.Tasks.Task<PullItemChangedResponse> PullItemChangedAsync(PullItemChangedRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/PullMultipleItemChanges",
            ReplyAction = "http://tempuri.org/IEasyDAClient/PullMultipleItemChangesResponse")]
        PullMultipleItemChangesResponse PullMultipleItemChanges(PullMultipleItemChangesRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClient/PullMultipleItemChanges",
            ReplyAction = "http://tempuri.org/IEasyDAClient/PullMultipleItemChangesResponse")]
        System.Threading.Tasks.Task<PullMultipleItemChangesResponse> PullMultipleItemChangesAsync(
            PullMultipleItemChangesRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClientEnqueuing/get_PullItemChangedQueueCapacity",
            ReplyAction = "http://tempuri.org/IEasyDAClientEnqueuing/get_PullItemChangedQueueCapacityResponse")]
        int get_PullItemChangedQueueCapacity();

        [OperationContract(Action = "http://tempuri.org/IEasyDAClientEnqueuing/get_PullItemChangedQueueCapacity",
            ReplyAction = "http://tempuri.org/IEasyDAClientEnqueuing/get_PullItemChangedQueueCapacityResponse")]
        System.Threading.Tasks.Task<int> get_PullItemChangedQueueCapacityAsync();

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClientEnqueuing/set_PullItemChangedQueueCapacity",
            ReplyAction = "http://tempuri.org/IEasyDAClientEnqueuing/set_PullItemChangedQueueCapacityResponse")]
        void set_PullItemChangedQueueCapacity(int value);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClientEnqueuing/set_PullItemChangedQueueCapacity",
            ReplyAction = "http://tempuri.org/IEasyDAClientEnqueuing/set_PullItemChangedQueueCapacityResponse")]
        System.Threading.Tasks.Task set_PullItemChangedQueueCapacityAsync(int value);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/get_InstanceParameters",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/get_InstanceParametersResponse")]
        get_InstanceParametersResponse get_InstanceParameters(get_InstanceParametersRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/get_InstanceParameters",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/get_InstanceParametersResponse")]
        System.Threading.Tasks.Task<get_InstanceParametersResponse> get_InstanceParametersAsync(
            get_InstanceParametersRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/set_InstanceParameters",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/set_InstanceParametersResponse")]
        set_InstanceParametersResponse set_InstanceParameters(set_InstanceParametersRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/set_InstanceParameters",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/set_InstanceParametersResponse")]
        System.Threading.Tasks.Task<set_InstanceParametersResponse> set_InstanceParametersAsync(
            set_InstanceParametersRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/get_IsolatedParameters",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/get_IsolatedParametersResponse")]
        get_IsolatedParametersResponse get_IsolatedParameters(get_IsolatedParametersRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/get_IsolatedParameters",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/get_IsolatedParametersResponse")]
        System.Threading.Tasks.Task<get_IsolatedParametersResponse> get_IsolatedParametersAsync(
            get_IsolatedParametersRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/set_IsolatedParameters",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/set_IsolatedParametersResponse")]
        set_IsolatedParametersResponse set_IsolatedParameters(set_IsolatedParametersRequest request);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/set_IsolatedParameters",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/set_IsolatedParametersResponse")]
        System.Threading.Tasks.Task<set_IsolatedParametersResponse> set_IsolatedParametersAsync(
            set_IsolatedParametersRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/get_Isolated",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/get_IsolatedResponse")]
        bool get_Isolated();

        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/get_Isolated",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/get_IsolatedResponse")]
        System.Threading.Tasks.Task<bool> get_IsolatedAsync();

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/set_Isolated",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/set_IsolatedResponse")]
        void set_Isolated(bool value);

        [OperationContract(Action = "http://tempuri.org/IEasyDAClientSettings/set_Isolated",
            ReplyAction = "http://tempuri.org/IEasyDAClientSettings/set_IsolatedResponse")]
        System.Threading.Tasks.Task set_IsolatedAsync(bool value);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IWidget/get_CustomReference",
            ReplyAction = "http://tempuri.org/IWidget/get_CustomReferenceResponse")]
        get_CustomReferenceResponse get_CustomReference(get_CustomReferenceRequest request);

        [OperationContract(Action = "http://tempuri.org/IWidget/get_CustomReference",
            ReplyAction = "http://tempuri.org/IWidget/get_CustomReferenceResponse")]
        System.Threading.Tasks.Task<get_CustomReferenceResponse> get_CustomReferenceAsync(
            get_CustomReferenceRequest request);

        [XmlSerializerFormat(SupportFaults = true)]
        [OperationContract(Action = "http://tempuri.org/IWidget/set_CustomReference",
            ReplyAction = "http://tempuri.org/IWidget/set_CustomReferenceResponse")]
        set_CustomReferenceResponse set_CustomReference(set_CustomReferenceRequest request);

        [OperationContract(Action = "http://tempuri.org/IWidget/set_CustomReference",
            ReplyAction = "http://tempuri.org/IWidget/set_CustomReferenceResponse")]
        System.Threading.Tasks.Task<set_CustomReferenceResponse> set_CustomReferenceAsync(
            set_CustomReferenceRequest request);
    }

    [Flags]
    [XmlType(Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc")]
    [Serializable]
    [GeneratedCode("System.Xml", "4.7.3056.0")]
    public enum OpcTechnologies
    {
        None = 1,
        Unknown = 2,
        Com = 4,
        Xml = 8,
        All = 0x10
    }
}
