// Stand-in for the OPC UA .NET stack (not the real library): node ids, qualified names, localized texts, GUIDs.
using System;
using System.Runtime.Serialization;
using System.Globalization;
using System.Text;

namespace Opc.Ua
{
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum IdType { [EnumMember(Value = "Numeric_0")] Numeric = 0, [EnumMember(Value = "String_1")] String = 1, [EnumMember(Value = "Guid_2")] Guid = 2, [EnumMember(Value = "Opaque_3")] Opaque = 3 }

[DataContract(Namespace = Namespaces.OpcUaXsd)]
public class NodeId : IComparable, IFormattable, IEquatable<NodeId>, ICloneable
{
    public NodeId() { IdType = IdType.Numeric; Identifier = 0u; }
    public NodeId(uint value) : this(value, 0) { }
    public NodeId(uint value, ushort namespaceIndex) { IdType = IdType.Numeric; Identifier = value; NamespaceIndex = namespaceIndex; }
    public NodeId(string value, ushort namespaceIndex) { IdType = IdType.String; Identifier = value; NamespaceIndex = namespaceIndex; }
    public NodeId(Guid value) : this(value, 0) { }
    public NodeId(Guid value, ushort namespaceIndex) { IdType = IdType.Guid; Identifier = value; NamespaceIndex = namespaceIndex; }
    public NodeId(byte[] value) : this(value, 0) { }
    public NodeId(byte[] value, ushort namespaceIndex) { IdType = IdType.Opaque; Identifier = value; NamespaceIndex = namespaceIndex; }
    public NodeId(NodeId value) { if (value != null) { IdType = value.IdType; Identifier = value.Identifier; NamespaceIndex = value.NamespaceIndex; } else { Identifier = 0u; } }
    public NodeId(string text) { var n = Parse(text); IdType = n.IdType; Identifier = n.Identifier; NamespaceIndex = n.NamespaceIndex; }
    public NodeId(object value, ushort namespaceIndex)
    {
        NamespaceIndex = namespaceIndex;
        switch (value)
        {
            case null: IdType = IdType.Numeric; Identifier = 0u; break;
            case uint u: IdType = IdType.Numeric; Identifier = u; break;
            case int i: IdType = IdType.Numeric; Identifier = (uint)i; break;
            case ushort us: IdType = IdType.Numeric; Identifier = (uint)us; break;
            case string s: IdType = IdType.String; Identifier = s; break;
            case Guid g: IdType = IdType.Guid; Identifier = g; break;
            case Uuid uu: IdType = IdType.Guid; Identifier = (Guid)uu; break;
            case byte[] b: IdType = IdType.Opaque; Identifier = b; break;
            default: throw new ArgumentException("Identifier type not supported.", nameof(value));
        }
    }

    public static readonly NodeId Null = new NodeId();

    public ushort NamespaceIndex { get; private set; }
    public IdType IdType { get; private set; }
    public object Identifier { get; private set; }
    /// <summary>The XML form ("ns=2;s=x") used by DataContract serialization (configuration files).</summary>
    [DataMember(Name = "Identifier", Order = 1, IsRequired = false)]
    private string XmlEncodedText
    {
        get => IsNull(this) ? null : ToString();
        set { var n = string.IsNullOrEmpty(value) ? Null : Parse(value); IdType = n.IdType; Identifier = n.Identifier; NamespaceIndex = n.NamespaceIndex; }
    }
    [OnDeserializing] private void OnDeserializing(StreamingContext context) { IdType = IdType.Numeric; Identifier = 0u; }
    public bool IsNullNodeId => IsNull(this);
    public uint NumericIdentifier => Identifier is uint u ? u : 0;
    public string IdentifierText => FormatIdentifier();

    public static bool IsNull(NodeId nodeId)
    {
        if (nodeId is null) return true;
        if (nodeId.NamespaceIndex != 0) return false;
        switch (nodeId.IdType)
        {
            case IdType.Numeric: return nodeId.Identifier is uint u && u == 0;
            case IdType.String: return string.IsNullOrEmpty(nodeId.Identifier as string);
            case IdType.Guid: return nodeId.Identifier is Guid g && g == Guid.Empty;
            case IdType.Opaque: return !(nodeId.Identifier is byte[] b) || b.Length == 0;
        }
        return false;
    }
    public static bool IsNull(ExpandedNodeId nodeId) => nodeId is null || nodeId.IsNull;

    public static implicit operator NodeId(uint value) => new NodeId(value);
    public static implicit operator NodeId(Guid value) => new NodeId(value);
    public static implicit operator NodeId(byte[] value) => new NodeId(value);
    public static explicit operator NodeId(string text) => Parse(text);

    public static NodeId Create(object identifier, string namespaceUri, NamespaceTable namespaceTable)
    {
        int index = namespaceTable?.GetIndex(namespaceUri) ?? -1;
        if (index < 0) throw ServiceResultException.Create(StatusCodes.BadNodeIdInvalid, "Namespace '{0}' is not in the namespace table.", namespaceUri);
        return new NodeId(identifier, (ushort)index);
    }

    public static ExpandedNodeId ToExpandedNodeId(NodeId nodeId, NamespaceTable namespaceTable)
    {
        if (nodeId is null) return null;
        if (nodeId.NamespaceIndex > 0 && namespaceTable != null)
        {
            string uri = namespaceTable.GetString(nodeId.NamespaceIndex);
            if (uri != null) return new ExpandedNodeId(nodeId.Identifier, 0, uri, 0);
        }
        return new ExpandedNodeId(nodeId);
    }

    public static NodeId Parse(string text)
    {
        if (string.IsNullOrEmpty(text)) return Null;
        ushort ns = 0;
        string rest = text;
        if (rest.StartsWith("ns=", StringComparison.Ordinal))
        {
            int semi = rest.IndexOf(';');
            if (semi < 0) throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid NodeId '" + text + "'.");
            if (!ushort.TryParse(rest.Substring(3, semi - 3), NumberStyles.None, CultureInfo.InvariantCulture, out ns))
                throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid namespace index in '" + text + "'.");
            rest = rest.Substring(semi + 1);
        }
        if (rest.Length < 2 || rest[1] != '=') throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid NodeId '" + text + "'.");
        string body = rest.Substring(2);
        switch (rest[0])
        {
            case 'i':
                if (!uint.TryParse(body, NumberStyles.None, CultureInfo.InvariantCulture, out uint u))
                    throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid numeric identifier in '" + text + "'.");
                return new NodeId(u, ns);
            case 's': return new NodeId(body, ns);
            case 'g':
                if (!Guid.TryParse(body, out Guid g)) throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid GUID in '" + text + "'.");
                return new NodeId(g, ns);
            case 'b':
                try { return new NodeId(Convert.FromBase64String(body), ns); }
                catch (FormatException) { throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid opaque identifier in '" + text + "'."); }
        }
        throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid NodeId '" + text + "'.");
    }

    internal string FormatIdentifier()
    {
        switch (IdType)
        {
            case IdType.Numeric: return "i=" + Convert.ToString(Identifier, CultureInfo.InvariantCulture);
            case IdType.String: return "s=" + Identifier;
            case IdType.Guid: return "g=" + ((Guid)Identifier).ToString();
            default: return "b=" + Convert.ToBase64String((byte[])Identifier ?? Array.Empty<byte>());
        }
    }

    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider)
        => NamespaceIndex != 0 ? "ns=" + NamespaceIndex.ToString(CultureInfo.InvariantCulture) + ";" + FormatIdentifier() : FormatIdentifier();

    public static string Format(NodeId nodeId) => nodeId?.ToString();

    public bool Equals(NodeId other)
    {
        if (other is null) return IsNull(this);
        if (ReferenceEquals(this, other)) return true;
        if (IsNull(this) && IsNull(other)) return true;
        if (NamespaceIndex != other.NamespaceIndex || IdType != other.IdType) return false;
        if (IdType == IdType.Opaque) return Utils.IsEqual((byte[])Identifier, (byte[])other.Identifier);
        return Equals(Identifier, other.Identifier);
    }
    public override bool Equals(object obj)
    {
        if (obj is NodeId n) return Equals(n);
        if (obj is ExpandedNodeId e) return e.Equals(this);
        if (obj is null) return IsNull(this);
        if (obj is uint u) return Equals(new NodeId(u));
        if (obj is string s) { try { return Equals(Parse(s)); } catch (ServiceResultException) { return false; } }
        return false;
    }
    public override int GetHashCode()
    {
        if (IsNull(this)) return 0;
        int h = NamespaceIndex * 397;
        if (Identifier is byte[] b) { foreach (var x in b) h = h * 31 + x; return h; }
        return h ^ (Identifier?.GetHashCode() ?? 0);
    }
    public int CompareTo(object obj)
    {
        var other = obj as NodeId ?? (obj is ExpandedNodeId e ? e.InnerNodeId : null);
        if (other is null) return IsNull(this) ? 0 : 1;
        if (NamespaceIndex != other.NamespaceIndex) return NamespaceIndex.CompareTo(other.NamespaceIndex);
        if (IdType != other.IdType) return IdType.CompareTo(other.IdType);
        return string.CompareOrdinal(FormatIdentifier(), other.FormatIdentifier());
    }
    public static bool operator ==(NodeId a, object b) => a is null ? (b is null || (b is NodeId n && IsNull(n))) : a.Equals(b);
    public static bool operator !=(NodeId a, object b) => !(a == b);
    public object Clone() => MemberwiseClone();
}

[DataContract(Namespace = Namespaces.OpcUaXsd)]
public class ExpandedNodeId : IComparable, IFormattable, IEquatable<ExpandedNodeId>, ICloneable
{
    public ExpandedNodeId() { InnerNodeId = NodeId.Null; }
    public ExpandedNodeId(NodeId nodeId) { InnerNodeId = nodeId ?? NodeId.Null; }
    public ExpandedNodeId(uint value) : this(new NodeId(value)) { }
    public ExpandedNodeId(uint value, ushort namespaceIndex) : this(new NodeId(value, namespaceIndex)) { }
    public ExpandedNodeId(NodeId nodeId, string namespaceUri) : this(nodeId, namespaceUri, 0) { }
    public ExpandedNodeId(NodeId nodeId, string namespaceUri, uint serverIndex)
    {
        InnerNodeId = nodeId ?? NodeId.Null;
        if (!string.IsNullOrEmpty(namespaceUri)) { InnerNodeId = new NodeId(InnerNodeId.Identifier, 0); NamespaceUri = namespaceUri; }
        ServerIndex = serverIndex;
    }
    public ExpandedNodeId(object identifier, ushort namespaceIndex, string namespaceUri, uint serverIndex)
        : this(new NodeId(identifier, namespaceIndex), namespaceUri, serverIndex) { }
    public ExpandedNodeId(string text) { var e = Parse(text); InnerNodeId = e.InnerNodeId; NamespaceUri = e.NamespaceUri; ServerIndex = e.ServerIndex; }
    public ExpandedNodeId(ExpandedNodeId value) { InnerNodeId = value?.InnerNodeId ?? NodeId.Null; NamespaceUri = value?.NamespaceUri; ServerIndex = value?.ServerIndex ?? 0; }

    public static readonly ExpandedNodeId Null = new ExpandedNodeId();

    internal NodeId InnerNodeId { get; set; }
    public string NamespaceUri { get; private set; }
    public uint ServerIndex { get; private set; }
    /// <summary>The XML form used by DataContract serialization (configuration files).</summary>
    [DataMember(Name = "Identifier", Order = 1, IsRequired = false)]
    private string XmlEncodedText
    {
        get => IsNull ? null : ToString();
        set { var e = string.IsNullOrEmpty(value) ? Null : Parse(value); InnerNodeId = e.InnerNodeId ?? NodeId.Null; NamespaceUri = e.NamespaceUri; ServerIndex = e.ServerIndex; }
    }
    [OnDeserializing] private void OnDeserializing(StreamingContext context) { InnerNodeId = NodeId.Null; }
    public ushort NamespaceIndex => InnerNodeId.NamespaceIndex;
    public IdType IdType => InnerNodeId.IdType;
    public object Identifier => InnerNodeId.Identifier;
    public bool IsAbsolute => !string.IsNullOrEmpty(NamespaceUri) || ServerIndex > 0;
    public bool IsNull => string.IsNullOrEmpty(NamespaceUri) && ServerIndex == 0 && NodeId.IsNull(InnerNodeId);

    public static implicit operator ExpandedNodeId(NodeId nodeId) => nodeId is null ? null : new ExpandedNodeId(nodeId);
    public static implicit operator ExpandedNodeId(uint value) => new ExpandedNodeId(value);
    public static explicit operator NodeId(ExpandedNodeId value)
    {
        if (value is null) return null;
        if (value.IsAbsolute) throw new InvalidCastException("An ExpandedNodeId with a namespace URI or server index has no NodeId form.");
        return value.InnerNodeId;
    }

    public static NodeId ToNodeId(ExpandedNodeId nodeId, NamespaceTable namespaceTable)
    {
        if (nodeId is null) return null;
        if (nodeId.ServerIndex != 0) return null;
        if (string.IsNullOrEmpty(nodeId.NamespaceUri)) return nodeId.InnerNodeId;
        int index = namespaceTable?.GetIndex(nodeId.NamespaceUri) ?? -1;
        if (index < 0) return null;
        return new NodeId(nodeId.Identifier, (ushort)index);
    }

    public static ExpandedNodeId Parse(string text)
    {
        if (string.IsNullOrEmpty(text)) return Null;
        uint serverIndex = 0;
        string rest = text;
        if (rest.StartsWith("svr=", StringComparison.Ordinal))
        {
            int semi = rest.IndexOf(';');
            if (semi < 0 || !uint.TryParse(rest.Substring(4, semi - 4), NumberStyles.None, CultureInfo.InvariantCulture, out serverIndex))
                throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid ExpandedNodeId '" + text + "'.");
            rest = rest.Substring(semi + 1);
        }
        if (rest.StartsWith("nsu=", StringComparison.Ordinal))
        {
            int semi = rest.LastIndexOf(';');
            if (semi < 0) throw new ServiceResultException(StatusCodes.BadNodeIdInvalid, "Invalid ExpandedNodeId '" + text + "'.");
            string uri = rest.Substring(4, semi - 4).Replace("%3B", ";").Replace("%3b", ";").Replace("%25", "%");
            var inner = NodeId.Parse(rest.Substring(semi + 1));
            return new ExpandedNodeId(inner, uri, serverIndex);
        }
        return new ExpandedNodeId(NodeId.Parse(rest), null, serverIndex);
    }
    public static ExpandedNodeId Parse(string text, NamespaceTable currentNamespaces, NamespaceTable targetNamespaces)
    {
        var id = Parse(text);
        if (!string.IsNullOrEmpty(id.NamespaceUri) && targetNamespaces != null)
        {
            int index = targetNamespaces.GetIndex(id.NamespaceUri);
            if (index >= 0) return new ExpandedNodeId(new NodeId(id.Identifier, (ushort)index), null, id.ServerIndex);
        }
        return id;
    }

    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider)
    {
        var sb = new StringBuilder();
        if (ServerIndex != 0) sb.Append("svr=").Append(ServerIndex.ToString(CultureInfo.InvariantCulture)).Append(';');
        if (!string.IsNullOrEmpty(NamespaceUri)) sb.Append("nsu=").Append(NamespaceUri.Replace("%", "%25").Replace(";", "%3B")).Append(';').Append(InnerNodeId.FormatIdentifier());
        else sb.Append(InnerNodeId.ToString());
        return sb.ToString();
    }

    public bool Equals(ExpandedNodeId other)
    {
        if (other is null) return IsNull;
        return ServerIndex == other.ServerIndex && (NamespaceUri ?? "") == (other.NamespaceUri ?? "") && InnerNodeId.Equals(other.InnerNodeId);
    }
    public override bool Equals(object obj)
    {
        if (obj is ExpandedNodeId e) return Equals(e);
        if (obj is NodeId n) return !IsAbsolute && InnerNodeId.Equals(n);
        if (obj is null) return IsNull;
        return false;
    }
    public override int GetHashCode() => IsNull ? 0 : InnerNodeId.GetHashCode() ^ (NamespaceUri?.GetHashCode() ?? 0) ^ (int)ServerIndex;
    public int CompareTo(object obj) => string.CompareOrdinal(ToString(), obj?.ToString() ?? "");
    public static bool operator ==(ExpandedNodeId a, object b) => a is null ? (b is null || (b is ExpandedNodeId e && e.IsNull) || (b is NodeId n && NodeId.IsNull(n))) : a.Equals(b);
    public static bool operator !=(ExpandedNodeId a, object b) => !(a == b);
    public object Clone() => MemberwiseClone();
}

[DataContract(Namespace = Namespaces.OpcUaXsd)]
public class QualifiedName : IFormattable, IEquatable<QualifiedName>, IComparable, ICloneable
{
    public QualifiedName() { }
    public QualifiedName(string name) : this(name, 0) { }
    public QualifiedName(string name, ushort namespaceIndex) { Name = name; NamespaceIndex = namespaceIndex; }
    public QualifiedName(QualifiedName value) { Name = value?.Name; NamespaceIndex = value?.NamespaceIndex ?? 0; }

    public static readonly QualifiedName Null = new QualifiedName();
    [DataMember(Name = "Name", Order = 2, IsRequired = false)]
    public string Name { get; private set; }
    [DataMember(Name = "NamespaceIndex", Order = 1, IsRequired = false)]
    public ushort NamespaceIndex { get; private set; }

    public static bool IsNull(QualifiedName value) => value is null || (value.NamespaceIndex == 0 && string.IsNullOrEmpty(value.Name));
    public static implicit operator QualifiedName(string name) => new QualifiedName(name);
    public static QualifiedName Create(string name, string namespaceUri, NamespaceTable namespaceTable)
    {
        if (string.IsNullOrEmpty(namespaceUri)) return new QualifiedName(name);
        int index = namespaceTable?.GetIndex(namespaceUri) ?? -1;
        if (index < 0) throw ServiceResultException.Create(StatusCodes.BadBrowseNameInvalid, "Namespace '{0}' is not in the namespace table.", namespaceUri);
        return new QualifiedName(name, (ushort)index);
    }
    public static QualifiedName Parse(string text)
    {
        if (string.IsNullOrEmpty(text)) return Null;
        int colon = text.IndexOf(':');
        if (colon > 0 && ushort.TryParse(text.Substring(0, colon), NumberStyles.None, CultureInfo.InvariantCulture, out ushort ns))
            return new QualifiedName(text.Substring(colon + 1), ns);
        return new QualifiedName(text);
    }
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider)
        => NamespaceIndex != 0 ? NamespaceIndex.ToString(CultureInfo.InvariantCulture) + ":" + Name : Name ?? string.Empty;
    public bool Equals(QualifiedName other) => other is null ? IsNull(this) : NamespaceIndex == other.NamespaceIndex && (Name ?? "") == (other.Name ?? "");
    public override bool Equals(object obj) => obj is QualifiedName q ? Equals(q) : obj is null && IsNull(this);
    public override int GetHashCode() => (Name ?? "").GetHashCode() ^ NamespaceIndex;
    public int CompareTo(object obj) => string.CompareOrdinal(ToString(), (obj as QualifiedName)?.ToString() ?? "");
    public static bool operator ==(QualifiedName a, QualifiedName b) => a is null ? IsNull(b) : a.Equals(b);
    public static bool operator !=(QualifiedName a, QualifiedName b) => !(a == b);
    public object Clone() => MemberwiseClone();
}

public class TranslationInfo
{
    public TranslationInfo() { }
    public TranslationInfo(string key, string locale, string text, params object[] args) { Key = key; Locale = locale; Text = text; Args = args; }
    public string Key { get; set; }
    public string Locale { get; set; }
    public string Text { get; set; }
    public object[] Args { get; set; }
}

[DataContract(Namespace = Namespaces.OpcUaXsd)]
public class LocalizedText : IFormattable, IEquatable<LocalizedText>, ICloneable
{
    public LocalizedText() { }
    public LocalizedText(string text) { Text = text; }
    public LocalizedText(string locale, string text) { Locale = locale; Text = text; }
    public LocalizedText(string key, string locale, string text) { Locale = locale; Text = text; TranslationInfo = new TranslationInfo(key, locale, text); }
    public LocalizedText(TranslationInfo translationInfo) { TranslationInfo = translationInfo; Locale = translationInfo?.Locale; Text = translationInfo?.Text; }
    public LocalizedText(LocalizedText value) { Locale = value?.Locale; Text = value?.Text; TranslationInfo = value?.TranslationInfo; }

    public static readonly LocalizedText Null = new LocalizedText();
    [DataMember(Name = "Locale", Order = 1, IsRequired = false)]
    public string Locale { get; private set; }
    [DataMember(Name = "Text", Order = 2, IsRequired = false)]
    public string Text { get; private set; }
    public TranslationInfo TranslationInfo { get; private set; }

    public static bool IsNullOrEmpty(LocalizedText value) => value is null || string.IsNullOrEmpty(value.Text);
    public static implicit operator LocalizedText(string text) => new LocalizedText(text);
    public override string ToString() => Text ?? string.Empty;
    public string ToString(string format, IFormatProvider formatProvider) => Text ?? string.Empty;
    public bool Equals(LocalizedText other) => other is null ? IsNullOrEmpty(this) && string.IsNullOrEmpty(Locale) : (Locale ?? "") == (other.Locale ?? "") && (Text ?? "") == (other.Text ?? "");
    public override bool Equals(object obj) => obj is LocalizedText l ? Equals(l) : obj is null && Equals((LocalizedText)null);
    public override int GetHashCode() => (Text ?? "").GetHashCode() ^ (Locale ?? "").GetHashCode();
    public static bool operator ==(LocalizedText a, LocalizedText b) => a is null ? b is null || b.Equals(null) : a.Equals(b);
    public static bool operator !=(LocalizedText a, LocalizedText b) => !(a == b);
    public object Clone() => MemberwiseClone();
}

public struct Uuid : IEquatable<Uuid>, IComparable, IFormattable
{
    private readonly Guid m_guid;
    public Uuid(Guid guid) { m_guid = guid; }
    public Uuid(string text) { m_guid = new Guid(text); }
    public Uuid(byte[] bytes) { m_guid = new Guid(bytes); }
    public static readonly Uuid Empty = new Uuid(Guid.Empty);
    public Guid Guid => m_guid;
    public static implicit operator Guid(Uuid value) => value.m_guid;
    public static explicit operator Uuid(Guid value) => new Uuid(value);
    public static bool operator ==(Uuid a, Uuid b) => a.m_guid == b.m_guid;
    public static bool operator !=(Uuid a, Uuid b) => a.m_guid != b.m_guid;
    public static bool operator ==(Uuid a, Guid b) => a.m_guid == b;
    public static bool operator !=(Uuid a, Guid b) => a.m_guid != b;
    public byte[] ToByteArray() => m_guid.ToByteArray();
    public bool Equals(Uuid other) => m_guid == other.m_guid;
    public override bool Equals(object obj) => obj is Uuid u ? u.m_guid == m_guid : obj is Guid g && g == m_guid;
    public override int GetHashCode() => m_guid.GetHashCode();
    public int CompareTo(object obj) => obj is Uuid u ? m_guid.CompareTo(u.m_guid) : obj is Guid g ? m_guid.CompareTo(g) : -1;
    public override string ToString() => m_guid.ToString();
    public string ToString(string format, IFormatProvider formatProvider) => m_guid.ToString(format, formatProvider);
}
}
