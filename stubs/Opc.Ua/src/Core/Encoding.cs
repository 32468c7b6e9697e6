// Stand-in for the OPC UA .NET stack (not the real library): encoder/decoder interfaces, message context,
// namespace and string tables, and the factory that maps encoding ids to the .NET types.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Opc.Ua
{
public interface IEncodeable
{
    ExpandedNodeId TypeId { get; }
    ExpandedNodeId BinaryEncodingId { get; }
    ExpandedNodeId XmlEncodingId { get; }
    void Encode(IEncoder encoder);
    void Decode(IDecoder decoder);
    bool IsEqual(IEncodeable encodeable);
}

public interface IJsonEncodeable : IEncodeable { ExpandedNodeId JsonEncodingId { get; } }

public enum EncodingType { Binary = 0, Xml = 1, Json = 2 }

public enum JsonEncodingType { Compact = 0, Verbose = 1, Reversible = 2, NonReversible = 3, ReversibleArray = 4 }

public interface IServiceMessageContext
{
    int MaxStringLength { get; }
    int MaxArrayLength { get; }
    int MaxByteStringLength { get; }
    int MaxMessageSize { get; }
    int MaxEncodingNestingLevels { get; }
    int MaxDecoderRecoveries { get; }
    NamespaceTable NamespaceUris { get; }
    StringTable ServerUris { get; }
    IEncodeableFactory Factory { get; }
    ITelemetryContext Telemetry { get; }
}

public interface IEncoder : IDisposable
{
    EncodingType EncodingType { get; }
    bool UseReversibleEncoding { get; }
    IServiceMessageContext Context { get; }
    void SetMappingTables(NamespaceTable namespaceUris, StringTable serverUris);
    void PushNamespace(string namespaceUri);
    void PopNamespace();
    void EncodeMessage(IEncodeable message);
    int Close();
    string CloseAndReturnText();
    void WriteBoolean(string fieldName, bool value);
    void WriteSByte(string fieldName, sbyte value);
    void WriteByte(string fieldName, byte value);
    void WriteInt16(string fieldName, short value);
    void WriteUInt16(string fieldName, ushort value);
    void WriteInt32(string fieldName, int value);
    void WriteUInt32(string fieldName, uint value);
    void WriteInt64(string fieldName, long value);
    void WriteUInt64(string fieldName, ulong value);
    void WriteFloat(string fieldName, float value);
    void WriteDouble(string fieldName, double value);
    void WriteString(string fieldName, string value);
    void WriteDateTime(string fieldName, DateTime value);
    void WriteGuid(string fieldName, Uuid value);
    void WriteGuid(string fieldName, Guid value);
    void WriteByteString(string fieldName, byte[] value);
    void WriteXmlElement(string fieldName, XmlElement value);
    void WriteNodeId(string fieldName, NodeId value);
    void WriteExpandedNodeId(string fieldName, ExpandedNodeId value);
    void WriteStatusCode(string fieldName, StatusCode value);
    void WriteDiagnosticInfo(string fieldName, DiagnosticInfo value);
    void WriteQualifiedName(string fieldName, QualifiedName value);
    void WriteLocalizedText(string fieldName, LocalizedText value);
    void WriteVariant(string fieldName, Variant value);
    void WriteDataValue(string fieldName, DataValue value);
    void WriteExtensionObject(string fieldName, ExtensionObject value);
    void WriteEncodeable(string fieldName, IEncodeable value, Type systemType);
    void WriteEnumerated(string fieldName, Enum value);
    void WriteBooleanArray(string fieldName, IList<bool> values);
    void WriteSByteArray(string fieldName, IList<sbyte> values);
    void WriteByteArray(string fieldName, IList<byte> values);
    void WriteInt16Array(string fieldName, IList<short> values);
    void WriteUInt16Array(string fieldName, IList<ushort> values);
    void WriteInt32Array(string fieldName, IList<int> values);
    void WriteUInt32Array(string fieldName, IList<uint> values);
    void WriteInt64Array(string fieldName, IList<long> values);
    void WriteUInt64Array(string fieldName, IList<ulong> values);
    void WriteFloatArray(string fieldName, IList<float> values);
    void WriteDoubleArray(string fieldName, IList<double> values);
    void WriteStringArray(string fieldName, IList<string> values);
    void WriteDateTimeArray(string fieldName, IList<DateTime> values);
    void WriteGuidArray(string fieldName, IList<Uuid> values);
    void WriteByteStringArray(string fieldName, IList<byte[]> values);
    void WriteXmlElementArray(string fieldName, IList<XmlElement> values);
    void WriteNodeIdArray(string fieldName, IList<NodeId> values);
    void WriteExpandedNodeIdArray(string fieldName, IList<ExpandedNodeId> values);
    void WriteStatusCodeArray(string fieldName, IList<StatusCode> values);
    void WriteDiagnosticInfoArray(string fieldName, IList<DiagnosticInfo> values);
    void WriteQualifiedNameArray(string fieldName, IList<QualifiedName> values);
    void WriteLocalizedTextArray(string fieldName, IList<LocalizedText> values);
    void WriteVariantArray(string fieldName, IList<Variant> values);
    void WriteDataValueArray(string fieldName, IList<DataValue> values);
    void WriteExtensionObjectArray(string fieldName, IList<ExtensionObject> values);
    void WriteEncodeableArray(string fieldName, IList<IEncodeable> values, Type systemType);
    void WriteEnumeratedArray(string fieldName, Array values, Type systemType);
    void WriteArray(string fieldName, object array, int valueRank, BuiltInType builtInType);
    void WriteSwitchField(uint switchField, out string fieldName);
    void WriteEncodingMask(uint encodingMask);
}

public interface IDecoder : IDisposable
{
    EncodingType EncodingType { get; }
    IServiceMessageContext Context { get; }
    void Close();
    void SetMappingTables(NamespaceTable namespaceUris, StringTable serverUris);
    IEncodeable DecodeMessage(Type expectedType);
    void PushNamespace(string namespaceUri);
    void PopNamespace();
    bool ReadBoolean(string fieldName);
    sbyte ReadSByte(string fieldName);
    byte ReadByte(string fieldName);
    short ReadInt16(string fieldName);
    ushort ReadUInt16(string fieldName);
    int ReadInt32(string fieldName);
    uint ReadUInt32(string fieldName);
    long ReadInt64(string fieldName);
    ulong ReadUInt64(string fieldName);
    float ReadFloat(string fieldName);
    double ReadDouble(string fieldName);
    string ReadString(string fieldName);
    DateTime ReadDateTime(string fieldName);
    Uuid ReadGuid(string fieldName);
    byte[] ReadByteString(string fieldName);
    XmlElement ReadXmlElement(string fieldName);
    NodeId ReadNodeId(string fieldName);
    ExpandedNodeId ReadExpandedNodeId(string fieldName);
    StatusCode ReadStatusCode(string fieldName);
    DiagnosticInfo ReadDiagnosticInfo(string fieldName);
    QualifiedName ReadQualifiedName(string fieldName);
    LocalizedText ReadLocalizedText(string fieldName);
    Variant ReadVariant(string fieldName);
    DataValue ReadDataValue(string fieldName);
    ExtensionObject ReadExtensionObject(string fieldName);
    IEncodeable ReadEncodeable(string fieldName, Type systemType, ExpandedNodeId encodeableTypeId = null);
    Enum ReadEnumerated(string fieldName, Type enumType);
    BooleanCollection ReadBooleanArray(string fieldName);
    SByteCollection ReadSByteArray(string fieldName);
    ByteCollection ReadByteArray(string fieldName);
    Int16Collection ReadInt16Array(string fieldName);
    UInt16Collection ReadUInt16Array(string fieldName);
    Int32Collection ReadInt32Array(string fieldName);
    UInt32Collection ReadUInt32Array(string fieldName);
    Int64Collection ReadInt64Array(string fieldName);
    UInt64Collection ReadUInt64Array(string fieldName);
    FloatCollection ReadFloatArray(string fieldName);
    DoubleCollection ReadDoubleArray(string fieldName);
    StringCollection ReadStringArray(string fieldName);
    DateTimeCollection ReadDateTimeArray(string fieldName);
    UuidCollection ReadGuidArray(string fieldName);
    ByteStringCollection ReadByteStringArray(string fieldName);
    XmlElementCollection ReadXmlElementArray(string fieldName);
    NodeIdCollection ReadNodeIdArray(string fieldName);
    ExpandedNodeIdCollection ReadExpandedNodeIdArray(string fieldName);
    StatusCodeCollection ReadStatusCodeArray(string fieldName);
    DiagnosticInfoCollection ReadDiagnosticInfoArray(string fieldName);
    QualifiedNameCollection ReadQualifiedNameArray(string fieldName);
    LocalizedTextCollection ReadLocalizedTextArray(string fieldName);
    VariantCollection ReadVariantArray(string fieldName);
    DataValueCollection ReadDataValueArray(string fieldName);
    ExtensionObjectCollection ReadExtensionObjectArray(string fieldName);
    Array ReadEncodeableArray(string fieldName, Type systemType, ExpandedNodeId encodeableTypeId = null);
    Array ReadEnumeratedArray(string fieldName, Type enumType);
    Array ReadArray(string fieldName, int valueRank, BuiltInType builtInType, Type systemType = null, ExpandedNodeId encodeableTypeId = null);
    uint ReadSwitchField(IList<string> switches, out string fieldName);
    uint ReadEncodingMask(IList<string> masks);
}

public class NamespaceTable : StringTable
{
    public NamespaceTable() { Append(Namespaces.OpcUa); }
    public NamespaceTable(IEnumerable<string> namespaceUris) : base(namespaceUris) { }
}

public class StringTable
{
    private readonly List<string> m_strings = new List<string>();
    private readonly object m_lock = new object();
    public StringTable() { }
    public StringTable(IEnumerable<string> strings) { Update(strings); }
    public int Count { get { lock (m_lock) return m_strings.Count; } }
    public string[] ToArray() { lock (m_lock) return m_strings.ToArray(); }
    public void Update(IEnumerable<string> strings) { lock (m_lock) { m_strings.Clear(); if (strings != null) m_strings.AddRange(strings); } }
    public int Append(string value) { lock (m_lock) { m_strings.Add(value); return m_strings.Count - 1; } }
    public ushort GetIndexOrAppend(string value) { lock (m_lock) { int i = m_strings.IndexOf(value); if (i >= 0) return (ushort)i; m_strings.Add(value); return (ushort)(m_strings.Count - 1); } }
    public string GetString(uint index) { lock (m_lock) return index < m_strings.Count ? m_strings[(int)index] : null; }
    public int GetIndex(string value) { lock (m_lock) return value == null ? -1 : m_strings.IndexOf(value); }
    public void Set(int index, string value) { lock (m_lock) { while (m_strings.Count <= index) m_strings.Add(null); m_strings[index] = value; } }
    public ushort[] CreateMapping(StringTable source, bool updateTable)
    {
        if (source == null) return null;
        var result = new ushort[source.Count];
        for (int i = 0; i < source.Count; i++)
        {
            string s = source.GetString((uint)i);
            int idx = GetIndex(s);
            if (idx < 0) idx = updateTable ? Append(s) : ushort.MaxValue;
            result[i] = (ushort)idx;
        }
        return result;
    }
}

public interface IEncodeableFactory
{
    Type GetSystemType(ExpandedNodeId typeId);
    IReadOnlyDictionary<ExpandedNodeId, Type> EncodeableTypes { get; }
    IEncodeableFactoryBuilder Builder { get; }
    void AddEncodeableType(Type systemType);
    void AddEncodeableType(ExpandedNodeId encodingId, Type systemType);
    void AddEncodeableTypes(Assembly assembly);
    object Clone();
}

public interface IEncodeableFactoryBuilder
{
    IEncodeableFactoryBuilder AddEncodeableType(Type systemType);
    IEncodeableFactoryBuilder AddEncodeableType(ExpandedNodeId encodingId, Type systemType);
    IEncodeableFactoryBuilder AddEncodeableTypes(Assembly assembly);
    void Commit();
}

public class EncodeableFactory : IEncodeableFactory, ICloneable
{
    private Dictionary<ExpandedNodeId, Type> m_types = new Dictionary<ExpandedNodeId, Type>();
    private readonly object m_lock = new object();
    private static readonly EncodeableFactory s_root = CreateRoot();

    public EncodeableFactory() { }
    public EncodeableFactory(IEncodeableFactory factory)
    {
        if (factory != null) foreach (var kv in factory.EncodeableTypes) m_types[kv.Key] = kv.Value;
    }

    private static EncodeableFactory CreateRoot()
    {
        var f = new EncodeableFactory();
        foreach (var t in GeneratedTypes.All) f.AddType(t, null);
        return f;
    }

    internal static EncodeableFactory Root => s_root;
    public static EncodeableFactory GlobalFactory => s_root;
    public static IEncodeableFactory Create() => new EncodeableFactory(s_root);

    public IReadOnlyDictionary<ExpandedNodeId, Type> EncodeableTypes { get { lock (m_lock) return new Dictionary<ExpandedNodeId, Type>(m_types); } }
    public IEncodeableFactoryBuilder Builder => new EncodeableFactoryBuilder(this);

    public Type GetSystemType(ExpandedNodeId typeId)
    {
        if (typeId == null) return null;
        lock (m_lock) return m_types.TryGetValue(typeId, out var t) ? t : null;
    }
    public void AddEncodeableType(Type systemType) => AddType(systemType, null);
    public void AddEncodeableType(ExpandedNodeId encodingId, Type systemType) { lock (m_lock) m_types[encodingId] = systemType; }
    public void AddEncodeableTypes(Assembly assembly)
    {
        foreach (var t in assembly.GetExportedTypes()) if (!t.IsAbstract && typeof(IEncodeable).IsAssignableFrom(t)) AddType(t, null);
    }
    public object Clone() => new EncodeableFactory(this);

    internal void AddType(Type systemType, Dictionary<string, ExpandedNodeId> unboundTypeIds)
    {
        if (systemType == null || systemType.IsAbstract || !typeof(IEncodeable).IsAssignableFrom(systemType)) return;
        if (systemType.GetConstructor(Type.EmptyTypes) == null) return;
        IEncodeable instance;
        try { instance = (IEncodeable)Activator.CreateInstance(systemType); }
        catch (Exception) { return; }
        lock (m_lock)
        {
            if (!NodeId.IsNull(instance.TypeId)) m_types[instance.TypeId] = systemType;
            if (!NodeId.IsNull(instance.BinaryEncodingId)) m_types[instance.BinaryEncodingId] = systemType;
            if (!NodeId.IsNull(instance.XmlEncodingId)) m_types[instance.XmlEncodingId] = systemType;
            if (instance is IJsonEncodeable j && !NodeId.IsNull(j.JsonEncodingId)) m_types[j.JsonEncodingId] = systemType;
            if (unboundTypeIds != null && unboundTypeIds.TryGetValue(systemType.Name, out var jsonId)) m_types[jsonId] = systemType;
        }
    }

    private sealed class EncodeableFactoryBuilder : IEncodeableFactoryBuilder
    {
        private readonly EncodeableFactory m_factory;
        private readonly List<(ExpandedNodeId, Type, Dictionary<string, ExpandedNodeId>)> m_pending = new List<(ExpandedNodeId, Type, Dictionary<string, ExpandedNodeId>)>();
        public EncodeableFactoryBuilder(EncodeableFactory factory) { m_factory = factory; }
        public IEncodeableFactoryBuilder AddEncodeableType(Type systemType) { m_pending.Add((null, systemType, null)); return this; }
        public IEncodeableFactoryBuilder AddEncodeableType(ExpandedNodeId encodingId, Type systemType) { m_pending.Add((encodingId, systemType, null)); return this; }
        public IEncodeableFactoryBuilder AddEncodeableTypes(Assembly assembly)
        {
            foreach (var t in assembly.GetExportedTypes()) if (!t.IsAbstract && typeof(IEncodeable).IsAssignableFrom(t)) AddEncodeableType(t);
            return this;
        }
        internal void AddEncodeableType(Type systemType, Dictionary<string, ExpandedNodeId> unboundTypeIds)
            => m_pending.Add((null, systemType, unboundTypeIds == null ? null : new Dictionary<string, ExpandedNodeId>(unboundTypeIds)));
        public void Commit()
        {
            foreach (var (id, type, unbound) in m_pending)
            {
                if (id != null) m_factory.AddEncodeableType(id, type);
                else m_factory.AddType(type, unbound);
            }
            m_pending.Clear();
        }
    }
}

public class ServiceMessageContext : IServiceMessageContext
{
    private NamespaceTable m_namespaceUris;
    private StringTable m_serverUris;
    public ServiceMessageContext() : this(null) { }
    public ServiceMessageContext(ITelemetryContext telemetry)
    {
        Telemetry = telemetry;
        m_namespaceUris = new NamespaceTable();
        m_serverUris = new StringTable();
        Factory = EncodeableFactory.Create();
        MaxStringLength = 0; MaxByteStringLength = 0; MaxArrayLength = 0; MaxMessageSize = 4 * 1024 * 1024; MaxEncodingNestingLevels = 200; MaxDecoderRecoveries = 0;
    }
    public static ServiceMessageContext GlobalContext { get; } = new ServiceMessageContext();
    public static ServiceMessageContext ThreadContext => GlobalContext;
    public int MaxStringLength { get; set; }
    public int MaxArrayLength { get; set; }
    public int MaxByteStringLength { get; set; }
    public int MaxMessageSize { get; set; }
    public int MaxEncodingNestingLevels { get; set; }
    public int MaxDecoderRecoveries { get; set; }
    public NamespaceTable NamespaceUris { get => m_namespaceUris; set => m_namespaceUris = value ?? new NamespaceTable(); }
    public StringTable ServerUris { get => m_serverUris; set => m_serverUris = value ?? new StringTable(); }
    public IEncodeableFactory Factory { get; set; }
    public ITelemetryContext Telemetry { get; set; }
}

public static class Namespaces
{
    public const string OpcUa = "http://opcfoundation.org/UA/";
    public const string OpcUaXsd = "http://opcfoundation.org/UA/2008/02/Types.xsd";
    public const string OpcUaGds = "http://opcfoundation.org/UA/GDS/";
    public const string OpcUaBuiltInTypes = "http://opcfoundation.org/UA/BuiltInTypes/";
}
}
