/*
 * Adds diagnostic hints about COM, DCOM, network and type errors raised while talking to an OPC
 * server, attaching them as details to outermostException. ProcessError starts
 * InternalProcessError at depth zero. That method classifies the exception by type and, for
 * external exceptions, by HRESULT. It adds immediate explanations and sets flags that choose
 * shared blocks of context, such as machine name, server class, COM security state and execution
 * details, whose values come by name from getDataItemFunction. Each inner exception is then
 * handled recursively one level deeper, and a marker stored with WeakDataAdd stops an already
 * handled exception from being processed again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking.Internal;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc.Implementation.NetApi;

namespace BriviNex.EasyOpc.Implementation
{
    internal static class ErrorEnhancement
    {
        /// <summary>
        /// Compared by IsNIOpcServer against the server descriptor's Clsid, alongside a ProgID
        /// prefix test.
        /// </summary>
        [NotNull]
        private static readonly Guid NIOpcServersGuid = Guid.Parse("FF9BD2DC-D599-4AE9-AEB6-07F95900DDC7");


        public static bool ProcessError([NotNull] Exception exception,
            [NotNull] Func<object, object?> getDataItemFunction, [NotNull] string methodOrEventName,
            [NotNull] Exception outermostException)
        {
            // Starting at depth zero lets InternalProcessError tell the outermost call apart from
            // the recursive ones.
            return InternalProcessError(exception, getDataItemFunction, methodOrEventName, outermostException, 0);
        }

        /// <summary>
        /// Tells whether the specified function provides a server descriptor signifying the server is an NI server.
        /// </summary>
        private static bool IsNIOpcServer([NotNull] Func<object, object?> getDataItemFunction)
        {
            // Returns false when no ServerDescriptor item is available; the ProgID prefix test
            // ignores case.
            var serverDescriptor = getDataItemFunction("ServerDescriptor") as ServerDescriptor;
            if (serverDescriptor is null)
                return false;
            return serverDescriptor.Clsid == NIOpcServersGuid
                || serverDescriptor.ProgId.StartsWith("National Instruments.NIOPCServers.", StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// depth counts how far below the outermost exception the current one sits. It is zero only
        /// for the call made by ProcessError, and it gates nothing except the user-information
        /// check after the switch.
        /// </summary>
        private static bool InternalProcessError([NotNull] Exception exception,
            [NotNull] Func<object, object?> getDataItemFunction, [NotNull] string methodOrEventName,
            [NotNull] Exception outermostException, int depth)
        {
            string key = typeof(ErrorEnhancement).ToString() + ".Processed";
            // When WeakDataAdd returns false, the exception is treated as already processed, and
            // false is returned with no details added.
            if (!exception.WeakDataAdd(key, true))
                return false;

            // Each flag selects a block of details emitted after the switch.
            System.Exception? innerException = exception.InnerException;
            bool addClientPresence = false;
            bool addComSecurity = false;
            bool addMachineName = false;
            bool addProcessBitness = false;
            bool addServerClass = false;

            // Exceptions of other types set no flags, so only the user-information check and the
            // inner recursion apply to them.
            switch (exception)
            {
                case NetApiResultException netApiResultException:
                    {
                        // Adds a host name warning only for a three-level chain. This exception
                        // wraps another NetApiResultException named E_ACCESS_DENIED in the
                        // DataAccess namespace, and that one wraps a WebException that failed on
                        // name resolution. The host comes from the server descriptor URL and the
                        // text from HostNameUtilities.GetWarning; a null at any step suppresses
                        // the detail.
                        if (netApiResultException.InnerException is NetApiResultException innerNetApiResultException
                            && innerNetApiResultException.QualifiedName.Namespace == "http://opcfoundation.org/DataAccess/"
                            && innerNetApiResultException.QualifiedName.Name == "E_ACCESS_DENIED"
                            && innerNetApiResultException.InnerException is WebException { Status: WebExceptionStatus.NameResolutionFailure }
                            && getDataItemFunction("ServerDescriptor") is ServerDescriptor serverDescriptor1
                            && serverDescriptor1.Url?.DnsSafeHost is var host1
                            && host1 is not null
                            && HostNameUtilities.GetWarning(host1) is var warning1
                            && warning1 is not null)
                            outermostException.AddDetail(warning1);
                        break;
                    }

                case ExternalException externalException:
                    {
                        // If the third line repeats the first one and the second one is empty, drop two lines to avoid repetition
                        string[]? lines = externalException.Message?.SplitToLines(true);
                        // For example, the lines "X", "", "X", "Y" become "X" and "Y" joined by a
                        // newline; a message with fewer than three lines is left alone.
                        if (lines is not null && lines.Length >= 3)
                            if (lines[2] == lines[0] && string.IsNullOrEmpty(lines[1]))
                                externalException.SetInternalMessage(string.Join(Environment.NewLine, lines.Skip(2)));

                        // The HResult integer is reinterpreted as the HRESULT enumeration. Codes
                        // not listed below add nothing in this inner switch and leave all flags
                        // false.
                        HRESULT hResult = (HRESULT)externalException.HResult;
                        switch (hResult)
                        {
                            case HRESULT.RPC_S_SERVER_UNAVAILABLE:
                                {
                                    addMachineName = true;
                                    outermostException.AddDetail(
                                        "This error can mean that specified machine name of the OPC server is incorrect, the machine is not reachable, or does not have DCOM not enabled.");
                                    // A machine name that looks like a URI gets a scheme hint, and
                                    // the hint pointing to ServerDescriptor.UrlString is left out
                                    // when the failing call was BrowseServers. Otherwise, a name
                                    // holding any of the characters \ / : * ? " < > | gets a note
                                    // about invalid characters.
                                    if (getDataItemFunction("MachineName") is string machineName)
                                    {
                                        if (UriUtilities.HasAnyScheme(machineName))
                                        {
                                            outermostException.AddDetail("The machine name '" + machineName + "' looks like a URI with scheme '" + UriUtilities.SafeExtractScheme(machineName) + "'; this is most likely incorrect.");
                                            if (methodOrEventName != @"BrowseServers")
                                                outermostException.AddDetail("In order to specify a server using a URI, the URI string needs to be in the ServerDescriptor.UrlString property.");
                                        }
                                        else if (machineName.ContainsAny(@"\/:*?""<>|".ToCharArray()))
                                        {
                                            outermostException.AddDetail("The machine name '" + machineName + "' contains character(s) that are allowed in neither NetBIOS computer/domain names nor in DNS host/domain names.");
                                        }
                                    }

                                    // The separately provided Host item is checked with the same
                                    // HostNameUtilities warning used in the NetApi case.
                                    if (getDataItemFunction("Host") is string host2)
                                        if (HostNameUtilities.GetWarning(host2) is var warning2 && warning2 is not null)
                                            outermostException.AddDetail(warning2);

                                    break;
                                }

                            case HRESULT.CLASS_E_NOTLICENSED:
                                {
                                    // If the OPC Server is a National Instruments one ...
                                    if (IsNIOpcServer(getDataItemFunction))
                                    {
                                        // ... offer explanation and solution.
                                        outermostException.AddDetail("NI OPC Servers only allow National Instruments clients to connect. For more information, see https://knowledge.ni.com/KnowledgeArticleDetails?id=kA00Z000000P7PiSAK .");
                                    }
                                    else
                                    {
                                        // Any other server that reports a licensing failure is
                                        // described through its server class.
                                        addServerClass = true;
                                    }

                                    break;
                                }

                            case HRESULT.CO_E_CLASSSTRING:
                                {
                                    addMachineName = true;
                                    addServerClass = true;

                                    ServerDescriptor? serverDescriptor =
                                        getDataItemFunction("ServerDescriptor") as ServerDescriptor;
                                    // A blank ServerProgram is reported as the likely cause. The
                                    // break then skips client presence and process bitness,
                                    // although machine name and server class, already flagged
                                    // above, are still reported.
                                    if (serverDescriptor is not null && string.IsNullOrWhiteSpace(serverDescriptor.ServerProgram))
                                    {
                                        outermostException.AddDetail(
                                            "The server program was specified empty or consists only of white-space characters; this is not normal and it is the likely cause of the error.");
                                        break;
                                    }

                                    addClientPresence = true;
                                    addProcessBitness = true;
                                    outermostException.AddDetail(
                                        "This error usually means that the ProgID of the OPC Server you used is not registered on the specified computer.");
                                    break;
                                }

                            case HRESULT.CONNECT_E_CANNOTCONNECT:
                                {
                                    addClientPresence = true;
                                    addMachineName = true;
                                    addServerClass = true;

                                    outermostException.AddDetail(
                                        "This error might be related to DCOM configuration (even locally). Run DCOMCNFG, and in COM Security on My Computer, add Everyone, Interactive, Network and System to the Defaults and Limits for Access Permissions, and Launch and Activation Permissions, allowing Local or Remote permission as needed in your application.");
                                    break;
                                }

                            // Unlike REGDB_E_CLASSNOTREG below, E_NOINTERFACE adds no explanatory
                            // text, only the four context blocks.
                            case HRESULT.E_NOINTERFACE:
                                {
                                    addClientPresence = true;
                                    addProcessBitness = true;
                                    addMachineName = true;
                                    addServerClass = true;
                                    break;
                                }

                            case HRESULT.REGDB_E_CLASSNOTREG:
                                {
                                    addClientPresence = true;
                                    addProcessBitness = true;
                                    addMachineName = true;
                                    addServerClass = true;

                                    outermostException.AddDetail(
                                        "This error may be caused by damaged or missing OPC Server registration on the specified computer.\nIt can also be due to a problem with OPC proxies/stubs, which can be resolved by installing OPC Core Components (from OPC Foundation).");
                                    break;
                                }
                        }

                        break;
                    }

                // An InvalidCastException is taken as a sign of the wrong OPC specification or of
                // a non-OPC object, so the machine name and server class are reported alongside
                // it.
                case InvalidCastException:
                    {
                        outermostException.AddDetail(
                            "This error might be caused by requesting an OPC specification from a server that does not support it, such as requesting OPC Data Access from OPC Alarms&Events server, or vice versa, or by specifying an object that is not an OPC Server at all.");
                        addMachineName = true;
                        addServerClass = true;
                        break;
                    }

                // Access denial also reports COM security state, which no other case requests.
                case UnauthorizedAccessException:
                    {
                        addMachineName = true;
                        addComSecurity = true;
                        addClientPresence = true;
                        addServerClass = true;
                        break;
                    }
            }

            // It's useless to specify user information in the server URL when the technology is COM.
            // Let the user know if they did.
            if (depth == 0 && getDataItemFunction("ServerDescriptor") is ServerDescriptor { Technology: OpcTechnologies.Com, UserName: { Length: > 0 } username } serverDescriptor2)
                outermostException.AddDetail($"There is user information \"{username}\" specified in the server URL \"{serverDescriptor2.UrlString}\", but this is useless with OPC technology '{serverDescriptor2.Technology}'.");

            // When COM security initialization recorded no exception, the security object and
            // instantiation parameters are shown; otherwise the recorded exception is shown
            // instead.
            if (addComSecurity)
                if (ComManagement.Instance.SecurityInitializationException is var securityInitializationException
                    && securityInitializationException is null)
                {
                    outermostException.AddDetail($"COM security initialization object: {ComManagement.Instance.SecurityInitializationObject}.");
                    outermostException.AddDetail($"COM instantiation parameters: {ComManagement.Instance.Configuration.InstantiationParameters}.");
                }
                else
                {
                    outermostException.AddDetail($"COM security initialization exception: {securityInitializationException}");
                }

            if (addMachineName)
                if (getDataItemFunction("MachineName") is string machineName)
                    outermostException.AddDetail($"The machine name was '{machineName}'.");

            if (addServerClass)
                if (getDataItemFunction("ServerDescriptor") is ServerDescriptor serverDescriptor)
                    outermostException.AddDetail($"The server class used was '{serverDescriptor.ServerClass}'.");

            // Optional execution facts are collected by key and emitted together as one sorted
            // line, so the order of the assignments below does not affect the output.
            var optionalInfo = new Dictionary<string, string>();
            if (addProcessBitness)
                optionalInfo["ProcessBitness"] = ((IntPtr.Size * 8).ToString(CultureInfo.InvariantCulture));

            if (addClientPresence)
            {
                // Only presence is reported: a non-null NativeClient or NetApiClient item gives
                // True, and anything else gives False.
                optionalInfo["HasNativeClient"] = (getDataItemFunction("NativeClient") is not null).ToString();
                optionalInfo["HasNetApiClient"] = (getDataItemFunction("NetApiClient") is not null).ToString();
            }

            if (optionalInfo.Count > 0)
            {
                // With all three entries set, this reads, for example, "Execution details:
                // HasNativeClient=True, HasNetApiClient=False, ProcessBitness=64."
                string allInfo = string.Join(", ", optionalInfo.OrderBy(pair => pair.Key).Select(pair => pair.Key + "=" + pair.Value));
                outermostException.AddDetail("Execution details: " + allInfo + ".");
            }

            if (innerException is not null)
            {
                // The inner exception shares outermostException, so its details land after this
                // exception's. The return value is discarded, and true is returned regardless.
                ObjectUtilities.Ignore(InternalProcessError(innerException, getDataItemFunction, methodOrEventName, outermostException, depth + 1));
            }

            return true;
        }
    }
}
