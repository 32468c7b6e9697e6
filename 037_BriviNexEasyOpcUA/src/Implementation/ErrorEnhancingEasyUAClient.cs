/*
 * Adds human-readable details and generic diagnostics to the exceptions an OPC UA client reports.
 * TransformException gets a path of exceptions whose Head is the one being handled and whose Last
 * element is the outermost, and hands it to InternalProcessError. That method marks the exception
 * as processed, looks at its type and error or status code to set local flags and gather
 * diagnostics, and appends the diagnostics, deduplicated by descriptor Id, to the outermost
 * exception. It then reads each flagged data item through getDataItemFunction and adds it as a
 * detail, and finally calls itself for each inner exception one level deeper. The local functions
 * ProcessServiceException and ProcessStatusCode capture and set the same flags and the diagnostic
 * list. They must run before the flag-reading section, and the recursion comes last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Decorates an inner client and turns the exceptions it reports into more explanatory ones.
    /// All details go onto existing exception objects, mostly the outermost one, so that the caller
    /// sees them on the exception it catches.
    /// </summary>
    [System.ComponentModel.DisplayName("Error Enhancing AlleRo Client")]
    internal class ErrorEnhancingEasyUAClient : ErrorTransformingEasyUAClient
    {
        /// <summary>
        /// The inner client must not be null. The check returns its argument, so the value can go
        /// straight to the base constructor inside the initializer.
        /// </summary>
        public ErrorEnhancingEasyUAClient([NotNull] IEasyUAClient innerClient)
            : base(BaseLib.Diagnostics.Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        #region Private methods

        /// <summary>
        /// Reads the certificate sub-id that the session stored in the exception's Data. It yields
        /// null when the entry is absent or is not a string.
        /// </summary>
        [return: JetBrains.Annotations.CanBeNull]
        private static string GetCertificateSubId([NotNull] Exception exception)
        {
            return exception.Data[Toolkit.Client.UAStandardVirtualSession.CertificateSubIdDataKey] as string;
        }

        /// <summary>
        /// Build info is stored as an extension object, not as the SDK type itself. The chained
        /// null-conditional and 'as' give null when the entry is missing, is not an extension
        /// object, or has a body of another type.
        /// </summary>
        [return: JetBrains.Annotations.CanBeNull]
        private static Opc.Ua.BuildInfo GetSdkBuildInfo([NotNull] Exception exception)
        {
            return (exception.Data["Session.Server.SdkServerStatus.BuildInfo"] as UAExtensionObject)?.EncodableBody as Opc.Ua.BuildInfo;
        }

        /// <summary>
        /// Unwraps the endpoint configuration the same way as the build info. Any missing or
        /// mismatched link in the chain yields null.
        /// </summary>
        [return: JetBrains.Annotations.CanBeNull]
        private static Opc.Ua.EndpointConfiguration GetSdkEndpointConfiguration([NotNull] Exception exception)
        {
            return (exception.Data["Session.SdkConfiguredEndpoint.Configuration"] as UAExtensionObject)?.EncodableBody as Opc.Ua.EndpointConfiguration;
        }

        /// <summary>
        /// Server profile URIs come back as a plain string array, or as null when nothing of that
        /// type was stored.
        /// </summary>
        [return: JetBrains.Annotations.CanBeNull]
        [return: JetBrains.Annotations.ItemCanBeNull]
        private static string[] GetSdkServerProfileArray([NotNull] Exception exception)
        {
            return exception.Data["Session.Server.SdkServerStatus.ServerProfileArray"] as string[];
        }

        /// <summary>
        /// Reads the security policy URI the session put into Data. It yields null when absent,
        /// which makes callers skip the certificate examination.
        /// </summary>
        [return: JetBrains.Annotations.CanBeNull]
        private static string GetSecurityPolicyUriString([NotNull] Exception exception)
        {
            return exception.Data[Toolkit.Client.UAStandardVirtualSession.SecurityPolicyUriStringDataKey] as string;
        }

        /// <summary>
        /// Adds hints for failed calls to the standard file and directory methods and sets
        /// addNodeDescriptor through ref, so the caller's flag-reading section later appends the
        /// object's node descriptor. Methods outside these standard ids leave the flag and the
        /// exception untouched.
        /// </summary>
        private static void ProcessCallServiceResult([NotNull] Func<object, object> getDataItemFunction, [NotNull] UANodeDescriptor objectNodeDescriptor,
            [NotNull] UANodeDescriptor methodNodeDescriptor, [ItemCanBeNull] [NotNull] object[] inputArguments, [NotNull] UAServiceResult serviceResult,
            [NotNull] Exception outermostException, ref bool addNodeDescriptor)
        {
            // Only the method's NodeId is compared. The object node matters only in the
            // Open/BadInvalidArgument branch.
            var methodNodeId = methodNodeDescriptor.NodeId;
            // Every Open branch returns, so the checks for the other methods are never reached for
            // Open. The later blocks are independent ifs, and a single NodeId can match at most
            // one of them.
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileType_Open)
            {
                addNodeDescriptor = true;
                // The switch runs on the code bits of the service result. Codes without a case add
                // no text but keep the node descriptor flag set.
                switch ((UACodeBits) serviceResult)
                {
                    // For Open, BadNotReadable is worded as a possible lock because the method
                    // reports it when the file cannot be read.
                    case UACodeBits.BadNotReadable:
                        outermostException.AddDetail("File might be locked and thus not readable.");
                        return;
                    // For Open, BadInvalidState means the file is locked against writing.
                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail("The file is locked and thus not writable.");
                        return;
                    // The generic wording comes first. More specific details follow only when the
                    // call's arguments allow it.
                    case UACodeBits.BadInvalidArgument:
                        outermostException.AddDetail("Mode setting is invalid.");
                        // Reading index 0 needs at least one argument. With an empty array, only
                        // the generic sentence is added.
                        if (inputArguments.Length >= 1)
                        {
                            // The first input argument of Open is treated as the mode and is
                            // printed with its default string form.
                            var fileMode = inputArguments[0];
                            outermostException.AddDetail($"File open mode was: {fileMode}.");
                            // The extra hint applies only when the call targets one standard node,
                            // which is built from its numeric id for the comparison.
                            if (objectNodeDescriptor == AddressSpace.UANodeId.CreateStandard(25451) /*Server.PubSubConfiguration*/)
                            {
                                // The mode is a byte, so the constant is typed byte as well.
                                const byte correctFileMode = 0x01; // FileMode = Read
                                // Equals(object) on a byte is true only for a boxed byte with the
                                // same value. A boxed int 1 gives false, so no hint is added for
                                // it.
                                if (correctFileMode.Equals(fileMode))
                                {
                                    // Read mode was passed and was still rejected, which points at
                                    // the server side. The message says so.
                                    outermostException.AddDetail("This error is returned by some servers that do no actually implement the FileType.Open method " +
                                                                 "on the PublishSubscribeType.PubSubConfiguration node.");
                                }
                            }
                        }
                        // Open is fully handled at this point, so the method stops here.
                        return;
                    default:
                        return;
                }
            }

            // Close reports a bad file handle as BadInvalidArgument. That is the only code given
            // text here.
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileType_Close)
            {
                addNodeDescriptor = true;
                if ((UACodeBits) serviceResult == UACodeBits.BadInvalidArgument)
                {
                    outermostException.AddDetail("Invalid file handle in call.");
                }
            }

            // Read uses BadInvalidArgument both for a bad handle and for a non-positive length, so
            // the text names both.
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileType_Read)
            {
                addNodeDescriptor = true;
                switch ((UACodeBits) serviceResult)
                {
                    case UACodeBits.BadInvalidArgument:
                        outermostException.AddDetail("Invalid file handle in call or non-positive length.");
                        break;
                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail("File was not opened for read access.");
                        break;
                }
            }

            // Write has three codes with text. The bracketed note covers a result length that may
            // exceed the limit.
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileType_Write)
            {
                addNodeDescriptor = true;
                switch ((UACodeBits) serviceResult)
                {
                    case UACodeBits.BadInvalidArgument:
                        outermostException.AddDetail("Invalid file handle in call. [Possibly also resulting file length too large.]");
                        break;
                    // BadNotWritable on Write is worded as a possible lock, matching the wording
                    // used for Open.
                    case UACodeBits.BadNotWritable:
                        outermostException.AddDetail("File might be locked and thus not writable.");
                        break;
                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail("File was not opened for write access.");
                        break;
                }
            }

            // GetPosition and SetPosition share the bad-handle explanation for BadInvalidArgument.
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileType_GetPosition)
            {
                addNodeDescriptor = true;
                if ((UACodeBits) serviceResult == UACodeBits.BadInvalidArgument)
                {
                    outermostException.AddDetail("Invalid file handle in call.");
                }
            }

            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileType_SetPosition)
            {
                addNodeDescriptor = true;
                if ((UACodeBits) serviceResult == UACodeBits.BadInvalidArgument)
                {
                    outermostException.AddDetail("Invalid file handle in call.");
                }
            }

            // A duplicated browse name on CreateDirectory means the name is already taken in that
            // directory.
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileDirectoryType_CreateDirectory)
            {
                addNodeDescriptor = true;
                if ((UACodeBits) serviceResult == UACodeBits.BadBrowseNameDuplicated)
                {
                    outermostException.AddDetail("A directory (or other object) with the name already exists.");
                }
            }

            // Same check for CreateFile, with wording that refers to a file.
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileDirectoryType_CreateFile)
            {
                addNodeDescriptor = true;
                if ((UACodeBits) serviceResult == UACodeBits.BadBrowseNameDuplicated)
                {
                    outermostException.AddDetail("A file (or other object) with the name already exists.");
                }
            }

            // DeleteFileSystemObject separates an unknown target (BadNotFound) from a locked one
            // (BadInvalidState).
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileDirectoryType_DeleteFileSystemObject)
            {
                addNodeDescriptor = true;
                switch ((UACodeBits) serviceResult)
                {
                    case UACodeBits.BadNotFound:
                        outermostException.AddDetail("A file or directory with the provided NodeId is not organized by this object.");
                        break;
                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail("The file or directory is locked and thus cannot be deleted.");
                        break;
                }
            }

            // MoveOrCopy can fail in three ways, and each gets its own sentence. Other codes only
            // set the flag.
            if (methodNodeId == AddressSpace.Standard.UAMethodIds.FileDirectoryType_MoveOrCopy)
            {
                addNodeDescriptor = true;
                switch ((UACodeBits) serviceResult)
                {
                    case UACodeBits.BadBrowseNameDuplicated:
                        outermostException.AddDetail("A file or directory (or other object) with the name already exists.");
                        break;
                    case UACodeBits.BadNotFound:
                        outermostException.AddDetail("A file or directory with the provided NodeId is not organized by this object.");
                        break;
                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail("The file or directory is locked and thus cannot be moved or copied.");
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the scheme analyzer on the endpoint descriptor, if the data function supplies one,
        /// and appends each finding to the shared list. Returns true when there is no descriptor or
        /// nothing is reported, and false as soon as any diagnostic is produced. The callers here
        /// ignore the return value.
        /// </summary>
        private static bool CheckAndProcessEndpointDescriptorScheme([NotNull] Func<object, object> getDataItemFunction,
            [ItemNotNull] [NotNull] IList<GenericDiagnostic> genericDiagnosticList)
        {
            // The result starts true, so a missing descriptor counts as "no scheme problem found".
            bool result = true;
            var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
            if (endpointDescriptor != null)
            {
                // A null scheme is analyzed as an empty string, so the analyzer always gets a
                // non-null value.
                var scheme = endpointDescriptor.Scheme ?? "";
                foreach (var genericDiagnostic in Analysis.UAEndpointSchemeValueAnalyzer.Instance.Analyze(scheme))
                {
                    // Each diagnostic sets the result again. Any single one is enough to return
                    // false.
                    result = false;
                    genericDiagnosticList.Add(genericDiagnostic);
                }
            }

            return result;
        }
        #endregion

        #region Implementation of abstract methods

        /// <summary>
        /// Handles one exception path. Head is the exception being transformed, and it is also what
        /// gets returned. When InternalProcessError reports that this exception was already
        /// handled, it comes back with no extra details. Otherwise the method adds the caller's
        /// method or event name and the internal error and warning totals.
        /// </summary>
        public override Exception TransformException(BaseLib.Collections.Generic.Internal.FunctionalList<Exception> reverseExceptionPath,
            Func<object, object> getDataItemFunction, int operandCount, string methodOrEventName = "")
        {
            // The returned exception is the Head. InternalProcessError writes its details to the
            // path's Last element, so the two differ unless the path has a single element.
            var result = reverseExceptionPath.Head;
            // A false result means the processed marker was already present. Returning early keeps
            // the method name and the counters from being added twice to the same exception.
            if (!InternalProcessError(reverseExceptionPath, getDataItemFunction, methodOrEventName, null, 0))
                return result;

            {
                // The name is combined with the operand count. For example, "ReadMultiple" with
                // operandCount 3 becomes "ReadMultiple[3]", and -1 leaves the name alone.
                var methodOrEventFullName = methodOrEventName;
                if (operandCount != -1)
                {
                    methodOrEventFullName += $"[{operandCount}]";
                }

                // An empty name with operandCount -1 gives an empty string, and then no sentence
                // is added. With any other count, "[n]" alone is non-empty and is still reported.
                if (!string.IsNullOrEmpty(methodOrEventFullName))
                {
                    result.AddDetail("The client method called (or event/callback invoked) was '" + methodOrEventFullName + "'.");
                }
            }

            // The totals are process-wide counters. They are reported only when at least one of
            // them is non-zero.
            if (BaseLib.Diagnostics.Utilities.DiagnosticsUtilities.TotalInternalErrorCount != 0 ||
                BaseLib.Diagnostics.Utilities.DiagnosticsUtilities.TotalInternalWarningCount != 0)
            {
                result.AddDetail($"Total internal error(s): {BaseLib.Diagnostics.Utilities.DiagnosticsUtilities.TotalInternalErrorCount}, total internal warning(s): {BaseLib.Diagnostics.Utilities.DiagnosticsUtilities.TotalInternalWarningCount}");
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Works on one exception, the Head of the path, and then recurses through its inner
        /// exceptions. Returns false without doing anything when this exception was already marked.
        /// Otherwise it adds details to the outermost exception and returns true.
        /// engineActivityEventList is found once at the first engine exception and then passed
        /// down. depth is 0 only for the top-level call.
        /// </summary>
        private bool InternalProcessError([NotNull] [ItemNotNull] BaseLib.Collections.Generic.Internal.FunctionalList<Exception> reverseExceptionPath,
            [NotNull] Func<object, object> getDataItemFunction,  [NotNull] string methodOrEventName,
            [CanBeNull] List<((int, int), object)> engineActivityEventList, int depth)
        {
            // The current exception is the Head of the path. Inner exceptions are handled by
            // prepending them to the path, so each recursive call sees its own exception as Head.
            var innerException = reverseExceptionPath.Head;

            // Had this error already been processed?
            if (!innerException.WeakDataAdd(this.GetStaticType<ErrorEnhancingEasyUAClient>() + ".Processed", true))
                return false;

            // Details always go to the last element of the path, the outermost exception, whatever
            // depth the current exception is at.
            var outermostException = reverseExceptionPath.Last();
            // This is the first engine exception met when the path is walked from the current
            // exception outwards, or null when there is none. Several branches need it to read
            // data stored by the session.
            var originatingEngineException = (Engine.UAEngineException) reverseExceptionPath.FirstOrDefault(ex => ex is Engine.UAEngineException);

            // Generic diagnostics.
            var genericDiagnosticList = new List<GenericDiagnostic>();

            // Detail flags ...
            var addAttributeId = false;
            // Each flag asks for one detail, which is added after the type switch. They are plain
            // locals shared with the local functions, so a case in ProcessStatusCode can request a
            // detail that this method then writes out.
            var addBuildInfo = false;
            var addEncodingName = false;
            var addEndpointUrlString = false;
            var addIndexRangeList = false;
            var addInputArgumentCount = false;
            var addMaximumAge = false;
            var addMethodNodeDescriptor = false;
            var addNodeDescriptor = false;
            var addUserIdentity = false;
            var addSecurityMode = false;
            var addSoftwareVersionAndBuildNumber = false;
            // Set by several engine codes and by two service results. It is read once, right after
            // the type switch.
            var analyzeEndpointDescriptor = false;
            // Set only in the host-not-found branch when a discovery host was available. It makes
            // that host name appear as a detail.
            var addDiscoveryHost = false;

            // Inner exceptions ...
            var innerExceptionList = innerException.GetInnerExceptionList();

            // The null message becomes an empty string, so the later StartsWith and Contains calls
            // cannot fail on it.
            var originalMessage = innerException.Message ?? "";

            // Type patterns are tested in order, and the first match wins. Exceptions of other
            // types add nothing here, but their inner exceptions are still visited later.
            switch (innerException)
            {
                // A format error from the multi-item write or call methods gets the offending node
                // descriptor appended. From other methods it gets nothing.
                case FormatException _:
                    if (methodOrEventName == "CallMultipleMethods" || methodOrEventName == "WriteMultiple")
                    {
                        addNodeDescriptor = true;
                    }

                    break;

                // The activity event list is looked up only if an outer call has not already
                // passed one down. Inner engine exceptions reuse the list of the outermost engine
                // exception.
                case Engine.UAEngineException engineException:
                    if (engineActivityEventList == null)
                    {
                        engineActivityEventList = engineException.FindActivityEventList();
                    }

                    // The engine's numeric error codes pick the follow-up work. Codes without a
                    // case add nothing.
                    switch (engineException.ErrorCode)
                    {
                        case 4517:
                            addNodeDescriptor = true;
                            break;

                        case 4401:
                            analyzeEndpointDescriptor = true;
                            break;

                        // For code 1 the engine exception wraps a lower-level exception, and the
                        // hint depends on that exception's type.
                        case 1:
                            var sdkException = engineException.InnerException;
                            switch (sdkException)
                            {
                                case System.Security.Cryptography.CryptographicException cryptographicException:
                                    // Only a cryptographic error recognised as an invalid-password
                                    // error gets the key-store permission hint.
                                    if (cryptographicException.IsInvalidPasswordError())
                                    {
                                        outermostException.AddDetail("Check the Write permission on the C:\\ProgramData\\Microsoft\\Crypto\\RSA folder. " +
                                                                     "See https://kb.vendor.example/Error_%22The_specified_network_password_is_not_correct.%22 .");
                                    }
                                    break;

                                case System.Net.Sockets.SocketException socketException:
                                    // Socket errors other than host-not-found fall out of this
                                    // case without adding anything.
                                    if (socketException.SocketErrorCode != System.Net.Sockets.SocketError.HostNotFound)
                                    {
                                        break;
                                    }

                                    string host = null;

                                    // A discovery host takes priority over the endpoint URL. Only
                                    // one of the two hosts is analyzed, and its flag decides which
                                    // detail is printed later.
                                    var discoveryHost =  getDataItemFunction("DiscoveryHost") as string;
                                    if (discoveryHost != null)
                                    {
                                        addDiscoveryHost = true;
                                        host = discoveryHost;
                                    }
                                    else
                                    {
                                        var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                                        if (endpointDescriptor != null)
                                        {
                                            addEndpointUrlString = true;
                                            // DnsSafeHost gives the host part in a form usable for
                                            // name lookups. A null Url leaves the host null, and
                                            // then no analysis runs.
                                            host = endpointDescriptor.Url?.DnsSafeHost;
                                        }
                                    }

                                    if (host != null)
                                    {
                                        // The DNS name analyzer checks the host string and its
                                        // findings are added to the shared list.
                                        genericDiagnosticList.AddRange(BaseLib.Networking.Analysis.DnsComputerNameValueAnalyzer.Instance.Analyze(host));
                                    }

                                    break;
                            }
                            break;

                        case 4503:
                            // The namespace URI comes from the engine exception's own Data. When
                            // it is missing or empty, the case stops before any analysis.
                            var namespaceUriString = engineException.Data["NamespaceUriString"] as string;
                            if (string.IsNullOrEmpty(namespaceUriString))
                            {
                                break;
                            }

                            genericDiagnosticList.AddRange(Analysis.UANamespaceUriStringValueAnalyzer.Instance.Analyze(namespaceUriString));
                            // The standard GDS namespace URI is singled out. It suggests that a
                            // plain server is being used where a discovery server is expected.
                            if (namespaceUriString == "http://opcfoundation.org/UA/GDS/")
                            {
                                outermostException.AddDetail("You might be treating a generic OPC UA Server as a Global Discovery Server (GDS).");
                            }
                            break;

                        // Code 4601 always flags the node descriptor. For the multi-item write and
                        // call methods it also explains that a read can take place when no value
                        // type is given.
                        case 4601:
                            addNodeDescriptor = true;
                            if (methodOrEventName == "CallMultipleMethods" || methodOrEventName == "WriteMultiple")
                            {
                                outermostException.AddDetail("During writing or method calls, readings may occur when value type is not specified.");
                            }
                            break;

                        case 2402:
                            analyzeEndpointDescriptor = true;
                            break;
                    }
                    break;

                // Service exceptions go through the detailed service-result handling, which ends
                // in ProcessStatusCode unless a case marks itself processed.
                case UAServiceException serviceException:
                    ProcessServiceException(serviceException);
                    break;

                // Status-code exceptions skip the service-specific checks and go directly to the
                // shared status-code handling.
                case UAStatusCodeException statusCodeException:
                    ProcessStatusCode(statusCodeException.StatusCode);
                    break;
            }

            // This check comes after the switch because both the engine cases and
            // ProcessServiceException can set the flag.
            if (analyzeEndpointDescriptor)
            {
                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                if (endpointDescriptor != null)
                {
                    // The descriptor analyzer's findings join the same list, which is deduplicated
                    // by descriptor Id before it is attached to the outermost exception.
                    genericDiagnosticList.AddRange(Analysis.UAEndpointDescriptorValueAnalyzer.Instance.Analyze(endpointDescriptor));
                }
            }


            // Actually add generic diagnostics.
            outermostException.AddGenericDiagnostics(genericDiagnosticList
                .Distinct(new BaseLib.Collections.Generic.Internal.SelectorDefinedEqualityComparer<GenericDiagnostic, string>(
                    diagnostic => diagnostic.Descriptor.Id)));

            // Runs only in the top-level call, so the user-info warning appears once per
            // transformation and not once per inner exception.
            if (depth == 0)
            {
                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                if (endpointDescriptor != null
                    && !string.IsNullOrEmpty(endpointDescriptor.UserName))
                {
                    {
                        // User info in the URL is useful for HTTP-based schemes, so "http" and
                        // "opc.http" are exempt. Any other scheme, for example "opc.tcp", gets the
                        // warning.
                        var isUaHttpScheme =
                            BaseLib.Utilities.UriUtilities.HasScheme(endpointDescriptor.UrlString, "http") ||
                            BaseLib.Utilities.UriUtilities.HasScheme(endpointDescriptor.UrlString, "opc.http");
                        if (!isUaHttpScheme)
                        {
                            outermostException.AddDetail(
                                $"There is user information \"{endpointDescriptor.UserName}\" specified in the endpoint URL \"{endpointDescriptor.UrlString}\", " +
                                $"but this is useless with OPC UA scheme '{endpointDescriptor.Scheme}'. In OPC UA, user identity tokens are used instead.");
                        }
                    }
                }
            }

            // Each detail block below reads its data item again and adds text only when the item
            // exists and has the expected type. A flag with no matching data produces nothing.
            if (addAttributeId)
            {
                var attributeIdAsObject = getDataItemFunction("AttributeId");
                if (attributeIdAsObject is UAAttributeId attributeId)
                {
                    outermostException.AddDetail($"The attribute Id used was '{attributeId}'.");
                }
            }

            // Build info is added only when there is an engine exception in the path. The info
            // itself is read from the outermost exception's Data.
            if (addBuildInfo && originatingEngineException != null)
            {
                var sdkBuildInfo = GetSdkBuildInfo(outermostException);
                if (sdkBuildInfo != null)
                {
                    outermostException.AddDetail($"Server build info is: {sdkBuildInfo.Format()}.");
                }
            }

            // The discovery host is added as a detail only when it was the host chosen for DNS
            // analysis.
            if (addDiscoveryHost)
            {
                if (getDataItemFunction("DiscoveryHost") is string discoveryHostName)
                {
                    outermostException.AddDetail("The discovery host used was \"" + discoveryHostName + "\".");
                }
            }

            if (addEncodingName)
            {
                if (getDataItemFunction("EncodingName") is AddressSpace.UAQualifiedName encodingName)
                {
                    outermostException.AddDetail($"The encoding name was \"{encodingName}\".");
                }
            }

            // The braces only limit the scope of the local endpointDescriptor. They do not change
            // behavior.
            if (addEndpointUrlString)
            {
                {
                    var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                    if (endpointDescriptor != null)
                    {
                        outermostException.AddDetail("The endpoint URL string used was \"" + endpointDescriptor.UrlString + "\".");
                    }
                }
            }

            if (addIndexRangeList)
            {
                if (getDataItemFunction("IndexRangeList") is UAIndexRangeList indexRangeList)
                {
                    outermostException.AddDetail($"The index range list used was \"{indexRangeList}\".");
                }
            }

            // Only the number of input arguments is reported, not their values.
            if (addInputArgumentCount)
            {
                var inputArguments = getDataItemFunction("InputArguments") as object[];
                if (inputArguments != null)
                {
                    outermostException.AddDetail($"The count of input arguments was: {inputArguments.Length}.");
                }
            }

            // The maximum age is printed only when it was supplied as a boxed double.
            if (addMaximumAge)
            {
                var maximumAgeAsObject = getDataItemFunction("MaximumAge");
                if (maximumAgeAsObject is double maximumAge)
                {
                    outermostException.AddDetail($"The maximum age used was: {maximumAge}.");
                }
            }

            if (addMethodNodeDescriptor)
            {
                {
                    var methodNodeDescriptor = getDataItemFunction("MethodNodeDescriptor") as UANodeDescriptor;
                    if (methodNodeDescriptor != null)
                    {
                        outermostException.AddDetail($"The method descriptor used was: {methodNodeDescriptor}.");
                    }
                }
            }

            // The node descriptor is printed with ToString(true). For an unknown-node error in the
            // multi-method call, one more sentence notes that descriptors inside the arguments may
            // be the cause instead.
            if (addNodeDescriptor)
            {
                {
                    var nodeDescriptor = getDataItemFunction("NodeDescriptor") as UANodeDescriptor;
                    if (nodeDescriptor != null)
                    {
                        var t = "The node descriptor used was: " + nodeDescriptor.ToString(true) + ".";
                        {
                            // The extra sentence needs all three conditions: a service exception,
                            // the BadNodeIdUnknown code bits and the CallMultipleMethods name. A
                            // status-code exception with the same code never gets it.
                            var serviceException = innerException as UAServiceException;
                            if (serviceException != null
                                && (UACodeBits) serviceException.ServiceResult == UACodeBits.BadNodeIdUnknown
                                && methodOrEventName == "CallMultipleMethods")
                            {
                                t += " There could be other node descriptors (in method arguments) causing the error.";
                            }
                        }
                        outermostException.AddDetail(t);
                    }
                }
            }

            // The allowed message security modes come from the effective endpoint selection
            // policy, if one was supplied.
            if (addSecurityMode)
            {
                if (getDataItemFunction("EffectiveEndpointSelectionPolicy") is Engine.UAEndpointSelectionPolicy endpointSelectionPolicyEffective)
                {
                    outermostException.AddDetail(
                        $"The effective allowed message security modes were: {endpointSelectionPolicyEffective.CommunicationProfile.MessageSecurityModes}.");
                }
            }

            // Explains identity problems from the endpoint descriptor's user identity. Without a
            // descriptor, only a general user-name/password hint is given.
            if (addUserIdentity)
            {
                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                if (endpointDescriptor != null)
                {
                    var userIdentity = endpointDescriptor.UserIdentity;
                    outermostException.AddDetail($"The user identity used was: {userIdentity}.");
                    // Collects the token infos marked as configured, whatever their kind, and uses
                    // them to decide whether a real identity was supplied.
                    var configuredNonAnonymousTokenInfos = userIdentity.TokenInfos
                        .Where(info => info.IsConfigured)
                        .ToList();

                    // True when no token info is configured, or when exactly one is and it is the
                    // anonymous kind. For example, one anonymous token gives Count 1, the type
                    // check passes, and the "no user name token" hint follows.
                    var isConfiguredNonAnonymousTokenInfos =
                        configuredNonAnonymousTokenInfos.Count == 0 ||
                        (configuredNonAnonymousTokenInfos.Count == 1 && configuredNonAnonymousTokenInfos[0] is BaseLib.IdentityModel.User.AnonymousTokenInfo);
                    if (isConfiguredNonAnonymousTokenInfos)
                    {
                        outermostException.AddDetail("The problem might be caused by the fact that no (non-anonymous) user name token was specified.");
                    }

                    // A configured user-name token calls for a credentials check. An empty or null
                    // password gets an extra warning.
                    if (userIdentity.UserNameTokenInfo.IsConfigured)
                    {
                        outermostException.AddDetail("Check the user name/password combination in the user name token; it could be incorrect.");
                        if (string.IsNullOrEmpty(userIdentity.UserNameTokenInfo.Password))
                        {
                            outermostException.AddDetail("It is suspicious that the password in the user name token is empty.");
                        }
                    }

                    // User info in the endpoint URL without a configured user-name token points
                    // the user toward the token instead.
                    if (!string.IsNullOrEmpty(endpointDescriptor.UserInfo) && !userIdentity.UserNameTokenInfo.IsConfigured)
                    {
                        outermostException.AddDetail(
                            "User info specified in the endpoint URL is almost never used with OPC UA. You should probably provide user name token instead.");
                    }
                }
                else
                {
                    outermostException.AddDetail("If you are identifying the client user by a user name token, it could be that the user name/password combination is incorrect.");
                }
            }

            // Set only by the message-size branch further down, so version and build number are
            // printed only together with that explanation.
            if (addSoftwareVersionAndBuildNumber)
            {
                var sdkBuildInfo = GetSdkBuildInfo(outermostException);
                if (sdkBuildInfo != null)
                {
                    outermostException.AddDetail($"Server software version is '{sdkBuildInfo.SoftwareVersion}', server build number is '{sdkBuildInfo.BuildNumber}'.");
                }
            }

            // Process the rest of the chain of causing exceptions.
            innerExceptionList.ForAll(innerException2 =>
                BaseLib.Utilities.Internal.ObjectUtilities.Ignore(InternalProcessError(reverseExceptionPath.Insert(innerException2), getDataItemFunction, methodOrEventName, engineActivityEventList, depth + 1)));

            // Reached after every inner exception has been visited with depth + 1 and this
            // exception prepended to the path. Their own true or false results are discarded. True
            // tells TransformException that this exception was new and received details.
            return true;


            // ====

            void ProcessServiceException(UAServiceException serviceException)
            {
                // For a multi-method call, the method descriptor is always flagged. File-method
                // hints need the object descriptor, the method descriptor and the input arguments,
                // and the chain stops at the first one missing.
                if (methodOrEventName == "CallMultipleMethods")
                {
                    addMethodNodeDescriptor = true;

                    var objectNodeDescriptor = getDataItemFunction("NodeDescriptor") as UANodeDescriptor;
                    if (objectNodeDescriptor != null)
                    {
                        var methodNodeDescriptor = getDataItemFunction("MethodNodeDescriptor") as UANodeDescriptor;
                        if (methodNodeDescriptor != null)
                        {
                            var inputArguments = getDataItemFunction("InputArguments") as object[];
                            if (inputArguments != null)
                            {
                                ProcessCallServiceResult(getDataItemFunction, objectNodeDescriptor, methodNodeDescriptor, inputArguments, serviceException.ServiceResult,
                                    outermostException, ref addNodeDescriptor);
                            }
                        }
                    }
                }

                // processed, when set by a case below, skips ProcessStatusCode at the end, so the
                // generic status-code handling does not repeat or contradict the specific text.
                var processed = false;
                // Becomes true when the no-communication message shows the remote host sent an
                // error. It then stops the "server not running" hint in the shared not-connected
                // branch.
                var remoteErrorReceived = false;
                {
                    // The switch runs on the service result's code bits. A good code still counts
                    // because a certificate-creation failure can carry it together with a message
                    // that explains the problem.
                    switch ((UACodeBits) serviceException.ServiceResult)
                    {
                        case UACodeBits.Good:
                            // The prefix is compared ordinally against the original message, so
                            // only that exact wording triggers the permissions hint.
                            if (originalMessage.StartsWith("Could not create a certificate via a proxy: ", StringComparison.Ordinal))
                            {
                                outermostException.AddDetail("This is very likely a permissions issue. " +
                                                             "Creating a certificate or placing it into a store usually requires administrative privileges. " +
                                                             "Run the client with elevated privileges, or use an alternative method to create and place the certificate.");
                            }
                            break;

                        case UACodeBits.BadCertificateUriInvalid:
                            outermostException.AddDetail("This error can be reported by the OPC-UA server if the client application URI has changed but an old application instance certificate was kept. Try to remove and recreate the application instance certificate.");
                            {
                                // The application service is optional. Without it, only the first
                                // sentence of this case is added.
                                var application = this.GetService<Application.IEasyUAClientServerApplication>();
                                if (application != null)
                                {
                                    // The manifest is read through an operation wrapper, and its
                                    // Value is checked for null before the application URI is
                                    // printed.
                                    var effectiveApplicationManifest = BaseLib.OperationModel.ValueResult.PerformOperation(
                                        new Func<Administration.IUAReadOnlyApplicationManifest>(() => application.GetEffectiveApplicationManifest()))
                                        .Value;
                                    if (effectiveApplicationManifest != null)
                                    {
                                        outermostException.AddDetail(@"Application URI from the effective application manifest: " + effectiveApplicationManifest.ApplicationUriString);
                                    }

                                    // The sub-id comes from the endpoint descriptor and defaults
                                    // to an empty string when there is no descriptor or no sub-id.
                                    var certificateSubId = (getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor)?.CertificateSubId ?? "";
                                    // Each certificate type the application uses is looked up. A
                                    // type whose certificate or URL name is missing simply adds no
                                    // line.
                                    foreach (var certificateTypeId in application.PackCertificateTypeIds)
                                    {
                                        var certificate = BaseLib.OperationModel.ValueResult.PerformOperation(
                                            new Func<BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate>(() => application.FindOwnCertificate(certificateSubId, certificateTypeId)))
                                            .Value;
                                        // SafeGetNameInfo reads the subject's URL name, which can
                                        // then be compared by eye with the manifest's application
                                        // URI printed above.
                                        var subjectUrlName = certificate?.SafeGetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.UrlName);
                                        if (subjectUrlName != null)
                                        {
                                            outermostException.AddDetail($"Own certificate subject URL name from certificate sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId}: {subjectUrlName}");
                                        }
                                    }
                                }
                            }
                            break;

                        case UACodeBits.BadCertificateUseNotAllowed:
                            // The hint applies only while a GDS registration update is running,
                            // which the static flag on the application base class shows.
                            if (Application.AbstractEasyUAClientServerApplication.InUpdateGdsRegistration)
                            {
                                outermostException.AddDetail("One of the reasons for this error is when you are trying to perform a GDS/CM operation with an application certificate that is neither " +
                                                             "self-signed nor it comes from the same (proper) CA. One way to resolve this problem is to recreate a new, self-signed application certificate, and repeat the operation.");
                            }
                            break;

                        // A closed connection only asks for endpoint analysis. The status-code
                        // switch still runs afterwards.
                        case UACodeBits.BadConnectionClosed:
                            analyzeEndpointDescriptor = true;
                            break;

                        case UACodeBits.BadInvalidArgument:
                            // A binding-type error for a scheme marks the result processed and
                            // runs scheme analysis instead of the generic status handling.
                            if (serviceException.Message.Contains("Could not find binding type for scheme: "))
                            {
                                processed = true;
                                CheckAndProcessEndpointDescriptorScheme(getDataItemFunction, genericDiagnosticList);
                            }
                            break;

                        case UACodeBits.BadNoCommunication:
                            {
                                // Consume is given the remote-error prefix, and a non-null return,
                                // the text after that prefix, is taken to mean the remote host
                                // sent an error.
                                var createSuffix = serviceException.ServiceResult.Message.Consume("Error establishing a connection: Error received from remote host: ", StringComparison.Ordinal);
                                if (createSuffix != null)
                                {
                                    remoteErrorReceived = true;
                                }

                                // Only the security-check failure texts lead to certificate
                                // examination, and only when an engine exception is there to
                                // supply the sub-id and policy.
                                if (createSuffix != null
                                    && (createSuffix == "BadSecurityChecksFailed" || createSuffix.StartsWith("BadSecurityChecksFailed ") ||
                                        createSuffix == "Could not verify security on OpenSecureChannel request.")
                                    && originatingEngineException != null)
                                {
                                    var certificateSubId = GetCertificateSubId(originatingEngineException);
                                    var securityPolicyUriString = GetSecurityPolicyUriString(originatingEngineException);
                                    var application = this.GetService<Application.IEasyUAClientServerApplication>();
                                    // All three values are required. A missing sub-id, policy or
                                    // application skips the examination without a message.
                                    if (certificateSubId != null && securityPolicyUriString != null && application != null)
                                    {
                                        // The security policy decides which certificate types
                                        // could have been used. Each of those types is examined on
                                        // its own.
                                        var certificateTypeIdEnumerable = Toolkit.ClientServer.UACertificateUtilities.GetCertificateTypeIdSetForSecurityPolicy(securityPolicyUriString);
                                        foreach (var certificateTypeId in certificateTypeIdEnumerable)
                                        {
                                            var certificateExaminer = new Examination.UAOwnCertificateExaminer(application, certificateSubId, certificateTypeId);
                                            var examinationSummary = certificateExaminer.ExamineAndSummarize();
                                            // Only summaries at Error severity or higher are
                                            // reported, so warnings about the own certificate do
                                            // not clutter the exception.
                                            if (examinationSummary.Severity >= Microsoft.Extensions.Logging.LogLevel.Error)
                                            {
                                                outermostException.AddDetail($"Application certificate examination for type \"{Gds.AddressSpace.UACertificateTypeIds.GetTitle(certificateTypeId, null)}\" yields '{examinationSummary.Severity}' severity. Summary: {examinationSummary.Brief}.");
                                            }
                                        }
                                    }
                                }
                            }
                            // Jumps into the not-connected handling, so a no-communication result
                            // also gets processed, endpoint analysis, and possibly the DNS trace
                            // lookup.
                            goto case UACodeBits.BadNotConnected;

                        // Reached directly or through the jump from the no-communication case.
                        // Either way processed is set, so the status-code switch does not add its
                        // own not-connected handling.
                        case UACodeBits.BadNotConnected:
                            processed = true;
                            analyzeEndpointDescriptor = true;
                            if (engineActivityEventList != null)
                            {
                                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                                if (endpointDescriptor != null)
                                {
                                    // Searches the engine's activity events for an SDK trace of a
                                    // failed name resolution whose first argument equals the
                                    // endpoint URL's host.
                                    var traceEventArgs = engineActivityEventList.FirstOrDefault(
                                        tuple =>
                                        {
                                            if (tuple.Item2 is Opc.Ua.TraceEventArgs traceEvent)
                                            {
                                                if (traceEvent.Format?.StartsWith("Name resolution failed for: {0}", StringComparison.Ordinal) ?? false)
                                                {
                                                    return ((object[]) traceEvent.Arguments)?[0] as string == endpointDescriptor.Url?.DnsSafeHost;
                                                }
                                            }

                                            return false;
                                        }).Item2 as Opc.Ua.TraceEventArgs;
                                    if (traceEventArgs != null)
                                    {
                                        // The trace is formatted the same way the SDK would, from
                                        // its format string and argument array.
                                        outermostException.AddDetail("From SDK trace: " + string.Format(traceEventArgs.Format, (object[])traceEventArgs.Arguments));
                                        var discoveryHostName = endpointDescriptor.Url?.DnsSafeHost;
                                        if (discoveryHostName != null)
                                        {
                                            genericDiagnosticList.AddRange(BaseLib.Networking.Analysis.DnsComputerNameValueAnalyzer.Instance.Analyze(discoveryHostName));
                                        }
                                        // A matching trace is enough explanation. The break leaves
                                        // the switch before the generic "server not running" hint
                                        // is added.
                                        break;
                                    }
                                }
                            }
                            // When the remote host answered with an error, the server evidently
                            // ran, so the hint about a stopped server or broken network is left
                            // out.
                            if (!remoteErrorReceived)
                            {
                                outermostException.AddDetail("Some possible causes of this error are that the OPC-UA server is not running, or is not configured to listen on the specified port. Also, the network connection may be broken (cable unplugged?).");
                            }
                            break;

                        case UACodeBits.BadProtocolVersionUnsupported:
                            // An unsupported transport profile points to a wrong scheme, so only
                            // the scheme analyzer runs here. processed stays false.
                            if (serviceException.Message.Contains("Unsupported transport profile"))
                            {
                                CheckAndProcessEndpointDescriptorScheme(getDataItemFunction, genericDiagnosticList);
                            }
                            break;

                        case UACodeBits.BadSecureChannelClosed:
                            {
                                // The connected condition stored by the session decides which
                                // explanation follows. A missing engine exception or entry takes
                                // the not-connected branch.
                                var connectedCondition = originatingEngineException?.Data["Session.ConnectedCondition"] as BaseLib.Communication.ConnectedCondition;
                                if (connectedCondition?.ConnectionState == BaseLib.Communication.CommunicationConnectionState.Connected)
                                {
                                    // On a connected session, only an inner result of
                                    // BadTcpMessageTooLarge is examined further.
                                    var innerResult = serviceException.ServiceResult.InnerResult;
                                    if (innerResult?.StatusCode.CodeBits == UACodeBits.BadTcpMessageTooLarge)
                                    {
                                        var sdkBuildInfo = GetSdkBuildInfo(originatingEngineException);
                                        var sdkEndpointConfiguration = GetSdkEndpointConfiguration(originatingEngineException);
                                        // Needs build info that identifies a server product with a
                                        // known message-size issue, plus the endpoint
                                        // configuration for its buffer size.
                                        if (sdkBuildInfo != null && Toolkit.Client.UAEnhancedClientSessionBase.IsKepServerExOrItsBrandingWithMessageSizeBug(sdkBuildInfo) && sdkEndpointConfiguration != null)
                                        {
                                            // The expected text puts buffer+1 first and the buffer
                                            // second. For MaxBufferSize 65535 it reads "Messages
                                            // size 65536 bytes is too large for buffer of size
                                            // 65535.".
                                            var bufferSize = sdkEndpointConfiguration.MaxBufferSize;
                                            var expectedAmbiguousMessage = string.Format(CultureInfo.InvariantCulture,
                                                "Messages size {1} bytes is too large for buffer of size {0}.", bufferSize, bufferSize + 1);
                                            // Only an exact match with that pattern confirms the
                                            // case. Any other wording adds nothing.
                                            if (innerResult.Description == expectedAmbiguousMessage)
                                            {
                                                outermostException.AddDetail(@"You are using KEPServerEX or TOP Server. Their versions before V6.4.321.0" +
                                                                             @" have a bug that can cause this error, usually observed with encrypted connections and buffer sizes less than 65536. Some workarounds exist; however, the recommended resolution is to upgrade to a fixed version of the server.");
                                                // Asks for version and build number, which the
                                                // flag-reading section fetches from the outermost
                                                // exception's Data.
                                                addSoftwareVersionAndBuildNumber = true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    var innerResult = serviceException.ServiceResult.InnerResult;
                                    // Tracks whether a specific explanation was given. When none
                                    // was, the general trust hint after the switch is added.
                                    var processed2 = false;
                                    if (innerResult != null)
                                    {
                                        switch (innerResult.StatusCode.CodeBits)
                                        {
                                            case UACodeBits.BadTcpMessageTooLarge:
                                                // Two particular sizes get the firm port-mix-up hint
                                                // and stop the fallback. Any other size gets the
                                                // softer wording and still the trust hint.
                                                if (originalMessage.Contains("Messages size 825110831 bytes") || originalMessage.Contains("Messages size 808333615 bytes"))
                                                {
                                                    outermostException.AddDetail(@"With the 'opc.tcp' scheme, this error likely means that you mistakenly specified a port that is actually running an HTTP endpoint.");
                                                    processed2 = true;
                                                    break;
                                                }
                                                outermostException.AddDetail(@"With the 'opc.tcp' scheme, this error can also appear if you mistakenly specify a port that is actually running an HTTP endpoint, especially if the indicated message size appears extremely large.");
                                                break;

                                            case UACodeBits.BadSecureChannelClosed:
                                                {
                                                    var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                                                    if (endpointDescriptor != null)
                                                    {
                                                        var scheme = endpointDescriptor.Scheme ?? "";
                                                        {
                                                            // A scheme that starts with "opc.tcp" or "https" but
                                                            // is longer counts as a typo. For example,
                                                            // "opc.tcpx" is 8 characters against 7, which gives
                                                            // true. "opc.tcp" itself gives false.
                                                            var isSchemeWithSuffix = scheme.StartsWith("opc.tcp", StringComparison.Ordinal) && scheme.Length > "opc.tcp".Length ||
                                                                                     scheme.StartsWith("https", StringComparison.Ordinal) && scheme.Length > "https".Length;
                                                            if (isSchemeWithSuffix)
                                                            {
                                                                outermostException.AddDetail($"The scheme used, '{scheme}', appears to be unsupported. Isn't it a typo?");
                                                                processed2 = true;
                                                                // The break leaves the inner switch with processed2
                                                                // set, skipping both the "not running" line and the
                                                                // trust hint.
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    // Added when the scheme looks normal or the
                                                    // descriptor is missing. The trust hint after the
                                                    // switch then follows as well.
                                                    outermostException.AddDetail(@"A possible cause of this error could also be that the OPC-UA server is not running, or that it has rejected the connection due to security reasons.");
                                                }
                                                break;
                                        }
                                    }
                                    // Any inner result without a specific explanation, including a
                                    // null inner result, ends with the suggestion to check
                                    // server-side trust.
                                    if (!processed2)
                                    {
                                        outermostException.AddDetail(@"The server may have rejected the connection because it does not trust the client (e.g. certificate problem); check the diagnostics on the server side, if possible.");
                                    }
                                }
                            }
                            break;

                        case UACodeBits.BadUserAccessDenied:
                            // One server message with a known grammar error is corrected in place
                            // through WeakSetInternalMessage before the client-side hint is added.
                            if (serviceException.Message.Contains("Endpoint does not supported the user identity type provided."))
                            {
                                serviceException.WeakSetInternalMessage(serviceException.Message.Replace(" does not supported ", " does not support "));
                                outermostException.AddDetail("This is a client-side error. " +
                                                             "Provide the user identity type required by the server endpoint, or change the endpoint configuration " +
                                                             "on the server to support the user identity type provided by the client (if possible).");
                            }
                            break;
                    }
                }

                // Service results that no case marked processed continue to the shared status-code
                // handling, which can set more flags.
                if (!processed)
                {
                    ProcessStatusCode(serviceException.ServiceResult.StatusCode);
                }
            }

            // Maps status code bits to detail flags, diagnostics and hint text. Both service
            // exceptions and status-code exceptions use it. Codes without a case, and the listed
            // cases with an empty body, change nothing.
            void ProcessStatusCode(UAStatusCode statusCode)
            {
                switch (statusCode.CodeBits)
                {
                    // The many cases that only flag the node descriptor add no text of their own.
                    // The node is printed later by the flag-reading section.
                    case UACodeBits.BadDataTypeIdUnknown:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadConfigurationError:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadCertificateInvalid:
                        outermostException.AddDetail("When this error is received from the OPC-UA server, it indicates that the certificate provided by the client failed the validation checks performed by the server. Depending on the situation, the resolution may " +
                                                     "be to provide a proper client certificate, or to configure the server so that the current client certificate validates successfully.");
                        break;

                    case UACodeBits.BadCertificateUntrusted:
                        {
                            // An untrusted-certificate error marked as engine-level in the
                            // outermost exception's Data gets no hint, because the hint is about
                            // the client trusting the server.
                            if (outermostException.Data.TryGetValue(Toolkit.UAEngineBase.IsEngineLevelErrorExceptionDataKey, out var isEngineLevelErrorObject)
                                && isEngineLevelErrorObject is bool isEngineLevelError && isEngineLevelError)
                            {
                                break;
                            }

                            // The text names the client-side settings that control server
                            // certificate acceptance, one accepting any certificate and one
                            // listing trusted endpoint URLs.
                            outermostException.AddDetail("One reason for this error could be that the server certificate is not trusted by the client. The error can be resolved by properly configuring the certificate trusts. " +
                                                         "For development and testing purposes, or if your application does not require the server certificate check, you can set " +
                                                         "EasyUAClientCore.SharedParameters.EngineParameters.CertificateAcceptancePolicy.AcceptAnyCertificate = true in your application to bypass the server certificate check on the client side, " +
                                                         "or (a bit safer), include the endpoint URL of your server in EasyUAClientCore.SharedParameters.EngineParameters.CertificateAcceptancePolicy.EasyUAClientCore.SharedParameters.EngineParameters.CertificateAcceptancePolicy.TrustedEndpointUrlStrings list.");
                        }
                        break;

                    case UACodeBits.BadCertificateHostNameInvalid:
                        // The host-name hint names the session-level setting that governs the
                        // domain check.
                        outermostException.AddDetail(
                            "This error may be an indication of a spoofing attempt. " +
                            "A possible cause is that the effective host name in endpoint URL returned by the server does not match any of the domain names in the server certificate.\r\n" +
                            " Associated session-level setting: \"CheckEndpointDomain\".");
                        break;

                    case UACodeBits.BadDeviceFailure:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadDeadbandFilterInvalid:
                        addNodeDescriptor = true;
                        break;

                    // An invalid argument may concern either the method or the node, so both
                    // descriptors are flagged.
                    case UACodeBits.BadInvalidArgument:
                        addMethodNodeDescriptor = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadInvalidTimestampArgument:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNotConnected:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNotExecutable:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNotTypeDefinition:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadOutOfService:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadRequestTimeout:
                        // The timeout hint is phrased as a question because the same code also
                        // shows up outside connection attempts.
                        outermostException.AddDetail("If this error happens during connection to a server: Is the server running and fully operational?");
                        break;

                    // A failed security check is paired with the endpoint URL so that the user can
                    // see which server rejected the client.
                    case UACodeBits.BadSecurityChecksFailed:
                        addEndpointUrlString = true;
                        break;

                    case UACodeBits.BadSecurityModeInsufficient:
                        addSecurityMode = true;
                        break;

                    case UACodeBits.BadSensorFailure:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadTcpEndpointUrlInvalid:
                        break;

                    // Internal TCP errors get the endpoint URL and the same "server not running or
                    // wrong port" hint used for the not-connected case.
                    case UACodeBits.BadTcpInternalError:
                        addEndpointUrlString = true;
                        outermostException.AddDetail(@"Some possible causes of this error are that the OPC-UA server is not running, or is not configured to listen on the specified port. " +
                                                     @"Also, the network connection may be broken (cable unplugged?).");
                        break;

                    // Missing arguments report the argument count along with the method and node
                    // descriptors.
                    case UACodeBits.BadArgumentsMissing:
                        addInputArgumentCount = true;
                        addMethodNodeDescriptor = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadAttributeIdInvalid:
                        addAttributeId = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadBrowseNameDuplicated:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadBrowseNameInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNodeIdInvalid:
                        addNodeDescriptor = true;
                        break;

                    // An unknown node also sends its NodeId, when the descriptor has one, to the
                    // NodeId analyzer for formal checks.
                    case UACodeBits.BadNodeIdUnknown:
                        addNodeDescriptor = true;
                        {
                            var nodeDescriptor = getDataItemFunction("NodeDescriptor") as UANodeDescriptor;
                            if (nodeDescriptor != null && nodeDescriptor.HasNodeId)
                            {
                                genericDiagnosticList.AddRange(Analysis.UANodeIdValueAnalyzer.Instance.Analyze(nodeDescriptor.NodeId));
                            }
                        }
                        break;

                    case UACodeBits.BadNodeIdExists:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNodeIdRejected:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNodeClassInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNodeAttributesInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNoDeleteRights:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNotReadable:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNotWritable:
                        addAttributeId = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadObjectDeleted:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadOutOfRange:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadParentNodeIdInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadReferenceLocalOnly:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadReferenceNotAllowed:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadSecureChannelClosed:
                        break;

                    case UACodeBits.BadSecureChannelIdInvalid:
                        break;

                    case UACodeBits.BadSourceNodeIdInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadTargetNodeIdInvalid:
                        addNodeDescriptor = true;
                        break;

                    // Session-id errors are explained as a session timeout, which can follow a
                    // stalled client.
                    case UACodeBits.BadSessionIdInvalid:
                        outermostException.AddDetail(@"This error can occur if the client stalls (e.g. due to debugging breakpoint), and the server session times out. Check the session timeout value.");
                        break;

                    // Flags build info and then tries to estimate the server's subscription limit
                    // from its profile data.
                    case UACodeBits.BadTooManySubscriptions:
                        addBuildInfo = true;
                        outermostException.AddDetail("Some (typically embedded) servers only support zero, one or two subscriptions per session. Try to disable the status subscription to reduce the number of subscriptions used.");
                        if (originatingEngineException != null)
                        {
                            var serverProfileArray = GetSdkServerProfileArray(originatingEngineException);
                            var buildInfo = GetSdkBuildInfo(originatingEngineException);
                            // A missing profile array becomes empty, so the profile calculation
                            // still runs and can fall back on the build info alone.
                            serverProfileArray ??= Array.Empty<string>();
                            var serverProfileData =
                                Toolkit.Client.UAEnhancedClientSession.CalculateEffectiveServerProfileData(serverProfileArray, buildInfo, true);
                            var maximumSubscriptionsPerSession = serverProfileData.MaximumSubscriptionsPerSession;
                            if (maximumSubscriptionsPerSession == int.MaxValue)
                            {
                                // If we do not know the actual value, we cannot be more specific, and thus we leave the message as it was.
                                break;
                            }
                            // The estimated limit and profile level come from the calculated
                            // profile data, which this method reads but does not store.
                            outermostException.AddDetail($"We have determined that the server profile level is '{serverProfileData.ServerProfileLevel}' and this server probably supports {maximumSubscriptionsPerSession} subscription(s) per session or more.");
                        }
                        break;

                    case UACodeBits.BadTypeDefinitionInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadIndexRangeInvalid:
                        addIndexRangeList = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadIndexRangeNoData:
                        addIndexRangeList = true;
                        addNodeDescriptor = true;
                        break;

                    // A type mismatch from WriteMultiple reports the requested value type, only
                    // for the Value attribute, and the runtime type of the value passed.
                    case UACodeBits.BadTypeMismatch:
                        addAttributeId = true;
                        addNodeDescriptor = true;
                        if (methodOrEventName == "WriteMultiple")
                        {
                            if (getDataItemFunction("AttributeData") is UAAttributeData attributeData)
                            {
                                var attributeIdObject = getDataItemFunction("AttributeId");
                                if (attributeIdObject is UAAttributeId attributeId)
                                {
                                    if (attributeId == UAAttributeId.Value)
                                    {
                                        if (getDataItemFunction("ValueType") is Type valueType)
                                        {
                                            outermostException.AddDetail($"The target value type specified was \"{valueType}\".");
                                        }
                                    }
                                }
                                // The value's type is printed even when it is null, and then the
                                // quoted text is empty.
                                outermostException.AddDetail($"The type of the value passed to the operation was \"{attributeData.Value?.GetType()}\".");
                            }
                        }
                        break;

                    // Access denied is treated as possibly an identity problem too, so the user
                    // identity details are flagged.
                    case UACodeBits.BadUserAccessDenied:
                        addUserIdentity = true;
                        outermostException.AddDetail("This error should mean an authorization (permissions) problem, not an authentication problem, but " +
                                                     "some servers are using it instead of rejecting the identity token (BadIdentityTokenRejected).");
                        break;

                    case UACodeBits.BadViewIdUnknown:
                        addNodeDescriptor = true;
                        break;

                    // Write-not-supported checks only run with an engine exception present,
                    // because the server build info is read from it.
                    case UACodeBits.BadWriteNotSupported:
                        addNodeDescriptor = true;
                        if (originatingEngineException != null)
                        {
                            if (getDataItemFunction("AttributeData") is UAAttributeData attributeData)
                            {
                                // A UAAttributeData nested as the value is reported as a developer
                                // error before any complex-data check.
                                if (attributeData.Value is UAAttributeData)
                                {
                                    outermostException.AddDetail("Developer error: UAAttributeData passed as the value to be written.");
                                }
                                else if (UAUtilities.IsEncodedOrDecodedComplexDataValue(attributeData.Value))
                                {
                                    var buildInfo = GetSdkBuildInfo(originatingEngineException);
                                    // One server's product URI gets a message naming that server.
                                    // Every other server with complex data gets the generic
                                    // wording.
                                    if (buildInfo != null && buildInfo.ProductUri == "urn:KUKA_Roboter_GmbH:Kuka:KukaOpcUAService")
                                    {
                                        outermostException.AddDetail("KUKA.OPC UA server generates this error for an attempt to write UA complex data that is not supported by the server.");
                                    }
                                    else
                                    {
                                        outermostException.AddDetail("Some OPC servers generate this error for an attempt to write UA complex data that is not supported by the server.");
                                    }
                                }
                            }
                        }
                        break;

                    // The cases from here to the security codes have no body. They behave like
                    // codes not listed, and they leave the flags unchanged.
                    case UACodeBits.BadTooManyMatches:
                        break;

                    case UACodeBits.BadQueryTooComplex:
                        break;

                    case UACodeBits.BadNoMatch:
                        break;

                    case UACodeBits.BadRequestInterrupted:
                        break;

                    case UACodeBits.BadReferenceTypeIdInvalid:
                        break;

                    case UACodeBits.BadBrowseDirectionInvalid:
                        break;

                    case UACodeBits.BadNodeNotInView:
                        break;

                    case UACodeBits.BadMonitoringModeInvalid:
                        break;

                    case UACodeBits.BadMonitoredItemIdInvalid:
                        break;

                    case UACodeBits.BadMonitoredItemFilterInvalid:
                        break;

                    case UACodeBits.BadMonitoredItemFilterUnsupported:
                        break;

                    // Filter-not-allowed flags only the attribute id, not the node descriptor.
                    case UACodeBits.BadFilterNotAllowed:
                        addAttributeId = true;
                        break;

                    case UACodeBits.BadStructureMissing:
                        break;

                    case UACodeBits.BadEventFilterInvalid:
                        {
                            if (getDataItemFunction("EventFilter") is UAEventFilter eventFilter)
                            {
                                if (getDataItemFunction("AutoConditionRefresh") is bool autoConditionRefresh)
                                {
                                    // The select-clause hint applies only when automatic condition
                                    // refresh is off and the event filter has zero select clauses.
                                    // Both items must be present with the expected types.
                                    if (!autoConditionRefresh && eventFilter.SelectClauses.Count == 0)
                                    {
                                        outermostException.AddDetail("No Select clause has been specified in the event filter. At least one valid clause must be specified.");
                                    }
                                }
                            }
                        }
                        break;

                    case UACodeBits.BadContentFilterInvalid:
                        break;

                    case UACodeBits.BadFilterOperandInvalid:
                        break;

                    case UACodeBits.BadContinuationPointInvalid:
                        break;

                    case UACodeBits.BadNoContinuationPoints:
                        break;

                    case UACodeBits.BadRequestTypeInvalid:
                        break;

                    case UACodeBits.BadSecurityModeRejected:
                        break;

                    case UACodeBits.BadSecurityPolicyRejected:
                        break;

                    case UACodeBits.BadTooManySessions:
                        break;

                    case UACodeBits.BadUserSignatureInvalid:
                        break;

                    case UACodeBits.BadApplicationSignatureInvalid:
                        break;

                    case UACodeBits.BadNoValidCertificates:
                        break;

                    // Invalid or rejected identity tokens both lead to the user-identity
                    // explanation block.
                    case UACodeBits.BadIdentityTokenInvalid:
                        addUserIdentity = true;
                        break;

                    case UACodeBits.BadIdentityTokenRejected:
                        addUserIdentity = true;
                        break;

                    case UACodeBits.BadRequestCancelledByRequest:
                        break;

                    case UACodeBits.BadInvalidTimestamp:
                        break;

                    case UACodeBits.BadNonceInvalid:
                        break;

                    case UACodeBits.BadSequenceNumberInvalid:
                        break;

                    // Encoding errors report the requested encoding name together with the node.
                    case UACodeBits.BadDataEncodingInvalid:
                        addEncodingName = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadDataEncodingUnsupported:
                        addEncodingName = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadDuplicateReferenceNotAllowed:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadInvalidSelfReference:
                        addNodeDescriptor = true;
                        break;

                    // An invalid maximum age adds the age value that was passed, along with the
                    // node.
                    case UACodeBits.BadMaxAgeInvalid:
                        addNodeDescriptor = true;
                        addMaximumAge = true;
                        break;

                    case UACodeBits.BadMethodInvalid:
                        addMethodNodeDescriptor = true;
                        addNodeDescriptor = true;
                        break;

                    // Uncertain codes are not errors, but they flag the node descriptor in the
                    // same way, in case such a status code arrives in a status-code exception.
                    case UACodeBits.UncertainInitialValue:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainLastUsableValue:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainNoCommunicationLastUsableValue:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainSensorNotAccurate:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainEngineeringUnitsExceeded:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainSubNormal:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainSubstituteValue:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainReferenceNotDeleted:
                        addNodeDescriptor = true;
                        break;
                }
            }
        }
    }
}
