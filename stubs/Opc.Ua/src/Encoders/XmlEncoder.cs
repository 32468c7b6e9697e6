// Stand-in for the OPC UA .NET stack (not the real library): the XML encoder (OPC UA XML schema,
// http://opcfoundation.org/UA/2008/02/Types.xsd), writing elements to an XmlWriter.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Opc.Ua
{
public class XmlEncoder : IEncoder
{
    private readonly XmlWriter m_writer;
    private readonly Stack<string> m_namespaces = new Stack<string>();
    private readonly string m_rootName;
    private bool m_rootWritten;

    public XmlEncoder(IServiceMessageContext context) : this((Type)null, XmlWriter.Create(new System.Text.StringBuilder()), context) { }

    public XmlEncoder(Type systemType, XmlWriter writer, IServiceMessageContext context)
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
        m_writer = writer ?? throw new ArgumentNullException(nameof(writer));
        m_rootName = systemType?.Name;
        m_namespaces.Push(Namespaces.OpcUaXsd);
    }

    public XmlEncoder(XmlQualifiedNameLike root, XmlWriter writer, IServiceMessageContext context) : this((Type)null, writer, context) { m_rootName = root?.Name; }

    public EncodingType EncodingType => EncodingType.Xml;
    public bool UseReversibleEncoding => true;
    public IServiceMessageContext Context { get; }
    public void SetMappingTables(NamespaceTable namespaceUris, StringTable serverUris) { }
    public void PushNamespace(string namespaceUri) => m_namespaces.Push(namespaceUri);
    public void PopNamespace() { if (m_namespaces.Count > 1) m_namespaces.Pop(); }
    private string Ns => m_namespaces.Peek();

    public void EncodeMessage(IEncodeable message) => WriteEncodeable(message.GetType().Name, message, message.GetType());
    public int Close() { EndRoot(); m_writer.Flush(); return 0; }
    public string CloseAndReturnText() { Close(); return m_writer.ToString(); }
    public void Dispose() { try { Close(); } catch (InvalidOperationException) { } }

    private void BeginRoot()
    {
        if (m_rootWritten || string.IsNullOrEmpty(m_rootName)) return;
        m_rootWritten = true;
        m_writer.WriteStartElement(m_rootName, Namespaces.OpcUaXsd);
    }
    private void EndRoot()
    {
        if (!m_rootWritten) return;
        m_rootWritten = false;
        m_writer.WriteEndElement();
    }

    private bool Begin(string fieldName)
    {
        if (string.IsNullOrEmpty(fieldName)) return false;
        m_writer.WriteStartElement(fieldName, Ns);
        return true;
    }
    private void End(bool begun) { if (begun) m_writer.WriteEndElement(); }
    private void Simple(string fieldName, string text) { var b = Begin(fieldName); m_writer.WriteString(text ?? string.Empty); End(b); }

    public void WriteBoolean(string fieldName, bool value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteSByte(string fieldName, sbyte value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteByte(string fieldName, byte value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteInt16(string fieldName, short value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteUInt16(string fieldName, ushort value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteInt32(string fieldName, int value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteUInt32(string fieldName, uint value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteInt64(string fieldName, long value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteUInt64(string fieldName, ulong value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteFloat(string fieldName, float value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteDouble(string fieldName, double value) => Simple(fieldName, XmlConvert.ToString(value));
    public void WriteString(string fieldName, string value) { if (value != null) Simple(fieldName, value); }
    public void WriteDateTime(string fieldName, DateTime value) => Simple(fieldName, XmlConvert.ToString(value.ToUniversalTime(), XmlDateTimeSerializationMode.Utc));
    public void WriteGuid(string fieldName, Uuid value) => WriteGuid(fieldName, (Guid)value);
    public void WriteGuid(string fieldName, Guid value) { var b = Begin(fieldName); Simple("String", value.ToString()); End(b); }
    public void WriteByteString(string fieldName, byte[] value) { if (value != null) Simple(fieldName, Convert.ToBase64String(value)); }
    public void WriteXmlElement(string fieldName, XmlElement value) { if (value == null) return; var b = Begin(fieldName); value.WriteTo(m_writer); End(b); }
    public void WriteNodeId(string fieldName, NodeId value) { var b = Begin(fieldName); if (!NodeId.IsNull(value)) Simple("Identifier", value.ToString()); End(b); }
    public void WriteExpandedNodeId(string fieldName, ExpandedNodeId value) { var b = Begin(fieldName); if (value != null && !value.IsNull) Simple("Identifier", value.ToString()); End(b); }
    public void WriteStatusCode(string fieldName, StatusCode value) { var b = Begin(fieldName); Simple("Code", XmlConvert.ToString(value.Code)); End(b); }
    public void WriteDiagnosticInfo(string fieldName, DiagnosticInfo value)
    {
        if (value == null) return;
        var b = Begin(fieldName);
        if (value.SymbolicId >= 0) WriteInt32("SymbolicId", value.SymbolicId);
        if (value.NamespaceUri >= 0) WriteInt32("NamespaceUri", value.NamespaceUri);
        if (value.Locale >= 0) WriteInt32("Locale", value.Locale);
        if (value.LocalizedText >= 0) WriteInt32("LocalizedText", value.LocalizedText);
        WriteString("AdditionalInfo", value.AdditionalInfo);
        if (value.InnerStatusCode != StatusCodes.Good) WriteStatusCode("InnerStatusCode", value.InnerStatusCode);
        if (value.InnerDiagnosticInfo != null) WriteDiagnosticInfo("InnerDiagnosticInfo", value.InnerDiagnosticInfo);
        End(b);
    }
    public void WriteQualifiedName(string fieldName, QualifiedName value)
    {
        var b = Begin(fieldName);
        if (value != null) { WriteUInt16("NamespaceIndex", value.NamespaceIndex); WriteString("Name", value.Name); }
        End(b);
    }
    public void WriteLocalizedText(string fieldName, LocalizedText value)
    {
        var b = Begin(fieldName);
        if (value != null) { WriteString("Locale", value.Locale); WriteString("Text", value.Text); }
        End(b);
    }
    public void WriteVariant(string fieldName, Variant value)
    {
        var b = Begin(fieldName);
        if (value.Value != null)
        {
            var typeInfo = value.TypeInfo ?? TypeInfo.Construct(value.Value);
            m_writer.WriteStartElement("Value", Ns);
            if (typeInfo.ValueRank >= 0 && !(value.Value is byte[]))
                WriteArrayElements("ListOf" + TypeName(typeInfo.BuiltInType), value.Value is Matrix m ? m.Elements : value.Value as IEnumerable, typeInfo.BuiltInType);
            else WriteScalar(TypeName(typeInfo.BuiltInType), value.Value, typeInfo.BuiltInType);
            m_writer.WriteEndElement();
        }
        End(b);
    }
    public void WriteDataValue(string fieldName, DataValue value)
    {
        if (value == null) return;
        var b = Begin(fieldName);
        WriteVariant("Value", value.WrappedValue);
        if (value.StatusCode != StatusCodes.Good) WriteStatusCode("StatusCode", value.StatusCode);
        if (value.SourceTimestamp != DateTime.MinValue) WriteDateTime("SourceTimestamp", value.SourceTimestamp);
        if (value.ServerTimestamp != DateTime.MinValue) WriteDateTime("ServerTimestamp", value.ServerTimestamp);
        End(b);
    }
    public void WriteExtensionObject(string fieldName, ExtensionObject value)
    {
        BeginRoot();
        var b = Begin(fieldName);
        if (value != null && value.Body != null)
        {
            var encodeable = value.Body as IEncodeable;
            WriteExpandedNodeId("TypeId", encodeable != null ? encodeable.XmlEncodingId : value.TypeId);
            m_writer.WriteStartElement("Body", Ns);
            switch (value.Body)
            {
                case IEncodeable e:
                    m_writer.WriteStartElement(e.GetType().Name, Ns);
                    e.Encode(this);
                    m_writer.WriteEndElement();
                    break;
                case XmlElement x: x.WriteTo(m_writer); break;
                case byte[] bytes: Simple("ByteString", Convert.ToBase64String(bytes)); break;
                default: m_writer.WriteString(value.Body.ToString()); break;
            }
            m_writer.WriteEndElement();
        }
        End(b);
    }
    public void WriteEncodeable(string fieldName, IEncodeable value, Type systemType)
    {
        var b = Begin(fieldName);
        value?.Encode(this);
        End(b);
    }
    public void WriteEnumerated(string fieldName, Enum value)
        => Simple(fieldName, value == null ? "0" : value + "_" + Convert.ToInt32(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));

    private static string TypeName(BuiltInType type)
    {
        switch (type)
        {
            case BuiltInType.Enumeration: return "Int32";
            case BuiltInType.Variant: return "Variant";
            default: return type.ToString();
        }
    }

    private void WriteScalar(string elementName, object value, BuiltInType type)
    {
        switch (type)
        {
            case BuiltInType.Boolean: WriteBoolean(elementName, (bool)value); break;
            case BuiltInType.SByte: WriteSByte(elementName, Convert.ToSByte(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.Byte: WriteByte(elementName, Convert.ToByte(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.Int16: WriteInt16(elementName, Convert.ToInt16(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.UInt16: WriteUInt16(elementName, Convert.ToUInt16(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.Int32: case BuiltInType.Enumeration: WriteInt32(elementName, Convert.ToInt32(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.UInt32: WriteUInt32(elementName, Convert.ToUInt32(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.Int64: WriteInt64(elementName, Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.UInt64: WriteUInt64(elementName, Convert.ToUInt64(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.Float: WriteFloat(elementName, Convert.ToSingle(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.Double: WriteDouble(elementName, Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
            case BuiltInType.String: WriteString(elementName, (string)value); break;
            case BuiltInType.DateTime: WriteDateTime(elementName, (DateTime)value); break;
            case BuiltInType.Guid: if (value is Uuid u) WriteGuid(elementName, u); else WriteGuid(elementName, (Guid)value); break;
            case BuiltInType.ByteString: WriteByteString(elementName, (byte[])value); break;
            case BuiltInType.XmlElement: WriteXmlElement(elementName, (XmlElement)value); break;
            case BuiltInType.NodeId: WriteNodeId(elementName, (NodeId)value); break;
            case BuiltInType.ExpandedNodeId: WriteExpandedNodeId(elementName, (ExpandedNodeId)value); break;
            case BuiltInType.StatusCode: WriteStatusCode(elementName, (StatusCode)value); break;
            case BuiltInType.QualifiedName: WriteQualifiedName(elementName, (QualifiedName)value); break;
            case BuiltInType.LocalizedText: WriteLocalizedText(elementName, (LocalizedText)value); break;
            case BuiltInType.ExtensionObject: WriteExtensionObject(elementName, value as ExtensionObject ?? new ExtensionObject((IEncodeable)value)); break;
            case BuiltInType.DataValue: WriteDataValue(elementName, (DataValue)value); break;
            case BuiltInType.Variant: WriteVariant(elementName, value is Variant v ? v : new Variant(value)); break;
            case BuiltInType.DiagnosticInfo: WriteDiagnosticInfo(elementName, (DiagnosticInfo)value); break;
        }
    }

    private void WriteArrayElements(string fieldName, IEnumerable values, BuiltInType type)
    {
        if (values == null) return;
        var b = Begin(fieldName);
        foreach (var v in values) WriteScalar(TypeName(type), v, type);
        End(b);
    }

    private void WriteList<T>(string fieldName, IList<T> values, BuiltInType type) => WriteArrayElements(fieldName, values, type);
    public void WriteBooleanArray(string fieldName, IList<bool> values) => WriteList(fieldName, values, BuiltInType.Boolean);
    public void WriteSByteArray(string fieldName, IList<sbyte> values) => WriteList(fieldName, values, BuiltInType.SByte);
    public void WriteByteArray(string fieldName, IList<byte> values) => WriteList(fieldName, values, BuiltInType.Byte);
    public void WriteInt16Array(string fieldName, IList<short> values) => WriteList(fieldName, values, BuiltInType.Int16);
    public void WriteUInt16Array(string fieldName, IList<ushort> values) => WriteList(fieldName, values, BuiltInType.UInt16);
    public void WriteInt32Array(string fieldName, IList<int> values) => WriteList(fieldName, values, BuiltInType.Int32);
    public void WriteUInt32Array(string fieldName, IList<uint> values) => WriteList(fieldName, values, BuiltInType.UInt32);
    public void WriteInt64Array(string fieldName, IList<long> values) => WriteList(fieldName, values, BuiltInType.Int64);
    public void WriteUInt64Array(string fieldName, IList<ulong> values) => WriteList(fieldName, values, BuiltInType.UInt64);
    public void WriteFloatArray(string fieldName, IList<float> values) => WriteList(fieldName, values, BuiltInType.Float);
    public void WriteDoubleArray(string fieldName, IList<double> values) => WriteList(fieldName, values, BuiltInType.Double);
    public void WriteStringArray(string fieldName, IList<string> values) => WriteList(fieldName, values, BuiltInType.String);
    public void WriteDateTimeArray(string fieldName, IList<DateTime> values) => WriteList(fieldName, values, BuiltInType.DateTime);
    public void WriteGuidArray(string fieldName, IList<Uuid> values) => WriteList(fieldName, values, BuiltInType.Guid);
    public void WriteByteStringArray(string fieldName, IList<byte[]> values) => WriteList(fieldName, values, BuiltInType.ByteString);
    public void WriteXmlElementArray(string fieldName, IList<XmlElement> values) => WriteList(fieldName, values, BuiltInType.XmlElement);
    public void WriteNodeIdArray(string fieldName, IList<NodeId> values) => WriteList(fieldName, values, BuiltInType.NodeId);
    public void WriteExpandedNodeIdArray(string fieldName, IList<ExpandedNodeId> values) => WriteList(fieldName, values, BuiltInType.ExpandedNodeId);
    public void WriteStatusCodeArray(string fieldName, IList<StatusCode> values) => WriteList(fieldName, values, BuiltInType.StatusCode);
    public void WriteDiagnosticInfoArray(string fieldName, IList<DiagnosticInfo> values) => WriteList(fieldName, values, BuiltInType.DiagnosticInfo);
    public void WriteQualifiedNameArray(string fieldName, IList<QualifiedName> values) => WriteList(fieldName, values, BuiltInType.QualifiedName);
    public void WriteLocalizedTextArray(string fieldName, IList<LocalizedText> values) => WriteList(fieldName, values, BuiltInType.LocalizedText);
    public void WriteVariantArray(string fieldName, IList<Variant> values) => WriteList(fieldName, values, BuiltInType.Variant);
    public void WriteDataValueArray(string fieldName, IList<DataValue> values) => WriteList(fieldName, values, BuiltInType.DataValue);
    public void WriteExtensionObjectArray(string fieldName, IList<ExtensionObject> values) => WriteList(fieldName, values, BuiltInType.ExtensionObject);
    public void WriteEncodeableArray(string fieldName, IList<IEncodeable> values, Type systemType)
    {
        if (values == null) return;
        var b = Begin(fieldName);
        foreach (var v in values) WriteEncodeable(systemType?.Name ?? v?.GetType().Name ?? "ExtensionObject", v, systemType);
        End(b);
    }
    public void WriteEnumeratedArray(string fieldName, Array values, Type systemType)
    {
        if (values == null) return;
        var b = Begin(fieldName);
        foreach (Enum v in values) WriteEnumerated(systemType?.Name ?? "Int32", v);
        End(b);
    }
    public void WriteArray(string fieldName, object array, int valueRank, BuiltInType builtInType)
        => WriteArrayElements(fieldName, array is Matrix m ? m.Elements : array as IEnumerable, builtInType);
    public void WriteSwitchField(uint switchField, out string fieldName) { fieldName = null; WriteUInt32("SwitchField", switchField); }
    public void WriteEncodingMask(uint encodingMask) => WriteUInt32("EncodingMask", encodingMask);
}
}
