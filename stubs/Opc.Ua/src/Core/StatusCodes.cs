// Stand-in for the OPC UA .NET stack (not the real library): status codes and their symbolic names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Opc.Ua
{
public struct StatusCode : IEquatable<StatusCode>, IComparable, IFormattable
{
    public StatusCode(uint code) { Code = code; }
    public StatusCode(Exception e, uint defaultCode) { Code = e is ServiceResultException sre ? sre.StatusCode : defaultCode; }

    public uint Code { get; set; }
    public uint CodeBits => Code & 0xFFFF0000;
    public uint FlagBits => Code & 0x0000FFFF;
    public bool Overflow => (Code & 0x0080) != 0;
    public StatusCode SetCodeBits(uint bits) => new StatusCode((bits & 0xFFFF0000) | FlagBits);

    public static bool IsBad(StatusCode code) => (code.Code & 0x80000000) != 0;
    public static bool IsNotBad(StatusCode code) => (code.Code & 0x80000000) == 0;
    public static bool IsGood(StatusCode code) => (code.Code & 0xC0000000) == 0;
    public static bool IsNotGood(StatusCode code) => (code.Code & 0xC0000000) != 0;
    public static bool IsUncertain(StatusCode code) => (code.Code & 0x40000000) == 0x40000000 && (code.Code & 0x80000000) == 0;
    public static bool IsNotUncertain(StatusCode code) => !IsUncertain(code);

    public static implicit operator StatusCode(uint code) => new StatusCode(code);
    public static explicit operator uint(StatusCode code) => code.Code;
    public static bool operator ==(StatusCode a, StatusCode b) => a.Code == b.Code;
    public static bool operator !=(StatusCode a, StatusCode b) => a.Code != b.Code;
    public static bool operator ==(StatusCode a, uint b) => a.Code == b;
    public static bool operator !=(StatusCode a, uint b) => a.Code != b;
    public bool Equals(StatusCode other) => Code == other.Code;
    public override bool Equals(object obj) => obj is StatusCode s ? s.Code == Code : obj is uint u && u == Code;
    public override int GetHashCode() => (int)Code;
    public int CompareTo(object obj) => obj is StatusCode s ? Code.CompareTo(s.Code) : obj is uint u ? Code.CompareTo(u) : -1;

    public override string ToString() => ToString(null, null);
    public string ToString(string format, IFormatProvider formatProvider)
    {
        string name = StatusCodes.GetBrowseName(CodeBits);
        if (string.IsNullOrEmpty(name)) return string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", Code);
        return FlagBits != 0 ? string.Format(CultureInfo.InvariantCulture, "{0} [{1:X4}]", name, FlagBits) : name;
    }
    public static string LookupSymbolicId(uint code) => StatusCodes.GetBrowseName(code & 0xFFFF0000);
}

public static partial class StatusCodes
{
    public const uint Good = 0x00000000;
    public const uint Uncertain = 0x40000000;
    public const uint Bad = 0x80000000;
    public const uint BadApplicationSignatureInvalid = 0x80580000;
    public const uint BadCertificatePolicyCheckFailed = 0x81140000;
    public const uint BadDeadbandFilterInvalid = 0x808E0000;
    public const uint BadNotExecutable = 0x81110000;
    public const uint BadViewIdUnknown = 0x806B0000;
    public const uint BadTcpInternalError = 0x807D0000;
    public const uint BadUnexpectedError = 0x80010000;
    public const uint BadInternalError = 0x80020000;
    public const uint BadOutOfMemory = 0x80030000;
    public const uint BadResourceUnavailable = 0x80040000;
    public const uint BadCommunicationError = 0x80050000;
    public const uint BadEncodingError = 0x80060000;
    public const uint BadDecodingError = 0x80070000;
    public const uint BadEncodingLimitsExceeded = 0x80080000;
    public const uint BadUnknownResponse = 0x80090000;
    public const uint BadTimeout = 0x800A0000;
    public const uint BadServiceUnsupported = 0x800B0000;
    public const uint BadShutdown = 0x800C0000;
    public const uint BadServerNotConnected = 0x800D0000;
    public const uint BadServerHalted = 0x800E0000;
    public const uint BadNothingToDo = 0x800F0000;
    public const uint BadTooManyOperations = 0x80100000;
    public const uint BadDataTypeIdUnknown = 0x80110000;
    public const uint BadCertificateInvalid = 0x80120000;
    public const uint BadSecurityChecksFailed = 0x80130000;
    public const uint BadCertificateTimeInvalid = 0x80140000;
    public const uint BadCertificateHostNameInvalid = 0x80160000;
    public const uint BadCertificateUriInvalid = 0x80170000;
    public const uint BadCertificateUntrusted = 0x801A0000;
    public const uint BadCertificateRevocationUnknown = 0x801B0000;
    public const uint BadCertificateRevoked = 0x801D0000;
    public const uint BadUserAccessDenied = 0x801F0000;
    public const uint BadIdentityTokenInvalid = 0x80200000;
    public const uint BadIdentityTokenRejected = 0x80210000;
    public const uint BadSecureChannelIdInvalid = 0x80220000;
    public const uint BadInvalidTimestamp = 0x80230000;
    public const uint BadNonceInvalid = 0x80240000;
    public const uint BadSessionIdInvalid = 0x80250000;
    public const uint BadSessionClosed = 0x80260000;
    public const uint BadSessionNotActivated = 0x80270000;
    public const uint BadSubscriptionIdInvalid = 0x80280000;
    public const uint BadRequestHeaderInvalid = 0x802A0000;
    public const uint BadTimestampsToReturnInvalid = 0x802B0000;
    public const uint BadRequestCancelledByClient = 0x802C0000;
    public const uint GoodCompletesAsynchronously = 0x002E0000;
    public const uint GoodClamped = 0x00300000;
    public const uint BadNoCommunication = 0x80310000;
    public const uint BadWaitingForInitialData = 0x80320000;
    public const uint BadNodeIdInvalid = 0x80330000;
    public const uint BadNodeIdUnknown = 0x80340000;
    public const uint BadAttributeIdInvalid = 0x80350000;
    public const uint BadIndexRangeInvalid = 0x80360000;
    public const uint BadIndexRangeNoData = 0x80370000;
    public const uint BadDataEncodingInvalid = 0x80380000;
    public const uint BadDataEncodingUnsupported = 0x80390000;
    public const uint BadNotReadable = 0x803A0000;
    public const uint BadNotWritable = 0x803B0000;
    public const uint BadOutOfRange = 0x803C0000;
    public const uint BadNotSupported = 0x803D0000;
    public const uint BadNotFound = 0x803E0000;
    public const uint BadObjectDeleted = 0x803F0000;
    public const uint BadNotImplemented = 0x80400000;
    public const uint BadMonitoringModeInvalid = 0x80410000;
    public const uint BadMonitoredItemIdInvalid = 0x80420000;
    public const uint BadMonitoredItemFilterInvalid = 0x80430000;
    public const uint BadMonitoredItemFilterUnsupported = 0x80440000;
    public const uint BadFilterNotAllowed = 0x80450000;
    public const uint BadContinuationPointInvalid = 0x804A0000;
    public const uint BadNoContinuationPoints = 0x804B0000;
    public const uint BadReferenceTypeIdInvalid = 0x804C0000;
    public const uint BadBrowseDirectionInvalid = 0x804D0000;
    public const uint BadSecurityModeRejected = 0x80540000;
    public const uint BadSecurityPolicyRejected = 0x80550000;
    public const uint BadTooManySessions = 0x80560000;
    public const uint BadBrowseNameInvalid = 0x80600000;
    public const uint BadBrowseNameDuplicated = 0x80610000;
    public const uint UncertainReferenceOutOfServer = 0x406C0000;
    public const uint BadNoMatch = 0x806F0000;
    public const uint BadMaxAgeInvalid = 0x80700000;
    public const uint BadWriteNotSupported = 0x80730000;
    public const uint BadTypeMismatch = 0x80740000;
    public const uint BadMethodInvalid = 0x80750000;
    public const uint BadArgumentsMissing = 0x80760000;
    public const uint BadTooManySubscriptions = 0x80770000;
    public const uint BadTooManyPublishRequests = 0x80780000;
    public const uint BadNoSubscription = 0x80790000;
    public const uint BadSequenceNumberUnknown = 0x807A0000;
    public const uint BadMessageNotAvailable = 0x807B0000;
    public const uint BadTcpEndpointUrlInvalid = 0x80830000;
    public const uint BadRequestInterrupted = 0x80840000;
    public const uint BadRequestTimeout = 0x80850000;
    public const uint BadSecureChannelClosed = 0x80860000;
    public const uint BadConfigurationError = 0x80890000;
    public const uint BadNotConnected = 0x808A0000;
    public const uint BadInvalidArgument = 0x80AB0000;
    public const uint BadConnectionRejected = 0x80AC0000;
    public const uint BadDisconnect = 0x80AD0000;
    public const uint BadConnectionClosed = 0x80AE0000;
    public const uint BadInvalidState = 0x80AF0000;
    public const uint BadEndOfStream = 0x80B00000;
    public const uint BadNoDataAvailable = 0x80B10000;
    public const uint BadSyntaxError = 0x80B60000;
    public const uint BadRequestTooLarge = 0x80B80000;
    public const uint BadResponseTooLarge = 0x80B90000;
    public const uint BadTooManyArguments = 0x80E50000;
    public const uint BadCertificateChainIncomplete = 0x810D0000;

    private static Dictionary<uint, string> s_names;

    public static string GetBrowseName(uint code)
    {
        if (s_names == null)
        {
            var names = new Dictionary<uint, string>();
            foreach (FieldInfo field in typeof(StatusCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (field.IsLiteral && field.FieldType == typeof(uint) && !names.ContainsKey((uint)field.GetValue(null)))
                    names.Add((uint)field.GetValue(null), field.Name);
            s_names = names;
        }
        return s_names.TryGetValue(code & 0xFFFF0000, out var name) ? name : string.Empty;
    }

    public static uint GetIdentifier(string browseName)
    {
        FieldInfo field = typeof(StatusCodes).GetField(browseName ?? "", BindingFlags.Public | BindingFlags.Static);
        return field != null && field.FieldType == typeof(uint) ? (uint)field.GetValue(null) : 0;
    }

    public static IEnumerable<string> GetBrowseNames() { GetBrowseName(0); return s_names.Values; }
}
}
