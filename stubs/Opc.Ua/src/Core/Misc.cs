// Stand-in for the OPC UA .NET stack (not the real library): enumerations, well-known ids, numeric ranges,
// telemetry/trace hooks and the Utils helpers the callers use.
using System;
using System.Runtime.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Extensions.Logging;

namespace Opc.Ua
{
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum MessageSecurityMode { [EnumMember(Value = "Invalid_0")] Invalid = 0, [EnumMember(Value = "None_1")] None = 1, [EnumMember(Value = "Sign_2")] Sign = 2, [EnumMember(Value = "SignAndEncrypt_3")] SignAndEncrypt = 3 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum ApplicationType { [EnumMember(Value = "Server_0")] Server = 0, [EnumMember(Value = "Client_1")] Client = 1, [EnumMember(Value = "ClientAndServer_2")] ClientAndServer = 2, [EnumMember(Value = "DiscoveryServer_3")] DiscoveryServer = 3 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum UserTokenType { [EnumMember(Value = "Anonymous_0")] Anonymous = 0, [EnumMember(Value = "UserName_1")] UserName = 1, [EnumMember(Value = "Certificate_2")] Certificate = 2, [EnumMember(Value = "IssuedToken_3")] IssuedToken = 3 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum TimestampsToReturn { [EnumMember(Value = "Source_0")] Source = 0, [EnumMember(Value = "Server_1")] Server = 1, [EnumMember(Value = "Both_2")] Both = 2, [EnumMember(Value = "Neither_3")] Neither = 3, [EnumMember(Value = "Invalid_4")] Invalid = 4 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum BrowseDirection { [EnumMember(Value = "Forward_0")] Forward = 0, [EnumMember(Value = "Inverse_1")] Inverse = 1, [EnumMember(Value = "Both_2")] Both = 2, [EnumMember(Value = "Invalid_3")] Invalid = 3 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] [Flags] public enum BrowseResultMask : uint { [EnumMember(Value = "None_0")] None = 0, [EnumMember(Value = "ReferenceTypeId_1")] ReferenceTypeId = 1, [EnumMember(Value = "IsForward_2")] IsForward = 2, [EnumMember(Value = "NodeClass_4")] NodeClass = 4, [EnumMember(Value = "BrowseName_8")] BrowseName = 8, [EnumMember(Value = "DisplayName_16")] DisplayName = 16, [EnumMember(Value = "TypeDefinition_32")] TypeDefinition = 32, [EnumMember(Value = "All_63")] All = 63, [EnumMember(Value = "ReferenceTypeInfo_3")] ReferenceTypeInfo = 3, [EnumMember(Value = "TargetInfo_60")] TargetInfo = 60 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] [Flags] public enum NodeClass { [EnumMember(Value = "Unspecified_0")] Unspecified = 0, [EnumMember(Value = "Object_1")] Object = 1, [EnumMember(Value = "Variable_2")] Variable = 2, [EnumMember(Value = "Method_4")] Method = 4, [EnumMember(Value = "ObjectType_8")] ObjectType = 8, [EnumMember(Value = "VariableType_16")] VariableType = 16, [EnumMember(Value = "ReferenceType_32")] ReferenceType = 32, [EnumMember(Value = "DataType_64")] DataType = 64, [EnumMember(Value = "View_128")] View = 128 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum MonitoringMode { [EnumMember(Value = "Disabled_0")] Disabled = 0, [EnumMember(Value = "Sampling_1")] Sampling = 1, [EnumMember(Value = "Reporting_2")] Reporting = 2 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum DataChangeTrigger { [EnumMember(Value = "Status_0")] Status = 0, [EnumMember(Value = "StatusValue_1")] StatusValue = 1, [EnumMember(Value = "StatusValueTimestamp_2")] StatusValueTimestamp = 2 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum DeadbandType { [EnumMember(Value = "None_0")] None = 0, [EnumMember(Value = "Absolute_1")] Absolute = 1, [EnumMember(Value = "Percent_2")] Percent = 2 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum FilterOperator { [EnumMember(Value = "Equals_0")] Equals = 0, [EnumMember(Value = "IsNull_1")] IsNull = 1, [EnumMember(Value = "GreaterThan_2")] GreaterThan = 2, [EnumMember(Value = "LessThan_3")] LessThan = 3, [EnumMember(Value = "GreaterThanOrEqual_4")] GreaterThanOrEqual = 4, [EnumMember(Value = "LessThanOrEqual_5")] LessThanOrEqual = 5, [EnumMember(Value = "Like_6")] Like = 6, [EnumMember(Value = "Not_7")] Not = 7, [EnumMember(Value = "Between_8")] Between = 8, [EnumMember(Value = "InList_9")] InList = 9, [EnumMember(Value = "And_10")] And = 10, [EnumMember(Value = "Or_11")] Or = 11, [EnumMember(Value = "Cast_12")] Cast = 12, [EnumMember(Value = "InView_13")] InView = 13, [EnumMember(Value = "OfType_14")] OfType = 14, [EnumMember(Value = "RelatedTo_15")] RelatedTo = 15, [EnumMember(Value = "BitwiseAnd_16")] BitwiseAnd = 16, [EnumMember(Value = "BitwiseOr_17")] BitwiseOr = 17 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum StructureType { [EnumMember(Value = "Structure_0")] Structure = 0, [EnumMember(Value = "StructureWithOptionalFields_1")] StructureWithOptionalFields = 1, [EnumMember(Value = "Union_2")] Union = 2, [EnumMember(Value = "StructureWithSubtypedValues_3")] StructureWithSubtypedValues = 3, [EnumMember(Value = "UnionWithSubtypedValues_4")] UnionWithSubtypedValues = 4 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum PubSubState { [EnumMember(Value = "Disabled_0")] Disabled = 0, [EnumMember(Value = "Paused_1")] Paused = 1, [EnumMember(Value = "Operational_2")] Operational = 2, [EnumMember(Value = "Error_3")] Error = 3, [EnumMember(Value = "PreOperational_4")] PreOperational = 4 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum DataSetOrderingType { [EnumMember(Value = "Undefined_0")] Undefined = 0, [EnumMember(Value = "AscendingWriterId_1")] AscendingWriterId = 1, [EnumMember(Value = "AscendingWriterIdSingle_2")] AscendingWriterIdSingle = 2 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] public enum BrokerTransportQualityOfService { [EnumMember(Value = "NotSpecified_0")] NotSpecified = 0, [EnumMember(Value = "BestEffort_1")] BestEffort = 1, [EnumMember(Value = "AtLeastOnce_2")] AtLeastOnce = 2, [EnumMember(Value = "AtMostOnce_3")] AtMostOnce = 3, [EnumMember(Value = "ExactlyOnce_4")] ExactlyOnce = 4 }
public enum VariableCopyPolicy { CopyOnRead = 0, CopyOnWrite = 1, Always = 2, Never = 3 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] [Flags] public enum DataSetFieldContentMask : uint { [EnumMember(Value = "None_0")] None = 0, [EnumMember(Value = "StatusCode_1")] StatusCode = 1, [EnumMember(Value = "SourceTimestamp_2")] SourceTimestamp = 2, [EnumMember(Value = "ServerTimestamp_4")] ServerTimestamp = 4, [EnumMember(Value = "SourcePicoSeconds_8")] SourcePicoSeconds = 8, [EnumMember(Value = "ServerPicoSeconds_16")] ServerPicoSeconds = 16, [EnumMember(Value = "RawData_32")] RawData = 32, [EnumMember(Value = "SourcePicoseconds_8")] SourcePicoseconds = 8, [EnumMember(Value = "ServerPicoseconds_16")] ServerPicoseconds = 16 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] [Flags] public enum UadpNetworkMessageContentMask : uint { [EnumMember(Value = "None_0")] None = 0, [EnumMember(Value = "PublisherId_1")] PublisherId = 1, [EnumMember(Value = "GroupHeader_2")] GroupHeader = 2, [EnumMember(Value = "WriterGroupId_4")] WriterGroupId = 4, [EnumMember(Value = "GroupVersion_8")] GroupVersion = 8, [EnumMember(Value = "NetworkMessageNumber_16")] NetworkMessageNumber = 16, [EnumMember(Value = "SequenceNumber_32")] SequenceNumber = 32, [EnumMember(Value = "PayloadHeader_64")] PayloadHeader = 64, [EnumMember(Value = "Timestamp_128")] Timestamp = 128, [EnumMember(Value = "PicoSeconds_256")] PicoSeconds = 256, [EnumMember(Value = "DataSetClassId_512")] DataSetClassId = 512, [EnumMember(Value = "PromotedFields_1024")] PromotedFields = 1024 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] [Flags] public enum UadpDataSetMessageContentMask : uint { [EnumMember(Value = "None_0")] None = 0, [EnumMember(Value = "Timestamp_1")] Timestamp = 1, [EnumMember(Value = "PicoSeconds_2")] PicoSeconds = 2, [EnumMember(Value = "Status_4")] Status = 4, [EnumMember(Value = "MajorVersion_8")] MajorVersion = 8, [EnumMember(Value = "MinorVersion_16")] MinorVersion = 16, [EnumMember(Value = "SequenceNumber_32")] SequenceNumber = 32 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] [Flags] public enum JsonNetworkMessageContentMask : uint { [EnumMember(Value = "None_0")] None = 0, [EnumMember(Value = "NetworkMessageHeader_1")] NetworkMessageHeader = 1, [EnumMember(Value = "DataSetMessageHeader_2")] DataSetMessageHeader = 2, [EnumMember(Value = "SingleDataSetMessage_4")] SingleDataSetMessage = 4, [EnumMember(Value = "PublisherId_8")] PublisherId = 8, [EnumMember(Value = "DataSetClassId_16")] DataSetClassId = 16, [EnumMember(Value = "ReplyTo_32")] ReplyTo = 32, [EnumMember(Value = "WriterGroupName_64")] WriterGroupName = 64 }
[DataContract(Namespace = Namespaces.OpcUaXsd)] [Flags] public enum JsonDataSetMessageContentMask : uint { [EnumMember(Value = "None_0")] None = 0, [EnumMember(Value = "DataSetWriterId_1")] DataSetWriterId = 1, [EnumMember(Value = "MetaDataVersion_2")] MetaDataVersion = 2, [EnumMember(Value = "SequenceNumber_4")] SequenceNumber = 4, [EnumMember(Value = "Timestamp_8")] Timestamp = 8, [EnumMember(Value = "Status_16")] Status = 16, [EnumMember(Value = "MessageType_32")] MessageType = 32, [EnumMember(Value = "DataSetWriterName_64")] DataSetWriterName = 64, [EnumMember(Value = "FieldEncoding1_128")] FieldEncoding1 = 128, [EnumMember(Value = "PublisherId_256")] PublisherId = 256, [EnumMember(Value = "WriterGroupName_512")] WriterGroupName = 512, [EnumMember(Value = "MinorVersion_1024")] MinorVersion = 1024, [EnumMember(Value = "FieldEncoding2_2048")] FieldEncoding2 = 2048 }
[Flags] public enum CertificateValidationOptions { Default = 0, SuppressCertificateExpired = 1, SuppressHostNameInvalid = 2, SuppressRevocationStatusUnknown = 8, CheckRevocationStatusOnline = 16, CheckRevocationStatusOffine = 32, TreatAsInvalid = 64 }

public static class Attributes
{
    public const uint NodeId = 1, NodeClass = 2, BrowseName = 3, DisplayName = 4, Description = 5, WriteMask = 6, UserWriteMask = 7,
        IsAbstract = 8, Symmetric = 9, InverseName = 10, ContainsNoLoops = 11, EventNotifier = 12, Value = 13, DataType = 14, ValueRank = 15,
        ArrayDimensions = 16, AccessLevel = 17, UserAccessLevel = 18, MinimumSamplingInterval = 19, Historizing = 20, Executable = 21,
        UserExecutable = 22, DataTypeDefinition = 23, RolePermissions = 24, UserRolePermissions = 25, AccessRestrictions = 26, AccessLevelEx = 27;
    public static bool IsValid(uint attributeId) => attributeId >= NodeId && attributeId <= AccessLevelEx;
    public static string GetBrowseName(uint attributeId)
        => typeof(Attributes).GetFields().FirstOrDefault(f => f.IsLiteral && (uint)f.GetValue(null) == attributeId)?.Name ?? string.Empty;
    public static BuiltInType GetBuiltInType(uint attributeId)
    {
        switch (attributeId)
        {
            case NodeId: return BuiltInType.NodeId;
            case NodeClass: return BuiltInType.Int32;
            case BrowseName: return BuiltInType.QualifiedName;
            case DisplayName: case Description: case InverseName: return BuiltInType.LocalizedText;
            case WriteMask: case UserWriteMask: case ArrayDimensions: case AccessLevelEx: return BuiltInType.UInt32;
            case IsAbstract: case Symmetric: case ContainsNoLoops: case Historizing: case Executable: case UserExecutable: return BuiltInType.Boolean;
            case EventNotifier: case AccessLevel: case UserAccessLevel: return BuiltInType.Byte;
            case Value: return BuiltInType.Variant;
            case DataType: return BuiltInType.NodeId;
            case ValueRank: return BuiltInType.Int32;
            case MinimumSamplingInterval: return BuiltInType.Double;
            case DataTypeDefinition: case RolePermissions: case UserRolePermissions: return BuiltInType.ExtensionObject;
            case AccessRestrictions: return BuiltInType.UInt16;
        }
        return BuiltInType.Null;
    }
}

public static class AccessLevels
{
    public const byte None = 0, CurrentRead = 1, CurrentWrite = 2, CurrentReadOrWrite = 3, HistoryRead = 4, HistoryWrite = 8, SemanticChange = 16, StatusWrite = 32, TimestampWrite = 64;
}
public static class EventNotifiers { public const byte None = 0, SubscribeToEvents = 1, HistoryRead = 4, HistoryWrite = 8; }
public static class BrowseNames
{
    public const string DefaultSecurityKeyServices = "DefaultSecurityKeyServices";
    public const string EventNotifier = "EventNotifier";
    public const string NamespaceArray = "NamespaceArray";
    public const string Server = "Server";
    public const string Objects = "Objects";
    public const string EventId = "EventId", EventType = "EventType", SourceNode = "SourceNode", SourceName = "SourceName", Time = "Time",
        ReceiveTime = "ReceiveTime", Message = "Message", Severity = "Severity", InputArguments = "InputArguments", OutputArguments = "OutputArguments",
        WellKnownRole_Anonymous = "Anonymous", WellKnownRole_AuthenticatedUser = "AuthenticatedUser";
}

public static partial class ObjectIds
{
    public static readonly NodeId RootFolder = new NodeId(84u), ObjectsFolder = new NodeId(85u), TypesFolder = new NodeId(86u), ViewsFolder = new NodeId(87u),
        Server = new NodeId(2253u), ObjectTypesFolder = new NodeId(88u), VariableTypesFolder = new NodeId(89u), DataTypesFolder = new NodeId(90u);
}
public static partial class ObjectTypeIds
{
    public static readonly NodeId BaseObjectType = new NodeId(58u), FolderType = new NodeId(61u), ServerType = new NodeId(2004u),
        RsaSha256ApplicationCertificateType = new NodeId(ObjectTypes.RsaSha256ApplicationCertificateType), RsaMinApplicationCertificateType = new NodeId(ObjectTypes.RsaMinApplicationCertificateType), ApplicationCertificateType = new NodeId(ObjectTypes.ApplicationCertificateType),
        EccNistP256ApplicationCertificateType = new NodeId(23538u), EccNistP384ApplicationCertificateType = new NodeId(23539u);
}
public static class ObjectTypes
{
    public const uint RsaSha256ApplicationCertificateType = 12560, RsaMinApplicationCertificateType = 12559, ApplicationCertificateType = 12557;
}
public static partial class VariableIds
{
    public static readonly NodeId Server_NamespaceArray = new NodeId(2255u), Server_ServerArray = new NodeId(2254u), Server_ServerStatus = new NodeId(2256u),
        Server_ServerStatus_State = new NodeId(2259u), Server_ServerStatus_CurrentTime = new NodeId(2258u),
        Server_ServerCapabilities_OperationLimits_MaxNodesPerRead = new NodeId(11705u);
}
public static partial class VariableTypeIds
{
    public static readonly NodeId BaseVariableType = new NodeId(62u), BaseDataVariableType = new NodeId(63u), PropertyType = new NodeId(68u);
}
public static partial class ReferenceTypeIds
{
    public static readonly NodeId References = new NodeId(31u), NonHierarchicalReferences = new NodeId(32u), HierarchicalReferences = new NodeId(33u),
        HasChild = new NodeId(34u), Organizes = new NodeId(35u), HasEventSource = new NodeId(36u), HasModellingRule = new NodeId(37u),
        HasEncoding = new NodeId(38u), HasDescription = new NodeId(39u), HasTypeDefinition = new NodeId(40u), GeneratesEvent = new NodeId(41u),
        Aggregates = new NodeId(44u), HasSubtype = new NodeId(45u), HasProperty = new NodeId(46u), HasComponent = new NodeId(47u),
        HasNotifier = new NodeId(48u), HasOrderedComponent = new NodeId(49u);
}
public static partial class DataTypeIds
{
    public static readonly NodeId BaseDataType = new NodeId(24u), Boolean = new NodeId(1u), SByte = new NodeId(2u), Byte = new NodeId(3u), Int16 = new NodeId(4u),
        UInt16 = new NodeId(5u), Int32 = new NodeId(6u), UInt32 = new NodeId(7u), Int64 = new NodeId(8u), UInt64 = new NodeId(9u), Float = new NodeId(10u),
        Double = new NodeId(11u), String = new NodeId(12u), DateTime = new NodeId(13u), Guid = new NodeId(14u), ByteString = new NodeId(15u),
        XmlElement = new NodeId(16u), NodeId = new NodeId(17u), ExpandedNodeId = new NodeId(18u), StatusCode = new NodeId(19u),
        QualifiedName = new NodeId(20u), LocalizedText = new NodeId(21u), Structure = new NodeId(22u), DataValue = new NodeId(23u),
        DiagnosticInfo = new NodeId(25u), Number = new NodeId(26u), Integer = new NodeId(27u), UInteger = new NodeId(28u), Enumeration = new NodeId(29u),
        Duration = new NodeId(290u), UtcTime = new NodeId(294u), LocaleId = new NodeId(295u);
}
public static partial class MethodIds { }

public interface ITypeTable
{
    bool IsKnown(ExpandedNodeId typeId);
    NodeId FindSuperType(NodeId typeId);
    bool IsTypeOf(NodeId subTypeId, NodeId superTypeId);
}

public interface ISystemContext
{
    object SystemHandle { get; }
    NodeId SessionId { get; }
    IUserIdentity UserIdentity { get; }
    IList<string> PreferredLocales { get; }
    NamespaceTable NamespaceUris { get; }
    StringTable ServerUris { get; }
    ITypeTable TypeTable { get; }
    IEncodeableFactory EncodeableFactory { get; }
}

public interface IOperationContext
{
    NodeId SessionId { get; }
    IUserIdentity UserIdentity { get; }
    IList<string> PreferredLocales { get; }
}

public interface ITelemetryContext
{
    ILoggerFactory LoggerFactory { get; }
}

public abstract class TelemetryContextBase : ITelemetryContext
{
    protected TelemetryContextBase() : this(null) { }
    protected TelemetryContextBase(ILoggerFactory loggerFactory) { LoggerFactory = loggerFactory ?? Microsoft.Extensions.Logging.Abstractions.NullLoggerFactory.Instance; }
    public virtual ILoggerFactory LoggerFactory { get; }
}

internal sealed class NullTelemetryContext : TelemetryContextBase { public static readonly NullTelemetryContext Instance = new NullTelemetryContext(); }

public class TraceEventArgs : EventArgs
{
    public TraceEventArgs(int traceMask, string format, string message, Exception exception, object[] args)
    { TraceMask = traceMask; Format = format; Message = message; Exception = exception; Arguments = args; }
    public int TraceMask { get; }
    public string Format { get; }
    public string Message { get; }
    public Exception Exception { get; }
    public object[] Arguments { get; }
}

public class Tracing
{
    public static Tracing Instance { get; } = new Tracing();
    public event EventHandler<TraceEventArgs> TraceEventHandler;
    internal void Raise(TraceEventArgs e) => TraceEventHandler?.Invoke(this, e);
}

public struct NumericRange : IFormattable
{
    public NumericRange(int begin) : this(begin, -1) { }
    public NumericRange(int begin, int end) { Begin = begin; End = end; SubRanges = null; }
    public static readonly NumericRange Null = new NumericRange(-1, -1);
    public static NumericRange Empty => Null;
    public int Begin { get; set; }
    public int End { get; set; }
    public NumericRange[] SubRanges { get; set; }
    public int Dimensions => SubRanges?.Length ?? (Begin >= 0 ? 1 : 0);
    public int Count => Begin < 0 ? 0 : End < 0 ? 1 : End - Begin + 1;
    public bool IsNull => Begin < 0 && SubRanges == null;

    public static NumericRange Parse(string textToParse)
    {
        var r = Validate(textToParse, out NumericRange range);
        if (ServiceResult.IsBad(r)) throw new ServiceResultException(r);
        return range;
    }
    public static ServiceResult Validate(string textToParse, out NumericRange range)
    {
        range = Null;
        if (string.IsNullOrEmpty(textToParse)) return ServiceResult.Good;
        var parts = textToParse.Split(',');
        var subs = new NumericRange[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            var p = parts[i];
            int colon = p.IndexOf(':');
            if (colon < 0)
            {
                if (!int.TryParse(p, NumberStyles.None, CultureInfo.InvariantCulture, out int b)) return StatusCodes.BadIndexRangeInvalid;
                subs[i] = new NumericRange(b);
            }
            else
            {
                if (!int.TryParse(p.Substring(0, colon), NumberStyles.None, CultureInfo.InvariantCulture, out int b)
                    || !int.TryParse(p.Substring(colon + 1), NumberStyles.None, CultureInfo.InvariantCulture, out int e) || e <= b)
                    return StatusCodes.BadIndexRangeInvalid;
                subs[i] = new NumericRange(b, e);
            }
        }
        range = subs.Length == 1 ? subs[0] : new NumericRange(subs[0].Begin, subs[0].End) { SubRanges = subs };
        return ServiceResult.Good;
    }
    public StatusCode ApplyRange(ref object value)
    {
        if (IsNull || value == null) return StatusCodes.Good;
        if (SubRanges != null && SubRanges.Length > 1) return StatusCodes.BadIndexRangeInvalid;
        if (value is string s)
        {
            if (Begin >= s.Length) { value = null; return StatusCodes.BadIndexRangeNoData; }
            int n = Math.Min(Count, s.Length - Begin); value = s.Substring(Begin, n); return StatusCodes.Good;
        }
        if (value is Array a)
        {
            if (Begin >= a.Length) { value = null; return StatusCodes.BadIndexRangeNoData; }
            int n = Math.Min(Count, a.Length - Begin);
            var r = Array.CreateInstance(a.GetType().GetElementType(), n);
            Array.Copy(a, Begin, r, 0, n); value = r; return StatusCodes.Good;
        }
        if (value is IList list)
        {
            if (Begin >= list.Count) { value = null; return StatusCodes.BadIndexRangeNoData; }
            var arr = list.Cast<object>().Skip(Begin).Take(Count).ToArray(); value = arr; return StatusCodes.Good;
        }
        return StatusCodes.BadIndexRangeNoData;
    }
    public StatusCode UpdateRange(ref object dst, object src)
    {
        if (IsNull) { dst = src; return StatusCodes.Good; }
        if (!(dst is Array d) || !(src is Array s)) return StatusCodes.BadIndexRangeInvalid;
        if (s.Length != Count || Begin + Count > d.Length) return StatusCodes.BadIndexRangeNoData;
        var copy = (Array)d.Clone();
        Array.Copy(s, 0, copy, Begin, s.Length); dst = copy; return StatusCodes.Good;
    }
    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider)
    {
        if (SubRanges != null) return string.Join(",", SubRanges.Select(r => r.ToString()));
        if (Begin < 0) return string.Empty;
        return End < 0 ? Begin.ToString(CultureInfo.InvariantCulture) : Begin.ToString(CultureInfo.InvariantCulture) + ":" + End.ToString(CultureInfo.InvariantCulture);
    }
}

public static partial class Utils
{
    public const string UriSchemeOpcTcp = "opc.tcp";
    public const string UriSchemeHttps = "https";
    public const string UriSchemeOpcHttps = "opc.https";
    public static readonly string[] DiscoveryUrls = { "opc.tcp://{0}:4840", "https://{0}:4843", "http://{0}:52601/UADiscovery", "http://{0}/UADiscovery/Default.svc" };
    public static readonly DateTime TimeBase = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static class TraceMasks
    {
        public const int None = 0, Error = 1, Information = 2, StackTrace = 4, Service = 8, ServiceDetail = 16, Operation = 32, OperationDetail = 64,
            StartStop = 128, ExternalSystem = 256, Security = 512, All = 0x3FF;
    }
    public enum TraceOutput { Off = 0, FileOnly = 1, DebugAndFile = 2 }
    public static Tracing Tracing => Tracing.Instance;
    public static void Trace(int traceMask, string format, params object[] args)
        => Tracing.Instance.Raise(new TraceEventArgs(traceMask, format, args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args), null, args));
    public static void Trace(Exception e, string format, params object[] args)
        => Tracing.Instance.Raise(new TraceEventArgs(TraceMasks.Error, format, args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args), e, args));
    public static void Trace(string format, params object[] args) => Trace(TraceMasks.Information, format, args);

    public static string Format(string text, params object[] args) => string.Format(CultureInfo.InvariantCulture, text, args);

    public static bool IsEqual(object value1, object value2)
    {
        if (ReferenceEquals(value1, value2)) return true;
        if (value1 is Variant v1) value1 = v1.Value;
        if (value2 is Variant v2) value2 = v2.Value;
        if (value1 == null || value2 == null)
        {
            object other = value1 ?? value2;
            switch (other)
            {
                case null: return true;
                case NodeId n: return NodeId.IsNull(n);
                case ExpandedNodeId e: return e.IsNull;
                case QualifiedName q: return QualifiedName.IsNull(q);
                case LocalizedText l: return LocalizedText.IsNullOrEmpty(l);
                case ExtensionObject x: return ExtensionObject.IsNull(x);
                case ICollection c: return c.Count == 0 && !(c is Array);
            }
            return false;
        }
        if (value1 is IEncodeable e1) return value2 is IEncodeable e2 && e1.IsEqual(e2);
        if (value1 is System.Xml.XmlElement x1 && value2 is System.Xml.XmlElement x2) return x1.OuterXml == x2.OuterXml;
        if (value1 is DateTime d1 && value2 is DateTime d2) return d1.ToUniversalTime() == d2.ToUniversalTime() || d1 == d2;
        if (value1 is IEnumerable en1 && !(value1 is string) && value2 is IEnumerable en2 && !(value2 is string))
        {
            var a = en1.Cast<object>().ToList();
            var b = en2.Cast<object>().ToList();
            if (a.Count != b.Count) return false;
            for (int i = 0; i < a.Count; i++) if (!IsEqual(a[i], b[i])) return false;
            return true;
        }
        return value1.Equals(value2);
    }
    public static bool IsEqual(byte[] value1, byte[] value2)
    {
        if (ReferenceEquals(value1, value2)) return true;
        if (value1 == null || value2 == null) return (value1?.Length ?? 0) == 0 && (value2?.Length ?? 0) == 0;
        if (value1.Length != value2.Length) return false;
        for (int i = 0; i < value1.Length; i++) if (value1[i] != value2[i]) return false;
        return true;
    }

    public static object Clone(object value)
    {
        switch (value)
        {
            case null: return null;
            case string _: return value;
            case byte[] b: return b.Clone();
            case Array a:
                var r = (Array)a.Clone();
                if (!a.GetType().GetElementType().IsValueType)
                {
                    var idx = 0;
                    foreach (var x in a) { if (a.Rank == 1) r.SetValue(Clone(x), idx); idx++; }
                }
                return r;
            case System.Xml.XmlElement x: return x.CloneNode(true);
            case ICloneable c when !(value is NodeId) && !(value is ExpandedNodeId) && !(value is QualifiedName) && !(value is LocalizedText): return c.Clone();
        }
        return value;
    }
    public static T Clone<T>(T value) where T : class => (T)Clone((object)value);

    public static byte[] Append(params byte[][] arrays)
    {
        if (arrays == null) return Array.Empty<byte>();
        var ms = new MemoryStream();
        foreach (var a in arrays) if (a != null) ms.Write(a, 0, a.Length);
        return ms.ToArray();
    }

    public static Uri ParseUri(string uri) => Uri.TryCreate(uri, UriKind.Absolute, out var u) ? u : null;
    public static string ReplaceLocalhost(string uri, string hostname = null)
    {
        if (uri == null) return null;
        int i = uri.IndexOf("localhost", StringComparison.OrdinalIgnoreCase);
        return i < 0 ? uri : uri.Substring(0, i) + (hostname ?? GetHostName()) + uri.Substring(i + "localhost".Length);
    }
    public static string GetHostName() => Dns.GetHostName();
    public static string NormalizedIPAddress(string ipAddress)
    {
        if (IPAddress.TryParse(ipAddress, out var a) && a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6) return "[" + a + "]";
        return ipAddress;
    }
    public static string ReplaceSpecialFolderNames(string input)
    {
        if (string.IsNullOrEmpty(input) || input[0] != '%') return input;
        int end = input.IndexOf('%', 1);
        if (end < 0) return input;
        string name = input.Substring(1, end - 1);
        if (string.Equals(name, "LocalFolder", StringComparison.OrdinalIgnoreCase)) name = nameof(Environment.SpecialFolder.LocalApplicationData);
        string folder = Enum.TryParse(name, true, out Environment.SpecialFolder sf) ? Environment.GetFolderPath(sf) : Environment.GetEnvironmentVariable(name);
        return folder == null ? input : folder + input.Substring(end + 1);
    }
    public static string GetAbsoluteFilePath(string filePath, bool checkCurrentDirectory = true, bool throwOnError = true, bool createAlways = false, bool writable = false)
    {
        filePath = ReplaceSpecialFolderNames(filePath);
        if (string.IsNullOrEmpty(filePath)) return null;
        string full = Path.GetFullPath(filePath);
        if (File.Exists(full) || createAlways) return full;
        if (throwOnError) throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "File does not exist: {0}", filePath);
        return null;
    }
    public static string GetAbsoluteDirectoryPath(string dirPath, bool checkCurrentDirectory = true, bool throwOnError = true, bool createAlways = false)
    {
        dirPath = ReplaceSpecialFolderNames(dirPath);
        if (string.IsNullOrEmpty(dirPath)) return null;
        string full = Path.GetFullPath(dirPath);
        if (Directory.Exists(full)) return full;
        if (createAlways) { Directory.CreateDirectory(full); return full; }
        if (throwOnError) throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "Directory does not exist: {0}", dirPath);
        return null;
    }
    public static X509Certificate2Collection ParseCertificateChainBlob(ReadOnlyMemory<byte> certificateData, ITelemetryContext telemetry = null)
    {
        var result = new X509Certificate2Collection();
        byte[] data = certificateData.ToArray();
        int offset = 0;
        while (offset < data.Length)
        {
            int length = GetDerLength(data, offset);
            if (length <= 0 || offset + length > data.Length) length = data.Length - offset;
            var one = new byte[length];
            Array.Copy(data, offset, one, 0, length);
            result.Add(new X509Certificate2(one));
            offset += length;
        }
        return result;
    }
    private static int GetDerLength(byte[] data, int offset)
    {
        if (offset + 2 > data.Length || data[offset] != 0x30) return -1;
        int len = data[offset + 1];
        if (len < 0x80) return len + 2;
        int n = len & 0x7F;
        if (n > 4 || offset + 2 + n > data.Length) return -1;
        int value = 0;
        for (int i = 0; i < n; i++) value = (value << 8) | data[offset + 2 + i];
        return value + 2 + n;
    }
    public static bool IsSupportedCertificateType(NodeId certificateType)
        => certificateType == null || NodeId.IsNull(certificateType) || certificateType == ObjectTypeIds.RsaSha256ApplicationCertificateType
           || certificateType == ObjectTypeIds.RsaMinApplicationCertificateType || certificateType == ObjectTypeIds.ApplicationCertificateType;
}
}
