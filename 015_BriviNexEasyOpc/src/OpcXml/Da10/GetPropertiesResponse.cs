using System.Xml.Serialization;

namespace OpcXml.Da10;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.2053.0")]
[System.Diagnostics.DebuggerStepThroughAttribute]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://opcfoundation.org/webservices/XMLDA/1.0/")]
public class GetPropertiesResponse
{
    private ReplyBase getPropertiesResultField;

    private PropertyReplyList[] propertyListsField;

    private OPCError[] errorsField;

    public GetPropertiesResponse()
    {
    }

    [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
    public ReplyBase GetPropertiesResult
    {
        get
        {
            return this.getPropertiesResultField;
        }
        set
        {
            this.getPropertiesResultField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("PropertyLists", Order = 1)]
    public PropertyReplyList[] PropertyLists
    {
        get
        {
            return this.propertyListsField;
        }
        set
        {
            this.propertyListsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("Errors", Order = 2)]
    public OPCError[] Errors
    {
        get
        {
            return this.errorsField;
        }
        set
        {
            this.errorsField = value;
        }
    }
}
