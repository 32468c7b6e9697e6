namespace BriviNex.EasyOpc.EasyDAClientServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="EasyDAClientServiceReference.IEasyDAClientProvider", SessionMode=System.ServiceModel.SessionMode.Required)]
    internal interface IEasyDAClientProvider {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/get_HandleRanges", ReplyAction="http://tempuri.org/IEasyDAClient/get_HandleRangesResponse")]
        BriviNex.BaseLib.Int32Range[] get_HandleRanges();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/get_HandleRanges", ReplyAction="http://tempuri.org/IEasyDAClient/get_HandleRangesResponse")]
        System.Threading.Tasks.Task<BriviNex.BaseLib.Int32Range[]> get_HandleRangesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/get_SupportedTechnologies", ReplyAction="http://tempuri.org/IEasyDAClient/get_SupportedTechnologiesResponse")]
        OpcTechnologies get_SupportedTechnologies();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/get_SupportedTechnologies", ReplyAction="http://tempuri.org/IEasyDAClient/get_SupportedTechnologiesResponse")]
        System.Threading.Tasks.Task<OpcTechnologies> get_SupportedTechnologiesAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/IsKnownItemSubscriptionHandle", ReplyAction="http://tempuri.org/IEasyDAClient/IsKnownItemSubscriptionHandleResponse")]
        bool IsKnownItemSubscriptionHandle(int handle);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/IsKnownItemSubscriptionHandle", ReplyAction="http://tempuri.org/IEasyDAClient/IsKnownItemSubscriptionHandleResponse")]
        System.Threading.Tasks.Task<bool> IsKnownItemSubscriptionHandleAsync(int handle);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/ReadMultipleItems", ReplyAction="http://tempuri.org/IEasyDAClient/ReadMultipleItemsResponse")]
        BriviNex.EasyOpc.DataAccess.OperationModel.DAVtqResult[] ReadMultipleItems(BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/ReadMultipleItems", ReplyAction="http://tempuri.org/IEasyDAClient/ReadMultipleItemsResponse")]
        System.Threading.Tasks.Task<BriviNex.EasyOpc.DataAccess.OperationModel.DAVtqResult[]> ReadMultipleItemsAsync(BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/ReadMultipleItemValues", ReplyAction="http://tempuri.org/IEasyDAClient/ReadMultipleItemValuesResponse")]
        BriviNex.BaseLib.OperationModel.ValueResult[] ReadMultipleItemValues(BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/ReadMultipleItemValues", ReplyAction="http://tempuri.org/IEasyDAClient/ReadMultipleItemValuesResponse")]
        System.Threading.Tasks.Task<BriviNex.BaseLib.OperationModel.ValueResult[]> ReadMultipleItemValuesAsync(BriviNex.EasyOpc.DataAccess.OperationModel.DAReadItemArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/GetMultiplePropertyValues", ReplyAction="http://tempuri.org/IEasyDAClient/GetMultiplePropertyValuesResponse")]
        BriviNex.BaseLib.OperationModel.ValueResult[] GetMultiplePropertyValues(BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/GetMultiplePropertyValues", ReplyAction="http://tempuri.org/IEasyDAClient/GetMultiplePropertyValuesResponse")]
        System.Threading.Tasks.Task<BriviNex.BaseLib.OperationModel.ValueResult[]> GetMultiplePropertyValuesAsync(BriviNex.EasyOpc.DataAccess.OperationModel.DAPropertyArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/WriteMultipleItems", ReplyAction="http://tempuri.org/IEasyDAClient/WriteMultipleItemsResponse")]
        BriviNex.BaseLib.OperationModel.OperationResult[] WriteMultipleItems(BriviNex.EasyOpc.DataAccess.OperationModel.DAItemVtqArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/WriteMultipleItems", ReplyAction="http://tempuri.org/IEasyDAClient/WriteMultipleItemsResponse")]
        System.Threading.Tasks.Task<BriviNex.BaseLib.OperationModel.OperationResult[]> WriteMultipleItemsAsync(BriviNex.EasyOpc.DataAccess.OperationModel.DAItemVtqArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/WriteMultipleItemValues", ReplyAction="http://tempuri.org/IEasyDAClient/WriteMultipleItemValuesResponse")]
        BriviNex.BaseLib.OperationModel.OperationResult[] WriteMultipleItemValues(BriviNex.EasyOpc.DataAccess.OperationModel.DAItemValueArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/WriteMultipleItemValues", ReplyAction="http://tempuri.org/IEasyDAClient/WriteMultipleItemValuesResponse")]
        System.Threading.Tasks.Task<BriviNex.BaseLib.OperationModel.OperationResult[]> WriteMultipleItemValuesAsync(BriviNex.EasyOpc.DataAccess.OperationModel.DAItemValueArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/BrowseServers", ReplyAction="http://tempuri.org/IEasyDAClient/BrowseServersResponse")]
        ServerElementCollection BrowseServers(string location, OpcTechnologies technologies);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/BrowseServers", ReplyAction="http://tempuri.org/IEasyDAClient/BrowseServersResponse")]
        System.Threading.Tasks.Task<ServerElementCollection> BrowseServersAsync(string location, OpcTechnologies technologies);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/BrowseNodes", ReplyAction="http://tempuri.org/IEasyDAClient/BrowseNodesResponse")]
        BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement[] BrowseNodes(ServerDescriptor serverDescriptor, BriviNex.EasyOpc.DataAccess.DANodeDescriptor parentNodeDescriptor, BriviNex.EasyOpc.DataAccess.DABrowseParameters browseParameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/BrowseNodes", ReplyAction="http://tempuri.org/IEasyDAClient/BrowseNodesResponse")]
        System.Threading.Tasks.Task<BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElement[]> BrowseNodesAsync(ServerDescriptor serverDescriptor, BriviNex.EasyOpc.DataAccess.DANodeDescriptor parentNodeDescriptor, BriviNex.EasyOpc.DataAccess.DABrowseParameters browseParameters);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/BrowseAccessPaths", ReplyAction="http://tempuri.org/IEasyDAClient/BrowseAccessPathsResponse")]
        string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/BrowseAccessPaths", ReplyAction="http://tempuri.org/IEasyDAClient/BrowseAccessPathsResponse")]
        System.Threading.Tasks.Task<string[]> BrowseAccessPathsAsync(ServerDescriptor serverDescriptor, BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/BrowseProperties", ReplyAction="http://tempuri.org/IEasyDAClient/BrowsePropertiesResponse")]
        BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/BrowseProperties", ReplyAction="http://tempuri.org/IEasyDAClient/BrowsePropertiesResponse")]
        System.Threading.Tasks.Task<BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElementCollection> BrowsePropertiesAsync(ServerDescriptor serverDescriptor, BriviNex.EasyOpc.DataAccess.DANodeDescriptor nodeDescriptor);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/SubscribeMultipleItems", ReplyAction="http://tempuri.org/IEasyDAClient/SubscribeMultipleItemsResponse")]
        int[] SubscribeMultipleItems(BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/SubscribeMultipleItems", ReplyAction="http://tempuri.org/IEasyDAClient/SubscribeMultipleItemsResponse")]
        System.Threading.Tasks.Task<int[]> SubscribeMultipleItemsAsync(BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/ChangeMultipleItemSubscriptions", ReplyAction="http://tempuri.org/IEasyDAClient/ChangeMultipleItemSubscriptionsResponse")]
        void ChangeMultipleItemSubscriptions(BriviNex.EasyOpc.DataAccess.OperationModel.DAHandleGroupArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/ChangeMultipleItemSubscriptions", ReplyAction="http://tempuri.org/IEasyDAClient/ChangeMultipleItemSubscriptionsResponse")]
        System.Threading.Tasks.Task ChangeMultipleItemSubscriptionsAsync(BriviNex.EasyOpc.DataAccess.OperationModel.DAHandleGroupArguments[] argumentsArray);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/UnsubscribeMultipleItems", ReplyAction="http://tempuri.org/IEasyDAClient/UnsubscribeMultipleItemsResponse")]
        void UnsubscribeMultipleItems(int[] handlesToUnsubscribe);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/UnsubscribeMultipleItems", ReplyAction="http://tempuri.org/IEasyDAClient/UnsubscribeMultipleItemsResponse")]
        System.Threading.Tasks.Task UnsubscribeMultipleItemsAsync(int[] handlesToUnsubscribe);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/UnsubscribeAllItems", ReplyAction="http://tempuri.org/IEasyDAClient/UnsubscribeAllItemsResponse")]
        void UnsubscribeAllItems();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/UnsubscribeAllItems", ReplyAction="http://tempuri.org/IEasyDAClient/UnsubscribeAllItemsResponse")]
        System.Threading.Tasks.Task UnsubscribeAllItemsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/PullItemChanged", ReplyAction="http://tempuri.org/IEasyDAClient/PullItemChangedResponse")]
        BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/PullItemChanged", ReplyAction="http://tempuri.org/IEasyDAClient/PullItemChangedResponse")]
        System.Threading.Tasks.Task<BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs> PullItemChangedAsync(int millisecondsTimeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/PullMultipleItemChanges", ReplyAction="http://tempuri.org/IEasyDAClient/PullMultipleItemChangesResponse")]
        BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClient/PullMultipleItemChanges", ReplyAction="http://tempuri.org/IEasyDAClient/PullMultipleItemChangesResponse")]
        System.Threading.Tasks.Task<BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs[]> PullMultipleItemChangesAsync(int millisecondsTimeout);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientEnqueuing/get_PullItemChangedQueueCapacity", ReplyAction="http://tempuri.org/IEasyDAClientEnqueuing/get_PullItemChangedQueueCapacityResponse")]
        int get_PullItemChangedQueueCapacity();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientEnqueuing/get_PullItemChangedQueueCapacity", ReplyAction="http://tempuri.org/IEasyDAClientEnqueuing/get_PullItemChangedQueueCapacityResponse")]
        System.Threading.Tasks.Task<int> get_PullItemChangedQueueCapacityAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientEnqueuing/set_PullItemChangedQueueCapacity", ReplyAction="http://tempuri.org/IEasyDAClientEnqueuing/set_PullItemChangedQueueCapacityResponse")]
        void set_PullItemChangedQueueCapacity(int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientEnqueuing/set_PullItemChangedQueueCapacity", ReplyAction="http://tempuri.org/IEasyDAClientEnqueuing/set_PullItemChangedQueueCapacityResponse")]
        System.Threading.Tasks.Task set_PullItemChangedQueueCapacityAsync(int value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/get_InstanceParameters", ReplyAction="http://tempuri.org/IEasyDAClientSettings/get_InstanceParametersResponse")]
        BriviNex.EasyOpc.DataAccess.Engine.EasyDAInstanceParameters get_InstanceParameters();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/get_InstanceParameters", ReplyAction="http://tempuri.org/IEasyDAClientSettings/get_InstanceParametersResponse")]
        System.Threading.Tasks.Task<BriviNex.EasyOpc.DataAccess.Engine.EasyDAInstanceParameters> get_InstanceParametersAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/set_InstanceParameters", ReplyAction="http://tempuri.org/IEasyDAClientSettings/set_InstanceParametersResponse")]
        void set_InstanceParameters(BriviNex.EasyOpc.DataAccess.Engine.EasyDAInstanceParameters value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/set_InstanceParameters", ReplyAction="http://tempuri.org/IEasyDAClientSettings/set_InstanceParametersResponse")]
        System.Threading.Tasks.Task set_InstanceParametersAsync(BriviNex.EasyOpc.DataAccess.Engine.EasyDAInstanceParameters value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/get_IsolatedParameters", ReplyAction="http://tempuri.org/IEasyDAClientSettings/get_IsolatedParametersResponse")]
        BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters get_IsolatedParameters();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/get_IsolatedParameters", ReplyAction="http://tempuri.org/IEasyDAClientSettings/get_IsolatedParametersResponse")]
        System.Threading.Tasks.Task<BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters> get_IsolatedParametersAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/set_IsolatedParameters", ReplyAction="http://tempuri.org/IEasyDAClientSettings/set_IsolatedParametersResponse")]
        void set_IsolatedParameters(BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/set_IsolatedParameters", ReplyAction="http://tempuri.org/IEasyDAClientSettings/set_IsolatedParametersResponse")]
        System.Threading.Tasks.Task set_IsolatedParametersAsync(BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/get_Isolated", ReplyAction="http://tempuri.org/IEasyDAClientSettings/get_IsolatedResponse")]
        bool get_Isolated();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/get_Isolated", ReplyAction="http://tempuri.org/IEasyDAClientSettings/get_IsolatedResponse")]
        System.Threading.Tasks.Task<bool> get_IsolatedAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/set_Isolated", ReplyAction="http://tempuri.org/IEasyDAClientSettings/set_IsolatedResponse")]
        void set_Isolated(bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEasyDAClientSettings/set_Isolated", ReplyAction="http://tempuri.org/IEasyDAClientSettings/set_IsolatedResponse")]
        System.Threading.Tasks.Task set_IsolatedAsync(bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWidget/get_CustomReference", ReplyAction="http://tempuri.org/IWidget/get_CustomReferenceResponse")]
        string get_CustomReference();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWidget/get_CustomReference", ReplyAction="http://tempuri.org/IWidget/get_CustomReferenceResponse")]
        System.Threading.Tasks.Task<string> get_CustomReferenceAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWidget/set_CustomReference", ReplyAction="http://tempuri.org/IWidget/set_CustomReferenceResponse")]
        void set_CustomReference(string value);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWidget/set_CustomReference", ReplyAction="http://tempuri.org/IWidget/set_CustomReferenceResponse")]
        System.Threading.Tasks.Task set_CustomReferenceAsync(string value);
    }
}
