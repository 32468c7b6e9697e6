using System.CodeDom.Compiler;
using System.ServiceModel;
namespace OpcXml.Da10.ServiceReference
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/", ConfigurationName="Service")]
    internal interface Service
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/GetStatus", ReplyAction="*")]
        [ServiceKnownType(typeof(float[]))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(uint[]))]
        [ServiceKnownType(typeof(long[]))]
        [ServiceKnownType(typeof(ulong[]))]
        [ServiceKnownType(typeof(double[]))]
        [ServiceKnownType(typeof(ushort[]))]
        [ServiceKnownType(typeof(bool[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(System.DateTime[]))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(decimal[]))]
        [ServiceKnownType(typeof(sbyte[]))]
        [ServiceKnownType(typeof(short[]))]
        [XmlSerializerFormat]
        GetStatusResponse1 GetStatus(GetStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/GetStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<GetStatusResponse1> GetStatusAsync(GetStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/Read", ReplyAction="*")]
        [ServiceKnownType(typeof(float[]))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(uint[]))]
        [ServiceKnownType(typeof(long[]))]
        [ServiceKnownType(typeof(ulong[]))]
        [ServiceKnownType(typeof(double[]))]
        [ServiceKnownType(typeof(ushort[]))]
        [ServiceKnownType(typeof(bool[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(System.DateTime[]))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(decimal[]))]
        [ServiceKnownType(typeof(sbyte[]))]
        [ServiceKnownType(typeof(short[]))]
        [XmlSerializerFormat]
        ReadResponse1 Read(ReadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/Read", ReplyAction="*")]
        System.Threading.Tasks.Task<ReadResponse1> ReadAsync(ReadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/Write", ReplyAction="*")]
        [ServiceKnownType(typeof(float[]))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(uint[]))]
        [ServiceKnownType(typeof(long[]))]
        [ServiceKnownType(typeof(ulong[]))]
        [ServiceKnownType(typeof(double[]))]
        [ServiceKnownType(typeof(ushort[]))]
        [ServiceKnownType(typeof(bool[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(System.DateTime[]))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(decimal[]))]
        [ServiceKnownType(typeof(sbyte[]))]
        [ServiceKnownType(typeof(short[]))]
        [XmlSerializerFormat]
        WriteResponse1 Write(WriteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/Write", ReplyAction="*")]
        System.Threading.Tasks.Task<WriteResponse1> WriteAsync(WriteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/Subscribe", ReplyAction="*")]
        [ServiceKnownType(typeof(float[]))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(uint[]))]
        [ServiceKnownType(typeof(long[]))]
        [ServiceKnownType(typeof(ulong[]))]
        [ServiceKnownType(typeof(double[]))]
        [ServiceKnownType(typeof(ushort[]))]
        [ServiceKnownType(typeof(bool[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(System.DateTime[]))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(decimal[]))]
        [ServiceKnownType(typeof(sbyte[]))]
        [ServiceKnownType(typeof(short[]))]
        [XmlSerializerFormat]
        SubscribeResponse1 Subscribe(SubscribeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/Subscribe", ReplyAction="*")]
        System.Threading.Tasks.Task<SubscribeResponse1> SubscribeAsync(SubscribeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionPolledRefresh", ReplyAction="*")]
        [ServiceKnownType(typeof(float[]))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(uint[]))]
        [ServiceKnownType(typeof(long[]))]
        [ServiceKnownType(typeof(ulong[]))]
        [ServiceKnownType(typeof(double[]))]
        [ServiceKnownType(typeof(ushort[]))]
        [ServiceKnownType(typeof(bool[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(System.DateTime[]))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(decimal[]))]
        [ServiceKnownType(typeof(sbyte[]))]
        [ServiceKnownType(typeof(short[]))]
        [XmlSerializerFormat]
        SubscriptionPolledRefreshResponse1 SubscriptionPolledRefresh(SubscriptionPolledRefreshRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionPolledRefresh", ReplyAction="*")]
        System.Threading.Tasks.Task<SubscriptionPolledRefreshResponse1> SubscriptionPolledRefreshAsync(SubscriptionPolledRefreshRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionCancel", ReplyAction="*")]
        [ServiceKnownType(typeof(float[]))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(uint[]))]
        [ServiceKnownType(typeof(long[]))]
        [ServiceKnownType(typeof(ulong[]))]
        [ServiceKnownType(typeof(double[]))]
        [ServiceKnownType(typeof(ushort[]))]
        [ServiceKnownType(typeof(bool[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(System.DateTime[]))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(decimal[]))]
        [ServiceKnownType(typeof(sbyte[]))]
        [ServiceKnownType(typeof(short[]))]
        [XmlSerializerFormat]
        SubscriptionCancelResponse1 SubscriptionCancel(SubscriptionCancelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/SubscriptionCancel", ReplyAction="*")]
        System.Threading.Tasks.Task<SubscriptionCancelResponse1> SubscriptionCancelAsync(SubscriptionCancelRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/Browse", ReplyAction="*")]
        [ServiceKnownType(typeof(float[]))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(uint[]))]
        [ServiceKnownType(typeof(long[]))]
        [ServiceKnownType(typeof(ulong[]))]
        [ServiceKnownType(typeof(double[]))]
        [ServiceKnownType(typeof(ushort[]))]
        [ServiceKnownType(typeof(bool[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(System.DateTime[]))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(decimal[]))]
        [ServiceKnownType(typeof(sbyte[]))]
        [ServiceKnownType(typeof(short[]))]
        [XmlSerializerFormat]
        BrowseResponse1 Browse(BrowseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/Browse", ReplyAction="*")]
        System.Threading.Tasks.Task<BrowseResponse1> BrowseAsync(BrowseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/GetProperties", ReplyAction="*")]
        [ServiceKnownType(typeof(float[]))]
        [ServiceKnownType(typeof(int[]))]
        [ServiceKnownType(typeof(uint[]))]
        [ServiceKnownType(typeof(long[]))]
        [ServiceKnownType(typeof(ulong[]))]
        [ServiceKnownType(typeof(double[]))]
        [ServiceKnownType(typeof(ushort[]))]
        [ServiceKnownType(typeof(bool[]))]
        [ServiceKnownType(typeof(string[]))]
        [ServiceKnownType(typeof(System.DateTime[]))]
        [ServiceKnownType(typeof(object[]))]
        [ServiceKnownType(typeof(decimal[]))]
        [ServiceKnownType(typeof(sbyte[]))]
        [ServiceKnownType(typeof(short[]))]
        [XmlSerializerFormat]
        GetPropertiesResponse1 GetProperties(GetPropertiesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://opcfoundation.org/webservices/XMLDA/1.0/GetProperties", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPropertiesResponse1> GetPropertiesAsync(GetPropertiesRequest request);
    }
}
