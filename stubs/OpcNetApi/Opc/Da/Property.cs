// Stand-in for the OPC Classic .NET API (not the real library): item properties (the standard property IDs of the
// DA specification) and the property values a server returns for an item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Opc.Da;

[Serializable]
internal struct PropertyID
{
    public PropertyID(int code)
    {
        Name = null;
        Code = code;
    }

    public PropertyID(XmlQualifiedName name)
    {
        Name = name;
        Code = 0;
    }

    public PropertyID(string name, int code, string ns)
    {
        Name = new XmlQualifiedName(name, ns);
        Code = code;
    }

    public XmlQualifiedName Name { get; }

    public int Code { get; }

    public override bool Equals(object obj)
    {
        if (!(obj is PropertyID other))
            return false;
        if (Code != 0 && other.Code != 0)
            return Code == other.Code;
        if (Name != null && other.Name != null)
            return Name == other.Name;
        return Code == other.Code && Name == other.Name;
    }

    public override int GetHashCode() => Code != 0 ? Code : Name?.GetHashCode() ?? 0;

    public static bool operator ==(PropertyID a, PropertyID b) => a.Equals(b);

    public static bool operator !=(PropertyID a, PropertyID b) => !a.Equals(b);

    public override string ToString() => Name?.Name ?? Code.ToString(System.Globalization.CultureInfo.InvariantCulture);
}

/// <summary>The standard properties (codes and XML-DA names of the DA specification).</summary>
internal static class Property
{
    private const string Ns = "http://opcfoundation.org/webservices/XMLDA/1.0/";

    public static readonly PropertyID DATATYPE = new PropertyID("dataType", 1, Ns);
    public static readonly PropertyID VALUE = new PropertyID("value", 2, Ns);
    public static readonly PropertyID QUALITY = new PropertyID("quality", 3, Ns);
    public static readonly PropertyID TIMESTAMP = new PropertyID("timestamp", 4, Ns);
    public static readonly PropertyID ACCESSRIGHTS = new PropertyID("accessRights", 5, Ns);
    public static readonly PropertyID SCANRATE = new PropertyID("scanRate", 6, Ns);
    public static readonly PropertyID EUTYPE = new PropertyID("euType", 7, Ns);
    public static readonly PropertyID EUINFO = new PropertyID("euInfo", 8, Ns);
    public static readonly PropertyID ENGINEERINGUINITS = new PropertyID("engineeringUnits", 100, Ns);
    public static readonly PropertyID DESCRIPTION = new PropertyID("description", 101, Ns);
    public static readonly PropertyID HIGHEU = new PropertyID("highEU", 102, Ns);
    public static readonly PropertyID LOWEU = new PropertyID("lowEU", 103, Ns);
}

[Serializable]
internal class ItemProperty : IResult
{
    public PropertyID ID { get; set; }

    public string Description { get; set; }

    /// <summary>The .NET type of the property value.</summary>
    public Type DataType { get; set; }

    public object Value { get; set; }

    /// <summary>The item that holds the property's value, if the server exposes it as an item.</summary>
    public string ItemName { get; set; }

    public string ItemPath { get; set; }

    public ResultID ResultID { get; set; }

    public string DiagnosticInfo { get; set; }
}

[Serializable]
internal class ItemPropertyCollection : IEnumerable<ItemProperty>, IResult
{
    private readonly List<ItemProperty> _properties = new List<ItemProperty>();

    public ItemPropertyCollection()
    {
    }

    public ItemPropertyCollection(ItemIdentifier itemID)
    {
        ItemName = itemID?.ItemName;
        ItemPath = itemID?.ItemPath;
    }

    public string ItemName { get; set; }

    public string ItemPath { get; set; }

    public ResultID ResultID { get; set; }

    public string DiagnosticInfo { get; set; }

    public int Count => _properties.Count;

    public ItemProperty this[int index] => _properties[index];

    public void Add(ItemProperty property) => _properties.Add(property);

    public IEnumerator<ItemProperty> GetEnumerator() => _properties.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
