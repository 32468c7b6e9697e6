using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Threading.Tasks;
using System.ServiceModel;
using OpcXml.Da10;
using System.ServiceModel.Channels;

namespace OpcXml.Da10.ServiceReference;

[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[DebuggerStepThrough]
internal class ServiceClient : System.ServiceModel.ClientBase<Service>, Service
{
    public ServiceClient()
    {
    }

    public ServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
    {
    }

    public ServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
    {
    }

    public ServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
    {
    }

    public ServiceClient(Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    GetStatusResponse1 Service.GetStatus(GetStatusRequest request)
    {
        return base.Channel.GetStatus(request);
    }

    public GetStatusResponse GetStatus(GetStatus GetStatus1)
    {
        GetStatusRequest inValue = new GetStatusRequest();
        inValue.GetStatus = GetStatus1;
        GetStatusResponse1 retVal = ((Service)(this)).GetStatus(inValue);
        return retVal.GetStatusResponse;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<GetStatusResponse1> Service.GetStatusAsync(GetStatusRequest request)
    {
        return base.Channel.GetStatusAsync(request);
    }

    public Task<GetStatusResponse1> GetStatusAsync(GetStatus GetStatus)
    {
        GetStatusRequest inValue = new GetStatusRequest();
        inValue.GetStatus = GetStatus;
        return ((Service)(this)).GetStatusAsync(inValue);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    ReadResponse1 Service.Read(ReadRequest request)
    {
        return base.Channel.Read(request);
    }

    public ReadResponse Read(Read Read1)
    {
        ReadRequest inValue = new ReadRequest();
        inValue.Read = Read1;
        ReadResponse1 retVal = ((Service)(this)).Read(inValue);
        return retVal.ReadResponse;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<ReadResponse1> Service.ReadAsync(ReadRequest request)
    {
        return base.Channel.ReadAsync(request);
    }

    public Task<ReadResponse1> ReadAsync(Read Read)
    {
        ReadRequest inValue = new ReadRequest();
        inValue.Read = Read;
        return ((Service)(this)).ReadAsync(inValue);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    WriteResponse1 Service.Write(WriteRequest request)
    {
        return base.Channel.Write(request);
    }

    public WriteResponse Write(Write Write1)
    {
        WriteRequest inValue = new WriteRequest();
        inValue.Write = Write1;
        WriteResponse1 retVal = ((Service)(this)).Write(inValue);
        return retVal.WriteResponse;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<WriteResponse1> Service.WriteAsync(WriteRequest request)
    {
        return base.Channel.WriteAsync(request);
    }

    public Task<WriteResponse1> WriteAsync(Write Write)
    {
        WriteRequest inValue = new WriteRequest();
        inValue.Write = Write;
        return ((Service)(this)).WriteAsync(inValue);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    SubscribeResponse1 Service.Subscribe(SubscribeRequest request)
    {
        return base.Channel.Subscribe(request);
    }

    public SubscribeResponse Subscribe(Subscribe Subscribe1)
    {
        SubscribeRequest inValue = new SubscribeRequest();
        inValue.Subscribe = Subscribe1;
        SubscribeResponse1 retVal = ((Service)(this)).Subscribe(inValue);
        return retVal.SubscribeResponse;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<SubscribeResponse1> Service.SubscribeAsync(SubscribeRequest request)
    {
        return base.Channel.SubscribeAsync(request);
    }

    public Task<SubscribeResponse1> SubscribeAsync(Subscribe Subscribe)
    {
        SubscribeRequest inValue = new SubscribeRequest();
        inValue.Subscribe = Subscribe;
        return ((Service)(this)).SubscribeAsync(inValue);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    SubscriptionPolledRefreshResponse1 Service.SubscriptionPolledRefresh(SubscriptionPolledRefreshRequest request)
    {
        return base.Channel.SubscriptionPolledRefresh(request);
    }

    public SubscriptionPolledRefreshResponse SubscriptionPolledRefresh(SubscriptionPolledRefresh SubscriptionPolledRefresh1)
    {
        SubscriptionPolledRefreshRequest inValue = new SubscriptionPolledRefreshRequest();
        inValue.SubscriptionPolledRefresh = SubscriptionPolledRefresh1;
        SubscriptionPolledRefreshResponse1 retVal = ((Service)(this)).SubscriptionPolledRefresh(inValue);
        return retVal.SubscriptionPolledRefreshResponse;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<SubscriptionPolledRefreshResponse1> Service.SubscriptionPolledRefreshAsync(SubscriptionPolledRefreshRequest request)
    {
        return base.Channel.SubscriptionPolledRefreshAsync(request);
    }

    public Task<SubscriptionPolledRefreshResponse1> SubscriptionPolledRefreshAsync(SubscriptionPolledRefresh SubscriptionPolledRefresh)
    {
        SubscriptionPolledRefreshRequest inValue = new SubscriptionPolledRefreshRequest();
        inValue.SubscriptionPolledRefresh = SubscriptionPolledRefresh;
        return ((Service)(this)).SubscriptionPolledRefreshAsync(inValue);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    SubscriptionCancelResponse1 Service.SubscriptionCancel(SubscriptionCancelRequest request)
    {
        return base.Channel.SubscriptionCancel(request);
    }

    public SubscriptionCancelResponse SubscriptionCancel(SubscriptionCancel SubscriptionCancel1)
    {
        SubscriptionCancelRequest inValue = new SubscriptionCancelRequest();
        inValue.SubscriptionCancel = SubscriptionCancel1;
        SubscriptionCancelResponse1 retVal = ((Service)(this)).SubscriptionCancel(inValue);
        return retVal.SubscriptionCancelResponse;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<SubscriptionCancelResponse1> Service.SubscriptionCancelAsync(SubscriptionCancelRequest request)
    {
        return base.Channel.SubscriptionCancelAsync(request);
    }

    public Task<SubscriptionCancelResponse1> SubscriptionCancelAsync(SubscriptionCancel SubscriptionCancel)
    {
        SubscriptionCancelRequest inValue = new SubscriptionCancelRequest();
        inValue.SubscriptionCancel = SubscriptionCancel;
        return ((Service)(this)).SubscriptionCancelAsync(inValue);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    BrowseResponse1 Service.Browse(BrowseRequest request)
    {
        return base.Channel.Browse(request);
    }

    public BrowseResponse Browse(Browse Browse1)
    {
        BrowseRequest inValue = new BrowseRequest();
        inValue.Browse = Browse1;
        BrowseResponse1 retVal = ((Service)(this)).Browse(inValue);
        return retVal.BrowseResponse;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<BrowseResponse1> Service.BrowseAsync(BrowseRequest request)
    {
        return base.Channel.BrowseAsync(request);
    }

    public Task<BrowseResponse1> BrowseAsync(Browse Browse)
    {
        BrowseRequest inValue = new BrowseRequest();
        inValue.Browse = Browse;
        return ((Service)(this)).BrowseAsync(inValue);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    GetPropertiesResponse1 Service.GetProperties(GetPropertiesRequest request)
    {
        return base.Channel.GetProperties(request);
    }

    public GetPropertiesResponse GetProperties(GetProperties GetProperties1)
    {
        GetPropertiesRequest inValue = new GetPropertiesRequest();
        inValue.GetProperties = GetProperties1;
        GetPropertiesResponse1 retVal = ((Service)(this)).GetProperties(inValue);
        return retVal.GetPropertiesResponse;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<GetPropertiesResponse1> Service.GetPropertiesAsync(GetPropertiesRequest request)
    {
        return base.Channel.GetPropertiesAsync(request);
    }

    public Task<GetPropertiesResponse1> GetPropertiesAsync(GetProperties GetProperties)
    {
        GetPropertiesRequest inValue = new GetPropertiesRequest();
        inValue.GetProperties = GetProperties;
        return ((Service)(this)).GetPropertiesAsync(inValue);
    }
}
