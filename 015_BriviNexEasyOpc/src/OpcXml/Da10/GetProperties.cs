using System.Xml.Serialization;

namespace OpcXml.Da10;

[System.Serializable]
[System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.7.2053.0")]
[System.Diagnostics.DebuggerStepThroughAttribute]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://opcfoundation.org/webservices/XMLDA/1.0/")]
public class GetProperties
{
    private ItemIdentifier[] itemIDsField;

    private System.Xml.XmlQualifiedName[] propertyNamesField;

    private string localeIDField;

    private string clientRequestHandleField;

    private string itemPathField;

    private bool returnAllPropertiesField;

    private bool returnPropertyValuesField;

    private bool returnErrorTextField;

    public GetProperties()
    {
        this.returnAllPropertiesField = false;
        this.returnPropertyValuesField = false;
        this.returnErrorTextField = false;
    }

    [System.Xml.Serialization.XmlElementAttribute("ItemIDs", Order = 0)]
    public ItemIdentifier[] ItemIDs
    {
        get
        {
            return this.itemIDsField;
        }
        set
        {
            this.itemIDsField = value;
        }
    }

    [System.Xml.Serialization.XmlElementAttribute("PropertyNames", Order = 1)]
    public System.Xml.XmlQualifiedName[] PropertyNames
    {
        get
        {
            return this.propertyNamesField;
        }
        set
        {
            this.propertyNamesField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute]
    public string LocaleID
    {
        get
        {
            return this.localeIDField;
        }
        set
        {
            this.localeIDField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute]
    public string ClientRequestHandle
    {
        get
        {
            return this.clientRequestHandleField;
        }
        set
        {
            this.clientRequestHandleField = value;
        }
    }

    [System.Xml.Serialization.XmlAttributeAttribute]
    public string ItemPath
    {
        get
        {
            return this.itemPathField;
        }
        set
        {
            this.itemPathField = value;
        }
    }

    [System.ComponentModel.DefaultValueAttribute(false)]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public bool ReturnAllProperties
    {
        get
        {
            return this.returnAllPropertiesField;
        }
        set
        {
            this.returnAllPropertiesField = value;
        }
    }

    [System.ComponentModel.DefaultValueAttribute(false)]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public bool ReturnPropertyValues
    {
        get
        {
            return this.returnPropertyValuesField;
        }
        set
        {
            this.returnPropertyValuesField = value;
        }
    }

    [System.ComponentModel.DefaultValueAttribute(false)]
    [System.Xml.Serialization.XmlAttributeAttribute]
    public bool ReturnErrorText
    {
        get
        {
            return this.returnErrorTextField;
        }
        set
        {
            this.returnErrorTextField = value;
        }
    }
}
