using OpcXml.Da10.ServiceReference;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace OpcXml.Da10;

[MessageContractAttribute(IsWrapped=false)]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[DebuggerStepThrough]
internal class GetPropertiesRequest
{
    [MessageBodyMemberAttribute(Namespace="http://opcfoundation.org/webservices/XMLDA/1.0/", Order=0)]
    public GetProperties GetProperties;

    public GetPropertiesRequest()
    {
    }

    public GetPropertiesRequest(OpcXml.Da10.GetProperties GetProperties)
    {
        this.GetProperties = GetProperties;
    }
}
