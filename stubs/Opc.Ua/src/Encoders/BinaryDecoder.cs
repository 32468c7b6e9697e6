// Stand-in for the OPC UA .NET stack (not the real library): OPC UA Binary decoding (Part 6), the inverse of BinaryEncoder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Opc.Ua
{
public class BinaryDecoder : IDecoder
{
    private BinaryReader m_reader;
    private readonly Stream m_istrm;
    private readonly bool m_leaveOpen;
    private ushort[] m_namespaceMappings;
    private ushort[] m_serverMappings;
    private uint m_nestingLevel;

    public BinaryDecoder(byte[] buffer, IServiceMessageContext context) : this(new MemoryStream(buffer ?? Array.Empty<byte>(), false), context, false) { }
    public BinaryDecoder(byte[] buffer, int start, int count, IServiceMessageContext context) : this(new MemoryStream(buffer, start, count, false), context, false) { }
    public BinaryDecoder(ArraySegment<byte> buffer, IServiceMessageContext context) : this(buffer.Array, buffer.Offset, buffer.Count, context) { }
    public BinaryDecoder(Stream stream, IServiceMessageContext context, bool leaveOpen = false)
    {
        m_istrm = stream ?? throw new ArgumentNullException(nameof(stream));
        m_reader = new BinaryReader(stream, Encoding.UTF8, true);
        m_leaveOpen = leaveOpen;
        Context = context ?? ServiceMessageContext.GlobalContext;
    }

    public EncodingType EncodingType => EncodingType.Binary;
    public IServiceMessageContext Context { get; }
    public int Position => (int)m_reader.BaseStream.Position;
    public Stream BaseStream => m_reader.BaseStream;
    public void Close() { if (!m_leaveOpen) m_istrm.Close(); }
    public void Dispose() { Close(); }
    public void SetMappingTables(NamespaceTable namespaceUris, StringTable serverUris)
    {
        m_namespaceMappings = namespaceUris != null && Context.NamespaceUris != null ? Context.NamespaceUris.CreateMapping(namespaceUris, false) : null;
        m_serverMappings = serverUris != null && Context.ServerUris != null ? Context.ServerUris.CreateMapping(serverUris, false) : null;
    }
    public void PushNamespace(string namespaceUri) { }
    public void PopNamespace() { }

    public static IEncodeable DecodeMessage(byte[] buffer, Type expectedType, IServiceMessageContext context)
    {
        using (var decoder = new BinaryDecoder(buffer, context)) return decoder.DecodeMessage(expectedType);
    }
    public IEncodeable DecodeMessage(Type expectedType)
    {
        var typeId = ReadNodeId(null);
        var systemType = Context.Factory?.GetSystemType(new ExpandedNodeId(typeId)) ?? expectedType;
        if (systemType == null) throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Cannot decode message with type id {0}.", typeId);
        return ReadEncodeable(null, systemType);
    }

    private T Guard<T>(Func<T> read)
    {
        try { return read(); }
        catch (EndOfStreamException e) { throw new ServiceResultException(StatusCodes.BadDecodingError, "Unexpected end of stream.", e); }
    }
    public bool ReadBoolean(string fieldName) => Guard(() => m_reader.ReadBoolean());
    public sbyte ReadSByte(string fieldName) => Guard(() => m_reader.ReadSByte());
    public byte ReadByte(string fieldName) => Guard(() => m_reader.ReadByte());
    public short ReadInt16(string fieldName) => Guard(() => m_reader.ReadInt16());
    public ushort ReadUInt16(string fieldName) => Guard(() => m_reader.ReadUInt16());
    public int ReadInt32(string fieldName) => Guard(() => m_reader.ReadInt32());
    public uint ReadUInt32(string fieldName) => Guard(() => m_reader.ReadUInt32());
    public long ReadInt64(string fieldName) => Guard(() => m_reader.ReadInt64());
    public ulong ReadUInt64(string fieldName) => Guard(() => m_reader.ReadUInt64());
    public float ReadFloat(string fieldName) => Guard(() => m_reader.ReadSingle());
    public double ReadDouble(string fieldName) => Guard(() => m_reader.ReadDouble());
    private byte[] ReadBytes(int count)
    {
        var bytes = m_reader.ReadBytes(count);
        if (bytes.Length != count) throw new ServiceResultException(StatusCodes.BadDecodingError, "Unexpected end of stream.");
        return bytes;
    }
    public string ReadString(string fieldName) => ReadString(fieldName, Context.MaxStringLength);
    public string ReadString(string fieldName, int maxStringLength)
    {
        int length = ReadInt32(null);
        if (length < 0) return null;
        if (maxStringLength > 0 && maxStringLength < length)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "MaxStringLength {0} < {1}.", maxStringLength, length);
        var bytes = ReadBytes(length);
        int n = length;
        while (n > 0 && bytes[n - 1] == 0) n--;
        return Encoding.UTF8.GetString(bytes, 0, n);
    }
    public DateTime ReadDateTime(string fieldName)
    {
        long ticks = ReadInt64(null);
        if (ticks >= DateTime.MaxValue.Ticks - Utils.TimeBase.Ticks) return DateTime.MaxValue;
        if (ticks <= 0) return DateTime.MinValue;
        return new DateTime(Utils.TimeBase.Ticks + ticks, DateTimeKind.Utc);
    }
    public Uuid ReadGuid(string fieldName) => new Uuid(ReadBytes(16));
    public byte[] ReadByteString(string fieldName) => ReadByteString(fieldName, Context.MaxByteStringLength);
    public byte[] ReadByteString(string fieldName, int maxByteStringLength)
    {
        int length = ReadInt32(null);
        if (length < 0) return null;
        if (maxByteStringLength > 0 && maxByteStringLength < length)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "MaxByteStringLength {0} < {1}.", maxByteStringLength, length);
        return ReadBytes(length);
    }
    public XmlElement ReadXmlElement(string fieldName)
    {
        var bytes = ReadByteString(null);
        if (bytes == null || bytes.Length == 0) return null;
        var doc = new XmlDocument { XmlResolver = null };
        try { doc.LoadXml(Encoding.UTF8.GetString(bytes)); }
        catch (XmlException e) { throw new ServiceResultException(StatusCodes.BadDecodingError, "Invalid XmlElement.", e); }
        return doc.DocumentElement;
    }
    private ushort MapNamespace(ushort ns) => m_namespaceMappings != null && ns < m_namespaceMappings.Length ? m_namespaceMappings[ns] : ns;

    private NodeId ReadNodeIdBody(byte encodingByte)
    {
        switch (encodingByte & 0x3F)
        {
            case 0x00: return new NodeId((uint)ReadByte(null));
            case 0x01: { ushort ns = ReadByte(null); return new NodeId((uint)ReadUInt16(null), MapNamespace(ns)); }
            case 0x02: { ushort ns = ReadUInt16(null); return new NodeId(ReadUInt32(null), MapNamespace(ns)); }
            case 0x03: { ushort ns = ReadUInt16(null); return new NodeId(ReadString(null) ?? string.Empty, MapNamespace(ns)); }
            case 0x04: { ushort ns = ReadUInt16(null); return new NodeId((Guid)ReadGuid(null), MapNamespace(ns)); }
            case 0x05: { ushort ns = ReadUInt16(null); return new NodeId(ReadByteString(null) ?? Array.Empty<byte>(), MapNamespace(ns)); }
        }
        throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Invalid NodeId encoding byte 0x{0:X2}.", encodingByte);
    }
    public NodeId ReadNodeId(string fieldName) => ReadNodeIdBody(ReadByte(null));
    public ExpandedNodeId ReadExpandedNodeId(string fieldName)
    {
        byte encodingByte = ReadByte(null);
        var inner = ReadNodeIdBody(encodingByte);
        string uri = (encodingByte & 0x80) != 0 ? ReadString(null) : null;
        uint server = (encodingByte & 0x40) != 0 ? ReadUInt32(null) : 0;
        if (m_serverMappings != null && server < m_serverMappings.Length) server = m_serverMappings[server];
        return new ExpandedNodeId(inner, uri, server);
    }
    public StatusCode ReadStatusCode(string fieldName) => new StatusCode(ReadUInt32(null));
    public DiagnosticInfo ReadDiagnosticInfo(string fieldName)
    {
        byte mask = ReadByte(null);
        if (mask == 0) return null;
        var d = new DiagnosticInfo();
        if ((mask & 0x01) != 0) d.SymbolicId = ReadInt32(null);
        if ((mask & 0x02) != 0) d.NamespaceUri = ReadInt32(null);
        if ((mask & 0x08) != 0) d.Locale = ReadInt32(null);
        if ((mask & 0x04) != 0) d.LocalizedText = ReadInt32(null);
        if ((mask & 0x10) != 0) d.AdditionalInfo = ReadString(null);
        if ((mask & 0x20) != 0) d.InnerStatusCode = ReadStatusCode(null);
        if ((mask & 0x40) != 0) { CheckNesting(); d.InnerDiagnosticInfo = ReadDiagnosticInfo(null); m_nestingLevel--; }
        return d;
    }
    public QualifiedName ReadQualifiedName(string fieldName)
    {
        ushort ns = ReadUInt16(null);
        return new QualifiedName(ReadString(null), MapNamespace(ns));
    }
    public LocalizedText ReadLocalizedText(string fieldName)
    {
        byte mask = ReadByte(null);
        string locale = (mask & 0x01) != 0 ? ReadString(null) : null;
        string text = (mask & 0x02) != 0 ? ReadString(null) : null;
        return new LocalizedText(locale, text);
    }
    public Variant ReadVariant(string fieldName)
    {
        CheckNesting();
        try
        {
            byte mask = ReadByte(null);
            if (mask == 0) return Variant.Null;
            var bt = (BuiltInType)(mask & 0x3F);
            if (bt > BuiltInType.DiagnosticInfo) throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Invalid variant type {0}.", (int)bt);
            if ((mask & 0x80) != 0)
            {
                Array elements = ReadArrayElements(bt);
                if ((mask & 0x40) != 0)
                {
                    var dims = ReadInt32Array(null);
                    if (dims == null || dims.Count == 0) return new Variant(elements, new TypeInfo(bt, ValueRanks.OneDimension));
                    return new Variant(new Matrix(elements, bt, dims.ToArray()), new TypeInfo(bt, dims.Count));
                }
                return new Variant(elements, new TypeInfo(bt, ValueRanks.OneDimension));
            }
            return new Variant(ReadScalar(bt), new TypeInfo(bt, ValueRanks.Scalar));
        }
        finally { m_nestingLevel--; }
    }
    private int ReadArrayLength(string fieldName)
    {
        int length = ReadInt32(null);
        if (length < -1) throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Invalid array length {0}.", length);
        if (Context.MaxArrayLength > 0 && Context.MaxArrayLength < length)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "MaxArrayLength {0} < {1}.", Context.MaxArrayLength, length);
        if (length > 0 && BaseStream.CanSeek && length > BaseStream.Length - BaseStream.Position)
            throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Array length {0} exceeds the remaining data.", length);
        return length;
    }
    private Array ReadArrayElements(BuiltInType bt)
    {
        int length = ReadArrayLength(null);
        if (length < 0) return null;
        var array = Array.CreateInstance(TypeInfo.GetSystemType(bt, ValueRanks.Scalar), length);
        for (int i = 0; i < length; i++) array.SetValue(ReadScalar(bt), i);
        return array;
    }
    internal object ReadScalar(BuiltInType bt)
    {
        switch (bt)
        {
            case BuiltInType.Boolean: return ReadBoolean(null);
            case BuiltInType.SByte: return ReadSByte(null);
            case BuiltInType.Byte: return ReadByte(null);
            case BuiltInType.Int16: return ReadInt16(null);
            case BuiltInType.UInt16: return ReadUInt16(null);
            case BuiltInType.Int32: case BuiltInType.Enumeration: return ReadInt32(null);
            case BuiltInType.UInt32: return ReadUInt32(null);
            case BuiltInType.Int64: return ReadInt64(null);
            case BuiltInType.UInt64: return ReadUInt64(null);
            case BuiltInType.Float: return ReadFloat(null);
            case BuiltInType.Double: return ReadDouble(null);
            case BuiltInType.String: return ReadString(null);
            case BuiltInType.DateTime: return ReadDateTime(null);
            case BuiltInType.Guid: return ReadGuid(null);
            case BuiltInType.ByteString: return ReadByteString(null);
            case BuiltInType.XmlElement: return ReadXmlElement(null);
            case BuiltInType.NodeId: return ReadNodeId(null);
            case BuiltInType.ExpandedNodeId: return ReadExpandedNodeId(null);
            case BuiltInType.StatusCode: return ReadStatusCode(null);
            case BuiltInType.QualifiedName: return ReadQualifiedName(null);
            case BuiltInType.LocalizedText: return ReadLocalizedText(null);
            case BuiltInType.ExtensionObject: return ReadExtensionObject(null);
            case BuiltInType.DataValue: return ReadDataValue(null);
            case BuiltInType.Variant: return ReadVariant(null);
            case BuiltInType.DiagnosticInfo: return ReadDiagnosticInfo(null);
        }
        throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Cannot decode built-in type {0}.", bt);
    }
    public DataValue ReadDataValue(string fieldName)
    {
        byte mask = ReadByte(null);
        var value = new DataValue();
        if (mask == 0) return value;
        if ((mask & 0x01) != 0) value.WrappedValue = ReadVariant(null);
        if ((mask & 0x02) != 0) value.StatusCode = ReadStatusCode(null);
        if ((mask & 0x04) != 0) value.SourceTimestamp = ReadDateTime(null);
        if ((mask & 0x10) != 0) value.SourcePicoseconds = ReadUInt16(null);
        if ((mask & 0x08) != 0) value.ServerTimestamp = ReadDateTime(null);
        if ((mask & 0x20) != 0) value.ServerPicoseconds = ReadUInt16(null);
        return value;
    }
    public ExtensionObject ReadExtensionObject(string fieldName)
    {
        var typeId = ReadExpandedNodeId(null);
        byte encoding = ReadByte(null);
        if (encoding == 0) return new ExtensionObject(typeId);
        if (encoding == 2) return new ExtensionObject(typeId, ReadXmlElement(null));
        if (encoding != 1) throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Invalid extension object encoding 0x{0:X2}.", encoding);
        var body = ReadByteString(null);
        var systemType = Context.Factory?.GetSystemType(typeId);
        if (systemType == null || body == null) return new ExtensionObject(typeId, body);
        using (var inner = new BinaryDecoder(body, Context) { m_nestingLevel = m_nestingLevel })
        {
            try
            {
                var encodeable = inner.ReadEncodeable(null, systemType);
                return new ExtensionObject(typeId, encodeable);
            }
            catch (ServiceResultException) { return new ExtensionObject(typeId, body); }
        }
    }
    public IEncodeable ReadEncodeable(string fieldName, Type systemType, ExpandedNodeId encodeableTypeId = null)
    {
        if (systemType == null) throw new ArgumentNullException(nameof(systemType));
        if (!(Activator.CreateInstance(systemType) is IEncodeable encodeable))
            throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Cannot decode type {0}.", systemType.FullName);
        CheckNesting();
        try { encodeable.Decode(this); }
        finally { m_nestingLevel--; }
        return encodeable;
    }
    public Enum ReadEnumerated(string fieldName, Type enumType) => (Enum)Enum.ToObject(enumType, ReadInt32(null));
    private void CheckNesting()
    {
        if (++m_nestingLevel > (uint)Math.Max(1, Context.MaxEncodingNestingLevels))
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "Maximum nesting level of {0} was exceeded.", Context.MaxEncodingNestingLevels);
    }

    private TC ReadList<TC, T>(Func<T> read) where TC : List<T>, new()
    {
        int length = ReadArrayLength(null);
        if (length < 0) return null;
        var list = new TC();
        for (int i = 0; i < length; i++) list.Add(read());
        return list;
    }
    public BooleanCollection ReadBooleanArray(string fieldName) => ReadList<BooleanCollection, bool>(() => ReadBoolean(null));
    public SByteCollection ReadSByteArray(string fieldName) => ReadList<SByteCollection, sbyte>(() => ReadSByte(null));
    public ByteCollection ReadByteArray(string fieldName) => ReadList<ByteCollection, byte>(() => ReadByte(null));
    public Int16Collection ReadInt16Array(string fieldName) => ReadList<Int16Collection, short>(() => ReadInt16(null));
    public UInt16Collection ReadUInt16Array(string fieldName) => ReadList<UInt16Collection, ushort>(() => ReadUInt16(null));
    public Int32Collection ReadInt32Array(string fieldName) => ReadList<Int32Collection, int>(() => ReadInt32(null));
    public UInt32Collection ReadUInt32Array(string fieldName) => ReadList<UInt32Collection, uint>(() => ReadUInt32(null));
    public Int64Collection ReadInt64Array(string fieldName) => ReadList<Int64Collection, long>(() => ReadInt64(null));
    public UInt64Collection ReadUInt64Array(string fieldName) => ReadList<UInt64Collection, ulong>(() => ReadUInt64(null));
    public FloatCollection ReadFloatArray(string fieldName) => ReadList<FloatCollection, float>(() => ReadFloat(null));
    public DoubleCollection ReadDoubleArray(string fieldName) => ReadList<DoubleCollection, double>(() => ReadDouble(null));
    public StringCollection ReadStringArray(string fieldName) => ReadList<StringCollection, string>(() => ReadString(null));
    public DateTimeCollection ReadDateTimeArray(string fieldName) => ReadList<DateTimeCollection, DateTime>(() => ReadDateTime(null));
    public UuidCollection ReadGuidArray(string fieldName) => ReadList<UuidCollection, Uuid>(() => ReadGuid(null));
    public ByteStringCollection ReadByteStringArray(string fieldName) => ReadList<ByteStringCollection, byte[]>(() => ReadByteString(null));
    public XmlElementCollection ReadXmlElementArray(string fieldName) => ReadList<XmlElementCollection, XmlElement>(() => ReadXmlElement(null));
    public NodeIdCollection ReadNodeIdArray(string fieldName) => ReadList<NodeIdCollection, NodeId>(() => ReadNodeId(null));
    public ExpandedNodeIdCollection ReadExpandedNodeIdArray(string fieldName) => ReadList<ExpandedNodeIdCollection, ExpandedNodeId>(() => ReadExpandedNodeId(null));
    public StatusCodeCollection ReadStatusCodeArray(string fieldName) => ReadList<StatusCodeCollection, StatusCode>(() => ReadStatusCode(null));
    public DiagnosticInfoCollection ReadDiagnosticInfoArray(string fieldName) => ReadList<DiagnosticInfoCollection, DiagnosticInfo>(() => ReadDiagnosticInfo(null));
    public QualifiedNameCollection ReadQualifiedNameArray(string fieldName) => ReadList<QualifiedNameCollection, QualifiedName>(() => ReadQualifiedName(null));
    public LocalizedTextCollection ReadLocalizedTextArray(string fieldName) => ReadList<LocalizedTextCollection, LocalizedText>(() => ReadLocalizedText(null));
    public VariantCollection ReadVariantArray(string fieldName) => ReadList<VariantCollection, Variant>(() => ReadVariant(null));
    public DataValueCollection ReadDataValueArray(string fieldName) => ReadList<DataValueCollection, DataValue>(() => ReadDataValue(null));
    public ExtensionObjectCollection ReadExtensionObjectArray(string fieldName) => ReadList<ExtensionObjectCollection, ExtensionObject>(() => ReadExtensionObject(null));
    public Array ReadEncodeableArray(string fieldName, Type systemType, ExpandedNodeId encodeableTypeId = null)
    {
        int length = ReadArrayLength(null);
        if (length < 0) return Array.CreateInstance(systemType, 0);
        var array = Array.CreateInstance(systemType, length);
        for (int i = 0; i < length; i++) array.SetValue(ReadEncodeable(null, systemType, encodeableTypeId), i);
        return array;
    }
    public Array ReadEnumeratedArray(string fieldName, Type enumType)
    {
        int length = ReadArrayLength(null);
        if (length < 0) return null;
        var array = Array.CreateInstance(enumType, length);
        for (int i = 0; i < length; i++) array.SetValue(Enum.ToObject(enumType, ReadInt32(null)), i);
        return array;
    }
    public Array ReadArray(string fieldName, int valueRank, BuiltInType builtInType, Type systemType = null, ExpandedNodeId encodeableTypeId = null)
    {
        if (valueRank == ValueRanks.OneDimension)
        {
            if (builtInType == BuiltInType.Enumeration && systemType != null && systemType.IsEnum) return ReadEnumeratedArray(fieldName, systemType);
            if ((builtInType == BuiltInType.ExtensionObject || builtInType == BuiltInType.Null) && systemType != null && typeof(IEncodeable).IsAssignableFrom(systemType))
                return ReadEncodeableArray(fieldName, systemType, encodeableTypeId);
            return ReadArrayElements(builtInType);
        }
        if (valueRank >= ValueRanks.TwoDimensions)
        {
            var dims = ReadInt32Array(null);
            if (dims == null) return null;
            var elements = ReadArrayElements(builtInType);
            return new Matrix(elements, builtInType, dims.ToArray()).ToArray();
        }
        throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Invalid value rank {0} for an array.", valueRank);
    }
    public uint ReadSwitchField(IList<string> switches, out string fieldName) { fieldName = null; return ReadUInt32(null); }
    public uint ReadEncodingMask(IList<string> masks) => ReadUInt32(null);
}
}
