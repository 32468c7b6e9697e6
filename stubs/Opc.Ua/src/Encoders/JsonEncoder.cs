// Stand-in for the OPC UA .NET stack (not the real library): the OPC UA JSON encoder (Part 6 JSON mapping) in its
// four forms: Reversible and NonReversible (1.04 style) and Compact and Verbose (1.05 style). It writes straight to a
// StreamWriter, tracking whether a comma is due and the nesting depth (field names follow those callers reflect on).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Opc.Ua;

namespace Opc.Ua
{
public interface IJsonEncoder : IEncoder
{
    JsonEncodingType EncodingToUse { get; }
    bool SuppressArtifacts { get; set; }
    void PushStructure(string fieldName);
    void PushArray(string fieldName);
    void PopStructure();
    void PopArray();
}
}

namespace Opc.Ua2
{
public class JsonEncoder2 : IJsonEncoder
{
    [Flags]
    private enum EscapeOptions { None = 0, Quotes = 1, NoFieldNameEscape = 2, NoValueEscape = 4 }

    private static readonly char[] m_specialChars = { '"', '\\', '\n', '\r', '\t', '\b', '\f' };
    private static readonly char[] m_substitution = { '"', '\\', 'n', 'r', 't', 'b', 'f' };

    private readonly Stream m_stream;
    private readonly MemoryStream m_memoryStream;
    private StreamWriter m_writer;
    private readonly bool m_leaveOpen;
    private readonly bool m_topLevelIsArray;
    private bool m_commaRequired;
    private uint m_nestingLevel;
    private bool m_closed;
    private NamespaceTable m_namespaceMappings;
    private readonly Stack<string> m_namespaces = new Stack<string>();

    public JsonEncoder2(IServiceMessageContext context, JsonEncodingType encoding, bool topLevelIsArray = false, Stream stream = null,
        bool leaveOpen = false, int streamSize = 1024)
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
        EncodingToUse = encoding;
        m_topLevelIsArray = topLevelIsArray;
        m_leaveOpen = leaveOpen;
        if (stream == null) { m_memoryStream = new MemoryStream(); stream = m_memoryStream; m_leaveOpen = true; }
        m_stream = stream;
        m_writer = new StreamWriter(stream, new UTF8Encoding(false), Math.Max(16, streamSize), m_leaveOpen);
        Initialize();
    }

    public JsonEncoder2(IServiceMessageContext context, JsonEncodingType encoding, StreamWriter writer, bool topLevelIsArray = false)
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
        EncodingToUse = encoding;
        m_topLevelIsArray = topLevelIsArray;
        if (writer == null)
        {
            m_memoryStream = new MemoryStream();
            m_stream = m_memoryStream;
            writer = new StreamWriter(m_memoryStream, new UTF8Encoding(false), 1024, true);
        }
        else m_stream = writer.BaseStream;
        m_leaveOpen = true;
        m_writer = writer;
        Initialize();
    }

    public JsonEncoder2(IServiceMessageContext context, bool useReversibleEncoding, bool topLevelIsArray = false, Stream stream = null, bool leaveOpen = false)
        : this(context, useReversibleEncoding ? JsonEncodingType.Reversible : JsonEncodingType.NonReversible, topLevelIsArray, stream, leaveOpen) { }

    private void Initialize()
    {
        if (EncodingToUse == JsonEncodingType.Verbose || EncodingToUse == JsonEncodingType.NonReversible) IncludeDefaultValues = false;
        m_writer.Write(m_topLevelIsArray ? '[' : '{');
    }

    public EncodingType EncodingType => EncodingType.Json;
    public JsonEncodingType EncodingToUse { get; }
    public bool UseReversibleEncoding => EncodingToUse == JsonEncodingType.Reversible || EncodingToUse == JsonEncodingType.Compact;
    public IServiceMessageContext Context { get; }
    public bool SuppressArtifacts { get; set; }
    public bool IncludeDefaultValues { get; set; }
    public bool IncludeDefaultNumberValues { get; set; }
    public bool ForceNamespaceUri { get; set; }
    public bool ForceNamespaceUriForIndex1 { get; set; }
    private bool Is105 => EncodingToUse == JsonEncodingType.Compact || EncodingToUse == JsonEncodingType.Verbose;
    private bool IsNonReversible => EncodingToUse == JsonEncodingType.NonReversible || EncodingToUse == JsonEncodingType.Verbose;

    public void SetMappingTables(NamespaceTable namespaceUris, StringTable serverUris) { m_namespaceMappings = namespaceUris; }
    public void PushNamespace(string namespaceUri) => m_namespaces.Push(namespaceUri);
    public void PopNamespace() { if (m_namespaces.Count > 0) m_namespaces.Pop(); }

    public void EncodeMessage(IEncodeable message)
    {
        if (message == null) throw new ArgumentNullException(nameof(message));
        WriteNodeId("TypeId", ExpandedNodeId.ToNodeId(message.TypeId, Context.NamespaceUris));
        WriteEncodeable("Body", message, message.GetType());
    }

    /// <summary>Writes the closing bracket and flushes; returns the length written (for a stream of our own).</summary>
    public int Close()
    {
        if (!m_closed)
        {
            m_writer.Write(m_topLevelIsArray ? ']' : '}');
            m_writer.Flush();
            m_closed = true;
        }
        int length = (int)(m_memoryStream?.Length ?? (m_stream.CanSeek ? m_stream.Position : 0));
        if (!m_leaveOpen) m_writer.Dispose();
        return length;
    }

    public string CloseAndReturnText()
    {
        Close();
        if (m_memoryStream == null) return string.Empty;
        return Encoding.UTF8.GetString(m_memoryStream.ToArray());
    }

    public void Dispose()
    {
        if (!m_leaveOpen) m_writer?.Dispose();
        m_writer = null;
    }

    // ---- low level ----
    private void CheckAndIncrementNestingLevel()
    {
        if (Context.MaxEncodingNestingLevels > 0 && m_nestingLevel > (uint)Context.MaxEncodingNestingLevels)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "Maximum nesting level of {0} was exceeded.", Context.MaxEncodingNestingLevels);
        m_nestingLevel++;
    }

    private void EscapeString(string value)
    {
        m_writer.Write('"');
        foreach (char ch in value)
        {
            int index = Array.IndexOf(m_specialChars, ch);
            if (index >= 0) { m_writer.Write('\\'); m_writer.Write(m_substitution[index]); }
            else if (ch < 32) { m_writer.Write("\\u"); m_writer.Write(((int)ch).ToString("X4", CultureInfo.InvariantCulture)); }
            else m_writer.Write(ch);
        }
    }

    private void WriteFieldName(string fieldName, bool escape = true)
    {
        if (m_commaRequired) m_writer.Write(',');
        if (!string.IsNullOrEmpty(fieldName))
        {
            if (escape) EscapeString(fieldName); else { m_writer.Write('"'); m_writer.Write(fieldName); }
            m_writer.Write("\":");
        }
    }

    private void WriteSimpleField(string fieldName, string value, EscapeOptions options)
    {
        WriteFieldName(fieldName, (options & EscapeOptions.NoFieldNameEscape) == 0);
        if (value == null) m_writer.Write("null");
        else if ((options & EscapeOptions.Quotes) != 0)
        {
            if ((options & EscapeOptions.NoValueEscape) != 0) { m_writer.Write('"'); m_writer.Write(value); }
            else EscapeString(value);
            m_writer.Write('"');
        }
        else m_writer.Write(value);
        m_commaRequired = true;
    }

    private void WriteSimpleField(string fieldName, string value) => WriteSimpleField(fieldName, value, EscapeOptions.None);

    private void WriteSimpleFieldNull(string fieldName)
    {
        if (!string.IsNullOrEmpty(fieldName) && !IncludeDefaultValues) return;
        WriteFieldName(fieldName);
        m_writer.Write("null");
        m_commaRequired = true;
    }

    private bool SkipDefault(string fieldName, bool isDefault)
        => isDefault && !string.IsNullOrEmpty(fieldName) && !IncludeDefaultValues && !IncludeDefaultNumberValues;

    public void PushStructure(string fieldName)
    {
        CheckAndIncrementNestingLevel();
        WriteFieldName(fieldName);
        m_writer.Write('{');
        m_commaRequired = false;
    }

    public void PushArray(string fieldName)
    {
        CheckAndIncrementNestingLevel();
        WriteFieldName(fieldName);
        m_writer.Write('[');
        m_commaRequired = false;
    }

    public void PopStructure() { m_writer.Write('}'); m_commaRequired = true; m_nestingLevel--; }
    public void PopArray() { m_writer.Write(']'); m_commaRequired = true; m_nestingLevel--; }

    // ---- scalars ----
    public void WriteBoolean(string fieldName, bool value) { if (!SkipDefault(fieldName, !value)) WriteSimpleField(fieldName, value ? "true" : "false"); }
    public void WriteSByte(string fieldName, sbyte value) { if (!SkipDefault(fieldName, value == 0)) WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture)); }
    public void WriteByte(string fieldName, byte value) { if (!SkipDefault(fieldName, value == 0)) WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture)); }
    public void WriteInt16(string fieldName, short value) { if (!SkipDefault(fieldName, value == 0)) WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture)); }
    public void WriteUInt16(string fieldName, ushort value) { if (!SkipDefault(fieldName, value == 0)) WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture)); }
    public void WriteInt32(string fieldName, int value) { if (!SkipDefault(fieldName, value == 0)) WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture)); }
    public void WriteUInt32(string fieldName, uint value) { if (!SkipDefault(fieldName, value == 0)) WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture)); }
    public void WriteInt64(string fieldName, long value) { if (!SkipDefault(fieldName, value == 0)) WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture), EscapeOptions.Quotes); }
    public void WriteUInt64(string fieldName, ulong value) { if (!SkipDefault(fieldName, value == 0)) WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture), EscapeOptions.Quotes); }
    public void WriteFloat(string fieldName, float value) => WriteDouble(fieldName, value, true);
    public void WriteDouble(string fieldName, double value) => WriteDouble(fieldName, value, false);

    private void WriteDouble(string fieldName, double value, bool single)
    {
        if (SkipDefault(fieldName, value == 0 && !double.IsNaN(value))) return;
        if (double.IsNaN(value)) WriteSimpleField(fieldName, "NaN", EscapeOptions.Quotes);
        else if (double.IsPositiveInfinity(value)) WriteSimpleField(fieldName, "Infinity", EscapeOptions.Quotes);
        else if (double.IsNegativeInfinity(value)) WriteSimpleField(fieldName, "-Infinity", EscapeOptions.Quotes);
        else WriteSimpleField(fieldName, single ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : value.ToString("R", CultureInfo.InvariantCulture));
    }

    public void WriteString(string fieldName, string value)
    {
        if (value == null) { WriteSimpleFieldNull(fieldName); return; }
        WriteSimpleField(fieldName, value, EscapeOptions.Quotes);
    }

    public void WriteDateTime(string fieldName, DateTime value)
    {
        if (SkipDefault(fieldName, value == DateTime.MinValue)) return;
        if (value <= DateTime.MinValue) { WriteSimpleField(fieldName, "0001-01-01T00:00:00Z", EscapeOptions.Quotes); return; }
        if (value >= DateTime.MaxValue) { WriteSimpleField(fieldName, "9999-12-31T23:59:59Z", EscapeOptions.Quotes); return; }
        WriteSimpleField(fieldName, FormatDateTime(value), EscapeOptions.Quotes);
    }

    internal static string FormatDateTime(DateTime value)
    {
        var utc = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value;
        return utc.ToString("yyyy-MM-dd'T'HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) + "Z";
    }

    public void WriteGuid(string fieldName, Uuid value) => WriteGuid(fieldName, (Guid)value);
    public void WriteGuid(string fieldName, Guid value)
    {
        if (SkipDefault(fieldName, value == Guid.Empty)) return;
        WriteSimpleField(fieldName, value.ToString("D"), EscapeOptions.Quotes);
    }

    public void WriteByteString(string fieldName, byte[] value)
    {
        if (value == null) { WriteSimpleFieldNull(fieldName); return; }
        WriteSimpleField(fieldName, Convert.ToBase64String(value), EscapeOptions.Quotes);
    }

    public void WriteXmlElement(string fieldName, XmlElement value)
    {
        if (value == null) { WriteSimpleFieldNull(fieldName); return; }
        WriteSimpleField(fieldName, value.OuterXml, EscapeOptions.Quotes);
    }

    private string NamespaceUriOf(ushort index)
    {
        var table = m_namespaceMappings ?? Context.NamespaceUris;
        return table?.GetString(index);
    }

    private bool UseUri(ushort index) => index > 1 || (index == 1 && ForceNamespaceUriForIndex1) || (index == 1 && ForceNamespaceUri && IsNonReversible);

    private string FormatNodeId105(NodeId value)
    {
        var id = value.FormatIdentifier();
        if (value.NamespaceIndex == 0) return id;
        if (ForceNamespaceUri && UseUri(value.NamespaceIndex) || (ForceNamespaceUriForIndex1 && value.NamespaceIndex == 1))
        {
            var uri = NamespaceUriOf(value.NamespaceIndex);
            if (uri != null) return "nsu=" + uri + ";" + id;
        }
        return "ns=" + value.NamespaceIndex.ToString(CultureInfo.InvariantCulture) + ";" + id;
    }

    private void WriteNodeIdBody(NodeId value, string namespaceUri, uint serverIndex)
    {
        if (value.IdType != IdType.Numeric) WriteInt32("IdType", (int)value.IdType);
        switch (value.IdType)
        {
            case IdType.Numeric: WriteUInt32Forced("Id", (uint)value.Identifier); break;
            case IdType.String: WriteString("Id", (string)value.Identifier); break;
            case IdType.Guid: WriteGuid("Id", (Guid)value.Identifier); break;
            case IdType.Opaque: WriteByteString("Id", (byte[])value.Identifier); break;
        }
        if (namespaceUri != null) WriteString("Namespace", namespaceUri);
        else if (value.NamespaceIndex != 0)
        {
            if (EncodingToUse == JsonEncodingType.NonReversible && value.NamespaceIndex > 1 && NamespaceUriOf(value.NamespaceIndex) is string uri) WriteString("Namespace", uri);
            else WriteUInt16("Namespace", value.NamespaceIndex);
        }
        if (serverIndex != 0) WriteUInt32("ServerUri", serverIndex);
    }

    private void WriteUInt32Forced(string fieldName, uint value) => WriteSimpleField(fieldName, value.ToString(CultureInfo.InvariantCulture));

    public void WriteNodeId(string fieldName, NodeId value)
    {
        if (NodeId.IsNull(value)) { WriteSimpleFieldNull(fieldName); return; }
        if (Is105) { WriteSimpleField(fieldName, FormatNodeId105(value), EscapeOptions.Quotes); return; }
        PushStructure(fieldName);
        WriteNodeIdBody(value, null, 0);
        PopStructure();
    }

    public void WriteExpandedNodeId(string fieldName, ExpandedNodeId value)
    {
        if (value == null || value.IsNull) { WriteSimpleFieldNull(fieldName); return; }
        if (Is105)
        {
            var text = !string.IsNullOrEmpty(value.NamespaceUri) ? "nsu=" + value.NamespaceUri + ";" + value.InnerNodeId.FormatIdentifier() : FormatNodeId105(value.InnerNodeId);
            if (value.ServerIndex != 0) text = "svr=" + value.ServerIndex.ToString(CultureInfo.InvariantCulture) + ";" + text;
            WriteSimpleField(fieldName, text, EscapeOptions.Quotes);
            return;
        }
        PushStructure(fieldName);
        WriteNodeIdBody(value.InnerNodeId, value.NamespaceUri, value.ServerIndex);
        PopStructure();
    }

    public void WriteStatusCode(string fieldName, StatusCode value)
    {
        if (SkipDefault(fieldName, value == StatusCodes.Good)) return;
        if (IsNonReversible && !SuppressArtifacts)
        {
            PushStructure(fieldName);
            WriteUInt32("Code", value.Code);
            var symbol = StatusCode.LookupSymbolicId(value.Code);
            if (!string.IsNullOrEmpty(symbol)) WriteString("Symbol", symbol);
            PopStructure();
            return;
        }
        WriteSimpleField(fieldName, value.Code.ToString(CultureInfo.InvariantCulture));
    }

    public void WriteDiagnosticInfo(string fieldName, DiagnosticInfo value)
    {
        if (DiagnosticInfo.IsNull(value)) { WriteSimpleFieldNull(fieldName); return; }
        PushStructure(fieldName);
        if (value.SymbolicId >= 0) WriteInt32("SymbolicId", value.SymbolicId);
        if (value.NamespaceUri >= 0) WriteInt32("NamespaceUri", value.NamespaceUri);
        if (value.Locale >= 0) WriteInt32("Locale", value.Locale);
        if (value.LocalizedText >= 0) WriteInt32("LocalizedText", value.LocalizedText);
        if (value.AdditionalInfo != null) WriteString("AdditionalInfo", value.AdditionalInfo);
        if (value.InnerStatusCode != StatusCodes.Good) WriteStatusCode("InnerStatusCode", value.InnerStatusCode);
        if (value.InnerDiagnosticInfo != null) WriteDiagnosticInfo("InnerDiagnosticInfo", value.InnerDiagnosticInfo);
        PopStructure();
    }

    public void WriteQualifiedName(string fieldName, QualifiedName value)
    {
        if (QualifiedName.IsNull(value)) { WriteSimpleFieldNull(fieldName); return; }
        if (Is105)
        {
            string text = value.Name ?? "";
            if (value.NamespaceIndex != 0)
            {
                var uri = ForceNamespaceUri && UseUri(value.NamespaceIndex) ? NamespaceUriOf(value.NamespaceIndex) : null;
                text = uri != null ? "nsu=" + uri + ";" + text : value.NamespaceIndex.ToString(CultureInfo.InvariantCulture) + ":" + text;
            }
            WriteSimpleField(fieldName, text, EscapeOptions.Quotes);
            return;
        }
        PushStructure(fieldName);
        WriteString("Name", value.Name);
        if (value.NamespaceIndex != 0)
        {
            if (EncodingToUse == JsonEncodingType.NonReversible && value.NamespaceIndex > 1 && NamespaceUriOf(value.NamespaceIndex) is string uri) WriteString("Uri", uri);
            else WriteUInt16("Uri", value.NamespaceIndex);
        }
        PopStructure();
    }

    public void WriteLocalizedText(string fieldName, LocalizedText value)
    {
        if (LocalizedText.IsNullOrEmpty(value)) { WriteSimpleFieldNull(fieldName); return; }
        if (IsNonReversible && EncodingToUse == JsonEncodingType.NonReversible) { WriteString(fieldName, value.Text); return; }
        PushStructure(fieldName);
        if (!string.IsNullOrEmpty(value.Locale)) WriteString("Locale", value.Locale);
        WriteString("Text", value.Text);
        PopStructure();
    }

    public void WriteVariant(string fieldName, Variant value)
    {
        if (value.Value == null && value.TypeInfo == null) { WriteSimpleFieldNull(fieldName); return; }
        bool bodyOnly = SuppressArtifacts || EncodingToUse == JsonEncodingType.NonReversible;
        if (bodyOnly)
        {
            WriteFieldName(fieldName);
            m_commaRequired = false;
            WriteVariantContents(value.Value, value.TypeInfo);
            m_commaRequired = true;
            return;
        }
        PushStructure(fieldName);
        var typeInfo = value.TypeInfo ?? TypeInfo.Construct(value.Value);
        WriteSimpleField(Is105 ? "UaType" : "Type", ((int)typeInfo.BuiltInType).ToString(CultureInfo.InvariantCulture));
        var body = value.Value;
        if (body is Matrix matrix)
        {
            WriteArrayBody(Is105 ? "Value" : "Body", matrix.Elements, typeInfo.BuiltInType);
            WriteInt32Array("Dimensions", matrix.Dimensions);
        }
        else
        {
            WriteFieldName(Is105 ? "Value" : "Body");
            m_commaRequired = false;
            WriteVariantContents(body, typeInfo);
            m_commaRequired = true;
        }
        PopStructure();
    }

    /// <summary>Writes the value of a variant with no field name or envelope.</summary>
    public void WriteVariantContents(object value, TypeInfo typeInfo)
    {
        bool saved = m_commaRequired;
        m_commaRequired = false;
        try
        {
            if (value == null) { m_writer.Write("null"); return; }
            typeInfo = typeInfo ?? TypeInfo.Construct(value);
            if (value is Matrix matrix)
            {
                if (EncodingToUse == JsonEncodingType.NonReversible || EncodingToUse == JsonEncodingType.Verbose) WriteNestedMatrix(matrix);
                else WriteArrayBody(null, matrix.Elements, typeInfo.BuiltInType);
                return;
            }
            if (typeInfo.ValueRank >= 0 && !(value is byte[] && typeInfo.BuiltInType == BuiltInType.ByteString))
            {
                WriteArrayBody(null, value as Array ?? (value as IEnumerable)?.Cast<object>().ToArray(), typeInfo.BuiltInType);
                return;
            }
            WriteScalar(null, value, typeInfo.BuiltInType);
        }
        finally { m_commaRequired = saved || true; }
    }

    private void WriteNestedMatrix(Matrix matrix)
    {
        int index = 0;
        void Level(int dim)
        {
            PushArray(null);
            for (int i = 0; i < matrix.Dimensions[dim]; i++)
            {
                if (dim == matrix.Dimensions.Length - 1) WriteScalar(null, matrix.Elements.GetValue(index++), matrix.TypeInfo.BuiltInType);
                else Level(dim + 1);
            }
            PopArray();
        }
        Level(0);
    }

    private void WriteArrayBody(string fieldName, Array array, BuiltInType builtInType)
    {
        if (array == null) { WriteSimpleFieldNull(fieldName); return; }
        PushArray(fieldName);
        foreach (var element in array) WriteScalar(null, element, builtInType);
        PopArray();
    }

    private void WriteScalar(string fieldName, object value, BuiltInType builtInType)
    {
        if (value is Variant v && builtInType != BuiltInType.Variant) { value = v.Value; builtInType = v.TypeInfo?.BuiltInType ?? builtInType; }
        bool saved = IncludeDefaultValues;
        if (fieldName == null) IncludeDefaultValues = true;
        try
        {
            switch (builtInType)
            {
                case BuiltInType.Boolean: WriteBoolean(fieldName, Convert.ToBoolean(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.SByte: WriteSByte(fieldName, Convert.ToSByte(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.Byte: WriteByte(fieldName, Convert.ToByte(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.Int16: WriteInt16(fieldName, Convert.ToInt16(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.UInt16: WriteUInt16(fieldName, Convert.ToUInt16(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.Int32: case BuiltInType.Enumeration: WriteInt32(fieldName, value is Enum e ? Convert.ToInt32(e, CultureInfo.InvariantCulture) : Convert.ToInt32(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.UInt32: WriteUInt32(fieldName, Convert.ToUInt32(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.Int64: WriteInt64(fieldName, Convert.ToInt64(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.UInt64: WriteUInt64(fieldName, Convert.ToUInt64(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.Float: WriteFloat(fieldName, Convert.ToSingle(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.Double: WriteDouble(fieldName, Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
                case BuiltInType.String: WriteString(fieldName, value?.ToString()); break;
                case BuiltInType.DateTime: WriteDateTime(fieldName, (DateTime)value); break;
                case BuiltInType.Guid: if (value is Uuid u) WriteGuid(fieldName, u); else WriteGuid(fieldName, (Guid)value); break;
                case BuiltInType.ByteString: WriteByteString(fieldName, (byte[])value); break;
                case BuiltInType.XmlElement: WriteXmlElement(fieldName, (XmlElement)value); break;
                case BuiltInType.NodeId: WriteNodeId(fieldName, (NodeId)value); break;
                case BuiltInType.ExpandedNodeId: WriteExpandedNodeId(fieldName, (ExpandedNodeId)value); break;
                case BuiltInType.StatusCode: WriteStatusCode(fieldName, value is StatusCode sc ? sc : new StatusCode(Convert.ToUInt32(value, CultureInfo.InvariantCulture))); break;
                case BuiltInType.QualifiedName: WriteQualifiedName(fieldName, (QualifiedName)value); break;
                case BuiltInType.LocalizedText: WriteLocalizedText(fieldName, (LocalizedText)value); break;
                case BuiltInType.ExtensionObject:
                    if (value is IEncodeable enc) WriteEncodeable(fieldName, enc, enc.GetType());
                    else WriteExtensionObject(fieldName, (ExtensionObject)value);
                    break;
                case BuiltInType.DataValue: WriteDataValue(fieldName, (DataValue)value); break;
                case BuiltInType.Variant: WriteVariant(fieldName, value is Variant vv ? vv : new Variant(value)); break;
                case BuiltInType.DiagnosticInfo: WriteDiagnosticInfo(fieldName, (DiagnosticInfo)value); break;
                default: WriteSimpleFieldNull(fieldName); break;
            }
        }
        finally { IncludeDefaultValues = saved; }
    }

    public void WriteDataValue(string fieldName, DataValue value)
    {
        if (value == null) { WriteSimpleFieldNull(fieldName); return; }
        PushStructure(fieldName);
        if (value.WrappedValue.TypeInfo != null && value.WrappedValue.TypeInfo.BuiltInType != BuiltInType.Null) WriteVariant("Value", value.WrappedValue);
        if (value.StatusCode != StatusCodes.Good) WriteStatusCode(Is105 ? "StatusCode" : "Status", value.StatusCode);
        if (value.SourceTimestamp != DateTime.MinValue)
        {
            WriteDateTime("SourceTimestamp", value.SourceTimestamp);
            if (value.SourcePicoseconds != 0) WriteUInt16("SourcePicoseconds", value.SourcePicoseconds);
        }
        if (value.ServerTimestamp != DateTime.MinValue)
        {
            WriteDateTime("ServerTimestamp", value.ServerTimestamp);
            if (value.ServerPicoseconds != 0) WriteUInt16("ServerPicoseconds", value.ServerPicoseconds);
        }
        PopStructure();
    }

    public void WriteExtensionObject(string fieldName, ExtensionObject value)
    {
        if (value == null || value.Encoding == ExtensionObjectEncoding.None) { WriteSimpleFieldNull(fieldName); return; }
        var encodeable = value.Body as IEncodeable;
        if (SuppressArtifacts || EncodingToUse == JsonEncodingType.NonReversible)
        {
            if (encodeable != null) { WriteEncodeable(fieldName, encodeable, encodeable.GetType()); return; }
            WriteRawBody(fieldName, value);
            return;
        }
        var typeId = encodeable != null ? (encodeable is IJsonEncodeable je ? je.JsonEncodingId : encodeable.TypeId) : value.TypeId;
        PushStructure(fieldName);
        if (Is105)
        {
            WriteExpandedNodeId("UaTypeId", typeId);
            if (encodeable != null)
            {
                CheckAndIncrementNestingLevel();
                encodeable.Encode(this);
                m_nestingLevel--;
            }
            else
            {
                WriteInt32("UaEncoding", value.Encoding == ExtensionObjectEncoding.Binary ? 1 : value.Encoding == ExtensionObjectEncoding.Xml ? 2 : 0);
                WriteRawBody("UaBody", value);
            }
        }
        else
        {
            WriteExpandedNodeId("TypeId", typeId);
            if (encodeable != null) WriteEncodeable("Body", encodeable, encodeable.GetType());
            else
            {
                if (value.Encoding == ExtensionObjectEncoding.Binary) WriteSimpleField("Encoding", "1");
                else if (value.Encoding == ExtensionObjectEncoding.Xml) WriteSimpleField("Encoding", "2");
                WriteRawBody("Body", value);
            }
        }
        PopStructure();
    }

    private void WriteRawBody(string fieldName, ExtensionObject value)
    {
        switch (value.Body)
        {
            case byte[] bytes: WriteByteString(fieldName, bytes); break;
            case XmlElement xml: WriteXmlElement(fieldName, xml); break;
            case string json: WriteFieldName(fieldName); m_writer.Write(json); m_commaRequired = true; break;
            default: WriteSimpleFieldNull(fieldName); break;
        }
    }

    public void WriteEncodeable(string fieldName, IEncodeable value, Type systemType)
    {
        if (value == null) { WriteSimpleFieldNull(fieldName); return; }
        PushStructure(fieldName);
        value.Encode(this);
        PopStructure();
    }

    public void WriteEnumerated(string fieldName, Enum value)
    {
        if (value == null) { WriteSimpleFieldNull(fieldName); return; }
        int number = Convert.ToInt32(value, CultureInfo.InvariantCulture);
        if (IsNonReversible) WriteSimpleField(fieldName, value + "_" + number.ToString(CultureInfo.InvariantCulture), EscapeOptions.Quotes);
        else WriteSimpleField(fieldName, number.ToString(CultureInfo.InvariantCulture));
    }

    // ---- arrays ----
    private void WriteList<T>(string fieldName, IList<T> values, Action<T> writeElement)
    {
        if (values == null) { WriteSimpleFieldNull(fieldName); return; }
        if (Context.MaxArrayLength > 0 && values.Count > Context.MaxArrayLength)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "MaxArrayLength {0} < {1}.", Context.MaxArrayLength, values.Count);
        PushArray(fieldName);
        bool saved = IncludeDefaultValues;
        IncludeDefaultValues = true;
        try { foreach (var v in values) writeElement(v); }
        finally { IncludeDefaultValues = saved; }
        PopArray();
    }

    public void WriteBooleanArray(string fieldName, IList<bool> values) => WriteList(fieldName, values, v => WriteBoolean(null, v));
    public void WriteSByteArray(string fieldName, IList<sbyte> values) => WriteList(fieldName, values, v => WriteSByte(null, v));
    public void WriteByteArray(string fieldName, IList<byte> values) => WriteList(fieldName, values, v => WriteByte(null, v));
    public void WriteInt16Array(string fieldName, IList<short> values) => WriteList(fieldName, values, v => WriteInt16(null, v));
    public void WriteUInt16Array(string fieldName, IList<ushort> values) => WriteList(fieldName, values, v => WriteUInt16(null, v));
    public void WriteInt32Array(string fieldName, IList<int> values) => WriteList(fieldName, values, v => WriteInt32(null, v));
    public void WriteUInt32Array(string fieldName, IList<uint> values) => WriteList(fieldName, values, v => WriteUInt32(null, v));
    public void WriteInt64Array(string fieldName, IList<long> values) => WriteList(fieldName, values, v => WriteInt64(null, v));
    public void WriteUInt64Array(string fieldName, IList<ulong> values) => WriteList(fieldName, values, v => WriteUInt64(null, v));
    public void WriteFloatArray(string fieldName, IList<float> values) => WriteList(fieldName, values, v => WriteFloat(null, v));
    public void WriteDoubleArray(string fieldName, IList<double> values) => WriteList(fieldName, values, v => WriteDouble(null, v));
    public void WriteStringArray(string fieldName, IList<string> values) => WriteList(fieldName, values, v => WriteString(null, v));
    public void WriteDateTimeArray(string fieldName, IList<DateTime> values) => WriteList(fieldName, values, v => WriteDateTime(null, v));
    public void WriteGuidArray(string fieldName, IList<Uuid> values) => WriteList(fieldName, values, v => WriteGuid(null, v));
    public void WriteByteStringArray(string fieldName, IList<byte[]> values) => WriteList(fieldName, values, v => WriteByteString(null, v));
    public void WriteXmlElementArray(string fieldName, IList<XmlElement> values) => WriteList(fieldName, values, v => WriteXmlElement(null, v));
    public void WriteNodeIdArray(string fieldName, IList<NodeId> values) => WriteList(fieldName, values, v => WriteNodeId(null, v));
    public void WriteExpandedNodeIdArray(string fieldName, IList<ExpandedNodeId> values) => WriteList(fieldName, values, v => WriteExpandedNodeId(null, v));
    public void WriteStatusCodeArray(string fieldName, IList<StatusCode> values) => WriteList(fieldName, values, v => WriteStatusCode(null, v));
    public void WriteDiagnosticInfoArray(string fieldName, IList<DiagnosticInfo> values) => WriteList(fieldName, values, v => WriteDiagnosticInfo(null, v));
    public void WriteQualifiedNameArray(string fieldName, IList<QualifiedName> values) => WriteList(fieldName, values, v => WriteQualifiedName(null, v));
    public void WriteLocalizedTextArray(string fieldName, IList<LocalizedText> values) => WriteList(fieldName, values, v => WriteLocalizedText(null, v));
    public void WriteVariantArray(string fieldName, IList<Variant> values) => WriteList(fieldName, values, v => WriteVariant(null, v));
    public void WriteDataValueArray(string fieldName, IList<DataValue> values) => WriteList(fieldName, values, v => WriteDataValue(null, v));
    public void WriteExtensionObjectArray(string fieldName, IList<ExtensionObject> values) => WriteList(fieldName, values, v => WriteExtensionObject(null, v));
    public void WriteEncodeableArray(string fieldName, IList<IEncodeable> values, Type systemType) => WriteList(fieldName, values, v => WriteEncodeable(null, v, systemType));
    public void WriteEnumeratedArray(string fieldName, Array values, Type systemType)
        => WriteList(fieldName, values?.Cast<Enum>().ToList(), v => WriteEnumerated(null, v));

    public void WriteArray(string fieldName, object array, int valueRank, BuiltInType builtInType)
    {
        if (array == null) { WriteSimpleFieldNull(fieldName); return; }
        if (array is Matrix matrix)
        {
            if (IsNonReversible) { WriteFieldName(fieldName); m_commaRequired = false; WriteNestedMatrix(matrix); return; }
            PushStructure(fieldName);
            WriteArrayBody("Array", matrix.Elements, builtInType);
            WriteInt32Array("Dimensions", matrix.Dimensions);
            PopStructure();
            return;
        }
        var a = array as Array ?? (array as IEnumerable)?.Cast<object>().ToArray();
        WriteArrayBody(fieldName, a, builtInType);
    }

    public void WriteSwitchField(uint switchField, out string fieldName)
    {
        fieldName = null;
        if (!Is105 || EncodingToUse == JsonEncodingType.Compact) WriteUInt32("SwitchField", switchField);
        else fieldName = "Value";
    }

    public void WriteEncodingMask(uint encodingMask)
    {
        if (!IsNonReversible) WriteUInt32("EncodingMask", encodingMask);
    }
}
}
