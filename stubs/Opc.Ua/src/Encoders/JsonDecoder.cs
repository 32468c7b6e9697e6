// Stand-in for the OPC UA .NET stack (not the real library): the OPC UA JSON decoder. The document is read with
// Newtonsoft into dictionaries (objects), lists (arrays) and primitives (string, long, double, bool, null); a stack of
// the objects being decoded gives the field context. Both the 1.04 (Type/Body, IdType/Id) and the 1.05
// (UaType/Value, string NodeIds) forms are accepted. Field names follow those callers reflect on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Newtonsoft.Json;

namespace Opc.Ua
{
public interface IJsonDecoder : IDecoder
{
    bool ReadField(string fieldName, out object token);
    bool PushStructure(string fieldName);
    bool PushArray(string fieldName, int index);
    void Pop();
}

public class JsonDecoder : IJsonDecoder
{
    protected JsonTextReader m_reader;
    protected Dictionary<string, object> m_root;
    protected Stack<object> m_stack;
    protected uint m_nestingLevel;
    private NamespaceTable m_namespaceMappings;
    private readonly Stack<string> m_namespaces = new Stack<string>();

    public JsonDecoder(string json, IServiceMessageContext context)
        : this(null, new JsonTextReader(new StringReader(json ?? throw new ArgumentNullException(nameof(json)))), context) { }

    public JsonDecoder(Type systemType, JsonTextReader reader, IServiceMessageContext context)
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
        m_reader = reader ?? throw new ArgumentNullException(nameof(reader));
        m_reader.DateParseHandling = DateParseHandling.None;
        m_reader.FloatParseHandling = FloatParseHandling.Double;
        m_root = ReadObject();
        m_stack = new Stack<object>();
        m_stack.Push(m_root);
    }

    public EncodingType EncodingType => EncodingType.Json;
    public IServiceMessageContext Context { get; }
    /// <summary>When set, namespace URIs met in the document that the context does not know are added to its table.</summary>
    public bool UpdateNamespaceTable { get; set; }
    public void Close() { m_reader?.Close(); }
    public void Dispose() { Close(); }
    public void SetMappingTables(NamespaceTable namespaceUris, StringTable serverUris) { m_namespaceMappings = namespaceUris; }
    public void PushNamespace(string namespaceUri) => m_namespaces.Push(namespaceUri);
    public void PopNamespace() { if (m_namespaces.Count > 0) m_namespaces.Pop(); }

    // ---- reading the document ----
    /// <summary>Reads the next JSON object of the reader into a dictionary.</summary>
    protected Dictionary<string, object> ReadObject()
    {
        var result = new Dictionary<string, object>();
        while (m_reader.TokenType != JsonToken.StartObject)
        {
            if (!m_reader.Read()) return result;
            if (m_reader.TokenType == JsonToken.StartArray) return new Dictionary<string, object> { [string.Empty] = ReadArray() };
        }
        while (m_reader.Read())
        {
            if (m_reader.TokenType == JsonToken.EndObject) break;
            if (m_reader.TokenType != JsonToken.PropertyName) continue;
            var name = (string)m_reader.Value;
            if (!m_reader.Read()) break;
            result[name] = ReadToken();
        }
        return result;
    }

    private List<object> ReadArray()
    {
        var list = new List<object>();
        while (m_reader.Read())
        {
            if (m_reader.TokenType == JsonToken.EndArray) break;
            list.Add(ReadToken());
        }
        return list;
    }

    private object ReadToken()
    {
        switch (m_reader.TokenType)
        {
            case JsonToken.StartObject: return ReadObject();
            case JsonToken.StartArray: return ReadArray();
            case JsonToken.Integer: return m_reader.Value is System.Numerics.BigInteger b ? (object)(ulong)b : Convert.ToInt64(m_reader.Value, CultureInfo.InvariantCulture);
            case JsonToken.Float: return Convert.ToDouble(m_reader.Value, CultureInfo.InvariantCulture);
            case JsonToken.Null: case JsonToken.Undefined: return null;
            default: return m_reader.Value;
        }
    }

    private void CheckAndIncrementNestingLevel()
    {
        if (Context.MaxEncodingNestingLevels > 0 && m_nestingLevel > (uint)Context.MaxEncodingNestingLevels)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "Maximum nesting level of {0} was exceeded.", Context.MaxEncodingNestingLevels);
        m_nestingLevel++;
    }

    public bool ReadField(string fieldName, out object token)
    {
        token = null;
        if (m_stack.Count == 0) return false;
        if (string.IsNullOrEmpty(fieldName)) { token = m_stack.Peek(); return true; }
        return m_stack.Peek() is Dictionary<string, object> context && context.TryGetValue(fieldName, out token);
    }

    public bool PushStructure(string fieldName)
    {
        if (!ReadField(fieldName, out var token) || !(token is Dictionary<string, object>)) return false;
        CheckAndIncrementNestingLevel();
        m_stack.Push(token);
        return true;
    }

    public bool PushArray(string fieldName, int index)
    {
        if (!ReadField(fieldName, out var token) || !(token is List<object> array) || index < 0 || index >= array.Count) return false;
        CheckAndIncrementNestingLevel();
        m_stack.Push(array[index]);
        return true;
    }

    public void Pop() { m_stack.Pop(); m_nestingLevel--; }

    protected bool ReadArrayField(string fieldName, out List<object> array)
    {
        array = null;
        if (!ReadField(fieldName, out var token)) return false;
        array = token as List<object>;
        if (array == null) return false;
        if (Context.MaxArrayLength > 0 && array.Count > Context.MaxArrayLength)
            throw ServiceResultException.Create(StatusCodes.BadEncodingLimitsExceeded, "MaxArrayLength {0} < {1}.", Context.MaxArrayLength, array.Count);
        return true;
    }

    // ---- token conversions ----
    private static ServiceResultException Bad(string what, object token)
        => ServiceResultException.Create(StatusCodes.BadDecodingError, "Cannot decode {0} from JSON token '{1}'.", what, token);

    private static long ToInt64(object token, string what)
    {
        switch (token)
        {
            case null: return 0;
            case long l: return l;
            case ulong ul: return (long)ul;
            case double d: if (d == Math.Floor(d)) return (long)d; throw Bad(what, token);
            case bool b: return b ? 1 : 0;
            case string s when long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v): return v;
        }
        throw Bad(what, token);
    }

    private static ulong ToUInt64(object token)
    {
        switch (token)
        {
            case null: return 0;
            case ulong ul: return ul;
            case long l when l >= 0: return (ulong)l;
            case double d when d >= 0 && d == Math.Floor(d): return (ulong)d;
            case string s when ulong.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var v): return v;
        }
        throw Bad("UInt64", token);
    }

    private static double ToDouble(object token)
    {
        switch (token)
        {
            case null: return 0;
            case double d: return d;
            case long l: return l;
            case ulong ul: return ul;
            case string s:
                if (s == "NaN") return double.NaN;
                if (s == "Infinity") return double.PositiveInfinity;
                if (s == "-Infinity") return double.NegativeInfinity;
                if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) return v;
                break;
        }
        throw Bad("Double", token);
    }

    private static T Checked<T>(long value, long min, long max, Func<long, T> convert, string what)
    {
        if (value < min || value > max) throw ServiceResultException.Create(StatusCodes.BadDecodingError, "{0} value {1} is out of range.", what, value);
        return convert(value);
    }

    private static DateTime ToDateTime(object token)
    {
        if (token == null) return DateTime.MinValue;
        if (token is DateTime dt) return dt.ToUniversalTime();
        if (token is string s)
        {
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var v))
                return v <= new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc) && v.Year < 1601 ? DateTime.MinValue : DateTime.SpecifyKind(v, DateTimeKind.Utc);
        }
        throw Bad("DateTime", token);
    }

    private ushort NamespaceIndexOf(object token)
    {
        switch (token)
        {
            case null: return 0;
            case string uri:
                if (ushort.TryParse(uri, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n)) return n;
                var index = Context.NamespaceUris.GetIndex(uri);
                if (index >= 0) return (ushort)index;
                if (!UpdateNamespaceTable) throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Unknown namespace URI '{0}'.", uri);
                return Context.NamespaceUris.GetIndexOrAppend(uri);
            default: return (ushort)ToInt64(token, "namespace index");
        }
    }

    private NodeId ParseNodeIdText(string text, out string namespaceUri, out uint serverIndex)
    {
        namespaceUri = null;
        serverIndex = 0;
        if (string.IsNullOrEmpty(text)) return NodeId.Null;
        if (text.StartsWith("svr=", StringComparison.Ordinal))
        {
            int semi = text.IndexOf(';');
            serverIndex = uint.Parse(text.Substring(4, semi - 4), CultureInfo.InvariantCulture);
            text = text.Substring(semi + 1);
        }
        if (text.StartsWith("nsu=", StringComparison.Ordinal))
        {
            int semi = text.IndexOf(';');
            namespaceUri = text.Substring(4, semi - 4).Replace("%3B", ";").Replace("%25", "%");
            var inner = NodeId.Parse(text.Substring(semi + 1));
            var index = Context.NamespaceUris.GetIndex(namespaceUri);
            if (index < 0 && UpdateNamespaceTable) index = Context.NamespaceUris.GetIndexOrAppend(namespaceUri);
            if (index >= 0) { namespaceUri = null; return new NodeId(inner.Identifier, (ushort)index); }
            return inner;
        }
        return NodeId.Parse(text);
    }

    private NodeId ToNodeId(object token, out string namespaceUri, out uint serverIndex)
    {
        namespaceUri = null;
        serverIndex = 0;
        switch (token)
        {
            case null: return NodeId.Null;
            case string text: return ParseNodeIdText(text, out namespaceUri, out serverIndex);
            case Dictionary<string, object> d:
            {
                var idType = d.TryGetValue("IdType", out var t) ? (IdType)ToInt64(t, "IdType") : IdType.Numeric;
                d.TryGetValue("Id", out var id);
                ushort ns = 0;
                if (d.TryGetValue("Namespace", out var nsToken))
                {
                    if (nsToken is string uri && !ushort.TryParse(uri, out _))
                    {
                        var index = Context.NamespaceUris.GetIndex(uri);
                        if (index >= 0) ns = (ushort)index; else namespaceUri = uri;
                    }
                    else ns = NamespaceIndexOf(nsToken);
                }
                if (d.TryGetValue("ServerUri", out var srv)) serverIndex = (uint)ToInt64(srv, "ServerUri");
                switch (idType)
                {
                    case IdType.Numeric: return new NodeId((uint)ToInt64(id, "NodeId"), ns);
                    case IdType.String: return new NodeId((string)id, ns);
                    case IdType.Guid: return new NodeId(Guid.Parse((string)id), ns);
                    case IdType.Opaque: return new NodeId(id == null ? Array.Empty<byte>() : Convert.FromBase64String((string)id), ns);
                }
                break;
            }
        }
        throw Bad("NodeId", token);
    }

    private QualifiedName ToQualifiedName(object token)
    {
        switch (token)
        {
            case null: return QualifiedName.Null;
            case string text:
                if (text.StartsWith("nsu=", StringComparison.Ordinal))
                {
                    int semi = text.IndexOf(';');
                    return new QualifiedName(text.Substring(semi + 1), NamespaceIndexOf(text.Substring(4, semi - 4)));
                }
                return QualifiedName.Parse(text);
            case Dictionary<string, object> d:
                d.TryGetValue("Name", out var name);
                d.TryGetValue("Uri", out var uri);
                return new QualifiedName(name as string, NamespaceIndexOf(uri));
        }
        throw Bad("QualifiedName", token);
    }

    private static LocalizedText ToLocalizedText(object token)
    {
        switch (token)
        {
            case null: return LocalizedText.Null;
            case string text: return new LocalizedText(text);
            case Dictionary<string, object> d:
                d.TryGetValue("Locale", out var locale);
                d.TryGetValue("Text", out var text2);
                return new LocalizedText(locale as string, text2 as string);
        }
        throw Bad("LocalizedText", token);
    }

    private static StatusCode ToStatusCode(object token)
    {
        if (token is Dictionary<string, object> d) return d.TryGetValue("Code", out var code) ? new StatusCode((uint)ToInt64(code, "StatusCode")) : StatusCodes.Good;
        return token == null ? StatusCodes.Good : new StatusCode((uint)ToInt64(token, "StatusCode"));
    }

    private DiagnosticInfo ToDiagnosticInfo(object token)
    {
        if (!(token is Dictionary<string, object> d)) return null;
        var info = new DiagnosticInfo();
        if (d.TryGetValue("SymbolicId", out var v)) info.SymbolicId = (int)ToInt64(v, "SymbolicId");
        if (d.TryGetValue("NamespaceUri", out v)) info.NamespaceUri = (int)ToInt64(v, "NamespaceUri");
        if (d.TryGetValue("Locale", out v)) info.Locale = (int)ToInt64(v, "Locale");
        if (d.TryGetValue("LocalizedText", out v)) info.LocalizedText = (int)ToInt64(v, "LocalizedText");
        if (d.TryGetValue("AdditionalInfo", out v)) info.AdditionalInfo = v as string;
        if (d.TryGetValue("InnerStatusCode", out v)) info.InnerStatusCode = ToStatusCode(v);
        if (d.TryGetValue("InnerDiagnosticInfo", out v)) info.InnerDiagnosticInfo = ToDiagnosticInfo(v);
        return info;
    }

    private static XmlElement ToXmlElement(object token)
    {
        if (!(token is string text) || text.Length == 0) return null;
        var document = new XmlDocument();
        document.LoadXml(text);
        return document.DocumentElement;
    }

    /// <summary>Converts a token to a value of a built-in type (object-valued types use the stack when they hold structures).</summary>
    private object ToBuiltIn(object token, BuiltInType type)
    {
        switch (type)
        {
            case BuiltInType.Null: return null;
            case BuiltInType.Boolean: return token is bool b ? b : token is string s ? bool.Parse(s) : ToInt64(token, "Boolean") != 0;
            case BuiltInType.SByte: return Checked(ToInt64(token, "SByte"), sbyte.MinValue, sbyte.MaxValue, v => (sbyte)v, "SByte");
            case BuiltInType.Byte: return Checked(ToInt64(token, "Byte"), byte.MinValue, byte.MaxValue, v => (byte)v, "Byte");
            case BuiltInType.Int16: return Checked(ToInt64(token, "Int16"), short.MinValue, short.MaxValue, v => (short)v, "Int16");
            case BuiltInType.UInt16: return Checked(ToInt64(token, "UInt16"), ushort.MinValue, ushort.MaxValue, v => (ushort)v, "UInt16");
            case BuiltInType.Int32: case BuiltInType.Enumeration: return Checked(ToInt64(token is string es && es.Contains("_") ? es.Substring(es.LastIndexOf('_') + 1) : token, "Int32"), int.MinValue, int.MaxValue, v => (int)v, "Int32");
            case BuiltInType.UInt32: return Checked(ToInt64(token, "UInt32"), uint.MinValue, uint.MaxValue, v => (uint)v, "UInt32");
            case BuiltInType.Int64: return ToInt64(token, "Int64");
            case BuiltInType.UInt64: return ToUInt64(token);
            case BuiltInType.Float: return (float)ToDouble(token);
            case BuiltInType.Double: return ToDouble(token);
            case BuiltInType.String: return token == null ? null : token as string ?? Convert.ToString(token, CultureInfo.InvariantCulture);
            case BuiltInType.DateTime: return ToDateTime(token);
            case BuiltInType.Guid: return token == null ? Uuid.Empty : new Uuid(Guid.Parse((string)token));
            case BuiltInType.ByteString: return token == null ? null : Convert.FromBase64String((string)token);
            case BuiltInType.XmlElement: return ToXmlElement(token);
            case BuiltInType.NodeId: return ToNodeId(token, out _, out _);
            case BuiltInType.ExpandedNodeId:
            {
                var nodeId = ToNodeId(token, out var uri, out var server);
                return NodeId.IsNull(nodeId) && uri == null ? ExpandedNodeId.Null : new ExpandedNodeId(nodeId, uri, server);
            }
            case BuiltInType.StatusCode: return ToStatusCode(token);
            case BuiltInType.QualifiedName: return ToQualifiedName(token);
            case BuiltInType.LocalizedText: return ToLocalizedText(token);
            case BuiltInType.DiagnosticInfo: return ToDiagnosticInfo(token);
            case BuiltInType.Variant: return WithToken(token, () => ReadVariant(null));
            case BuiltInType.DataValue: return WithToken(token, () => ReadDataValue(null));
            case BuiltInType.ExtensionObject: return WithToken(token, () => ReadExtensionObject(null));
        }
        return token;
    }

    private T WithToken<T>(object token, Func<T> read)
    {
        if (token == null) return default;
        CheckAndIncrementNestingLevel();
        m_stack.Push(token);
        try { return read(); }
        finally { Pop(); }
    }

    private T ReadScalar<T>(string fieldName, BuiltInType type, T missing)
        => ReadField(fieldName, out var token) && ToBuiltIn(token, type) is T value ? value : missing;

    // ---- IDecoder scalars ----
    public bool ReadBoolean(string fieldName) => ReadScalar(fieldName, BuiltInType.Boolean, false);
    public sbyte ReadSByte(string fieldName) => ReadScalar<sbyte>(fieldName, BuiltInType.SByte, 0);
    public byte ReadByte(string fieldName) => ReadScalar<byte>(fieldName, BuiltInType.Byte, 0);
    public short ReadInt16(string fieldName) => ReadScalar<short>(fieldName, BuiltInType.Int16, 0);
    public ushort ReadUInt16(string fieldName) => ReadScalar<ushort>(fieldName, BuiltInType.UInt16, 0);
    public int ReadInt32(string fieldName) => ReadScalar(fieldName, BuiltInType.Int32, 0);
    public uint ReadUInt32(string fieldName) => ReadScalar(fieldName, BuiltInType.UInt32, 0u);
    public long ReadInt64(string fieldName) => ReadScalar(fieldName, BuiltInType.Int64, 0L);
    public ulong ReadUInt64(string fieldName) => ReadScalar(fieldName, BuiltInType.UInt64, 0UL);
    public float ReadFloat(string fieldName) => ReadScalar(fieldName, BuiltInType.Float, 0f);
    public double ReadDouble(string fieldName) => ReadScalar(fieldName, BuiltInType.Double, 0d);
    public string ReadString(string fieldName) => ReadScalar<string>(fieldName, BuiltInType.String, null);
    public DateTime ReadDateTime(string fieldName) => ReadScalar(fieldName, BuiltInType.DateTime, DateTime.MinValue);
    public Uuid ReadGuid(string fieldName) => ReadScalar(fieldName, BuiltInType.Guid, Uuid.Empty);
    public byte[] ReadByteString(string fieldName) => ReadScalar<byte[]>(fieldName, BuiltInType.ByteString, null);
    public XmlElement ReadXmlElement(string fieldName) => ReadScalar<XmlElement>(fieldName, BuiltInType.XmlElement, null);
    public NodeId ReadNodeId(string fieldName) => ReadScalar(fieldName, BuiltInType.NodeId, NodeId.Null);
    public ExpandedNodeId ReadExpandedNodeId(string fieldName) => ReadScalar(fieldName, BuiltInType.ExpandedNodeId, ExpandedNodeId.Null);
    public StatusCode ReadStatusCode(string fieldName) => ReadScalar(fieldName, BuiltInType.StatusCode, (StatusCode)StatusCodes.Good);
    public DiagnosticInfo ReadDiagnosticInfo(string fieldName) => ReadScalar<DiagnosticInfo>(fieldName, BuiltInType.DiagnosticInfo, null);
    public QualifiedName ReadQualifiedName(string fieldName) => ReadScalar(fieldName, BuiltInType.QualifiedName, QualifiedName.Null);
    public LocalizedText ReadLocalizedText(string fieldName) => ReadScalar(fieldName, BuiltInType.LocalizedText, LocalizedText.Null);

    public Variant ReadVariant(string fieldName)
    {
        if (!ReadField(fieldName, out var token) || token == null) return Variant.Null;
        if (!(token is Dictionary<string, object> d)) return new Variant(token);
        object typeToken = null;
        bool v105 = d.TryGetValue("UaType", out typeToken);
        if (!v105 && !d.TryGetValue("Type", out typeToken)) return Variant.Null;
        var type = (BuiltInType)ToInt64(typeToken, "Variant type");
        var bodyName = v105 ? "Value" : "Body";
        if (!PushStructure(fieldName)) return Variant.Null;
        try
        {
            d.TryGetValue(bodyName, out var body);
            if (body is List<object>) return ReadVariantArrayBody(bodyName, type);
            return ReadVariantBody(bodyName, type);
        }
        finally { Pop(); }
    }

    /// <summary>Reads the body of a variant whose built-in type is known.</summary>
    protected Variant ReadVariantBody(string fieldName, BuiltInType type)
    {
        if (!ReadField(fieldName, out var token)) return Variant.Null;
        var value = ToBuiltIn(token, type);
        return value == null ? Variant.Null : new Variant(value, new TypeInfo(type, ValueRanks.Scalar));
    }

    /// <summary>Reads an array (or, with "Dimensions", a matrix) body of a variant whose built-in type is known.</summary>
    protected Variant ReadVariantArrayBody(string fieldName, BuiltInType type)
    {
        if (!ReadArrayField(fieldName, out var list)) return Variant.Null;
        int[] dimensions = null;
        if (m_stack.Peek() is Dictionary<string, object> context && context.TryGetValue("Dimensions", out var dimToken) && dimToken is List<object> dims)
            dimensions = dims.Select(x => (int)ToInt64(x, "Dimensions")).ToArray();
        var flat = new List<object>();
        Flatten(list, flat, dimensions == null ? new List<int>() : null, 0);
        var array = ToTypedArray(flat, type);
        if (dimensions != null && dimensions.Length > 1) return new Variant(new Matrix(array, type, dimensions));
        if (flat.Count != list.Count && dimensions == null)
        {
            var shape = new List<int>();
            for (object level = list; level is List<object> l; level = l.Count > 0 ? l[0] : null) shape.Add(l.Count);
            return new Variant(new Matrix(array, type, shape.ToArray()));
        }
        return new Variant(array, new TypeInfo(type, ValueRanks.OneDimension));
    }

    private static void Flatten(List<object> list, List<object> flat, List<int> shape, int depth)
    {
        foreach (var item in list)
        {
            if (item is List<object> inner) Flatten(inner, flat, shape, depth + 1);
            else flat.Add(item);
        }
    }

    private Array ToTypedArray(IList<object> tokens, BuiltInType type)
    {
        var elementType = type == BuiltInType.Enumeration ? typeof(int) : TypeInfo.GetSystemType(type, ValueRanks.Scalar) ?? typeof(object);
        if (type == BuiltInType.Variant) elementType = typeof(Variant);
        if (type == BuiltInType.Guid) elementType = typeof(Uuid);
        var array = Array.CreateInstance(elementType, tokens.Count);
        for (int i = 0; i < tokens.Count; i++)
        {
            var value = ToBuiltIn(tokens[i], type);
            if (value == null && elementType.IsValueType) value = Activator.CreateInstance(elementType);
            if (type == BuiltInType.Variant && !(value is Variant)) value = new Variant(value);
            array.SetValue(value, i);
        }
        return array;
    }

    public DataValue ReadDataValue(string fieldName)
    {
        if (!PushStructure(fieldName)) return null;
        try
        {
            var value = new DataValue { WrappedValue = ReadVariant("Value") };
            var context = (Dictionary<string, object>)m_stack.Peek();
            value.StatusCode = context.ContainsKey("StatusCode") ? ReadStatusCode("StatusCode") : ReadStatusCode("Status");
            value.SourceTimestamp = ReadDateTime("SourceTimestamp");
            value.SourcePicoseconds = ReadUInt16("SourcePicoseconds");
            value.ServerTimestamp = ReadDateTime("ServerTimestamp");
            value.ServerPicoseconds = ReadUInt16("ServerPicoseconds");
            return value;
        }
        finally { Pop(); }
    }

    public ExtensionObject ReadExtensionObject(string fieldName)
    {
        if (!PushStructure(fieldName)) return ExtensionObject.Null;
        try
        {
            var context = (Dictionary<string, object>)m_stack.Peek();
            bool v105 = context.ContainsKey("UaTypeId");
            var typeId = ReadExpandedNodeId(v105 ? "UaTypeId" : "TypeId");
            var encoding = (int)ReadUInt32(v105 ? "UaEncoding" : "Encoding");
            var bodyName = v105 ? "UaBody" : "Body";
            if (encoding == 1) return new ExtensionObject(typeId, ReadByteString(bodyName));
            if (encoding == 2) return new ExtensionObject(typeId, ReadXmlElement(bodyName));
            var systemType = Context.Factory?.GetSystemType(typeId);
            if (systemType != null)
            {
                if (v105 && !context.ContainsKey("UaBody"))
                {
                    var inline = (IEncodeable)Activator.CreateInstance(systemType);
                    inline.Decode(this);
                    return new ExtensionObject(typeId, inline);
                }
                var encodeable = ReadEncodeable(bodyName, systemType, typeId);
                return new ExtensionObject(typeId, encodeable);
            }
            context.TryGetValue(bodyName, out var body);
            if (body == null && v105) body = context.Where(p => !p.Key.StartsWith("Ua", StringComparison.Ordinal)).ToDictionary(p => p.Key, p => p.Value);
            return new ExtensionObject(typeId, body == null ? null : JsonConvert.SerializeObject(body));
        }
        finally { Pop(); }
    }

    public IEncodeable ReadEncodeable(string fieldName, Type systemType, ExpandedNodeId encodeableTypeId = null)
    {
        if (systemType == null) throw new ArgumentNullException(nameof(systemType));
        if (!(Activator.CreateInstance(systemType) is IEncodeable value))
            throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Type does not support IEncodeable interface: '{0}'", systemType.FullName);
        if (!PushStructure(fieldName)) return null;
        try { value.Decode(this); }
        finally { Pop(); }
        return value;
    }

    public Enum ReadEnumerated(string fieldName, Type enumType)
    {
        if (!ReadField(fieldName, out var token) || token == null) return (Enum)Enum.ToObject(enumType, 0);
        if (token is string text)
        {
            int underscore = text.LastIndexOf('_');
            if (underscore > 0 && int.TryParse(text.Substring(underscore + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n)) return (Enum)Enum.ToObject(enumType, n);
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return (Enum)Enum.ToObject(enumType, n);
            return (Enum)Enum.Parse(enumType, text);
        }
        return (Enum)Enum.ToObject(enumType, ToInt64(token, "Enumeration"));
    }

    // ---- IDecoder arrays ----
    private List<T> ReadList<T>(string fieldName, BuiltInType type)
    {
        if (!ReadArrayField(fieldName, out var list)) return null;
        return list.Select(token => (T)(ToBuiltIn(token, type) ?? default(T))).ToList();
    }

    public BooleanCollection ReadBooleanArray(string fieldName) => ReadList<bool>(fieldName, BuiltInType.Boolean) is List<bool> l ? new BooleanCollection(l) : new BooleanCollection();
    public SByteCollection ReadSByteArray(string fieldName) => ReadList<sbyte>(fieldName, BuiltInType.SByte) is List<sbyte> l ? new SByteCollection(l) : new SByteCollection();
    public ByteCollection ReadByteArray(string fieldName) => ReadList<byte>(fieldName, BuiltInType.Byte) is List<byte> l ? new ByteCollection(l) : new ByteCollection();
    public Int16Collection ReadInt16Array(string fieldName) => ReadList<short>(fieldName, BuiltInType.Int16) is List<short> l ? new Int16Collection(l) : new Int16Collection();
    public UInt16Collection ReadUInt16Array(string fieldName) => ReadList<ushort>(fieldName, BuiltInType.UInt16) is List<ushort> l ? new UInt16Collection(l) : new UInt16Collection();
    public Int32Collection ReadInt32Array(string fieldName) => ReadList<int>(fieldName, BuiltInType.Int32) is List<int> l ? new Int32Collection(l) : new Int32Collection();
    public UInt32Collection ReadUInt32Array(string fieldName) => ReadList<uint>(fieldName, BuiltInType.UInt32) is List<uint> l ? new UInt32Collection(l) : new UInt32Collection();
    public Int64Collection ReadInt64Array(string fieldName) => ReadList<long>(fieldName, BuiltInType.Int64) is List<long> l ? new Int64Collection(l) : new Int64Collection();
    public UInt64Collection ReadUInt64Array(string fieldName) => ReadList<ulong>(fieldName, BuiltInType.UInt64) is List<ulong> l ? new UInt64Collection(l) : new UInt64Collection();
    public FloatCollection ReadFloatArray(string fieldName) => ReadList<float>(fieldName, BuiltInType.Float) is List<float> l ? new FloatCollection(l) : new FloatCollection();
    public DoubleCollection ReadDoubleArray(string fieldName) => ReadList<double>(fieldName, BuiltInType.Double) is List<double> l ? new DoubleCollection(l) : new DoubleCollection();
    public StringCollection ReadStringArray(string fieldName) => ReadList<string>(fieldName, BuiltInType.String) is List<string> l ? new StringCollection(l) : new StringCollection();
    public DateTimeCollection ReadDateTimeArray(string fieldName) => ReadList<DateTime>(fieldName, BuiltInType.DateTime) is List<DateTime> l ? new DateTimeCollection(l) : new DateTimeCollection();
    public UuidCollection ReadGuidArray(string fieldName) => ReadList<Uuid>(fieldName, BuiltInType.Guid) is List<Uuid> l ? new UuidCollection(l) : new UuidCollection();
    public ByteStringCollection ReadByteStringArray(string fieldName) => ReadList<byte[]>(fieldName, BuiltInType.ByteString) is List<byte[]> l ? new ByteStringCollection(l) : new ByteStringCollection();
    public XmlElementCollection ReadXmlElementArray(string fieldName) => ReadList<XmlElement>(fieldName, BuiltInType.XmlElement) is List<XmlElement> l ? new XmlElementCollection(l) : new XmlElementCollection();
    public NodeIdCollection ReadNodeIdArray(string fieldName) => ReadList<NodeId>(fieldName, BuiltInType.NodeId) is List<NodeId> l ? new NodeIdCollection(l) : new NodeIdCollection();
    public ExpandedNodeIdCollection ReadExpandedNodeIdArray(string fieldName) => ReadList<ExpandedNodeId>(fieldName, BuiltInType.ExpandedNodeId) is List<ExpandedNodeId> l ? new ExpandedNodeIdCollection(l) : new ExpandedNodeIdCollection();
    public StatusCodeCollection ReadStatusCodeArray(string fieldName) => ReadList<StatusCode>(fieldName, BuiltInType.StatusCode) is List<StatusCode> l ? new StatusCodeCollection(l) : new StatusCodeCollection();
    public DiagnosticInfoCollection ReadDiagnosticInfoArray(string fieldName) => ReadList<DiagnosticInfo>(fieldName, BuiltInType.DiagnosticInfo) is List<DiagnosticInfo> l ? new DiagnosticInfoCollection(l) : new DiagnosticInfoCollection();
    public QualifiedNameCollection ReadQualifiedNameArray(string fieldName) => ReadList<QualifiedName>(fieldName, BuiltInType.QualifiedName) is List<QualifiedName> l ? new QualifiedNameCollection(l) : new QualifiedNameCollection();
    public LocalizedTextCollection ReadLocalizedTextArray(string fieldName) => ReadList<LocalizedText>(fieldName, BuiltInType.LocalizedText) is List<LocalizedText> l ? new LocalizedTextCollection(l) : new LocalizedTextCollection();
    public VariantCollection ReadVariantArray(string fieldName) => ReadList<Variant>(fieldName, BuiltInType.Variant) is List<Variant> l ? new VariantCollection(l) : new VariantCollection();
    public DataValueCollection ReadDataValueArray(string fieldName) => ReadList<DataValue>(fieldName, BuiltInType.DataValue) is List<DataValue> l ? new DataValueCollection(l) : new DataValueCollection();
    public ExtensionObjectCollection ReadExtensionObjectArray(string fieldName) => ReadList<ExtensionObject>(fieldName, BuiltInType.ExtensionObject) is List<ExtensionObject> l ? new ExtensionObjectCollection(l) : new ExtensionObjectCollection();

    public Array ReadEncodeableArray(string fieldName, Type systemType, ExpandedNodeId encodeableTypeId = null)
    {
        if (!ReadArrayField(fieldName, out var list)) return Array.CreateInstance(systemType, 0);
        var array = Array.CreateInstance(systemType, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            if (!PushArray(fieldName, i)) continue;
            try
            {
                var element = (IEncodeable)Activator.CreateInstance(systemType);
                element.Decode(this);
                array.SetValue(element, i);
            }
            finally { Pop(); }
        }
        return array;
    }

    public Array ReadEnumeratedArray(string fieldName, Type enumType)
    {
        if (!ReadArrayField(fieldName, out var list)) return Array.CreateInstance(enumType, 0);
        var array = Array.CreateInstance(enumType, list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            var token = list[i];
            object value = token is string s && s.LastIndexOf('_') > 0 ? int.Parse(s.Substring(s.LastIndexOf('_') + 1), CultureInfo.InvariantCulture)
                : token is string name ? Enum.Parse(enumType, name) : (int)ToInt64(token, "Enumeration");
            array.SetValue(Enum.ToObject(enumType, value), i);
        }
        return array;
    }

    public Array ReadArray(string fieldName, int valueRank, BuiltInType builtInType, Type systemType = null, ExpandedNodeId encodeableTypeId = null)
    {
        if (valueRank == ValueRanks.OneDimension)
        {
            if (builtInType == BuiltInType.ExtensionObject && systemType != null && typeof(IEncodeable).IsAssignableFrom(systemType))
                return ReadEncodeableArray(fieldName, systemType, encodeableTypeId);
            if (builtInType == BuiltInType.Enumeration && systemType != null && systemType.IsEnum) return ReadEnumeratedArray(fieldName, systemType);
            if (!ReadArrayField(fieldName, out var list)) return null;
            return ToTypedArray(list, builtInType);
        }
        if (valueRank >= ValueRanks.TwoDimensions)
        {
            if (ReadField(fieldName, out var token) && token is Dictionary<string, object>)
            {
                if (!PushStructure(fieldName)) return null;
                try { return (ReadVariantArrayBody("Array", builtInType).Value as Matrix)?.ToArray(); }
                finally { Pop(); }
            }
            return (ReadVariantArrayBody(fieldName, builtInType).Value as Matrix)?.ToArray();
        }
        throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Invalid ValueRank {0} for array.", valueRank);
    }

    public uint ReadSwitchField(IList<string> switches, out string fieldName)
    {
        fieldName = null;
        if (ReadField("SwitchField", out var token)) return (uint)ToInt64(token, "SwitchField");
        if (switches != null && m_stack.Peek() is Dictionary<string, object> context)
            for (int i = 0; i < switches.Count; i++)
                if (context.ContainsKey(switches[i])) { fieldName = switches[i]; return (uint)(i + 1); }
        return 0;
    }

    public uint ReadEncodingMask(IList<string> masks)
    {
        if (ReadField("EncodingMask", out var token)) return (uint)ToInt64(token, "EncodingMask");
        uint mask = 0;
        if (masks != null && m_stack.Peek() is Dictionary<string, object> context)
            for (int i = 0; i < masks.Count; i++) if (context.ContainsKey(masks[i])) mask |= 1u << i;
        return mask;
    }

    public IEncodeable DecodeMessage(Type expectedType)
    {
        var typeId = ReadNodeId("TypeId");
        var systemType = Context.Factory?.GetSystemType(new ExpandedNodeId(typeId)) ?? expectedType;
        if (systemType == null) throw ServiceResultException.Create(StatusCodes.BadDecodingError, "Cannot decode message with type id: {0}.", typeId);
        return ReadEncodeable("Body", systemType);
    }
}
}
