// Stand-in for the OPC UA .NET stack (not the real library): the OPC Binary type dictionary schema
// (http://opcfoundation.org/BinarySchema/) as XmlSerializer classes, for reading .bsd dictionaries.
using System.Xml;
using System.Xml.Serialization;

namespace Opc.Ua.Schema.Binary
{
public static class BinarySchemaNamespace { public const string Uri = "http://opcfoundation.org/BinarySchema/"; }

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public enum ByteOrder { BigEndian, LittleEndian }

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public enum SwitchOperand { Equals, GreaterThan, LessThan, GreaterThanOrEqual, LessThanOrEqual, NotEqual }

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public class Documentation
{
    [XmlText] public string[] Text { get; set; }
    [XmlAnyElement] public XmlElement[] Items { get; set; }
    [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
}

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public class ImportDirective
{
    [XmlAttribute] public string Namespace { get; set; }
    [XmlAttribute] public string Location { get; set; }
}

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
[XmlInclude(typeof(OpaqueType)), XmlInclude(typeof(EnumeratedType)), XmlInclude(typeof(StructuredType))]
public class TypeDescription
{
    public Documentation Documentation { get; set; }
    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public ByteOrder DefaultByteOrder { get; set; }
    [XmlIgnore] public bool DefaultByteOrderSpecified { get; set; }
    [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
}

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public class OpaqueType : TypeDescription
{
    [XmlAttribute] public int LengthInBits { get; set; }
    [XmlIgnore] public bool LengthInBitsSpecified { get; set; }
    [XmlAttribute] public bool ByteOrderSignificant { get; set; }
}

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public class EnumeratedValue
{
    public Documentation Documentation { get; set; }
    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public int Value { get; set; }
    [XmlIgnore] public bool ValueSpecified { get; set; }
}

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public class EnumeratedType : OpaqueType
{
    [XmlElement("EnumeratedValue")] public EnumeratedValue[] EnumeratedValue { get; set; }
    [XmlAttribute] public bool IsOptionSet { get; set; }
}

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public class FieldType
{
    public Documentation Documentation { get; set; }
    [XmlAttribute] public string Name { get; set; }
    [XmlAttribute] public XmlQualifiedName TypeName { get; set; }
    [XmlAttribute] public uint Length { get; set; }
    [XmlIgnore] public bool LengthSpecified { get; set; }
    [XmlAttribute] public string LengthField { get; set; }
    [XmlAttribute] public bool IsLengthInBytes { get; set; }
    [XmlAttribute] public string SwitchField { get; set; }
    [XmlAttribute] public uint SwitchValue { get; set; }
    [XmlIgnore] public bool SwitchValueSpecified { get; set; }
    [XmlAttribute] public SwitchOperand SwitchOperand { get; set; }
    [XmlIgnore] public bool SwitchOperandSpecified { get; set; }
    [XmlAttribute(DataType = "hexBinary")] public byte[] Terminator { get; set; }
    [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
}

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
public class StructuredType : TypeDescription
{
    [XmlElement("Field")] public FieldType[] Field { get; set; }
    [XmlAttribute] public XmlQualifiedName BaseType { get; set; }
}

[XmlType(Namespace = BinarySchemaNamespace.Uri)]
[XmlRoot(Namespace = BinarySchemaNamespace.Uri, IsNullable = false)]
public class TypeDictionary
{
    public Documentation Documentation { get; set; }
    [XmlElement("Import")] public ImportDirective[] Import { get; set; }
    [XmlElement("OpaqueType", typeof(OpaqueType))]
    [XmlElement("EnumeratedType", typeof(EnumeratedType))]
    [XmlElement("StructuredType", typeof(StructuredType))]
    public TypeDescription[] Items { get; set; }
    [XmlAttribute] public string TargetNamespace { get; set; }
    [XmlAttribute] public ByteOrder DefaultByteOrder { get; set; }
    [XmlIgnore] public bool DefaultByteOrderSpecified { get; set; }
    [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
}
}
