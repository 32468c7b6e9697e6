// Stand-in for the OPC UA .NET stack (not the real library): Variant, TypeInfo, DataValue, ExtensionObject, DiagnosticInfo, Matrix.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Opc.Ua
{
public enum BuiltInType : byte
{
    Null = 0, Boolean = 1, SByte = 2, Byte = 3, Int16 = 4, UInt16 = 5, Int32 = 6, UInt32 = 7, Int64 = 8, UInt64 = 9,
    Float = 10, Double = 11, String = 12, DateTime = 13, Guid = 14, ByteString = 15, XmlElement = 16, NodeId = 17,
    ExpandedNodeId = 18, StatusCode = 19, QualifiedName = 20, LocalizedText = 21, ExtensionObject = 22, DataValue = 23,
    Variant = 24, DiagnosticInfo = 25, Number = 26, Integer = 27, UInteger = 28, Enumeration = 29
}

public static class ValueRanks
{
    public const int OneOrMoreDimensions = 0;
    public const int ScalarOrOneDimension = -3;
    public const int Any = -2;
    public const int Scalar = -1;
    public const int OneDimension = 1;
    public const int TwoDimensions = 2;
    public static bool IsValid(int actualValueRank, int expectedValueRank)
    {
        if (actualValueRank == expectedValueRank || expectedValueRank == Any) return true;
        if (expectedValueRank == ScalarOrOneDimension) return actualValueRank == Scalar || actualValueRank == OneDimension;
        if (expectedValueRank == OneOrMoreDimensions) return actualValueRank >= 1;
        return false;
    }
}

public class TypeInfo : IFormattable
{
    public TypeInfo() { BuiltInType = BuiltInType.Null; ValueRank = ValueRanks.Any; }
    public TypeInfo(BuiltInType builtInType, int valueRank) { BuiltInType = builtInType; ValueRank = valueRank; }
    public BuiltInType BuiltInType { get; }
    public int ValueRank { get; }
    public static readonly TypeInfo Unknown = new TypeInfo();

    public static class Scalars
    {
        public static readonly TypeInfo Boolean = new TypeInfo(BuiltInType.Boolean, ValueRanks.Scalar), SByte = new TypeInfo(BuiltInType.SByte, ValueRanks.Scalar),
            Byte = new TypeInfo(BuiltInType.Byte, ValueRanks.Scalar), Int16 = new TypeInfo(BuiltInType.Int16, ValueRanks.Scalar), UInt16 = new TypeInfo(BuiltInType.UInt16, ValueRanks.Scalar),
            Int32 = new TypeInfo(BuiltInType.Int32, ValueRanks.Scalar), UInt32 = new TypeInfo(BuiltInType.UInt32, ValueRanks.Scalar), Int64 = new TypeInfo(BuiltInType.Int64, ValueRanks.Scalar),
            UInt64 = new TypeInfo(BuiltInType.UInt64, ValueRanks.Scalar), Float = new TypeInfo(BuiltInType.Float, ValueRanks.Scalar), Double = new TypeInfo(BuiltInType.Double, ValueRanks.Scalar),
            String = new TypeInfo(BuiltInType.String, ValueRanks.Scalar), DateTime = new TypeInfo(BuiltInType.DateTime, ValueRanks.Scalar), Guid = new TypeInfo(BuiltInType.Guid, ValueRanks.Scalar),
            ByteString = new TypeInfo(BuiltInType.ByteString, ValueRanks.Scalar), XmlElement = new TypeInfo(BuiltInType.XmlElement, ValueRanks.Scalar),
            NodeId = new TypeInfo(BuiltInType.NodeId, ValueRanks.Scalar), ExpandedNodeId = new TypeInfo(BuiltInType.ExpandedNodeId, ValueRanks.Scalar),
            StatusCode = new TypeInfo(BuiltInType.StatusCode, ValueRanks.Scalar), QualifiedName = new TypeInfo(BuiltInType.QualifiedName, ValueRanks.Scalar),
            LocalizedText = new TypeInfo(BuiltInType.LocalizedText, ValueRanks.Scalar), ExtensionObject = new TypeInfo(BuiltInType.ExtensionObject, ValueRanks.Scalar),
            DataValue = new TypeInfo(BuiltInType.DataValue, ValueRanks.Scalar), Variant = new TypeInfo(BuiltInType.Variant, ValueRanks.Scalar),
            DiagnosticInfo = new TypeInfo(BuiltInType.DiagnosticInfo, ValueRanks.Scalar), Enumeration = new TypeInfo(BuiltInType.Enumeration, ValueRanks.Scalar);
    }
    public static class Arrays
    {
        public static readonly TypeInfo Boolean = new TypeInfo(BuiltInType.Boolean, ValueRanks.OneDimension), SByte = new TypeInfo(BuiltInType.SByte, ValueRanks.OneDimension),
            Byte = new TypeInfo(BuiltInType.Byte, ValueRanks.OneDimension), Int16 = new TypeInfo(BuiltInType.Int16, ValueRanks.OneDimension), UInt16 = new TypeInfo(BuiltInType.UInt16, ValueRanks.OneDimension),
            Int32 = new TypeInfo(BuiltInType.Int32, ValueRanks.OneDimension), UInt32 = new TypeInfo(BuiltInType.UInt32, ValueRanks.OneDimension), Int64 = new TypeInfo(BuiltInType.Int64, ValueRanks.OneDimension),
            UInt64 = new TypeInfo(BuiltInType.UInt64, ValueRanks.OneDimension), Float = new TypeInfo(BuiltInType.Float, ValueRanks.OneDimension), Double = new TypeInfo(BuiltInType.Double, ValueRanks.OneDimension),
            String = new TypeInfo(BuiltInType.String, ValueRanks.OneDimension), DateTime = new TypeInfo(BuiltInType.DateTime, ValueRanks.OneDimension), Guid = new TypeInfo(BuiltInType.Guid, ValueRanks.OneDimension),
            ByteString = new TypeInfo(BuiltInType.ByteString, ValueRanks.OneDimension), XmlElement = new TypeInfo(BuiltInType.XmlElement, ValueRanks.OneDimension),
            NodeId = new TypeInfo(BuiltInType.NodeId, ValueRanks.OneDimension), ExpandedNodeId = new TypeInfo(BuiltInType.ExpandedNodeId, ValueRanks.OneDimension),
            StatusCode = new TypeInfo(BuiltInType.StatusCode, ValueRanks.OneDimension), QualifiedName = new TypeInfo(BuiltInType.QualifiedName, ValueRanks.OneDimension),
            LocalizedText = new TypeInfo(BuiltInType.LocalizedText, ValueRanks.OneDimension), ExtensionObject = new TypeInfo(BuiltInType.ExtensionObject, ValueRanks.OneDimension),
            DataValue = new TypeInfo(BuiltInType.DataValue, ValueRanks.OneDimension), Variant = new TypeInfo(BuiltInType.Variant, ValueRanks.OneDimension),
            DiagnosticInfo = new TypeInfo(BuiltInType.DiagnosticInfo, ValueRanks.OneDimension), Enumeration = new TypeInfo(BuiltInType.Enumeration, ValueRanks.OneDimension);
    }

    public static BuiltInType GetBuiltInType(Type type)
    {
        if (type == null) return BuiltInType.Null;
        if (type.IsEnum) return BuiltInType.Enumeration;
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: return BuiltInType.Boolean;
            case TypeCode.SByte: return BuiltInType.SByte;
            case TypeCode.Byte: return BuiltInType.Byte;
            case TypeCode.Int16: return BuiltInType.Int16;
            case TypeCode.UInt16: return BuiltInType.UInt16;
            case TypeCode.Int32: return BuiltInType.Int32;
            case TypeCode.UInt32: return BuiltInType.UInt32;
            case TypeCode.Int64: return BuiltInType.Int64;
            case TypeCode.UInt64: return BuiltInType.UInt64;
            case TypeCode.Single: return BuiltInType.Float;
            case TypeCode.Double: return BuiltInType.Double;
            case TypeCode.String: return BuiltInType.String;
            case TypeCode.DateTime: return BuiltInType.DateTime;
        }
        if (type == typeof(Guid) || type == typeof(Uuid)) return BuiltInType.Guid;
        if (type == typeof(byte[])) return BuiltInType.ByteString;
        if (typeof(XmlElement).IsAssignableFrom(type)) return BuiltInType.XmlElement;
        if (type == typeof(NodeId)) return BuiltInType.NodeId;
        if (type == typeof(ExpandedNodeId)) return BuiltInType.ExpandedNodeId;
        if (type == typeof(StatusCode)) return BuiltInType.StatusCode;
        if (type == typeof(QualifiedName)) return BuiltInType.QualifiedName;
        if (type == typeof(LocalizedText)) return BuiltInType.LocalizedText;
        if (type == typeof(ExtensionObject) || typeof(IEncodeable).IsAssignableFrom(type)) return BuiltInType.ExtensionObject;
        if (type == typeof(DataValue)) return BuiltInType.DataValue;
        if (type == typeof(Variant) || type == typeof(object)) return BuiltInType.Variant;
        if (type == typeof(DiagnosticInfo)) return BuiltInType.DiagnosticInfo;
        return BuiltInType.Null;
    }

    public static TypeInfo Construct(object value)
    {
        if (value == null) return Unknown;
        if (value is Matrix m) return new TypeInfo(m.TypeInfo.BuiltInType, m.Dimensions.Length);
        Type type = value.GetType();
        if (type == typeof(byte[])) return Scalars.ByteString;
        if (value is Array array)
        {
            Type et = type.GetElementType();
            if (et == typeof(object)) return new TypeInfo(BuiltInType.Variant, array.Rank);
            var bt = GetBuiltInType(et);
            return bt == BuiltInType.Null ? Unknown : new TypeInfo(bt == BuiltInType.Enumeration ? BuiltInType.Int32 : bt, array.Rank);
        }
        if (value is IList list && type.IsGenericType)
        {
            var bt = GetBuiltInType(type.GetGenericArguments()[0]);
            return bt == BuiltInType.Null ? Unknown : new TypeInfo(bt, ValueRanks.OneDimension);
        }
        if (value is IList && type.BaseType != null && type.BaseType.IsGenericType)
        {
            var bt = GetBuiltInType(type.BaseType.GetGenericArguments()[0]);
            return bt == BuiltInType.Null ? Unknown : new TypeInfo(bt, ValueRanks.OneDimension);
        }
        var b = GetBuiltInType(type);
        if (b == BuiltInType.Enumeration) return Scalars.Int32;
        return b == BuiltInType.Null ? Unknown : new TypeInfo(b, ValueRanks.Scalar);
    }
    public static TypeInfo IsInstanceOfDataType(object value, NodeId expectedDataTypeId, int expectedValueRank, NamespaceTable namespaceUris, ITypeTable typeTree)
    {
        var typeInfo = Construct(value);
        if (typeInfo.BuiltInType == BuiltInType.Null) return value == null ? typeInfo : null;
        if (!ValueRanks.IsValid(typeInfo.ValueRank, expectedValueRank)) return null;
        if (NodeId.IsNull(expectedDataTypeId) || expectedDataTypeId == DataTypeIds.BaseDataType) return typeInfo;
        BuiltInType expected = GetBuiltInType(expectedDataTypeId);
        if (expected == BuiltInType.Null || expected == BuiltInType.Variant || expected == typeInfo.BuiltInType) return typeInfo;
        if (expected == BuiltInType.Number && typeInfo.BuiltInType >= BuiltInType.SByte && typeInfo.BuiltInType <= BuiltInType.Double) return typeInfo;
        if (expected == BuiltInType.Integer && (typeInfo.BuiltInType == BuiltInType.SByte || typeInfo.BuiltInType == BuiltInType.Int16 || typeInfo.BuiltInType == BuiltInType.Int32 || typeInfo.BuiltInType == BuiltInType.Int64)) return typeInfo;
        if (expected == BuiltInType.UInteger && (typeInfo.BuiltInType == BuiltInType.Byte || typeInfo.BuiltInType == BuiltInType.UInt16 || typeInfo.BuiltInType == BuiltInType.UInt32 || typeInfo.BuiltInType == BuiltInType.UInt64)) return typeInfo;
        if (expected == BuiltInType.Enumeration && typeInfo.BuiltInType == BuiltInType.Int32) return typeInfo;
        if (expected == BuiltInType.ByteString && typeInfo.BuiltInType == BuiltInType.Byte && typeInfo.ValueRank == ValueRanks.OneDimension) return typeInfo;
        return null;
    }
    public static BuiltInType GetBuiltInType(NodeId datatypeId)
    {
        if (datatypeId == null || datatypeId.NamespaceIndex != 0 || datatypeId.IdType != IdType.Numeric) return BuiltInType.Null;
        uint id = (uint)datatypeId.Identifier;
        if (id <= 29) return (BuiltInType)id;
        switch (id)
        {
            case 290: return BuiltInType.Double;   // Duration
            case 294: return BuiltInType.DateTime; // UtcTime
            case 295: return BuiltInType.String;   // LocaleId
            case 289: return BuiltInType.UInt32;   // Counter
            case 11737: return BuiltInType.String; // NormalizedString etc.
            case 12877: case 12878: case 12879: case 12880: case 12881: return BuiltInType.String;
            case 311: return BuiltInType.UInt32;   // IntegerId
            case 256: return BuiltInType.String;   // NumericRange
        }
        return BuiltInType.Null;
    }
    public static BuiltInType GetBuiltInType(NodeId datatypeId, ITypeTable typeTree) => GetBuiltInType(datatypeId);
    public static bool IsNumericType(BuiltInType builtInType) => builtInType >= BuiltInType.SByte && builtInType <= BuiltInType.Double || builtInType == BuiltInType.Number || builtInType == BuiltInType.Integer || builtInType == BuiltInType.UInteger || builtInType == BuiltInType.Enumeration;
    public static NodeId GetDataTypeId(TypeInfo typeInfo) => typeInfo == null || typeInfo.BuiltInType == BuiltInType.Null ? NodeId.Null : new NodeId((uint)typeInfo.BuiltInType);
    public static NodeId GetDataTypeId(object value) => GetDataTypeId(Construct(value));
    public static NodeId GetDataTypeId(Type type) => new NodeId((uint)GetBuiltInType(type));
    public static int GetValueRank(object value) => Construct(value).ValueRank;
    public static Type GetSystemType(BuiltInType builtInType, int valueRank)
    {
        Type t;
        switch (builtInType)
        {
            case BuiltInType.Boolean: t = typeof(bool); break;
            case BuiltInType.SByte: t = typeof(sbyte); break;
            case BuiltInType.Byte: t = typeof(byte); break;
            case BuiltInType.Int16: t = typeof(short); break;
            case BuiltInType.UInt16: t = typeof(ushort); break;
            case BuiltInType.Int32: case BuiltInType.Enumeration: t = typeof(int); break;
            case BuiltInType.UInt32: t = typeof(uint); break;
            case BuiltInType.Int64: t = typeof(long); break;
            case BuiltInType.UInt64: t = typeof(ulong); break;
            case BuiltInType.Float: t = typeof(float); break;
            case BuiltInType.Double: t = typeof(double); break;
            case BuiltInType.String: t = typeof(string); break;
            case BuiltInType.DateTime: t = typeof(DateTime); break;
            case BuiltInType.Guid: t = typeof(Uuid); break;
            case BuiltInType.ByteString: t = typeof(byte[]); break;
            case BuiltInType.XmlElement: t = typeof(XmlElement); break;
            case BuiltInType.NodeId: t = typeof(NodeId); break;
            case BuiltInType.ExpandedNodeId: t = typeof(ExpandedNodeId); break;
            case BuiltInType.StatusCode: t = typeof(StatusCode); break;
            case BuiltInType.QualifiedName: t = typeof(QualifiedName); break;
            case BuiltInType.LocalizedText: t = typeof(LocalizedText); break;
            case BuiltInType.ExtensionObject: t = typeof(ExtensionObject); break;
            case BuiltInType.DataValue: t = typeof(DataValue); break;
            case BuiltInType.Variant: t = typeof(Variant); break;
            case BuiltInType.DiagnosticInfo: t = typeof(DiagnosticInfo); break;
            default: t = typeof(object); break;
        }
        if (valueRank == ValueRanks.Scalar || valueRank == ValueRanks.Any || valueRank == ValueRanks.ScalarOrOneDimension) return t;
        return valueRank <= 1 ? t.MakeArrayType() : t.MakeArrayType(valueRank);
    }
    public static Type GetSystemType(NodeId datatypeId, IEncodeableFactory factory)
    {
        var bt = GetBuiltInType(datatypeId);
        if (bt != BuiltInType.Null) return GetSystemType(bt, ValueRanks.Scalar);
        return factory?.GetSystemType(datatypeId);
    }
    public static object GetDefaultValue(BuiltInType type)
    {
        var t = GetSystemType(type, ValueRanks.Scalar);
        if (type == BuiltInType.String) return null;
        if (type == BuiltInType.NodeId) return NodeId.Null;
        if (type == BuiltInType.QualifiedName) return QualifiedName.Null;
        if (type == BuiltInType.LocalizedText) return LocalizedText.Null;
        return t.IsValueType ? Activator.CreateInstance(t) : null;
    }
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider) => ValueRank >= 0 ? BuiltInType + "[]" : BuiltInType.ToString();
    public override bool Equals(object obj) => obj is TypeInfo t && t.BuiltInType == BuiltInType && t.ValueRank == ValueRank;
    public override int GetHashCode() => (int)BuiltInType * 31 + ValueRank;
}

public struct Variant : IFormattable, IEquatable<Variant>, ICloneable
{
    private object m_value;
    private TypeInfo m_typeInfo;

    public Variant(object value) { m_value = null; m_typeInfo = null; Set(value, null); }
    public Variant(object value, TypeInfo typeInfo) { m_value = null; m_typeInfo = null; Set(value, typeInfo); }
    public Variant(Variant value) { m_value = value.m_value; m_typeInfo = value.m_typeInfo; }

    public static readonly Variant Null = new Variant();

    public object Value { get => m_value; set => Set(value, null); }
    public TypeInfo TypeInfo => m_typeInfo;

    private void Set(object value, TypeInfo typeInfo)
    {
        if (value is Variant v) { m_value = v.m_value; m_typeInfo = v.m_typeInfo; return; }
        if (value is Guid g) value = new Uuid(g);
        if (value is IEncodeable enc) value = new ExtensionObject(enc);
        if (value is Enum e) value = Convert.ToInt32(e, CultureInfo.InvariantCulture);
        if (value is Array arr && !(value is byte[]) && arr.Rank == 1)
        {
            Type et = value.GetType().GetElementType();
            if (et == typeof(Guid)) value = arr.Cast<Guid>().Select(x => new Uuid(x)).ToArray();
            else if (et.IsEnum) value = arr.Cast<object>().Select(x => Convert.ToInt32(x, CultureInfo.InvariantCulture)).ToArray();
            else if (typeof(IEncodeable).IsAssignableFrom(et)) value = arr.Cast<IEncodeable>().Select(x => new ExtensionObject(x)).ToArray();
        }
        else if (value is Array marr && marr.Rank > 1)
        {
            value = new Matrix(marr, TypeInfo.Construct(marr).BuiltInType);
        }
        else if (value is IList list && !(value is Array))
        {
            // collections (StringCollection etc.) are held as arrays
            Type et = value.GetType().IsGenericType ? value.GetType().GetGenericArguments()[0] : value.GetType().BaseType?.GetGenericArguments().FirstOrDefault();
            if (et != null)
            {
                var a = Array.CreateInstance(et, list.Count);
                list.CopyTo(a, 0);
                Set(a, typeInfo);
                return;
            }
        }
        m_value = value;
        m_typeInfo = typeInfo ?? TypeInfo.Construct(value);
        if (value == null) m_typeInfo = null;
    }

    public static bool operator ==(Variant a, Variant b) => a.Equals(b);
    public static bool operator !=(Variant a, Variant b) => !a.Equals(b);
    public bool Equals(Variant other) => Utils.IsEqual(m_value, other.m_value);
    public override bool Equals(object obj) => obj is Variant v ? Equals(v) : Utils.IsEqual(m_value, obj);
    public override int GetHashCode() => m_value?.GetHashCode() ?? 0;
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider)
    {
        if (m_value == null) return "(null)";
        if (m_value is byte[] b) return BitConverter.ToString(b).Replace("-", "");
        if (m_value is Array a) return "{" + string.Join("|", a.Cast<object>().Select(x => Convert.ToString(x, formatProvider))) + "}";
        return m_value is IFormattable f ? f.ToString(format, formatProvider) : m_value.ToString();
    }
    public object Clone() => new Variant(Utils.Clone(m_value), m_typeInfo);

    public static implicit operator Variant(bool v) => new Variant((object)v);
    public static implicit operator Variant(sbyte v) => new Variant((object)v);
    public static implicit operator Variant(byte v) => new Variant((object)v);
    public static implicit operator Variant(short v) => new Variant((object)v);
    public static implicit operator Variant(ushort v) => new Variant((object)v);
    public static implicit operator Variant(int v) => new Variant((object)v);
    public static implicit operator Variant(uint v) => new Variant((object)v);
    public static implicit operator Variant(long v) => new Variant((object)v);
    public static implicit operator Variant(ulong v) => new Variant((object)v);
    public static implicit operator Variant(float v) => new Variant((object)v);
    public static implicit operator Variant(double v) => new Variant((object)v);
    public static implicit operator Variant(string v) => new Variant((object)v);
    public static implicit operator Variant(DateTime v) => new Variant((object)v);
    public static implicit operator Variant(Guid v) => new Variant((object)v);
    public static implicit operator Variant(Uuid v) => new Variant((object)v);
    public static implicit operator Variant(byte[] v) => new Variant((object)v);
    public static implicit operator Variant(NodeId v) => new Variant((object)v);
    public static implicit operator Variant(ExpandedNodeId v) => new Variant((object)v);
    public static implicit operator Variant(StatusCode v) => new Variant((object)v);
    public static implicit operator Variant(QualifiedName v) => new Variant((object)v);
    public static implicit operator Variant(LocalizedText v) => new Variant((object)v);
    public static implicit operator Variant(ExtensionObject v) => new Variant((object)v);
    public static implicit operator Variant(DataValue v) => new Variant((object)v);
    public static implicit operator Variant(XmlElement v) => new Variant((object)v);
}

public class DataValue : IFormattable, ICloneable
{
    private Variant m_value;
    public DataValue() { }
    public DataValue(Variant value) { m_value = value; }
    public DataValue(Variant value, StatusCode statusCode) { m_value = value; StatusCode = statusCode; }
    public DataValue(Variant value, StatusCode statusCode, DateTime sourceTimestamp) : this(value, statusCode) { SourceTimestamp = sourceTimestamp; }
    public DataValue(Variant value, StatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp) : this(value, statusCode, sourceTimestamp) { ServerTimestamp = serverTimestamp; }
    public DataValue(StatusCode statusCode) { StatusCode = statusCode; }
    public DataValue(StatusCode statusCode, DateTime serverTimestamp) { StatusCode = statusCode; ServerTimestamp = serverTimestamp; }
    public DataValue(DataValue value)
    {
        if (value == null) return;
        m_value = value.m_value; StatusCode = value.StatusCode; SourceTimestamp = value.SourceTimestamp; SourcePicoseconds = value.SourcePicoseconds;
        ServerTimestamp = value.ServerTimestamp; ServerPicoseconds = value.ServerPicoseconds;
    }
    public object Value { get => m_value.Value; set => m_value = new Variant(value); }
    public Variant WrappedValue { get => m_value; set => m_value = value; }
    public StatusCode StatusCode { get; set; }
    public DateTime SourceTimestamp { get; set; }
    public ushort SourcePicoseconds { get; set; }
    public DateTime ServerTimestamp { get; set; }
    public ushort ServerPicoseconds { get; set; }
    public static bool IsGood(DataValue value) => value != null && StatusCode.IsGood(value.StatusCode);
    public static bool IsBad(DataValue value) => value == null || StatusCode.IsBad(value.StatusCode);
    public static bool IsNotBad(DataValue value) => value != null && StatusCode.IsNotBad(value.StatusCode);
    public static bool IsUncertain(DataValue value) => value != null && StatusCode.IsUncertain(value.StatusCode);
    public T GetValue<T>(T defaultValue) => Value is T t ? t : defaultValue;
    public override bool Equals(object obj)
        => obj is DataValue d && Utils.IsEqual(m_value.Value, d.m_value.Value) && StatusCode == d.StatusCode && SourceTimestamp == d.SourceTimestamp
           && SourcePicoseconds == d.SourcePicoseconds && ServerTimestamp == d.ServerTimestamp && ServerPicoseconds == d.ServerPicoseconds;
    public override int GetHashCode() => m_value.GetHashCode() ^ StatusCode.GetHashCode();
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider) => m_value.ToString(format, formatProvider);
    public virtual object Clone() => new DataValue(this) { WrappedValue = (Variant)m_value.Clone() };
    public new object MemberwiseClone() => base.MemberwiseClone();
}

public enum ExtensionObjectEncoding { None = 0, Binary = 1, Xml = 2, EncodeableObject = 3, Json = 4 }

public class ExtensionObject : IFormattable, ICloneable
{
    public ExtensionObject() { TypeId = ExpandedNodeId.Null; }
    public ExtensionObject(ExpandedNodeId typeId) { TypeId = typeId ?? ExpandedNodeId.Null; }
    public ExtensionObject(IEncodeable encodeable) { Body = encodeable; TypeId = encodeable?.TypeId ?? ExpandedNodeId.Null; }
    public ExtensionObject(object body) { Body = body; TypeId = (body as IEncodeable)?.TypeId ?? ExpandedNodeId.Null; }
    public ExtensionObject(ExpandedNodeId typeId, object body) { TypeId = typeId ?? ExpandedNodeId.Null; Body = body; }
    public ExtensionObject(ExtensionObject value) { TypeId = value?.TypeId ?? ExpandedNodeId.Null; Body = Utils.Clone(value?.Body); }

    public static readonly ExtensionObject Null = new ExtensionObject();
    public ExpandedNodeId TypeId { get; set; }
    public object Body { get; set; }
    public ExtensionObjectEncoding Encoding
    {
        get
        {
            switch (Body)
            {
                case null: return ExtensionObjectEncoding.None;
                case IEncodeable _: return ExtensionObjectEncoding.EncodeableObject;
                case byte[] _: return ExtensionObjectEncoding.Binary;
                case XmlElement _: return ExtensionObjectEncoding.Xml;
                case string _: return ExtensionObjectEncoding.Json;
            }
            return ExtensionObjectEncoding.None;
        }
    }
    public static bool IsNull(ExtensionObject extension) => extension == null || (extension.Body == null && NodeId.IsNull(extension.TypeId));
    public static IEncodeable ToEncodeable(ExtensionObject extension) => extension?.Body as IEncodeable;
    public static ExtensionObject[] ToArray(object source, Type elementType)
        => (source as IEnumerable)?.Cast<object>().Select(x => x as ExtensionObject ?? new ExtensionObject(x as IEncodeable)).ToArray();
    public static Array ToArray(ExtensionObject[] source, Type elementType)
    {
        if (source == null) return null;
        var result = Array.CreateInstance(elementType, source.Length);
        for (int i = 0; i < source.Length; i++) result.SetValue(source[i]?.Body, i);
        return result;
    }
    public override bool Equals(object obj)
    {
        if (!(obj is ExtensionObject e)) return false;
        if (ReferenceEquals(this, e)) return true;
        if (!Utils.IsEqual(TypeId, e.TypeId) && !(Body is IEncodeable)) return false;
        return Utils.IsEqual(Body, e.Body);
    }
    public override int GetHashCode() => Body?.GetHashCode() ?? TypeId?.GetHashCode() ?? 0;
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider) => Body == null ? "(null)" : Body is byte[] b ? "Byte[" + b.Length + "]" : Body.ToString();
    public virtual object Clone() => new ExtensionObject(this);
}

public class DiagnosticInfo : IFormattable, ICloneable
{
    public DiagnosticInfo() { SymbolicId = -1; NamespaceUri = -1; Locale = -1; LocalizedText = -1; }
    public int SymbolicId { get; set; }
    public int NamespaceUri { get; set; }
    public int Locale { get; set; }
    public int LocalizedText { get; set; }
    public string AdditionalInfo { get; set; }
    public StatusCode InnerStatusCode { get; set; }
    public DiagnosticInfo InnerDiagnosticInfo { get; set; }
    public bool IsNullDiagnosticInfo => SymbolicId == -1 && NamespaceUri == -1 && Locale == -1 && LocalizedText == -1 && AdditionalInfo == null && InnerStatusCode == StatusCodes.Good && InnerDiagnosticInfo == null;
    public static bool IsNull(DiagnosticInfo d) => d == null || d.IsNullDiagnosticInfo;
    public override bool Equals(object obj) => obj is DiagnosticInfo d && d.SymbolicId == SymbolicId && d.NamespaceUri == NamespaceUri && d.Locale == Locale
        && d.LocalizedText == LocalizedText && d.AdditionalInfo == AdditionalInfo && d.InnerStatusCode == InnerStatusCode && Utils.IsEqual(d.InnerDiagnosticInfo, InnerDiagnosticInfo);
    public override int GetHashCode() => SymbolicId ^ (AdditionalInfo?.GetHashCode() ?? 0);
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider) => AdditionalInfo ?? string.Empty;
    public object Clone() { var c = (DiagnosticInfo)MemberwiseClone(); c.InnerDiagnosticInfo = (DiagnosticInfo)InnerDiagnosticInfo?.Clone(); return c; }
}

public class Matrix : ICloneable, IFormattable
{
    public Matrix(Array value, BuiltInType builtInType)
    {
        TypeInfo = new TypeInfo(builtInType, value.Rank);
        Dimensions = new int[value.Rank];
        for (int i = 0; i < value.Rank; i++) Dimensions[i] = value.GetLength(i);
        var flat = Array.CreateInstance(value.GetType().GetElementType(), value.Length);
        int k = 0;
        foreach (var x in value) flat.SetValue(x, k++);
        Elements = flat;
    }
    public Matrix(Array elements, BuiltInType builtInType, params int[] dimensions)
    {
        Elements = elements; Dimensions = dimensions; TypeInfo = new TypeInfo(builtInType, dimensions.Length);
        int n = 1; foreach (var d in dimensions) n *= d;
        if (n != elements.Length) throw new ArgumentException("The number of elements does not match the dimensions.");
    }
    public Array Elements { get; }
    public int[] Dimensions { get; }
    public TypeInfo TypeInfo { get; }
    public Array ToArray()
    {
        var result = Array.CreateInstance(Elements.GetType().GetElementType(), Dimensions);
        var idx = new int[Dimensions.Length];
        for (int i = 0; i < Elements.Length; i++)
        {
            int r = i;
            for (int d = Dimensions.Length - 1; d >= 0; d--) { idx[d] = r % Dimensions[d]; r /= Dimensions[d]; }
            result.SetValue(Elements.GetValue(i), idx);
        }
        return result;
    }
    public override bool Equals(object obj) => obj is Matrix m && Utils.IsEqual(m.Dimensions, Dimensions) && Utils.IsEqual(m.Elements, Elements);
    public override int GetHashCode() => Elements.Length;
    public object Clone() => new Matrix(Utils.Clone(Elements), TypeInfo.BuiltInType, (int[])Dimensions.Clone());
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider) => TypeInfo.BuiltInType + "[" + string.Join(",", Dimensions) + "]";
}
}
