// Stand-in for the OPC UA .NET stack (not the real library): ServiceResult and ServiceResultException.
using System;
using System.Globalization;
using System.Text;

namespace Opc.Ua
{
public class ServiceResult
{
    public ServiceResult(StatusCode code) : this(code, (string)null) { }
    public ServiceResult(StatusCode code, string additionalInfo) { StatusCode = code; AdditionalInfo = additionalInfo; SymbolicId = StatusCode.LookupSymbolicId(code.Code); }
    public ServiceResult(StatusCode code, LocalizedText localizedText) : this(code) { LocalizedText = localizedText; }
    public ServiceResult(StatusCode code, ServiceResult innerResult) : this(code) { InnerResult = innerResult; }
    public ServiceResult(StatusCode code, string symbolicId, string namespaceUri, LocalizedText localizedText) : this(code) { SymbolicId = symbolicId; NamespaceUri = namespaceUri; LocalizedText = localizedText; }
    public ServiceResult(StatusCode code, string symbolicId, string namespaceUri, LocalizedText localizedText, string additionalInfo, ServiceResult innerResult)
        : this(code, symbolicId, namespaceUri, localizedText) { AdditionalInfo = additionalInfo; InnerResult = innerResult; }
    public ServiceResult(StatusCode code, DiagnosticInfo diagnosticInfo, StringCollection stringTable) : this(code)
    {
        if (diagnosticInfo != null)
        {
            AdditionalInfo = diagnosticInfo.AdditionalInfo;
            if (stringTable != null && diagnosticInfo.LocalizedText >= 0 && diagnosticInfo.LocalizedText < stringTable.Count) LocalizedText = stringTable[diagnosticInfo.LocalizedText];
            if (diagnosticInfo.InnerDiagnosticInfo != null || diagnosticInfo.InnerStatusCode != StatusCodes.Good)
                InnerResult = new ServiceResult(diagnosticInfo.InnerStatusCode, diagnosticInfo.InnerDiagnosticInfo, stringTable);
        }
    }
    public ServiceResult(StatusCode code, int index, DiagnosticInfoCollection diagnosticInfos, StringCollection stringTable)
        : this(code, diagnosticInfos != null && index >= 0 && index < diagnosticInfos.Count ? diagnosticInfos[index] : null, stringTable) { }
    public ServiceResult(Exception e) : this(e, StatusCodes.BadUnexpectedError) { }
    public ServiceResult(Exception innerException, StatusCode code, LocalizedText localizedText) : this(code, localizedText)
    { if (innerException != null) InnerResult = new ServiceResult(innerException); }
    public ServiceResult(Exception e, uint defaultCode)
    {
        if (e is ServiceResultException sre)
        {
            StatusCode = sre.StatusCode; SymbolicId = sre.SymbolicId; NamespaceUri = sre.NamespaceUri; LocalizedText = sre.LocalizedText;
            AdditionalInfo = sre.AdditionalInfo; InnerResult = sre.InnerResult;
        }
        else
        {
            StatusCode = defaultCode; SymbolicId = StatusCode.LookupSymbolicId(defaultCode); LocalizedText = e?.Message; AdditionalInfo = e?.ToString();
        }
    }
    public ServiceResult(ServiceResult other) : this(other.StatusCode, other.SymbolicId, other.NamespaceUri, other.LocalizedText, other.AdditionalInfo, other.InnerResult) { }

    public static readonly ServiceResult Good = new ServiceResult(StatusCodes.Good);

    public StatusCode StatusCode { get; private set; }
    public uint Code => StatusCode.Code;
    public string SymbolicId { get; private set; }
    public string NamespaceUri { get; private set; }
    public LocalizedText LocalizedText { get; private set; }
    public string AdditionalInfo { get; private set; }
    public ServiceResult InnerResult { get; private set; }

    public static bool IsGood(ServiceResult status) => status == null || StatusCode.IsGood(status.StatusCode);
    public static bool IsNotGood(ServiceResult status) => status != null && StatusCode.IsNotGood(status.StatusCode);
    public static bool IsBad(ServiceResult status) => status != null && StatusCode.IsBad(status.StatusCode);
    public static bool IsNotBad(ServiceResult status) => status == null || StatusCode.IsNotBad(status.StatusCode);
    public static bool IsUncertain(ServiceResult status) => status != null && StatusCode.IsUncertain(status.StatusCode);
    public static ServiceResult Create(uint code, string format, params object[] args)
        => new ServiceResult(code, args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));
    public static ServiceResult Create(Exception e, uint defaultCode, string format, params object[] args)
        => new ServiceResult(e is ServiceResultException sre ? sre.StatusCode : (StatusCode)defaultCode, args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args)) { InnerResult = e == null ? null : new ServiceResult(e, defaultCode) };
    public static implicit operator ServiceResult(StatusCode code) => new ServiceResult(code);
    public static implicit operator ServiceResult(uint code) => new ServiceResult(code);

    public override string ToString()
    {
        var sb = new StringBuilder();
        sb.Append(string.IsNullOrEmpty(SymbolicId) ? string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", StatusCode.Code) : SymbolicId);
        if (!LocalizedText.IsNullOrEmpty(LocalizedText)) sb.Append(" '").Append(LocalizedText.Text).Append('\'');
        return sb.ToString();
    }
    public string ToLongString()
    {
        var sb = new StringBuilder(ToString());
        if (!string.IsNullOrEmpty(AdditionalInfo)) sb.AppendLine().Append(AdditionalInfo);
        if (InnerResult != null) sb.AppendLine().Append("===> ").Append(InnerResult.ToLongString());
        return sb.ToString();
    }
}

[Serializable]
public class ServiceResultException : Exception
{
    public ServiceResultException() : base("An unexpected error occurred.") { Result = new ServiceResult(StatusCodes.Bad); }
    public ServiceResultException(string message) : base(message) { Result = new ServiceResult(StatusCodes.Bad, message); }
    public ServiceResultException(string message, Exception e) : base(message, e) { Result = new ServiceResult(StatusCodes.Bad, message); }
    public ServiceResultException(Exception e, uint defaultCode) : base(e?.Message, e) { Result = new ServiceResult(e, defaultCode); }
    public ServiceResultException(uint statusCode) : base(GetMessage(statusCode, null)) { Result = new ServiceResult(statusCode); }
    public ServiceResultException(uint statusCode, string message) : base(GetMessage(statusCode, message)) { Result = new ServiceResult(statusCode, message); }
    public ServiceResultException(uint statusCode, Exception e) : base(GetMessage(statusCode, e?.Message), e) { Result = new ServiceResult(statusCode, e?.Message); }
    public ServiceResultException(uint statusCode, string message, Exception innerException) : base(GetMessage(statusCode, message), innerException) { Result = new ServiceResult(statusCode, message); }
    public ServiceResultException(ServiceResult status) : base(GetMessage(status)) { Result = status ?? new ServiceResult(StatusCodes.Bad); }
    public ServiceResultException(ServiceResult status, Exception e) : base(GetMessage(status), e) { Result = status ?? new ServiceResult(StatusCodes.Bad); }

    public ServiceResult Result { get; }
    public uint StatusCode => Result.StatusCode.Code;
    public string SymbolicId => Result.SymbolicId;
    public string NamespaceUri => Result.NamespaceUri;
    public LocalizedText LocalizedText => Result.LocalizedText;
    public string AdditionalInfo => Result.AdditionalInfo;
    public ServiceResult InnerResult => Result.InnerResult;

    private static string GetMessage(uint code, string message)
        => !string.IsNullOrEmpty(message) ? message : StatusCodes.GetBrowseName(code) is string name && name.Length > 0 ? name : string.Format(CultureInfo.InvariantCulture, "0x{0:X8}", code);
    private static string GetMessage(ServiceResult status)
        => status == null ? "Bad" : !LocalizedText.IsNullOrEmpty(status.LocalizedText) ? status.LocalizedText.Text : !string.IsNullOrEmpty(status.AdditionalInfo) ? status.AdditionalInfo : status.ToString();

    public static ServiceResultException Create(uint code, string format, params object[] args)
        => new ServiceResultException(code, args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));
    public static ServiceResultException Create(uint code, Exception e, string format, params object[] args)
        => new ServiceResultException(code, args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args), e);
    public static ServiceResultException Create(uint code, int index, DiagnosticInfoCollection diagnosticInfos, StringCollection stringTable)
        => new ServiceResultException(new ServiceResult(code, index, diagnosticInfos, stringTable));
    public static ServiceResultException Unexpected(string format, params object[] args)
        => Create(StatusCodes.BadUnexpectedError, format, args);
    public override string ToString() => GetType().FullName + ": " + Result.ToLongString() + Environment.NewLine + StackTrace;
}
}
