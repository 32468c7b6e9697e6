// Stand-in for the OPC UA .NET stack (not the real library): OPC UA Binary encoding (Part 6) of the built-in
// types, arrays, matrices, variants, data values and extension objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Opc.Ua
{
public class BinaryEncoder : IEncoder
{
    private Stream m_ostrm;
    private BinaryWriter m_writer;
    private readonly bool m_leaveOpen;
    private ushort[] m_namespaceMappings;
    private ushort[] m_serverMappings;
    private uint m_nestingLevel;

    public BinaryEncoder(IServiceMessageContext context) : this(new MemoryStream(), context, false) { }
    public BinaryEncoder(byte[] buffer, int start, int count, IServiceMessageContext context) : this(new MemoryStream(buffer, start, count), context, false) { }
    public BinaryEncoder(Stream stream, IServiceMessageContext context, bool leaveOpen = false)
    {
        m_ostrm = stream ?? throw new ArgumentNullException(nameof(stream));
        m_writer = new BinaryWriter(stream, new UTF8Encoding(false), true);
        m_leaveOpen = leaveOpen;
        Context = context ?? ServiceMessageContext.GlobalContext;
    }

    public EncodingType EncodingType => EncodingType.Binary;
    public bool UseReversibleEncoding => true;
    public IServiceMessageContext Context { get; }
    public int Position { get { m_writer.Flush(); return (int)m_ostrm.Position; } set { m_writer.Flush(); m_ostrm.Position = value; } }
    public Stream BaseStream { get { m_writer.Flush(); return m_ostrm; } }

    public void SetMappingTables(NamespaceTable namespaceUris, StringTable serverUris)
    {
        m_namespaceMappings = namespaceUris != null && Context.NamespaceUris != null ? namespaceUris.CreateMapping(Context.NamespaceUris, false) : null;
        m_serverMappings = serverUris != null && Context.ServerUris != null ? serverUris.CreateMapping(Context.ServerUris, false) : null;
    }
    public void PushNamespace(string namespaceUri) { }
    public void PopNamespace() { }

    public static byte[] EncodeMessage(IEncodeable message, IServiceMessageContext context)
    {
        using (var encoder = new BinaryEncoder(context)) { encoder.EncodeMessage(message); return encoder.CloseAndReturnBuffer(); }
    }
    public void EncodeMessage(IEncodeable message)
    {
        WriteNodeId(null, ExpandedNodeId.ToNodeId(message.BinaryEncodingId, Context.NamespaceUris));
        WriteEncodeable(null, message, message.GetType());
    }
    public static ArraySegment<byte> EncodeMessage(IEncodeable message, byte[] buffer, IServiceMessageContext context)
    {
        var bytes = EncodeMessage(message, context);
        Array.Copy(bytes, buffer, bytes.Length);
        return new ArraySegment<byte>(buffer, 0, bytes.Length);
    }
    public int Close() { m_writer.Flush(); int p = (int)m_ostrm.Position; if (!m_leaveOpen) m_ostrm.Close(); return p; }
    public string CloseAndReturnText() => Convert.ToBase64String(CloseAndReturnBuffer());
    public byte[] CloseAndReturnBuffer()
    {
        m_writer.Flush();
        var result = m_ostrm is MemoryStream ms ? ms.ToArray() : null;
        if (!m_leaveOpen) m_ostrm.Close();
        return result;
    }
    public void Dispose() { m_writer?.Flush(); if (!m_leaveOpen) m_ostrm?.Dispose(); }

    public void WriteBoolean(string fieldName, bool value) => m_writer.Write(value);
    public void WriteSByte(string fieldName, sbyte value) => m_writer.Write(value);
    public void WriteByte(string fieldName, byte value) => m_writer.Write(value);
    public void WriteInt16(string fieldName, short value) => m_writer.Write(value);
    public void WriteUInt16(string fieldName, ushort value) => m_writer.Write(value);
    public void WriteInt32(string fieldName, int value) => m_writer.Write(value);
    public void WriteUInt32(string fieldName, uint value) => m_writer.Write(value);
    public void WriteInt64(string fieldName, long value) => m_writer.Write(value);
    public void WriteUInt64(string fieldName, ulong value) => m_writer.Write(value);
    public void WriteFloat(string fieldName, float value) => m_writer.Write(value);
    public void WriteDouble(string fieldName, double value) => m_writer.Write(value);
    public void WriteString(string fieldName, string value)
    {
        if (value == null) { m_writer.Write(-1); return; }
        var bytes = Encoding.UTF8.GetBytes(value);
        if (Context.MaxStringLength > 0 && Context.MaxStringLength < bytes.Length)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "MaxStringLength {0} < {1}.", Context.MaxStringLength, bytes.Length);
        m_writer.Write(bytes.Length);
        m_writer.Write(bytes);
    }
    public void WriteDateTime(string fieldName, DateTime value) => m_writer.Write(ToFileTime(value));
    internal static long ToFileTime(DateTime value)
    {
        value = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : value;
        if (value <= Utils.TimeBase) return 0;
        if (value >= DateTime.MaxValue.AddTicks(-1)) return long.MaxValue;
        return value.Ticks - Utils.TimeBase.Ticks;
    }
    public void WriteGuid(string fieldName, Uuid value) => m_writer.Write(((Guid)value).ToByteArray());
    public void WriteGuid(string fieldName, Guid value) => m_writer.Write(value.ToByteArray());
    public void WriteByteString(string fieldName, byte[] value)
    {
        if (value == null) { m_writer.Write(-1); return; }
        if (Context.MaxByteStringLength > 0 && Context.MaxByteStringLength < value.Length)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "MaxByteStringLength {0} < {1}.", Context.MaxByteStringLength, value.Length);
        m_writer.Write(value.Length);
        m_writer.Write(value);
    }
    public void WriteByteString(string fieldName, byte[] value, int index, int count)
    {
        if (value == null) { m_writer.Write(-1); return; }
        m_writer.Write(count); m_writer.Write(value, index, count);
    }
    public void WriteXmlElement(string fieldName, XmlElement value)
    {
        if (value == null) { m_writer.Write(-1); return; }
        WriteByteString(null, Encoding.UTF8.GetBytes(value.OuterXml));
    }
    public void WriteRawBytes(byte[] buffer, int offset, int count) => m_writer.Write(buffer, offset, count);

    private ushort MapNamespace(ushort ns) => m_namespaceMappings != null && ns < m_namespaceMappings.Length ? m_namespaceMappings[ns] : ns;

    public void WriteNodeId(string fieldName, NodeId value)
    {
        value = value ?? NodeId.Null;
        WriteNodeIdBody(value, MapNamespace(value.NamespaceIndex), 0);
    }
    private void WriteNodeIdBody(NodeId value, ushort ns, byte flags)
    {
        switch (value.IdType)
        {
            case IdType.Numeric:
                uint id = (uint)value.Identifier;
                if (ns == 0 && id <= 255) { m_writer.Write((byte)(0x00 | flags)); m_writer.Write((byte)id); }
                else if (ns <= 255 && id <= 65535) { m_writer.Write((byte)(0x01 | flags)); m_writer.Write((byte)ns); m_writer.Write((ushort)id); }
                else { m_writer.Write((byte)(0x02 | flags)); m_writer.Write(ns); m_writer.Write(id); }
                break;
            case IdType.String: m_writer.Write((byte)(0x03 | flags)); m_writer.Write(ns); WriteString(null, (string)value.Identifier); break;
            case IdType.Guid: m_writer.Write((byte)(0x04 | flags)); m_writer.Write(ns); WriteGuid(null, (Guid)value.Identifier); break;
            case IdType.Opaque: m_writer.Write((byte)(0x05 | flags)); m_writer.Write(ns); WriteByteString(null, (byte[])value.Identifier); break;
        }
    }
    public void WriteExpandedNodeId(string fieldName, ExpandedNodeId value)
    {
        value = value ?? ExpandedNodeId.Null;
        byte flags = 0;
        if (!string.IsNullOrEmpty(value.NamespaceUri)) flags |= 0x80;
        if (value.ServerIndex != 0) flags |= 0x40;
        WriteNodeIdBody(value.InnerNodeId, (flags & 0x80) != 0 ? (ushort)0 : MapNamespace(value.NamespaceIndex), flags);
        if ((flags & 0x80) != 0) WriteString(null, value.NamespaceUri);
        if ((flags & 0x40) != 0) m_writer.Write(m_serverMappings != null && value.ServerIndex < m_serverMappings.Length ? m_serverMappings[value.ServerIndex] : value.ServerIndex);
    }
    public void WriteStatusCode(string fieldName, StatusCode value) => m_writer.Write(value.Code);
    public void WriteDiagnosticInfo(string fieldName, DiagnosticInfo value)
    {
        if (value == null) { m_writer.Write((byte)0); return; }
        byte mask = 0;
        if (value.SymbolicId >= 0) mask |= 0x01;
        if (value.NamespaceUri >= 0) mask |= 0x02;
        if (value.LocalizedText >= 0) mask |= 0x04;
        if (value.Locale >= 0) mask |= 0x08;
        if (value.AdditionalInfo != null) mask |= 0x10;
        if (value.InnerStatusCode != StatusCodes.Good) mask |= 0x20;
        if (value.InnerDiagnosticInfo != null) mask |= 0x40;
        m_writer.Write(mask);
        if ((mask & 0x01) != 0) m_writer.Write(value.SymbolicId);
        if ((mask & 0x02) != 0) m_writer.Write(value.NamespaceUri);
        if ((mask & 0x08) != 0) m_writer.Write(value.Locale);
        if ((mask & 0x04) != 0) m_writer.Write(value.LocalizedText);
        if ((mask & 0x10) != 0) WriteString(null, value.AdditionalInfo);
        if ((mask & 0x20) != 0) m_writer.Write(value.InnerStatusCode.Code);
        if ((mask & 0x40) != 0) { CheckNesting(); WriteDiagnosticInfo(null, value.InnerDiagnosticInfo); m_nestingLevel--; }
    }
    public void WriteQualifiedName(string fieldName, QualifiedName value)
    {
        value = value ?? QualifiedName.Null;
        m_writer.Write(MapNamespace(value.NamespaceIndex));
        WriteString(null, value.Name);
    }
    public void WriteLocalizedText(string fieldName, LocalizedText value)
    {
        if (value == null) { m_writer.Write((byte)0); return; }
        byte mask = 0;
        if (value.Locale != null) mask |= 0x01;
        if (value.Text != null) mask |= 0x02;
        m_writer.Write(mask);
        if ((mask & 0x01) != 0) WriteString(null, value.Locale);
        if ((mask & 0x02) != 0) WriteString(null, value.Text);
    }
    public void WriteVariant(string fieldName, Variant value)
    {
        CheckNesting();
        try { WriteVariantValue(value); } finally { m_nestingLevel--; }
    }
    private void WriteVariantValue(Variant value)
    {
        object v = value.Value;
        if (v == null || value.TypeInfo == null || value.TypeInfo.BuiltInType == BuiltInType.Null) { m_writer.Write((byte)0); return; }
        BuiltInType bt = value.TypeInfo.BuiltInType;
        if (bt == BuiltInType.Enumeration) bt = BuiltInType.Int32;
        if (v is Matrix matrix)
        {
            m_writer.Write((byte)((byte)bt | 0xC0));
            WriteArrayElements(matrix.Elements, bt);
            WriteInt32Array(null, matrix.Dimensions);
            return;
        }
        if (value.TypeInfo.ValueRank >= 0 && v is Array array)
        {
            m_writer.Write((byte)((byte)bt | 0x80));
            WriteArrayElements(array, bt);
            return;
        }
        m_writer.Write((byte)bt);
        WriteScalar(v, bt);
    }
    private void WriteArrayElements(Array array, BuiltInType bt)
    {
        if (array == null) { m_writer.Write(-1); return; }
        CheckArrayLength(array.Length);
        m_writer.Write(array.Length);
        foreach (var e in array)
        {
            if (bt == BuiltInType.Variant) WriteVariant(null, e is Variant vv ? vv : new Variant(e));
            else WriteScalar(e, bt);
        }
    }
    private void CheckArrayLength(int length)
    {
        if (Context.MaxArrayLength > 0 && Context.MaxArrayLength < length)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "MaxArrayLength {0} < {1}.", Context.MaxArrayLength, length);
    }
    internal void WriteScalar(object v, BuiltInType bt)
    {
        switch (bt)
        {
            case BuiltInType.Boolean: WriteBoolean(null, Convert.ToBoolean(v)); break;
            case BuiltInType.SByte: WriteSByte(null, Convert.ToSByte(v)); break;
            case BuiltInType.Byte: WriteByte(null, Convert.ToByte(v)); break;
            case BuiltInType.Int16: WriteInt16(null, Convert.ToInt16(v)); break;
            case BuiltInType.UInt16: WriteUInt16(null, Convert.ToUInt16(v)); break;
            case BuiltInType.Int32: case BuiltInType.Enumeration: WriteInt32(null, Convert.ToInt32(v)); break;
            case BuiltInType.UInt32: WriteUInt32(null, Convert.ToUInt32(v)); break;
            case BuiltInType.Int64: WriteInt64(null, Convert.ToInt64(v)); break;
            case BuiltInType.UInt64: WriteUInt64(null, Convert.ToUInt64(v)); break;
            case BuiltInType.Float: WriteFloat(null, Convert.ToSingle(v)); break;
            case BuiltInType.Double: WriteDouble(null, Convert.ToDouble(v)); break;
            case BuiltInType.String: WriteString(null, (string)v); break;
            case BuiltInType.DateTime: WriteDateTime(null, (DateTime)v); break;
            case BuiltInType.Guid: WriteGuid(null, v is Guid g ? new Uuid(g) : (Uuid)v); break;
            case BuiltInType.ByteString: WriteByteString(null, (byte[])v); break;
            case BuiltInType.XmlElement: WriteXmlElement(null, (XmlElement)v); break;
            case BuiltInType.NodeId: WriteNodeId(null, (NodeId)v); break;
            case BuiltInType.ExpandedNodeId: WriteExpandedNodeId(null, (ExpandedNodeId)v); break;
            case BuiltInType.StatusCode: WriteStatusCode(null, v is StatusCode s ? s : new StatusCode(Convert.ToUInt32(v))); break;
            case BuiltInType.QualifiedName: WriteQualifiedName(null, (QualifiedName)v); break;
            case BuiltInType.LocalizedText: WriteLocalizedText(null, (LocalizedText)v); break;
            case BuiltInType.ExtensionObject: WriteExtensionObject(null, v as ExtensionObject ?? new ExtensionObject(v as IEncodeable)); break;
            case BuiltInType.DataValue: WriteDataValue(null, (DataValue)v); break;
            case BuiltInType.Variant: WriteVariant(null, v is Variant vv ? vv : new Variant(v)); break;
            case BuiltInType.DiagnosticInfo: WriteDiagnosticInfo(null, (DiagnosticInfo)v); break;
            default: throw ServiceResultException.Create(StatusCodes.BadEncodingError, "Cannot encode built-in type {0}.", bt);
        }
    }
    public void WriteDataValue(string fieldName, DataValue value)
    {
        if (value == null) { m_writer.Write((byte)0); return; }
        byte mask = 0;
        if (value.Value != null) mask |= 0x01;
        if (value.StatusCode != StatusCodes.Good) mask |= 0x02;
        if (value.SourceTimestamp != DateTime.MinValue) mask |= 0x04;
        if (value.ServerTimestamp != DateTime.MinValue) mask |= 0x08;
        if (value.SourcePicoseconds != 0) mask |= 0x10;
        if (value.ServerPicoseconds != 0) mask |= 0x20;
        m_writer.Write(mask);
        if ((mask & 0x01) != 0) WriteVariant(null, value.WrappedValue);
        if ((mask & 0x02) != 0) WriteStatusCode(null, value.StatusCode);
        if ((mask & 0x04) != 0) WriteDateTime(null, value.SourceTimestamp);
        if ((mask & 0x10) != 0) WriteUInt16(null, value.SourcePicoseconds);
        if ((mask & 0x08) != 0) WriteDateTime(null, value.ServerTimestamp);
        if ((mask & 0x20) != 0) WriteUInt16(null, value.ServerPicoseconds);
    }
    private ExpandedNodeId MapExpanded(ExpandedNodeId id)
    {
        if (id == null || string.IsNullOrEmpty(id.NamespaceUri)) return id;
        int index = Context.NamespaceUris?.GetIndex(id.NamespaceUri) ?? -1;
        return index >= 0 ? new ExpandedNodeId(new NodeId(id.Identifier, (ushort)index)) : id;
    }
    public void WriteExtensionObject(string fieldName, ExtensionObject value)
    {
        if (value == null || value.Body == null)
        {
            WriteNodeId(null, ExpandedNodeId.ToNodeId(MapExpanded(value?.TypeId), Context.NamespaceUris) ?? NodeId.Null);
            m_writer.Write((byte)0);
            return;
        }
        if (value.Body is IEncodeable encodeable)
        {
            var encodingId = MapExpanded(encodeable.BinaryEncodingId);
            WriteExpandedNodeId(null, encodingId);
            m_writer.Write((byte)1);
            m_writer.Flush();
            using (var ms = new MemoryStream())
            {
                using (var inner = new BinaryEncoder(ms, Context, true) { m_nestingLevel = m_nestingLevel })
                {
                    inner.CheckNesting();
                    encodeable.Encode(inner);
                    inner.m_writer.Flush();
                }
                WriteByteString(null, ms.ToArray());
            }
            return;
        }
        WriteExpandedNodeId(null, MapExpanded(value.TypeId));
        if (value.Body is byte[] bytes) { m_writer.Write((byte)1); WriteByteString(null, bytes); }
        else if (value.Body is XmlElement xml) { m_writer.Write((byte)2); WriteXmlElement(null, xml); }
        else if (value.Body is string json) { m_writer.Write((byte)1); WriteByteString(null, Encoding.UTF8.GetBytes(json)); }
        else throw ServiceResultException.Create(StatusCodes.BadEncodingError, "Cannot encode extension object body of type {0}.", value.Body.GetType());
    }
    public void WriteEncodeable(string fieldName, IEncodeable value, Type systemType)
    {
        CheckNesting();
        try
        {
            if (value == null && systemType != null && !systemType.IsAbstract) value = Activator.CreateInstance(systemType) as IEncodeable;
            value?.Encode(this);
        }
        finally { m_nestingLevel--; }
    }
    public void WriteEnumerated(string fieldName, Enum value) => m_writer.Write(Convert.ToInt32(value));
    internal void CheckNesting()
    {
        if (++m_nestingLevel > (uint)Math.Max(1, Context.MaxEncodingNestingLevels))
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "Maximum nesting level of {0} was exceeded.", Context.MaxEncodingNestingLevels);
    }

    private bool WriteArrayLength<T>(IList<T> values)
    {
        if (values == null) { m_writer.Write(-1); return false; }
        CheckArrayLength(values.Count);
        m_writer.Write(values.Count);
        return true;
    }
    public void WriteBooleanArray(string fieldName, IList<bool> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteBoolean(null, v); }
    public void WriteSByteArray(string fieldName, IList<sbyte> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteSByte(null, v); }
    public void WriteByteArray(string fieldName, IList<byte> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteByte(null, v); }
    public void WriteInt16Array(string fieldName, IList<short> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteInt16(null, v); }
    public void WriteUInt16Array(string fieldName, IList<ushort> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteUInt16(null, v); }
    public void WriteInt32Array(string fieldName, IList<int> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteInt32(null, v); }
    public void WriteUInt32Array(string fieldName, IList<uint> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteUInt32(null, v); }
    public void WriteInt64Array(string fieldName, IList<long> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteInt64(null, v); }
    public void WriteUInt64Array(string fieldName, IList<ulong> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteUInt64(null, v); }
    public void WriteFloatArray(string fieldName, IList<float> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteFloat(null, v); }
    public void WriteDoubleArray(string fieldName, IList<double> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteDouble(null, v); }
    public void WriteStringArray(string fieldName, IList<string> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteString(null, v); }
    public void WriteDateTimeArray(string fieldName, IList<DateTime> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteDateTime(null, v); }
    public void WriteGuidArray(string fieldName, IList<Uuid> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteGuid(null, v); }
    public void WriteByteStringArray(string fieldName, IList<byte[]> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteByteString(null, v); }
    public void WriteXmlElementArray(string fieldName, IList<XmlElement> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteXmlElement(null, v); }
    public void WriteNodeIdArray(string fieldName, IList<NodeId> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteNodeId(null, v); }
    public void WriteExpandedNodeIdArray(string fieldName, IList<ExpandedNodeId> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteExpandedNodeId(null, v); }
    public void WriteStatusCodeArray(string fieldName, IList<StatusCode> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteStatusCode(null, v); }
    public void WriteDiagnosticInfoArray(string fieldName, IList<DiagnosticInfo> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteDiagnosticInfo(null, v); }
    public void WriteQualifiedNameArray(string fieldName, IList<QualifiedName> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteQualifiedName(null, v); }
    public void WriteLocalizedTextArray(string fieldName, IList<LocalizedText> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteLocalizedText(null, v); }
    public void WriteVariantArray(string fieldName, IList<Variant> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteVariant(null, v); }
    public void WriteDataValueArray(string fieldName, IList<DataValue> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteDataValue(null, v); }
    public void WriteExtensionObjectArray(string fieldName, IList<ExtensionObject> values) { if (WriteArrayLength(values)) foreach (var v in values) WriteExtensionObject(null, v); }
    public void WriteEncodeableArray(string fieldName, IList<IEncodeable> values, Type systemType) { if (WriteArrayLength(values)) foreach (var v in values) WriteEncodeable(null, v, systemType); }
    public void WriteEnumeratedArray(string fieldName, Array values, Type systemType)
    {
        if (values == null) { m_writer.Write(-1); return; }
        m_writer.Write(values.Length);
        foreach (var v in values) m_writer.Write(Convert.ToInt32(v));
    }
    public void WriteArray(string fieldName, object array, int valueRank, BuiltInType builtInType)
    {
        if (valueRank == ValueRanks.OneDimension)
        {
            Array a = array as Array ?? (array as IList)?.Cast<object>().ToArray();
            if (builtInType == BuiltInType.Enumeration) builtInType = BuiltInType.Int32;
            if (builtInType == BuiltInType.ExtensionObject && a != null && a.GetType().GetElementType() != typeof(ExtensionObject) && typeof(IEncodeable).IsAssignableFrom(a.GetType().GetElementType()))
            { WriteEncodeableArray(fieldName, a.Cast<IEncodeable>().ToList(), a.GetType().GetElementType()); return; }
            WriteArrayElements(a, builtInType);
            return;
        }
        if (valueRank >= ValueRanks.TwoDimensions)
        {
            var matrix = array as Matrix ?? (array is Array ma ? new Matrix(ma, builtInType) : null);
            if (matrix == null) { m_writer.Write(-1); return; }
            WriteInt32Array(null, matrix.Dimensions);
            WriteArrayElements(matrix.Elements, builtInType);
            return;
        }
        throw ServiceResultException.Create(StatusCodes.BadEncodingError, "Invalid value rank {0} for an array.", valueRank);
    }
    public void WriteSwitchField(uint switchField, out string fieldName) { fieldName = null; m_writer.Write(switchField); }
    public void WriteEncodingMask(uint encodingMask) => m_writer.Write(encodingMask);
}
}
