/*
 * Walks an exception chain from the outermost exception inward and attaches explanatory details
 * and generic diagnostics to one root exception, the last element of the reverse path.
 * ProcessError starts the recursion at depth zero. InternalProcessError first marks the current
 * exception through weak data, so an exception is handled once. It then sorts the exception by
 * error id, type or HRESULT into a set of flags and adds some specific advice along the way.
 * Finally it turns the flags into details, using the data-item lookup (server descriptor, machine
 * name, host, client objects) and the COM management state, and repeats for the inner exception so
 * every level adds to the same root.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Analysis;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.Analysis;
using BriviNex.EasyOpc.Engine;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.EasyOpc.Implementation.NetApi;

namespace BriviNex.EasyOpc.Implementation
{

/// <summary>
/// Enhances exceptions emitted by the client.
/// </summary>
internal static class ClientErrorEnhancement
{
    /// <summary>
    /// Processes the error.
    /// </summary>
    /// <param name="reverseExceptionPath">The reverse exception path.</param>
    /// <param name="getDataItemFunction">
    /// The get data item function, maps 'well-known' names to data items (e.g. "MachineName" ->
    /// "machine-name".
    /// </param>
    /// <param name="methodOrEventName">Name of the method or event where the exception occurred.</param>
    /// <param name="serverDescriptorValueAnalyzer">The server descriptor value analyzer.</param>
    // ReSharper disable once MemberCanBePrivate.Global
    public static bool ProcessError([ItemNotNull] [NotNull] FunctionalList<Exception> reverseExceptionPath,
        [NotNull] Func<object, object> getDataItemFunction, [NotNull] string methodOrEventName,
        [NotNull] ServerDescriptorValueAnalyzer serverDescriptorValueAnalyzer)
    {
        // Depth zero marks the outermost call; the note about user information in the server
        // descriptor is added only at that depth.
        return InternalProcessError(reverseExceptionPath, getDataItemFunction, methodOrEventName, 0,
            serverDescriptorValueAnalyzer);
    }

    private static bool InternalProcessError([ItemNotNull] [NotNull] FunctionalList<Exception> reverseExceptionPath,
        [NotNull] Func<object, object> getDataItemFunction, [NotNull] string methodOrEventName, int depth,
        [NotNull] ServerDescriptorValueAnalyzer serverDescriptorValueAnalyzer)
    {
        // The head of the path is the exception examined on this call, while the path's last
        // element receives every detail, so details from inner exceptions surface on the outer
        // one.
        var currentException = reverseExceptionPath.Head;

        // If already processed, exit early.
        var processedKey = typeof(ClientErrorEnhancement) + ".Processed";
        // When the marker cannot be added, the call returns false and adds nothing; the recursive
        // call below ignores that result.
        if (!currentException.WeakDataAdd(processedKey, true))
            return false;

        var rootException = reverseExceptionPath.Last();
        // Diagnostics from every branch are collected here and added once, de-duplicated by
        // descriptor Id, so two branches reporting the same check yield a single diagnostic.
        var genericDiagnostics = new List<GenericDiagnostic>();
        // Branches only set these flags; the sections after the switch turn each flag into text
        // once, so a category is reported at most once per exception even when several conditions
        // request it.
        var hasNativeClient = false;
        var hasComSecurityDetails = false;
        var hasGeneralMachineDetails = false;
        var hasExecutionBitness = false;
        var hasGeneralServerClassDetails = false;
        var hasServerDescriptorDiagnostics = false;
        var innerException = currentException.InnerException;

        var errorId = ExceptionExtension.GetErrorId(currentException);

        // A generic E_FAIL from either the Alarms and Events or the Data Access namespace carries
        // no specific cause.
        if ((errorId == "{http://opcfoundation.org/AlarmAndEvents/}E_FAIL.0xFFFFFFFF") ||
            (errorId == "{http://opcfoundation.org/DataAccess/}E_FAIL.0xFFFFFFFF"))
        {
            // For such a failure, an inner access-denied or connect-failed exception is treated as
            // a sign that the server descriptor itself may be wrong, so it is analyzed further
            // down.
            switch (innerException)
            {
                case Opc.AccessDeniedException _:
                case Opc.ConnectFailedException _:
                    hasServerDescriptorDiagnostics = true;
                    break;
            }
        }

        // Only the first matching case runs; exception types not listed here leave every flag
        // false and add only the generic and depth-zero details.
        switch (currentException)
        {
        case NetApiResultException netApiResultException:
        {
            // Matches only a two-level chain: a Data Access access-denied result whose own inner
            // exception is a DNS name-resolution failure, and only when a server descriptor is
            // available; its host is then checked as a DNS name.
            if (netApiResultException.InnerException is NetApiResultException dataAccessNetApiException &&
                dataAccessNetApiException.QualifiedName is var qualifiedName &&
                qualifiedName is not null && qualifiedName.Namespace == "http://opcfoundation.org/DataAccess/" &&
                qualifiedName.Name == "E_ACCESS_DENIED" &&
                dataAccessNetApiException.InnerException is System.Net.WebException webException &&
                webException.Status == System.Net.WebExceptionStatus.NameResolutionFailure &&
                getDataItemFunction("ServerDescriptor") is ServerDescriptor netApiServerDescriptor)
            {
                // DnsSafeHost is skipped when the descriptor has no Url, leaving no host
                // diagnostics.
                var serverHostString = netApiServerDescriptor.Url?.DnsSafeHost;
                if (serverHostString is not null)
                {
                    genericDiagnostics.AddRange(DnsComputerNameValueAnalyzer.Instance.Analyze(serverHostString));
                }
            }

            break;
        }

        case System.Runtime.InteropServices.ExternalException externalException:
        {
            // Remove the internal message from server internals.

            var lines = externalException.Message?.SplitToLines(true);
            // Drops a repeated header: lines "A", "", "A", "B" become "A" and "B", because the
            // first line and the blank line duplicate what follows; messages with fewer than three
            // lines are left alone.
            if (
                lines is not null &&
                lines.Length >= 3 && lines[2] == lines[0] && string.IsNullOrEmpty(lines[1])
            )
            {
                externalException.SetInternalMessage(
                    string.Join(Environment.NewLine, lines.Skip(2)));
            }

            // HResult values outside the cases below set no flags and add no advice.
            var hresult = (HRESULT)externalException.HResult;
            switch (hresult)
            {
            case HRESULT.E_NOINTERFACE: // 0x80004002
                hasNativeClient = true;
                hasExecutionBitness = true;
                hasGeneralMachineDetails = true;
                hasGeneralServerClassDetails = true;
                break;

            case HRESULT.CLASS_E_NOTLICENSED: // 0x80040112
                hasGeneralMachineDetails = true;
                hasExecutionBitness = true;

                // For a server matched by IsNIOpcServer, only the client-restriction note is
                // added; machine name and bitness are still reported, but the server class is not.
                if (IsNIOpcServer(getDataItemFunction))
                {
                    rootException.AddDetail(
                        "NI OPC Servers only allow National Instruments clients to connect. For more information, see https://knowledge.ni.com/KnowledgeArticleDetails?id=kA00Z000000P7PiSAK .");
                    break;
                }
                hasGeneralServerClassDetails = true;
                break;

            case HRESULT.REGDB_E_CLASSNOTREG: // 0x80040154
                hasNativeClient = true;
                hasGeneralMachineDetails = true;
                hasExecutionBitness = true;
                hasServerDescriptorDiagnostics = true;
                if (methodOrEventName == "BrowseServers" || methodOrEventName == "BrowseServers")
                {
                    rootException.AddDetail(
                        "This error is usually caused by damaged or missing OPCEnum service on the specified computer.\n" +
                        "It is recommended that you (re)install OPC Core Components (from OPC Foundation).");
                }
                else
                {
                    // For any method other than server browsing, the server's own registration is
                    // suspected, so its class is reported as well.
                    hasGeneralServerClassDetails = true;
                    rootException.AddDetail(
                        "This error may be caused by damaged or missing OPC Server registration on the specified computer.\n" +
                        "It can also be due to a problem with OPC proxies/stubs, " +
                        "which can be resolved by installing OPC Core Components (from OPC Foundation).");
                }
                break;

            case HRESULT.REGDB_E_IIDNOTREG: // 0x80040155
                hasNativeClient = true;
                hasGeneralMachineDetails = true;
                hasExecutionBitness = true;
                hasGeneralServerClassDetails = true;
                hasServerDescriptorDiagnostics = true;
                rootException.AddDetail("This error can be due to a problem with OPC proxies/stubs, " +
                    "which can be resolved by installing OPC Core Components (from OPC Foundation).");
                // {85C0B427-2893-4CBC-BD78-E5FC5146F08F}
                if (externalException.Message?.Contains("{85C0B427-2893-4CBC-BD78-E5FC5146F08F}") is true)
                {
                    // Added only when the COM message text contains that interface id.
                    rootException.AddDetail("The interface is IOPCItemIO.");
                }
                break;

            case HRESULT.CO_E_CLASSSTRING: // 0x800401F3
                hasGeneralMachineDetails = true;
                hasGeneralServerClassDetails = true;

                // Attempt to figure out if the ServerDescriptor is empty
                // In that case add diagnostics, otherwise continue with regular diagnostics.
                if (getDataItemFunction("ServerDescriptor") is ServerDescriptor localServerDescriptor &&
                    string.IsNullOrWhiteSpace(localServerDescriptor.ServerProgram))
                {
                    // An empty or white-space ServerProgram explains the failure by itself, so the
                    // ProgID advice, native-client, bitness and descriptor diagnostics are
                    // skipped; machine name and server class are still reported.
                    rootException.AddDetail(
                        "The server program was specified empty or consists only of white-space characters; this is not normal and it is the likely cause of the error.");
                    break;
                }

                hasNativeClient = true;
                hasExecutionBitness = true;
                hasServerDescriptorDiagnostics = true;
                rootException.AddDetail("This error usually means that the ProgID of the OPC Server you used " +
                    "is not registered on the specified computer.");
                break;

            case HRESULT.CONNECT_E_CANNOTCONNECT: // 0x80040202
                hasNativeClient = true;
                hasComSecurityDetails = true;
                hasGeneralMachineDetails = true;
                hasGeneralServerClassDetails = true;
                rootException.AddDetail("This error might be related to DCOM configuration (even locally). " +
                    "Run DCOMCNFG, and in COM Security on My Computer, add Everyone, Interactive, Network and System " +
                    "to the Defaults and Limits for Access Permissions, and Launch and Activation Permissions, " +
                    "allowing Local or Remote permission as needed in your application.");
                break;

            case HRESULT.RPC_S_SERVER_UNAVAILABLE: // 0x800706BA
                hasGeneralMachineDetails = true;
                rootException.AddDetail(
                    "This error can mean that specified machine name of the OPC server is incorrect, the machine is not reachable, or does not have DCOM not enabled.");

                // Add generic diagnostics of the machine name
                var machineName = getDataItemFunction("MachineName") as string;
                // The machine name is analyzed both as a UNC and as a DNS computer name.
                if (machineName is not null)
                {
                    genericDiagnostics.AddRange(UncOrDnsComputerNameValueAnalyzer.Instance.Analyze(machineName));
                    // A machine name that carries a URI scheme suggests the URI was put in the
                    // wrong property; this note is not given for BrowseServers.
                    if (UriUtilities.HasAnyScheme(machineName) && methodOrEventName != "BrowseServers")
                    {
                        rootException.AddDetail(
                            "In order to specify a server using a URI, the URI string needs to be in the ServerDescriptor.UrlString property.");
                    }
                }

                // Add generic diagnostics of the Host
                var computerNameString = getDataItemFunction("Host") as string;
                // The Host item, when present as a string, is checked only as a DNS name.
                if (computerNameString is not null)
                    genericDiagnostics.AddRange(DnsComputerNameValueAnalyzer.Instance.Analyze(computerNameString));

                hasServerDescriptorDiagnostics = true;

                break;

            case HRESULT.RPC_S_SEC_PKG_ERROR: // 0x80070721
                // The hint is shown when NativeClient is missing or not a bool, or is true; only
                // an explicit false suppresses it.
                if (!(getDataItemFunction("NativeClient") is bool nativeClient) || nativeClient)
                {
                    rootException.AddDetail(
                        "Hint: Try disabling the OPC Classic native client (see documentation).");
                }
                break;
            }
            break;
        }

        case InvalidCastException _:
            rootException.AddDetail("This error might be caused by requesting an OPC specification " +
                "from a server that does not support it, such as requesting OPC Data Access from " +
                "OPC Alarms&Events server, or vice versa, or by specifying an object that is not an " +
                "OPC Server at all.");
            // Machine name and server class help tell which object was asked for an unsupported
            // specification.
            hasGeneralMachineDetails = true;
            hasGeneralServerClassDetails = true;
            break;

        case System.Reflection.TargetInvocationException _:
            // Only a NotSupportedException wrapped in a reflection invocation error triggers
            // descriptor analysis.
            if (innerException is NotSupportedException)
                hasServerDescriptorDiagnostics = true;
            break;

        case UnauthorizedAccessException _:
            hasNativeClient = true;
            hasComSecurityDetails = true;
            hasGeneralMachineDetails = true;
            hasGeneralServerClassDetails = true;
            break;
        }

        // This runs after the switch, so the descriptor is analyzed once even when both the
        // error-id check and a branch asked for it.
        if (hasServerDescriptorDiagnostics)
        {
            if (getDataItemFunction("ServerDescriptor") is ServerDescriptor localServerDescriptor)
            {
                genericDiagnostics.AddRange(serverDescriptorValueAnalyzer.Analyze(localServerDescriptor));
            }
        }

        // Add generic diagnostics

        rootException.AddGenericDiagnostics(
            genericDiagnostics.Distinct(
                new SelectorDefinedEqualityComparer<GenericDiagnostic, string>(diagnostic => diagnostic.Descriptor.Id)));

        // Add information about useless user name
        if (depth == 0)
        {
            // Applies only to UA descriptors that carry a non-empty user name.
            if (getDataItemFunction("ServerDescriptor") is ServerDescriptor localServerDescriptor &&
                localServerDescriptor.Technology == OpcTechnologies.UA &&
                !string.IsNullOrEmpty(localServerDescriptor.UserName))
            {
                rootException.AddDetail($"There is user information \"{localServerDescriptor.UserName}\" specified in the server URL \"{localServerDescriptor.UrlString}\", " +
                    $"but this is useless with OPC technology '{localServerDescriptor.Technology}'.");
            }
        }

        // If we used DCOM, add details about com security settings
        if (hasComSecurityDetails && RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            // The report shows either the security initialization object with the instantiation
            // parameters, or, if initialization failed, the exception it raised.
            var securityInitializationException = ComManagement.Instance.SecurityInitializationException;
            if (securityInitializationException is null)
            {
                rootException.AddDetail(
                    $"COM security initialization object: {ComManagement.Instance.SecurityInitializationObject}.");
                rootException.AddDetail(
                    $"COM instantiation parameters: {ComManagement.Instance.Configuration.InstantiationParameters}.");
            }
            else
            {
                rootException.AddDetail(
                    $"COM security initialization exception: {securityInitializationException}");
            }
        }

        // Add details
        var generalDetails = new List<string>();
        // Machine and server-class notes are joined with a space into one detail, e.g. "The
        // machine name was 'm'. The server class used was 'c'."
        if (hasGeneralMachineDetails)
        {
            var machineName = getDataItemFunction("MachineName") as string;
            if (machineName is not null)
                generalDetails.Add($"The machine name was '{machineName}'.");
        }

        if (hasGeneralServerClassDetails)
        {
            if (getDataItemFunction("ServerDescriptor") is ServerDescriptor localServerDescriptor)
                generalDetails.Add($"The server class used was '{localServerDescriptor.ServerClass}'.");
        }

        if (generalDetails.Count != 0)
            rootException.AddDetail(string.Join(" ", generalDetails));

        // Add technical details
        var technicalValuePairs = new Dictionary<string, string>();

        if (hasExecutionBitness)
        {
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, giving "32" or "64".
            technicalValuePairs["ProcessBitness"] = (IntPtr.Size * 8).ToString(CultureInfo.InvariantCulture);
        }

        if (hasNativeClient)
        {
            // This reports whether each client object exists, not which one failed; bool.ToString
            // gives "True" or "False".
            technicalValuePairs["HasNativeClient"] = (getDataItemFunction("NativeClient") is not null).ToString();
            technicalValuePairs["HasNetApiClient"] = (getDataItemFunction("NetApiClient") is not null).ToString();
        }

        // Make the report
        if (technicalValuePairs.Count != 0)
        {
            // Pairs are sorted by key, e.g. "HasNativeClient=True, HasNetApiClient=False,
            // ProcessBitness=64".
            var technicalString = string.Join(", ",
                technicalValuePairs.OrderBy(pair => pair.Key).Select(pair => pair.Key + "=" + pair.Value));
            rootException.AddDetail($"Execution details: {technicalString}.");
        }

        // Continue with inner exception
        if (innerException is not null)
        {
            // ReSharper disable once RedundantAssignment
            var dummy = InternalProcessError(reverseExceptionPath.Insert(innerException), getDataItemFunction,
                methodOrEventName, depth + 1, serverDescriptorValueAnalyzer);
        }

        // True means this exception was processed; the inner exception was handled above with the
        // path extended, depth plus one, and its result ignored.
        return true;
    }

    /// <summary>
    /// Compared with the descriptor's CLSID in IsNIOpcServer.
    /// </summary>
    private static readonly Guid NIOpcServersGuid = Guid.Parse("FF9BD2DC-D599-4AE9-AEB6-07F95900DDC7");

    private static bool IsNIOpcServer([NotNull] Func<object, object> getDataItemFunction)
    {
        // Without a server descriptor, the server is not treated as a match.
        if (getDataItemFunction("ServerDescriptor") is not ServerDescriptor serverDescriptor)
            return false;

        // A CLSID match or a case-insensitive ProgID prefix match is enough.
        return serverDescriptor.Clsid == NIOpcServersGuid ||
            serverDescriptor.ProgId.StartsWith("National Instruments.NIOPCServers.", StringComparison.OrdinalIgnoreCase);
    }
}

}
