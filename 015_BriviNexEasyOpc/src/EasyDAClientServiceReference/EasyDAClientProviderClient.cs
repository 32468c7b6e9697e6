namespace BriviNex.EasyOpc.EasyDAClientServiceReference {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class EasyDAClientProviderClient : System.ServiceModel.ClientBase<IEasyDAClientProvider>, IEasyDAClientProvider {
        
        public EasyDAClientProviderClient() {
        }
        
        public EasyDAClientProviderClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public EasyDAClientProviderClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EasyDAClientProviderClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public EasyDAClientProviderClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public OpcTechnologies get_SupportedTechnologies() {
            return base.Channel.get_SupportedTechnologies();
        }
        
        public System.Threading.Tasks.Task<OpcTechnologies> get_SupportedTechnologiesAsync() {
            return base.Channel.get_SupportedTechnologiesAsync();
        }
        
        public bool IsKnownItemSubscriptionHandle(int handle) {
            return base.Channel.IsKnownItemSubscriptionHandle(handle);
        }
        
        public System.Threading.Tasks.Task<bool> IsKnownItemSubscriptionHandleAsync(int handle) {
            return base.Channel.IsKnownItemSubscriptionHandleAsync(handle);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadMultipleItemsResponse IEasyDAClientProvider.ReadMultipleItems(ReadMultipleItemsRequest request) {
            return base.Channel.ReadMultipleItems(request);
        }
        
        public System.Data.DataSet[] ReadMultipleItems(System.Data.DataSet[] argumentsArray) {
            ReadMultipleItemsRequest inValue = new ReadMultipleItemsRequest();
            inValue.argumentsArray = argumentsArray;
            ReadMultipleItemsResponse retVal = ((IEasyDAClientProvider)(this)).ReadMultipleItems(inValue);
            return retVal.ReadMultipleItemsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReadMultipleItemsResponse> IEasyDAClientProvider.ReadMultipleItemsAsync(ReadMultipleItemsRequest request) {
            return base.Channel.ReadMultipleItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReadMultipleItemsResponse> ReadMultipleItemsAsync(System.Data.DataSet[] argumentsArray) {
            ReadMultipleItemsRequest inValue = new ReadMultipleItemsRequest();
            inValue.argumentsArray = argumentsArray;
            return ((IEasyDAClientProvider)(this)).ReadMultipleItemsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ReadMultipleItemValuesResponse IEasyDAClientProvider.ReadMultipleItemValues(ReadMultipleItemValuesRequest request) {
            return base.Channel.ReadMultipleItemValues(request);
        }
        
        public System.Data.DataSet[] ReadMultipleItemValues(System.Data.DataSet[] argumentsArray) {
            ReadMultipleItemValuesRequest inValue = new ReadMultipleItemValuesRequest();
            inValue.argumentsArray = argumentsArray;
            ReadMultipleItemValuesResponse retVal = ((IEasyDAClientProvider)(this)).ReadMultipleItemValues(inValue);
            return retVal.ReadMultipleItemValuesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReadMultipleItemValuesResponse> IEasyDAClientProvider.ReadMultipleItemValuesAsync(ReadMultipleItemValuesRequest request) {
            return base.Channel.ReadMultipleItemValuesAsync(request);
        }
        
        public System.Threading.Tasks.Task<ReadMultipleItemValuesResponse> ReadMultipleItemValuesAsync(System.Data.DataSet[] argumentsArray) {
            ReadMultipleItemValuesRequest inValue = new ReadMultipleItemValuesRequest();
            inValue.argumentsArray = argumentsArray;
            return ((IEasyDAClientProvider)(this)).ReadMultipleItemValuesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMultiplePropertyValuesResponse IEasyDAClientProvider.GetMultiplePropertyValues(GetMultiplePropertyValuesRequest request) {
            return base.Channel.GetMultiplePropertyValues(request);
        }
        
        public System.Data.DataSet[] GetMultiplePropertyValues(System.Data.DataSet[] argumentsArray) {
            GetMultiplePropertyValuesRequest inValue = new GetMultiplePropertyValuesRequest();
            inValue.argumentsArray = argumentsArray;
            GetMultiplePropertyValuesResponse retVal = ((IEasyDAClientProvider)(this)).GetMultiplePropertyValues(inValue);
            return retVal.GetMultiplePropertyValuesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetMultiplePropertyValuesResponse> IEasyDAClientProvider.GetMultiplePropertyValuesAsync(GetMultiplePropertyValuesRequest request) {
            return base.Channel.GetMultiplePropertyValuesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetMultiplePropertyValuesResponse> GetMultiplePropertyValuesAsync(System.Data.DataSet[] argumentsArray) {
            GetMultiplePropertyValuesRequest inValue = new GetMultiplePropertyValuesRequest();
            inValue.argumentsArray = argumentsArray;
            return ((IEasyDAClientProvider)(this)).GetMultiplePropertyValuesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WriteMultipleItemsResponse IEasyDAClientProvider.WriteMultipleItems(WriteMultipleItemsRequest request) {
            return base.Channel.WriteMultipleItems(request);
        }
        
        public System.Data.DataSet[] WriteMultipleItems(System.Data.DataSet[] argumentsArray) {
            WriteMultipleItemsRequest inValue = new WriteMultipleItemsRequest();
            inValue.argumentsArray = argumentsArray;
            WriteMultipleItemsResponse retVal = ((IEasyDAClientProvider)(this)).WriteMultipleItems(inValue);
            return retVal.WriteMultipleItemsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WriteMultipleItemsResponse> IEasyDAClientProvider.WriteMultipleItemsAsync(WriteMultipleItemsRequest request) {
            return base.Channel.WriteMultipleItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<WriteMultipleItemsResponse> WriteMultipleItemsAsync(System.Data.DataSet[] argumentsArray) {
            WriteMultipleItemsRequest inValue = new WriteMultipleItemsRequest();
            inValue.argumentsArray = argumentsArray;
            return ((IEasyDAClientProvider)(this)).WriteMultipleItemsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        WriteMultipleItemValuesResponse IEasyDAClientProvider.WriteMultipleItemValues(WriteMultipleItemValuesRequest request) {
            return base.Channel.WriteMultipleItemValues(request);
        }
        
        public System.Data.DataSet[] WriteMultipleItemValues(System.Data.DataSet[] argumentsArray) {
            WriteMultipleItemValuesRequest inValue = new WriteMultipleItemValuesRequest();
            inValue.argumentsArray = argumentsArray;
            WriteMultipleItemValuesResponse retVal = ((IEasyDAClientProvider)(this)).WriteMultipleItemValues(inValue);
            return retVal.WriteMultipleItemValuesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<WriteMultipleItemValuesResponse> IEasyDAClientProvider.WriteMultipleItemValuesAsync(WriteMultipleItemValuesRequest request) {
            return base.Channel.WriteMultipleItemValuesAsync(request);
        }
        
        public System.Threading.Tasks.Task<WriteMultipleItemValuesResponse> WriteMultipleItemValuesAsync(System.Data.DataSet[] argumentsArray) {
            WriteMultipleItemValuesRequest inValue = new WriteMultipleItemValuesRequest();
            inValue.argumentsArray = argumentsArray;
            return ((IEasyDAClientProvider)(this)).WriteMultipleItemValuesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BrowseServersResponse IEasyDAClientProvider.BrowseServers(BrowseServersRequest request) {
            return base.Channel.BrowseServers(request);
        }
        
        public System.Data.DataSet BrowseServers(string location, OpcTechnologies technologies) {
            BrowseServersRequest inValue = new BrowseServersRequest();
            inValue.location = location;
            inValue.technologies = technologies;
            BrowseServersResponse retVal = ((IEasyDAClientProvider)(this)).BrowseServers(inValue);
            return retVal.BrowseServersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BrowseServersResponse> IEasyDAClientProvider.BrowseServersAsync(BrowseServersRequest request) {
            return base.Channel.BrowseServersAsync(request);
        }
        
        public System.Threading.Tasks.Task<BrowseServersResponse> BrowseServersAsync(string location, OpcTechnologies technologies) {
            BrowseServersRequest inValue = new BrowseServersRequest();
            inValue.location = location;
            inValue.technologies = technologies;
            return ((IEasyDAClientProvider)(this)).BrowseServersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BrowseNodesResponse IEasyDAClientProvider.BrowseNodes(BrowseNodesRequest request) {
            return base.Channel.BrowseNodes(request);
        }
        
        public System.Data.DataSet[] BrowseNodes(System.Data.DataSet serverDescriptor, System.Data.DataSet parentNodeDescriptor, System.Data.DataSet browseParameters) {
            BrowseNodesRequest inValue = new BrowseNodesRequest();
            inValue.serverDescriptor = serverDescriptor;
            inValue.parentNodeDescriptor = parentNodeDescriptor;
            inValue.browseParameters = browseParameters;
            BrowseNodesResponse retVal = ((IEasyDAClientProvider)(this)).BrowseNodes(inValue);
            return retVal.BrowseNodesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BrowseNodesResponse> IEasyDAClientProvider.BrowseNodesAsync(BrowseNodesRequest request) {
            return base.Channel.BrowseNodesAsync(request);
        }
        
        public System.Threading.Tasks.Task<BrowseNodesResponse> BrowseNodesAsync(System.Data.DataSet serverDescriptor, System.Data.DataSet parentNodeDescriptor, System.Data.DataSet browseParameters) {
            BrowseNodesRequest inValue = new BrowseNodesRequest();
            inValue.serverDescriptor = serverDescriptor;
            inValue.parentNodeDescriptor = parentNodeDescriptor;
            inValue.browseParameters = browseParameters;
            return ((IEasyDAClientProvider)(this)).BrowseNodesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BrowseAccessPathsResponse IEasyDAClientProvider.BrowseAccessPaths(BrowseAccessPathsRequest request) {
            return base.Channel.BrowseAccessPaths(request);
        }
        
        public string[] BrowseAccessPaths(System.Data.DataSet serverDescriptor, System.Data.DataSet nodeDescriptor) {
            BrowseAccessPathsRequest inValue = new BrowseAccessPathsRequest();
            inValue.serverDescriptor = serverDescriptor;
            inValue.nodeDescriptor = nodeDescriptor;
            BrowseAccessPathsResponse retVal = ((IEasyDAClientProvider)(this)).BrowseAccessPaths(inValue);
            return retVal.BrowseAccessPathsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BrowseAccessPathsResponse> IEasyDAClientProvider.BrowseAccessPathsAsync(BrowseAccessPathsRequest request) {
            return base.Channel.BrowseAccessPathsAsync(request);
        }
        
        public System.Threading.Tasks.Task<BrowseAccessPathsResponse> BrowseAccessPathsAsync(System.Data.DataSet serverDescriptor, System.Data.DataSet nodeDescriptor) {
            BrowseAccessPathsRequest inValue = new BrowseAccessPathsRequest();
            inValue.serverDescriptor = serverDescriptor;
            inValue.nodeDescriptor = nodeDescriptor;
            return ((IEasyDAClientProvider)(this)).BrowseAccessPathsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BrowsePropertiesResponse IEasyDAClientProvider.BrowseProperties(BrowsePropertiesRequest request) {
            return base.Channel.BrowseProperties(request);
        }
        
        public System.Data.DataSet BrowseProperties(System.Data.DataSet serverDescriptor, System.Data.DataSet nodeDescriptor) {
            BrowsePropertiesRequest inValue = new BrowsePropertiesRequest();
            inValue.serverDescriptor = serverDescriptor;
            inValue.nodeDescriptor = nodeDescriptor;
            BrowsePropertiesResponse retVal = ((IEasyDAClientProvider)(this)).BrowseProperties(inValue);
            return retVal.BrowsePropertiesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BrowsePropertiesResponse> IEasyDAClientProvider.BrowsePropertiesAsync(BrowsePropertiesRequest request) {
            return base.Channel.BrowsePropertiesAsync(request);
        }
        
        public System.Threading.Tasks.Task<BrowsePropertiesResponse> BrowsePropertiesAsync(System.Data.DataSet serverDescriptor, System.Data.DataSet nodeDescriptor) {
            BrowsePropertiesRequest inValue = new BrowsePropertiesRequest();
            inValue.serverDescriptor = serverDescriptor;
            inValue.nodeDescriptor = nodeDescriptor;
            return ((IEasyDAClientProvider)(this)).BrowsePropertiesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SubscribeMultipleItemsResponse IEasyDAClientProvider.SubscribeMultipleItems(SubscribeMultipleItemsRequest request) {
            return base.Channel.SubscribeMultipleItems(request);
        }
        
        public int[] SubscribeMultipleItems(System.Data.DataSet[] itemSubscriptionArgumentsArray) {
            SubscribeMultipleItemsRequest inValue = new SubscribeMultipleItemsRequest();
            inValue.itemSubscriptionArgumentsArray = itemSubscriptionArgumentsArray;
            SubscribeMultipleItemsResponse retVal = ((IEasyDAClientProvider)(this)).SubscribeMultipleItems(inValue);
            return retVal.SubscribeMultipleItemsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SubscribeMultipleItemsResponse> IEasyDAClientProvider.SubscribeMultipleItemsAsync(SubscribeMultipleItemsRequest request) {
            return base.Channel.SubscribeMultipleItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<SubscribeMultipleItemsResponse> SubscribeMultipleItemsAsync(System.Data.DataSet[] itemSubscriptionArgumentsArray) {
            SubscribeMultipleItemsRequest inValue = new SubscribeMultipleItemsRequest();
            inValue.itemSubscriptionArgumentsArray = itemSubscriptionArgumentsArray;
            return ((IEasyDAClientProvider)(this)).SubscribeMultipleItemsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ChangeMultipleItemSubscriptionsResponse IEasyDAClientProvider.ChangeMultipleItemSubscriptions(ChangeMultipleItemSubscriptionsRequest request) {
            return base.Channel.ChangeMultipleItemSubscriptions(request);
        }
        
        public void ChangeMultipleItemSubscriptions(System.Data.DataSet[] argumentsArray) {
            ChangeMultipleItemSubscriptionsRequest inValue = new ChangeMultipleItemSubscriptionsRequest();
            inValue.argumentsArray = argumentsArray;
            ((IEasyDAClientProvider)(this)).ChangeMultipleItemSubscriptions(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ChangeMultipleItemSubscriptionsResponse> IEasyDAClientProvider.ChangeMultipleItemSubscriptionsAsync(ChangeMultipleItemSubscriptionsRequest request) {
            return base.Channel.ChangeMultipleItemSubscriptionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<ChangeMultipleItemSubscriptionsResponse> ChangeMultipleItemSubscriptionsAsync(System.Data.DataSet[] argumentsArray) {
            ChangeMultipleItemSubscriptionsRequest inValue = new ChangeMultipleItemSubscriptionsRequest();
            inValue.argumentsArray = argumentsArray;
            return ((IEasyDAClientProvider)(this)).ChangeMultipleItemSubscriptionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UnsubscribeMultipleItemsResponse IEasyDAClientProvider.UnsubscribeMultipleItems(UnsubscribeMultipleItemsRequest request) {
            return base.Channel.UnsubscribeMultipleItems(request);
        }
        
        public void UnsubscribeMultipleItems(int[] handlesToUnsubscribe) {
            UnsubscribeMultipleItemsRequest inValue = new UnsubscribeMultipleItemsRequest();
            inValue.handlesToUnsubscribe = handlesToUnsubscribe;
            ((IEasyDAClientProvider)(this)).UnsubscribeMultipleItems(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnsubscribeMultipleItemsResponse> IEasyDAClientProvider.UnsubscribeMultipleItemsAsync(UnsubscribeMultipleItemsRequest request) {
            return base.Channel.UnsubscribeMultipleItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<UnsubscribeMultipleItemsResponse> UnsubscribeMultipleItemsAsync(int[] handlesToUnsubscribe) {
            UnsubscribeMultipleItemsRequest inValue = new UnsubscribeMultipleItemsRequest();
            inValue.handlesToUnsubscribe = handlesToUnsubscribe;
            return ((IEasyDAClientProvider)(this)).UnsubscribeMultipleItemsAsync(inValue);
        }
        
        public void UnsubscribeAllItems() {
            base.Channel.UnsubscribeAllItems();
        }
        
        public System.Threading.Tasks.Task UnsubscribeAllItemsAsync() {
            return base.Channel.UnsubscribeAllItemsAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PullItemChangedResponse> IEasyDAClientProvider.PullItemChangedAsync(PullItemChangedRequest request) {
            return base.Channel.PullItemChangedAsync(request);
        }
        
        public System.Threading.Tasks.Task<PullItemChangedResponse> PullItemChangedAsync(int millisecondsTimeout) {
            PullItemChangedRequest inValue = new PullItemChangedRequest();
            inValue.millisecondsTimeout = millisecondsTimeout;
            return ((IEasyDAClientProvider)(this)).PullItemChangedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        PullMultipleItemChangesResponse IEasyDAClientProvider.PullMultipleItemChanges(PullMultipleItemChangesRequest request) {
            return base.Channel.PullMultipleItemChanges(request);
        }
        
        public System.Data.DataSet[] PullMultipleItemChanges(int millisecondsTimeout) {
            PullMultipleItemChangesRequest inValue = new PullMultipleItemChangesRequest();
            inValue.millisecondsTimeout = millisecondsTimeout;
            PullMultipleItemChangesResponse retVal = ((IEasyDAClientProvider)(this)).PullMultipleItemChanges(inValue);
            return retVal.PullMultipleItemChangesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PullMultipleItemChangesResponse> IEasyDAClientProvider.PullMultipleItemChangesAsync(PullMultipleItemChangesRequest request) {
            return base.Channel.PullMultipleItemChangesAsync(request);
        }
        
        public System.Threading.Tasks.Task<PullMultipleItemChangesResponse> PullMultipleItemChangesAsync(int millisecondsTimeout) {
            PullMultipleItemChangesRequest inValue = new PullMultipleItemChangesRequest();
            inValue.millisecondsTimeout = millisecondsTimeout;
            return ((IEasyDAClientProvider)(this)).PullMultipleItemChangesAsync(inValue);
        }
        
        public int get_PullItemChangedQueueCapacity() {
            return base.Channel.get_PullItemChangedQueueCapacity();
        }
        
        public System.Threading.Tasks.Task<int> get_PullItemChangedQueueCapacityAsync() {
            return base.Channel.get_PullItemChangedQueueCapacityAsync();
        }
        
        public void set_PullItemChangedQueueCapacity(int value) {
            base.Channel.set_PullItemChangedQueueCapacity(value);
        }
        
        public System.Threading.Tasks.Task set_PullItemChangedQueueCapacityAsync(int value) {
            return base.Channel.set_PullItemChangedQueueCapacityAsync(value);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_InstanceParametersResponse IEasyDAClientProvider.get_InstanceParameters(get_InstanceParametersRequest request) {
            return base.Channel.get_InstanceParameters(request);
        }
        
        public System.Data.DataSet get_InstanceParameters() {
            get_InstanceParametersRequest inValue = new get_InstanceParametersRequest();
            get_InstanceParametersResponse retVal = ((IEasyDAClientProvider)(this)).get_InstanceParameters(inValue);
            return retVal.get_InstanceParametersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<get_InstanceParametersResponse> IEasyDAClientProvider.get_InstanceParametersAsync(get_InstanceParametersRequest request) {
            return base.Channel.get_InstanceParametersAsync(request);
        }
        
        public System.Threading.Tasks.Task<get_InstanceParametersResponse> get_InstanceParametersAsync() {
            get_InstanceParametersRequest inValue = new get_InstanceParametersRequest();
            return ((IEasyDAClientProvider)(this)).get_InstanceParametersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        set_InstanceParametersResponse IEasyDAClientProvider.set_InstanceParameters(set_InstanceParametersRequest request) {
            return base.Channel.set_InstanceParameters(request);
        }
        
        public void set_InstanceParameters(System.Data.DataSet value) {
            set_InstanceParametersRequest inValue = new set_InstanceParametersRequest();
            inValue.value = value;
            ((IEasyDAClientProvider)(this)).set_InstanceParameters(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<set_InstanceParametersResponse> IEasyDAClientProvider.set_InstanceParametersAsync(set_InstanceParametersRequest request) {
            return base.Channel.set_InstanceParametersAsync(request);
        }
        
        public System.Threading.Tasks.Task<set_InstanceParametersResponse> set_InstanceParametersAsync(System.Data.DataSet value) {
            set_InstanceParametersRequest inValue = new set_InstanceParametersRequest();
            inValue.value = value;
            return ((IEasyDAClientProvider)(this)).set_InstanceParametersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_IsolatedParametersResponse IEasyDAClientProvider.get_IsolatedParameters(get_IsolatedParametersRequest request) {
            return base.Channel.get_IsolatedParameters(request);
        }
        
        public System.Data.DataSet get_IsolatedParameters() {
            get_IsolatedParametersRequest inValue = new get_IsolatedParametersRequest();
            get_IsolatedParametersResponse retVal = ((IEasyDAClientProvider)(this)).get_IsolatedParameters(inValue);
            return retVal.get_IsolatedParametersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<get_IsolatedParametersResponse> IEasyDAClientProvider.get_IsolatedParametersAsync(get_IsolatedParametersRequest request) {
            return base.Channel.get_IsolatedParametersAsync(request);
        }
        
        public System.Threading.Tasks.Task<get_IsolatedParametersResponse> get_IsolatedParametersAsync() {
            get_IsolatedParametersRequest inValue = new get_IsolatedParametersRequest();
            return ((IEasyDAClientProvider)(this)).get_IsolatedParametersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        set_IsolatedParametersResponse IEasyDAClientProvider.set_IsolatedParameters(set_IsolatedParametersRequest request) {
            return base.Channel.set_IsolatedParameters(request);
        }
        
        public void set_IsolatedParameters(System.Data.DataSet value) {
            set_IsolatedParametersRequest inValue = new set_IsolatedParametersRequest();
            inValue.value = value;
            ((IEasyDAClientProvider)(this)).set_IsolatedParameters(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<set_IsolatedParametersResponse> IEasyDAClientProvider.set_IsolatedParametersAsync(set_IsolatedParametersRequest request) {
            return base.Channel.set_IsolatedParametersAsync(request);
        }
        
        public System.Threading.Tasks.Task<set_IsolatedParametersResponse> set_IsolatedParametersAsync(System.Data.DataSet value) {
            set_IsolatedParametersRequest inValue = new set_IsolatedParametersRequest();
            inValue.value = value;
            return ((IEasyDAClientProvider)(this)).set_IsolatedParametersAsync(inValue);
        }
        
        public bool get_Isolated() {
            return base.Channel.get_Isolated();
        }
        
        public System.Threading.Tasks.Task<bool> get_IsolatedAsync() {
            return base.Channel.get_IsolatedAsync();
        }
        
        public void set_Isolated(bool value) {
            base.Channel.set_Isolated(value);
        }
        
        public System.Threading.Tasks.Task set_IsolatedAsync(bool value) {
            return base.Channel.set_IsolatedAsync(value);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        get_CustomReferenceResponse IEasyDAClientProvider.get_CustomReference(get_CustomReferenceRequest request) {
            return base.Channel.get_CustomReference(request);
        }
        
        public string get_CustomReference() {
            get_CustomReferenceRequest inValue = new get_CustomReferenceRequest();
            get_CustomReferenceResponse retVal = ((IEasyDAClientProvider)(this)).get_CustomReference(inValue);
            return retVal.get_CustomReferenceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<get_CustomReferenceResponse> IEasyDAClientProvider.get_CustomReferenceAsync(get_CustomReferenceRequest request) {
            return base.Channel.get_CustomReferenceAsync(request);
        }
        
        public System.Threading.Tasks.Task<get_CustomReferenceResponse> get_CustomReferenceAsync() {
            get_CustomReferenceRequest inValue = new get_CustomReferenceRequest();
            return ((IEasyDAClientProvider)(this)).get_CustomReferenceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        set_CustomReferenceResponse IEasyDAClientProvider.set_CustomReference(set_CustomReferenceRequest request) {
            return base.Channel.set_CustomReference(request);
        }
        
        public void set_CustomReference(string value) {
            set_CustomReferenceRequest inValue = new set_CustomReferenceRequest();
            inValue.value = value;
            ((IEasyDAClientProvider)(this)).set_CustomReference(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<set_CustomReferenceResponse> IEasyDAClientProvider.set_CustomReferenceAsync(set_CustomReferenceRequest request) {
            return base.Channel.set_CustomReferenceAsync(request);
        }
        
        public System.Threading.Tasks.Task<set_CustomReferenceResponse> set_CustomReferenceAsync(string value) {
            set_CustomReferenceRequest inValue = new set_CustomReferenceRequest();
            inValue.value = value;
            return ((IEasyDAClientProvider)(this)).set_CustomReferenceAsync(inValue);
        }
    }
}
