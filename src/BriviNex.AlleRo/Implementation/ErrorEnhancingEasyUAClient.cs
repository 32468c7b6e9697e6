/*
 * Wraps another client so that exceptions from its calls come back with extra explanatory details
 * and generic diagnostics. The wrapping itself comes from the base class. TransformException
 * receives a path of exceptions whose head is the one to enhance, plus a lookup function for call
 * context such as the endpoint or node descriptor. It hands the work to InternalProcessError,
 * which marks the exception as processed and classifies it by exception type, engine error code or
 * OPC UA status code. That classification sets local flags and gathers diagnostics; the matching
 * details are then written to the outermost exception before the method recurses into inner
 * exceptions. Small static helpers read values that other code stored in the exceptions' Data
 * dictionaries.
 */
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Analysis;
using BriviNex.BaseLib.Collections.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Networking.Analysis;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Security.Cryptography.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Analysis;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Examination;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Toolkit;
using BriviNex.EasyOpc.UA.Toolkit.Client;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;
using BriviNex.EasyOpc.UA.Utilities.Internal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// Implements a proxy for the <see cref="IEasyUAClient"/> interface that translates important diagnostic
    /// information in the caught exceptions to friendly messages.
    /// </summary>
    [DisplayName("Error Enhancing AlleRo Client")]
    internal class ErrorEnhancingEasyUAClient : ErrorTransformingEasyUAClient
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerClient">The client whose exceptions this error-enhancing client will transform.</param>
        public ErrorEnhancingEasyUAClient([NotNull] IEasyUAClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        /// <summary>
        /// Returns the certificate sub-id stored in the exception's Data under the virtual
        /// session's key. The result is null when the entry is missing or is not a string.
        /// </summary>
        [CanBeNull]
        private static string GetCertificateSubId([NotNull] Exception exception)
        {
            return exception.Data[UAStandardVirtualSession.CertificateSubIdDataKey] as string;
        }

        /// <summary>
        /// Unwraps the server build info stored in Data in three steps: UAExtensionObject, then its
        /// UASdkEncodable body, then the BuildInfo it encodes. A null or mismatched type at any
        /// step makes the whole result null through the null-conditional chain. Callers pass either
        /// the outermost exception or the originating engine exception, so the value is found only
        /// if it was stored on that instance.
        /// </summary>
        [CanBeNull]
        private static Opc.Ua.BuildInfo GetSdkBuildInfo([NotNull] Exception exception)
        {
            return (((exception.Data["Session.Server.SdkServerStatus.BuildInfo"] as UAExtensionObject)
                ?.EncodableBody as UASdkEncodable)?.Encodeable) as Opc.Ua.BuildInfo;
        }

        /// <summary>
        /// Uses the same three-step unwrapping as the build info helper, but for the configured
        /// endpoint settings. Its MaxBufferSize is used only to recognize the message-too-large
        /// case on a connected session.
        /// </summary>
        [CanBeNull]
        private static Opc.Ua.EndpointConfiguration GetSdkEndpointConfiguration([NotNull] Exception exception)
        {
            return (((exception.Data["Session.SdkConfiguredEndpoint.Configuration"] as UAExtensionObject)
                        ?.EncodableBody as UASdkEncodable)?.Encodeable) as Opc.Ua.EndpointConfiguration;
        }

        /// <summary>
        /// Reads the server profile URIs stored by the session as a string array. Items may be
        /// null. The caller replaces a null result with an empty array before computing profile
        /// data.
        /// </summary>
        [CanBeNull]
        [ItemCanBeNull]
        private static string[] GetSdkServerProfileArray([NotNull] Exception exception)
        {
            return exception.Data["Session.Server.SdkServerStatus.ServerProfileArray"] as string[];
        }

        /// <summary>
        /// Reads the status code that the client engine attached to an engine exception. Only the
        /// engine error case for a bad service result uses it, to detect BadNodeIdUnknown.
        /// </summary>
        [CanBeNull]
        private static UAStatusCode GetStatusCode([NotNull] Exception exception)
        {
            return exception.Data[UAClientEngine.StatusCodeDataKey] as UAStatusCode;
        }

        /// <summary>
        /// Reads the security policy URI that the session stored on the exception. It selects which
        /// certificate types to examine when the security checks on a connection fail.
        /// </summary>
        [CanBeNull]
        private static string GetSecurityPolicyUriString([NotNull] Exception exception)
        {
            return exception.Data[UAStandardVirtualSession.SecurityPolicyUriStringDataKey] as string;
        }

        /// <summary>
        /// Adds hints for failed calls to the standard file and directory methods. It is called
        /// only for CallMultipleMethods, and only when the object descriptor, method descriptor and
        /// input arguments are all available. Any matching method id sets addNodeDescriptor through
        /// the ref parameter, so the caller later appends the node descriptor even when no
        /// status-specific hint applies. Method ids that match none of the blocks leave the flag
        /// and the exception untouched.
        /// </summary>
        private static void ProcessCallServiceResult(
            [NotNull] Func<object, object> getDataItemFunction,
            [NotNull] UANodeDescriptor objectNodeDescriptor,
            [NotNull] UANodeDescriptor methodNodeDescriptor,
            [NotNull] [ItemCanBeNull] object[] inputArguments,
            [NotNull] UAServiceResult serviceResult,
            [NotNull] Exception outermostException,
            ref bool addNodeDescriptor)
        {
            // The method node's NodeId is what every block below compares against. The object node
            // descriptor is examined only inside the Open branch.
            var nodeId = methodNodeDescriptor.NodeId;

            // FileType.Open()
            if (nodeId == UAMethodIds.FileType_Open)
            {
                // The flag is set before the status switch. Status codes that have no case of
                // their own still cause the node descriptor to be reported.
                addNodeDescriptor = true;

                // The cast reduces the service result to its code bits, so the cases match on the
                // code alone.
                switch ((UACodeBits)serviceResult)
                {
                    case UACodeBits.BadNotReadable:
                        outermostException.AddDetail(
                            "File might be locked and thus not readable.");
                        return;

                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail(
                            "The file is locked and thus not writable.");
                        return;

                    // A BadInvalidArgument from Open is reported together with the requested mode,
                    // when one was passed.
                    case UACodeBits.BadInvalidArgument:
                        outermostException.AddDetail("Mode setting is invalid.");
                        // The guard avoids indexing into an empty argument array; the first
                        // argument holds the open mode.
                        if (inputArguments.Length >= 1)
                        {
                            object modes = inputArguments[0];
                            // The mode is formatted through interpolation, so a null argument
                            // prints as an empty value instead of failing.
                            outermostException.AddDetail($"File open mode was: {modes}.");

                            // The extra hint applies only when the object descriptor equals the
                            // standard node built from this numeric identifier.
                            if (objectNodeDescriptor == UANodeId.CreateStandard(25451))
                            {
                                // Byte.Equals(object) is true only for a boxed byte equal to 1. A
                                // mode passed as an int 1, or as any other type, does not trigger
                                // the hint.
                                if (((byte)1).Equals(modes))
                                {
                                    outermostException.AddDetail(
                                        "This error is returned by some servers that do no " +
                                        "actually implement the FileType.Open method on the PublishSubscribeType.PubSubConfiguration node.");
                                }
                            }
                        }
                        return;
                }

                // Open codes not listed above return here with only the node descriptor flag set.
                return;
            }

            // FileType.Close()
            if (nodeId == UAMethodIds.FileType_Close)
            {
                // Unlike the Open branch, this block and the ones after it do not return. The
                // remaining checks compare against other method ids, so control simply passes
                // through them.
                addNodeDescriptor = true;

                if ((UACodeBits)serviceResult == UACodeBits.BadInvalidArgument)
                {
                    outermostException.AddDetail("Invalid file handle in call.");
                }
            }

            // FileType.Read()
            if (nodeId == UAMethodIds.FileType_Read)
            {
                addNodeDescriptor = true;

                // Read separates a bad handle or length from a file that was not opened for
                // reading. Other codes add nothing beyond the flag.
                switch ((UACodeBits)serviceResult)
                {
                    case UACodeBits.BadInvalidArgument:
                        outermostException.AddDetail("Invalid file handle in call or non-positive length.");
                        break;

                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail("File was not opened for read access.");
                        break;
                }

            }

            // FileType.Write()
            if (nodeId == UAMethodIds.FileType_Write)
            {
                addNodeDescriptor = true;

                // Write has three distinct hints. The bracketed part of the first one marks a less
                // likely cause of the same code.
                switch ((UACodeBits)serviceResult)
                {
                    case UACodeBits.BadInvalidArgument:
                        outermostException.AddDetail("Invalid file handle in call. [Possibly also resulting file length too large.]");
                        break;

                    case UACodeBits.BadNotWritable:
                        outermostException.AddDetail("File might be locked and thus not writable.");
                        break;

                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail("File was not opened for write access.");
                        break;
                }

            }

            // FileType.GetPosition
            if (nodeId == UAMethodIds.FileType_GetPosition)
            {
                addNodeDescriptor = true;

                if ((UACodeBits)serviceResult == UACodeBits.BadInvalidArgument)
                {
                    outermostException.AddDetail("Invalid file handle in call.");
                }
            }

            // FileType.SetPosition
            if (nodeId == UAMethodIds.FileType_SetPosition)
            {
                addNodeDescriptor = true;

                if ((UACodeBits)serviceResult == UACodeBits.BadInvalidArgument)
                {
                    outermostException.AddDetail("Invalid file handle in call.");
                }
            }

            // FileDirectoryType.CreateDirectory()
            if (nodeId == UAMethodIds.FileDirectoryType_CreateDirectory)
            {
                addNodeDescriptor = true;

                // For CreateDirectory, a duplicated browse name means the name is already taken in
                // that directory.
                if ((UACodeBits)serviceResult == UACodeBits.BadBrowseNameDuplicated)
                {
                    outermostException.AddDetail(
                        "A directory (or other object) with the name already exists.");
                }
            }

            // FileDirectoryType.CreateFile()
            if (nodeId == UAMethodIds.FileDirectoryType_CreateFile)
            {
                addNodeDescriptor = true;

                if ((UACodeBits)serviceResult == UACodeBits.BadBrowseNameDuplicated)
                {
                    outermostException.AddDetail(
                        "A file (or other object) with the name already exists.");
                }
            }

            // FileDirectoryType.DeleteFileSystemObject()
            if (nodeId == UAMethodIds.FileDirectoryType_DeleteFileSystemObject)
            {
                addNodeDescriptor = true;

                // DeleteFileSystemObject distinguishes an object that is not organized by this
                // directory from one that is locked.
                switch ((UACodeBits)serviceResult)
                {
                    case UACodeBits.BadNotFound:
                        outermostException.AddDetail(
                            "A file or directory with the provided NodeId is not organized by this object.");
                        break;
                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail(
                            "The file or directory is locked and thus cannot be deleted.");
                        break;
                }
            }

            // FileDirectoryType.MoveOrCopy()
            if (nodeId == UAMethodIds.FileDirectoryType_MoveOrCopy)
            {
                addNodeDescriptor = true;

                // MoveOrCopy combines the duplicate-name, not-found and locked cases of the
                // methods above.
                switch ((UACodeBits)serviceResult)
                {
                    case UACodeBits.BadBrowseNameDuplicated:
                        outermostException.AddDetail(
                            "A file or directory (or other object) with the name already exists.");
                        break;
                    case UACodeBits.BadNotFound:
                        outermostException.AddDetail(
                            "A file or directory with the provided NodeId is not organized by this object.");
                        break;
                    case UACodeBits.BadInvalidState:
                        outermostException.AddDetail(
                            "The file or directory is locked and thus cannot be moved or copied.");
                        break;
                }

            }
        }

        /// <summary>
        /// Runs the endpoint scheme analyzer on the EndpointDescriptor context item and appends
        /// every diagnostic it yields. The result is true when there is no descriptor or the
        /// analyzer yields nothing. It is false once at least one diagnostic was added; for
        /// example, two diagnostics are both appended and the result is false. The callers in this
        /// class ignore the result.
        /// </summary>
        private static bool CheckAndProcessEndpointDescriptorScheme(
            [NotNull] Func<object, object> getDataItemFunction,
            [NotNull] [ItemNotNull] IList<GenericDiagnostic> genericDiagnosticList)
        {
            bool processed = true;

            var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
            if (endpointDescriptor != null)
            {
                // A null scheme is analyzed as an empty string, so the analyzer always receives a
                // string.
                string scheme = endpointDescriptor.Scheme ?? "";
                foreach (var diagnostic in UAEndpointSchemeValueAnalyzer.Instance.Analyze(scheme))
                {
                    // The flag is cleared on every diagnostic, which leaves it false after the
                    // first one.
                    processed = false;
                    genericDiagnosticList.Add(diagnostic);
                }
            }

            return processed;
        }

        /// <summary>
        /// Using general information about an exception that occurred in a method of the <see cref="IEasyUAClient"/> interface, provides a friendlier message.
        /// </summary>
        /// <param name="reverseExceptionPath">The exception path in reverse order; its head is the exception to be transformed.</param>
        /// <param name="getDataItemFunction">Function providing access to other information, referenced by a string key such as "NodeDescriptor" or "EndpointDescriptor".</param>
        /// <param name="operandCount">The number of operands, or -1 if not applicable.</param>
        /// <param name="methodOrEventName">The method or event handler name.</param>
        public override Exception TransformException(
            FunctionalList<Exception> reverseExceptionPath,
            Func<object, object> getDataItemFunction,
            int operandCount,
            string methodOrEventName = "")
        {
            // The head is the exception being enhanced. The same instance is returned on both
            // paths, with details added or not.
            var outmostException = reverseExceptionPath.Head;
            // A top-level call starts at depth 0 with no activity event list. A false result means
            // this exception was already handled, so it is returned without the method-name and
            // counter details being added a second time.
            if (!InternalProcessError(reverseExceptionPath, getDataItemFunction, methodOrEventName, null, 0))
            {
                return outmostException;
            }

            #region Take care of the remaining generic stuff.

            // Example: "ReadMultiple" with operandCount 3 becomes "ReadMultiple[3]", while -1
            // leaves the name as it is. An empty name with operandCount 2 gives "[2]", which is
            // not empty and is still reported.
            string methodDescriptor = methodOrEventName;
            if (operandCount != -1)
            {
                methodDescriptor += $"[{operandCount}]";
            }
            // No detail is added when the name is empty and the operand count does not apply.
            if (!string.IsNullOrEmpty(methodDescriptor))
            {
                outmostException.AddDetail("The client method called (or event/callback invoked) was '" + methodDescriptor + "'.");
            }

            // These are process-wide counters. The detail appears only when at least one of them
            // is non-zero.
            if (DiagnosticsUtilities.TotalInternalErrorCount != 0 || DiagnosticsUtilities.TotalInternalWarningCount != 0)
            {
                outmostException.AddDetail($"Total internal error(s): {DiagnosticsUtilities.TotalInternalErrorCount}, total internal warning(s): {DiagnosticsUtilities.TotalInternalWarningCount}");
            }
            #endregion

            return outmostException;
        }


        /// <summary>
        /// Enhances the head of the exception path and then, recursively, each of its inner
        /// exceptions. Every detail goes to the last element of the path; at depth 0 the path
        /// starts from what the caller passed. The result is false only when the head already
        /// carries the processed marker, and true after a full pass. The engine activity event list
        /// is looked up once and passed down through recursion so that inner levels can search the
        /// same trace events.
        /// </summary>
        private bool InternalProcessError(
            [NotNull] [ItemNotNull] FunctionalList<Exception> reverseExceptionPath,
            [NotNull] Func<object, object> getDataItemFunction,
            [NotNull] string methodOrEventName,
            [CanBeNull] List<((int Operand, int ProviderIndex) OperationKey, object Constituent)> engineActivityEventList,
            int depth)
        {
            #region Do nothing if processed already.

            // The marker key combines this class's static type name with ".Processed". The code
            // treats a false result from WeakDataAdd as the key already being present.
            var headException = reverseExceptionPath.Head;
            string processedDataKey = this.GetStaticType<ErrorEnhancingEasyUAClient>()?.ToString() + ".Processed";
            if (!headException.WeakDataAdd(processedDataKey, true))
            {
                // One assumes someone has already processed this.
                return false;
            }
            #endregion

            // All details and generic diagnostics are attached to this exception, including those
            // found while processing inner exceptions.
            var outermostException = reverseExceptionPath.Last();

            // The first engine exception in path order, starting at the head. Several hints read
            // stored session data from it and are skipped when the path holds none.
            var originatingEngineException = reverseExceptionPath.FirstOrDefault(ex => ex is UAEngineException) as UAEngineException;
            // Diagnostics are gathered here from several branches and added once after duplicates
            // are removed.
            var genericDiagnosticList = new List<GenericDiagnostic>();

            #region Transform the error.

            // Exception messages will be augmented with additional details, for convenience.
            bool addAttributeId = false;
            // These flags ask for one context item each to be reported after classification. The
            // local functions further down set them through closure capture. Because they are
            // locals, every recursion level has its own set.
            bool addBuildInfo = false;
            // When set, the discovery host is reported; it is set only on a host-not-found socket
            // error that occurred with a discovery host.
            var isDiscoveryError = false;
            bool addEncodingName = false;
            bool addEndpointUrlString = false;
            bool addIndexRangeList = false;
            bool addInputArgumentCount = false;
            bool addMaximumAge = false;
            bool addMethodNodeDescriptor = false;
            bool addNodeDescriptor = false;
            bool addUserIdentity = false;
            bool addSecurityMode = false;
            bool addSoftwareVersionAndBuildNumber = false;
            bool analyzeEndpointDescriptor = false;
            // The inner exceptions are captured now and processed at the end, after the head's
            // details have been written.
            var innerExceptionList = headException.GetInnerExceptionList();

            // A null message becomes empty, so the later StartsWith and Contains calls always have
            // a string to work on.
            string originalMessage = headException.Message ?? "";

            // Only these four exception kinds are classified. Any other type skips straight to the
            // common steps below, which can still add the user-info hint at depth 0.
            switch (headException)
            {
                // A format error is tied to a node descriptor only for the two multi-operation
                // methods, where the descriptor identifies the failing operation.
                case FormatException exception:
                    if (methodOrEventName == "CallMultipleMethods" || methodOrEventName == "WriteMultiple")
                    {
                        addNodeDescriptor = true;
                    }
                    break;

                case UAEngineException exception:

                    // The event list is taken from the first engine exception reached, and
                    // recursion passes it on, so inner levels reuse it instead of searching again.
                    if (engineActivityEventList == null)
                    {
                        engineActivityEventList = exception.FindActivityEventList();
                    }

                    // Codes 4403, 4401 and 2402 only request endpoint descriptor analysis, and
                    // 4517 only requests the node descriptor. The remaining cases inspect more
                    // data.
                    switch (exception.ErrorCode)
                    {
                        case 4403:
                            analyzeEndpointDescriptor = true;
                            break;

                        case 4517:
                            addNodeDescriptor = true;
                            break;

                        case 4401:
                            analyzeEndpointDescriptor = true;
                            break;

                        // Error connecting to the server.
                        case 1:
                            {
                                // For code 1, the cause is judged from the inner exception's type.
                                // Types not listed add nothing at this point.
                                var innerException = exception.InnerException;
                                switch (innerException)
                                {
                                    // Security exceptions: Invalid password of keystore (certificate store).
                                    case System.Security.Cryptography.CryptographicException cryptographicException:
                                        // Only an invalid-password cryptographic error produces
                                        // the hint about write permission on the machine key
                                        // folder.
                                        if (cryptographicException.IsInvalidPasswordError())
                                        {
                                            outermostException.AddDetail(
                                                @"Check the Write permission on the C:\ProgramData\Microsoft\Crypto\RSA folder. See https://kb.vendor.example/Error_%22The_specified_network_password_is_not_correct.%22 .");
                                        }
                                        break;

                                    case SocketException socketException:
                                        // Only a failed host lookup is analyzed; other socket
                                        // errors add nothing here.
                                        if (socketException.SocketErrorCode == SocketError.HostNotFound)
                                        {
                                            string nameOrAddress = null;
                                            // A discovery host takes precedence over the endpoint
                                            // descriptor. When one is present, the discovery host
                                            // is reported instead of the endpoint URL.
                                            var discoveryHost = getDataItemFunction("DiscoveryHost") as string;
                                            if (discoveryHost != null)
                                            {
                                                isDiscoveryError = true;
                                                nameOrAddress = discoveryHost;
                                            }
                                            else
                                            {
                                                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                                                if (endpointDescriptor != null)
                                                {
                                                    addEndpointUrlString = true;
                                                    // DnsSafeHost is read through a null-conditional, so
                                                    // a descriptor without a parsed URL leaves the name
                                                    // null and skips the analysis.
                                                    nameOrAddress = endpointDescriptor.Url?.DnsSafeHost;
                                                }
                                            }

                                            if (nameOrAddress != null)
                                            {
                                                genericDiagnosticList.AddRange(DnsComputerNameValueAnalyzer.Instance.Analyze(nameOrAddress));
                                            }
                                        }
                                        break;
                                }
                            }
                            break;

                        case 4503:
                            {
                                // The namespace URI comes from the exception's Data. When it is
                                // missing or empty, the case block is left at once without
                                // diagnostics.
                                var namespaceUriString = exception.Data["NamespaceUriString"] as string;
                                if (string.IsNullOrEmpty(namespaceUriString))
                                {
                                    break;
                                }

                                genericDiagnosticList.AddRange(UANamespaceUriStringValueAnalyzer.Instance.Analyze(namespaceUriString));

                                // The exact ordinal match against the GDS namespace URI suggests
                                // that a plain server is being used as a discovery server.
                                if (namespaceUriString == "http://opcfoundation.org/UA/GDS/")
                                {
                                    outermostException.AddDetail(
                                        "You might be treating a generic OPC UA Server as a Global Discovery Server (GDS).");
                                }
                            }
                            break;

                        // Bad OPC UA service result returned by server.
                        case 4601:
                            {
                                // A bad service result reported by the engine always reports the
                                // node descriptor.
                                addNodeDescriptor = true;

                                if (methodOrEventName == "CallMultipleMethods"
                                    || methodOrEventName == "WriteMultiple")
                                {
                                    outermostException.AddDetail("During writing or method calls, readings may occur when value type is not specified.");
                                }

                                // The status code stored by the engine refines the hint. An
                                // unknown node id triggers the same node id analysis that
                                // ProcessStatusCode runs for status-code exceptions.
                                var resultStatusCode = GetStatusCode(exception);
                                if (resultStatusCode != null)
                                {
                                    if (resultStatusCode.CodeBits == UACodeBits.BadNodeIdUnknown)
                                    {
                                        var nodeDescriptor = getDataItemFunction("NodeDescriptor") as UANodeDescriptor;
                                        if (nodeDescriptor != null && nodeDescriptor.HasNodeId)
                                        {
                                            genericDiagnosticList.AddRange(UANodeIdValueAnalyzer.Instance.Analyze(nodeDescriptor.NodeId));
                                        }
                                    }
                                }
                            }
                            break;

                        case 2402:
                            analyzeEndpointDescriptor = true;
                            break;
                    }
                    break;

                // Service exceptions are handled by the local function below, which in most cases
                // also runs ProcessStatusCode on the result.
                case UAServiceException serviceException:

                    ProcessOperationError(serviceException);

                    break;


                // Status-code exceptions skip the service-specific checks and go straight to the
                // status mapping.
                case UAStatusCodeException statusCodeException:
                    var statusCode = statusCodeException.StatusCode;
                    ProcessStatusCode(statusCode);
                    break;
            }
            #endregion

            #region Perform endpoint descriptor involving actions.

            // Analysis of the UAEndpointDescriptor information.
            if (analyzeEndpointDescriptor)
            {
                // The flag may have been set by an engine error code or by the service handling
                // for closed or missing connections. It has no effect when the context has no
                // descriptor.
                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                if (endpointDescriptor != null)
                {
                    genericDiagnosticList.AddRange(UAEndpointDescriptorValueAnalyzer.Instance.Analyze(endpointDescriptor));
                }
            }

            #endregion

            #region Remove duplicates from the generic diagnostics and add them.

            // Distinct with a comparer on Descriptor.Id keeps the first diagnostic for each Id:
            // ids A, B, A leave A and B. The removal applies to one recursion level at a time, so
            // an inner level can add an Id that an outer level already added.
            outermostException.AddGenericDiagnostics(
                genericDiagnosticList
                    .Distinct(new SelectorDefinedEqualityComparer<GenericDiagnostic, string>(
                        diagnostic => diagnostic.Descriptor.Id)));

            #endregion

            #region Endpoint descriptor user info checks

            // The user-info check runs only at the top level, so it is reported at most once per
            // enhancement pass.
            if (depth == 0)
            {
                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                // The hint requires a non-empty user name in the URL and a scheme other than http
                // or opc.http.
                if (endpointDescriptor != null
                    && !string.IsNullOrEmpty(endpointDescriptor.UserName)
                    && !UriUtilities.HasScheme(endpointDescriptor.UrlString, "http") && !UriUtilities.HasScheme(endpointDescriptor.UrlString, "opc.http"))
                {
                    outermostException.AddDetail(
                        $@"There is user information ""{endpointDescriptor.UserName}"" specified in the endpoint URL ""{endpointDescriptor.UrlString}"", but this is useless with OPC UA scheme '{endpointDescriptor.Scheme}'. In OPC UA, user identity tokens are used instead.");
                }
            }

            #endregion

            #region Add the additional pieces of information indicated by the checks above.

            // The context item must be a boxed UAAttributeId; any other value or null adds
            // nothing.
            if (addAttributeId)
            {
                var attributeId = getDataItemFunction("AttributeId");
                if (attributeId is UAAttributeId)
                {
                    outermostException.AddDetail($"The attribute Id used was '{(UAAttributeId)attributeId}'.");
                }
            }

            // This requires an engine exception in the path, but the build info is read from the
            // outermost exception's Data.
            if (addBuildInfo && originatingEngineException != null)
            {
                var buildInfo = GetSdkBuildInfo(outermostException);
                if (buildInfo != null)
                {
                    outermostException.AddDetail(
                        "Server build info is: " + buildInfo.Format() + ".");
                }
            }

            // The discovery host is fetched again here because the earlier local variable lives
            // only inside the socket-error branch.
            if (isDiscoveryError)
            {
                var discoveryHost = getDataItemFunction("DiscoveryHost") as string;
                if (discoveryHost != null)
                {
                    outermostException.AddDetail("The discovery host used was \"" + discoveryHost + "\".");
                }
            }

            if (addEncodingName)
            {
                var encodingName = getDataItemFunction("EncodingName") as UAQualifiedName;
                if (encodingName != null)
                {
                    outermostException.AddDetail($"The encoding name was \"{encodingName}\".");
                }
            }

            if (addEndpointUrlString)
            {
                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                if (endpointDescriptor != null)
                {
                    outermostException.AddDetail(
                        "The endpoint URL string used was \"" + endpointDescriptor.UrlString + "\".");
                }
            }

            if (addIndexRangeList)
            {
                var indexRangeList = getDataItemFunction("IndexRangeList") as UAIndexRangeList;
                if (indexRangeList != null)
                {
                    outermostException.AddDetail($"The index range list used was \"{indexRangeList}\".");
                }
            }

            if (addInputArgumentCount)
            {
                var inputArguments = getDataItemFunction("InputArguments") as object[];
                if (inputArguments != null)
                {
                    outermostException.AddDetail($"The count of input arguments was: {inputArguments.Length}.");
                }
            }

            if (addMaximumAge)
            {
                var maximumAge = getDataItemFunction("MaximumAge");
                // Only a boxed double is reported; an age of another numeric type is skipped.
                if (maximumAge is double)
                {
                    outermostException.AddDetail($"The maximum age used was: {(double)maximumAge}.");
                }
            }

            if (addMethodNodeDescriptor)
            {
                var nodeDescriptor = getDataItemFunction("MethodNodeDescriptor") as UANodeDescriptor;
                if (nodeDescriptor != null)
                {
                    outermostException.AddDetail($"The method descriptor used was: {nodeDescriptor}.");
                }
            }

            // The node descriptor is formatted with ToString(true).
            if (addNodeDescriptor)
            {
                var nodeDescriptor = getDataItemFunction("NodeDescriptor") as UANodeDescriptor;

                if (nodeDescriptor != null)
                {
                    string message = "The node descriptor used was: " +
                                        nodeDescriptor.ToString(true) + ".";

                    // The extra sentence appears only for a service exception with
                    // BadNodeIdUnknown from CallMultipleMethods, because the method arguments can
                    // hold node descriptors as well.
                    if (headException is UAServiceException resultException &&
                        (UACodeBits)resultException.ServiceResult == UACodeBits.BadNodeIdUnknown &&
                        methodOrEventName == "CallMultipleMethods")
                    {
                        message += " There could be other node descriptors (in method arguments) causing the error.";
                    }

                    outermostException.AddDetail(message);
                }
            }

            if (addSecurityMode)
            {
                var endpointSelectionPolicy = getDataItemFunction("EffectiveEndpointSelectionPolicy") as UAEndpointSelectionPolicy;
                if (endpointSelectionPolicy != null)
                {
                    // The message security modes come from the communication profile of the
                    // endpoint selection policy that was actually in effect.
                    outermostException.AddDetail($"The effective allowed message security modes were: {endpointSelectionPolicy.CommunicationProfile.MessageSecurityModes}.");
                }
            }

            if (addUserIdentity)
            {
                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                if (endpointDescriptor != null)
                {
                    // The identity is read from the endpoint descriptor and formatted as a whole
                    // before the more specific checks.
                    var identity = endpointDescriptor.UserIdentityInfo;
                    outermostException.AddDetail($"The user identity used was: {identity}.");

                    // The anonymous-only warning applies when no token is configured, or when
                    // exactly one is configured and it is anonymous. For example, anonymous plus a
                    // user name token gives a count of 2 and no warning.
                    var configuredTokenInfoList = identity.TokenInfos.Where(info => info.IsConfigured).ToList();
                    if (configuredTokenInfoList.Count == 0 || (configuredTokenInfoList.Count == 1 && configuredTokenInfoList[0] is AnonymousTokenInfo))
                    {
                        outermostException.AddDetail("The problem might be caused by the fact that no (non-anonymous) user name token was specified.");
                    }

                    // A configured user name token suggests wrong credentials; an empty or null
                    // password gets a further remark.
                    if (identity.UserNameTokenInfo.IsConfigured)
                    {
                        outermostException.AddDetail(
                            "Check the user name/password combination in the user name token; it could be incorrect.");
                        if (string.IsNullOrEmpty(identity.UserNameTokenInfo.Password))
                        {
                            outermostException.AddDetail("It is suspicious that the password in the user name token is empty.");
                        }
                    }

                    // User info inside the URL is flagged only when it is not backed by a
                    // configured user name token.
                    if (!string.IsNullOrEmpty(endpointDescriptor.UserInfo) && !identity.UserNameTokenInfo.IsConfigured)
                    {
                        outermostException.AddDetail(
                            $"User info specified in the endpoint URL is almost never used with OPC UA. You should probably provide user name token instead.");
                    }
                }
                else
                {
                    // Without a descriptor, only a general credential hint can be given.
                    outermostException.AddDetail("If you are identifying the client user by a user name token, it could be that the user name/password combination is incorrect.");
                }
            }

            if (addSoftwareVersionAndBuildNumber)
            {
                // Like the build info detail, this reads from the outermost exception's Data. It
                // is requested only by the message-size check on a connected session.
                var buildInfo = GetSdkBuildInfo(outermostException);
                if (buildInfo != null)
                {
                    outermostException.AddDetail(
                        $"Server software version is '{buildInfo.SoftwareVersion}', " +
                        $"server build number is '{buildInfo.BuildNumber}'.");
                }
            }
            #endregion

            // Each inner exception is processed with itself as the new head. Its own processed
            // marker keeps it from being handled twice, and depth + 1 keeps the top-level
            // user-info check from repeating. The recursive results are ignored.
            foreach (var innerException in innerExceptionList)
            {
                InternalProcessError(reverseExceptionPath.Insert(innerException), getDataItemFunction, methodOrEventName, engineActivityEventList, depth + 1);
            }

            // Reaching this point tells TransformException that this was the first pass over the
            // exception.
            return true;

            // Handles a service exception by its service result code and may add details,
            // diagnostics or flags. Unless a scheme or connection case clears the local flag, it
            // then applies the generic status mapping to the same status code.
            void ProcessOperationError(UAServiceException serviceException1)
            {
                // Despite its name, the flag controls whether ProcessStatusCode runs at the end.
                // The scheme and not-connected cases clear it because they have already given
                // their own explanation.
                bool checkAndProcessEndpointDescriptorScheme = true;
                var serviceResult = serviceException1.ServiceResult;

                // Special diagnostics for certain calls.
                if (methodOrEventName == "CallMultipleMethods")
                {
                    // For method calls, the method descriptor is always reported. The file-method
                    // hints below additionally need all three context items.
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

                                ProcessCallServiceResult(
                                    getDataItemFunction,
                                    objectNodeDescriptor,
                                    methodNodeDescriptor,
                                    inputArguments,
                                    serviceResult,
                                    outermostException,
                                    ref addNodeDescriptor);
                            }
                        }
                    }
                }

                // Set when the message carries the remote-host prefix. It suppresses the generic
                // "server not running" hint in the not-connected handling.
                bool stringErrorFound = false;

                switch ((UACodeBits)serviceResult)
                {
                    // A Good code with this exact message prefix marks a failed certificate
                    // creation, which is then explained as a permissions problem.
                    case UACodeBits.Good:
                        if (originalMessage.StartsWith("Could not create a certificate via a proxy: ", StringComparison.Ordinal))
                        {
                            outermostException.AddDetail(
                                "This is very likely a permissions issue. Creating a certificate or placing it into a store usually requires administrative privileges. Run the client with elevated privileges, or use an alternative method to create and place the certificate.");
                        }
                        break;

                    // Server rejected the application URI
                    case UACodeBits.BadCertificateUriInvalid:
                        {
                            outermostException.AddDetail(
                                "This error can be reported by the OPC-UA server if the client application URI has changed but an old application instance certificate was kept. Try to remove and recreate the application instance certificate.");

                            // The application is resolved as a service of this client. Without it,
                            // only the generic hint above remains.
                            var application = this.GetService<IEasyUAClientServerApplication>();
                            if (application != null)
                            {
                                // Reading the manifest is wrapped in ValueResult.PerformOperation,
                                // and only a non-null Value is reported.
                                var effectiveApplicationManifest = ValueResult.PerformOperation(() => application.GetEffectiveApplicationManifest()).Value;
                                if (effectiveApplicationManifest != null)
                                {
                                    outermostException.AddDetail($"Application URI from the effective application manifest: {effectiveApplicationManifest.ApplicationUriString}");
                                }
                                // The sub-id comes from the endpoint descriptor and falls back to
                                // an empty string when there is no descriptor or no sub-id.
                                string certificateSubId = (getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor)?.CertificateSubId ?? "";

                                // Each certificate type id the application packs is looked up
                                // separately. A type is reported only when its certificate exists
                                // and has a URL name.
                                foreach (var certificateTypeId in application.PackCertificateTypeIds)
                                {
                                    var ownCertificate = ValueResult.PerformOperation(
                                        () => application.FindOwnCertificate(certificateSubId, certificateTypeId)).Value;
                                    var certificateName = ownCertificate?.SafeGetNameInfo(X509NameType.UrlName);
                                    if (certificateName != null)
                                    {
                                        outermostException.AddDetail($"Own certificate subject URL name from certificate sub-id \"{certificateSubId}\" and certificate type Id {certificateTypeId}: {certificateName}");
                                    }
                                }
                            }
                        }
                        break;

                    case UACodeBits.BadCertificateUseNotAllowed:
                        // The hint applies only while the static flag shows that a GDS
                        // registration update is running.
                        if (AbstractEasyUAClientServerApplication.InUpdateGdsRegistration)
                        {
                            outermostException.AddDetail(
                                @"One of the reasons for this error is when you are trying to perform a GDS/CM operation"
                                + " with an application certificate that is neither self-signed nor it comes from the same (proper) CA. One way to resolve this problem"
                                + " is to recreate a new, self-signed application certificate, and repeat the operation."
                                );
                        }
                        break;

                    case UACodeBits.BadConnectionClosed:
                        // A closed connection only requests endpoint analysis; the status mapping
                        // still runs afterwards.
                        analyzeEndpointDescriptor = true;
                        break;

                    case UACodeBits.BadInvalidArgument:
                        // A missing binding for the scheme is explained by the scheme analyzer.
                        // The status mapping is skipped, so BadInvalidArgument's method and node
                        // descriptor flags are not set on this path.
                        if (serviceException1.Message.Contains("Could not find binding type for scheme: "))
                        {
                            checkAndProcessEndpointDescriptorScheme = false;
                            CheckAndProcessEndpointDescriptorScheme(getDataItemFunction, genericDiagnosticList);
                        }
                        break;

                    case UACodeBits.BadNoCommunication:
                        {
                            // The code treats a null result from Consume as the prefix not being
                            // present. Example: "Error establishing a connection: Error received
                            // from remote host: BadSecurityChecksFailed" yields
                            // "BadSecurityChecksFailed" and sets stringErrorFound.
                            string innerMessage = serviceException1.Message.Consume("Error establishing a connection: Error received from remote host: ", StringComparison.Ordinal);
                            if (innerMessage != null)
                            {
                                stringErrorFound = true;
                            }
                            // Certificate examination happens only when the remote text is exactly
                            // one of the three security-failure forms and an engine exception
                            // exists. Everything else continues as not connected.
                            if (innerMessage == null
                                || (innerMessage != "BadSecurityChecksFailed" && !innerMessage.StartsWith("BadSecurityChecksFailed ", StringComparison.Ordinal) && innerMessage != "Could not verify security on OpenSecureChannel request.")
                                || originatingEngineException == null)
                            {
                                goto case UACodeBits.BadNotConnected;
                            }

                            string certificateSubId = GetCertificateSubId(originatingEngineException);
                            string securityPolicyUriString = GetSecurityPolicyUriString(originatingEngineException);
                            var application = this.GetService<IEasyUAClientServerApplication>();
                            // Examination needs the sub-id, the policy URI and the application. If
                            // any of them is missing, it falls through to the not-connected
                            // handling.
                            if (certificateSubId == null || securityPolicyUriString == null || application == null)
                            {
                                goto case UACodeBits.BadNotConnected;
                            }

                            // Only the certificate types tied to the connection's security policy
                            // are examined. The enum is compared as an int, so a severity of Error
                            // or anything above it is reported.
                            foreach (var certificateTypeId in UACertificateUtilities.GetCertificateTypeIdSetForSecurityPolicy(securityPolicyUriString))
                            {
                                var summary = new UAOwnCertificateExaminer(application, certificateSubId, certificateTypeId).ExamineAndSummarize();
                                if ((int)summary.Severity >= (int)ExaminationSeverity.Error)
                                {
                                    outermostException.AddDetail($"Application certificate examination for type \"{UACertificateTypeIds.GetTitle(certificateTypeId, null)}\" yields '{summary.Severity}' severity. Summary: {summary.Brief}.");
                                }
                            }

                            // After the examination, the not-connected handling still runs, which
                            // adds endpoint analysis and skips the status mapping.
                            goto case UACodeBits.BadNotConnected;
                        }

                    case UACodeBits.BadNotConnected:
                        {
                            // Clearing the flag skips the status mapping, so its BadNotConnected
                            // case does not also add the node descriptor.
                            checkAndProcessEndpointDescriptorScheme = false;
                            analyzeEndpointDescriptor = true;

                            // Look for a name resolution failure in the SDK trace events.
                            if (engineActivityEventList != null
                                && getDataItemFunction("EndpointDescriptor") is UAEndpointDescriptor endpointDescriptor)
                            {
                                // When nothing matches, FirstOrDefault returns a default tuple
                                // whose Constituent is null, so the cast yields null and no trace
                                // detail is added.
                                var traceEvent = engineActivityEventList.FirstOrDefault(
                                    tuple =>
                                    {
                                        if (tuple.Constituent is Opc.Ua.TraceEventArgs traceEventArgs)
                                        {
                                            // A trace event counts only when its format starts
                                            // with the name-resolution text and its first argument
                                            // equals the endpoint host.
                                            if (traceEventArgs.Format?.StartsWith("Name resolution failed for: {0}", StringComparison.Ordinal) == true)
                                            {
                                                return traceEventArgs.Arguments?[0] as string == endpointDescriptor.Url?.DnsSafeHost;
                                            }
                                        }

                                        return false;
                                    }).Constituent as Opc.Ua.TraceEventArgs;
                                if (traceEvent != null)
                                {
                                    // string.Format with the event's own format and arguments
                                    // reproduces the trace text in the detail.
                                    outermostException.AddDetail($"From SDK trace: " + string.Format(traceEvent.Format, traceEvent.Arguments));

                                    string host = endpointDescriptor.Url?.DnsSafeHost;
                                    if (host != null)
                                    {
                                        // A host that failed to resolve is also run through the
                                        // DNS name analyzer, the same as on the socket error path.
                                        genericDiagnosticList.AddRange(DnsComputerNameValueAnalyzer.Instance.Analyze(host));
                                    }
                                }
                            }

                            // The generic cause list is left out when the remote host's own error
                            // text was already found in the message.
                            if (!stringErrorFound)
                            {
                                outermostException.AddDetail(
                                    "Some possible causes of this error are that the OPC-UA server is not running, or is not configured to listen on the specified port. Also, the network connection may be broken (cable unplugged?).");
                            }
                        }
                        break;

                    case UACodeBits.BadProtocolVersionUnsupported:
                        // An unsupported transport profile is explained by the scheme analyzer.
                        // The flag stays set, so the status mapping still follows.
                        if (serviceException1.Message.Contains("Unsupported transport profile"))
                        {
                            CheckAndProcessEndpointDescriptorScheme(getDataItemFunction, genericDiagnosticList);
                        }
                        break;

                    case UACodeBits.BadSecureChannelClosed:
                        {
                            // Whether the session was connected decides which set of hints
                            // applies. A missing engine exception or condition counts as not
                            // connected.
                            var connectedCondition = originatingEngineException?.Data["Session.ConnectedCondition"] as ConnectedCondition;
                            bool sessionWasConnected = connectedCondition?.ConnectionState == CommunicationConnectionState.Connected;

                            var innerResult = serviceResult.InnerResult;
                            if (sessionWasConnected)
                            {
                                if (innerResult != null)
                                {
                                    switch (innerResult.StatusCode.CodeBits)
                                    {
                                        // On a connected session, only a too-large TCP message is
                                        // examined further.
                                        case UACodeBits.BadTcpMessageTooLarge:
                                            {
                                                var buildInfo = GetSdkBuildInfo(originatingEngineException);
                                                var endpointConfiguration = GetSdkEndpointConfiguration(originatingEngineException);

                                                // The hint needs build info recognized by the
                                                // session base class's check and the configured
                                                // endpoint settings, both read from the engine
                                                // exception.
                                                if (buildInfo != null
                                                    && UAEnhancedClientSessionBase.IsKepServerExOrItsBrandingWithMessageSizeBug(buildInfo)
                                                    && endpointConfiguration != null)
                                                {
                                                    // The expected text is built with the invariant
                                                    // culture. For MaxBufferSize 65535 it reads
                                                    // "Messages size 65536 bytes is too large for buffer
                                                    // of size 65535." Only an exact match with the inner
                                                    // description triggers the hint.
                                                    int maxBufferSize = endpointConfiguration.MaxBufferSize;
                                                    string exceptionMessage = string.Format(
                                                        CultureInfo.InvariantCulture,
                                                        "Messages size {1} bytes is too large for buffer of size {0}.",
                                                        maxBufferSize,
                                                        maxBufferSize + 1);

                                                    if (innerResult.Description == exceptionMessage)
                                                    {
                                                        outermostException.AddDetail(
                                                            "You are using KEPServerEX or TOP Server. "
                                                            + "Their versions before V6.4.321.0 have a bug that can cause this error, usually observed with encrypted connections and buffer sizes less than 65536. "
                                                            + "Some workarounds exist; however, the recommended resolution is to upgrade to a fixed version of the server.");
                                                        addSoftwareVersionAndBuildNumber = true;
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // When the session was not connected, a generic trust hint follows
                                // unless one of the more specific explanations below was given.
                                bool messageSizeSpecialMessageSpecified = false;
                                if (innerResult != null)
                                {
                                    switch (innerResult.StatusCode.CodeBits)
                                    {
                                        case UACodeBits.BadTcpMessageTooLarge:
                                            // If the original message contains either of these two
                                            // sizes, the port hint is stated firmly and the trust
                                            // hint is suppressed. Any other size gets the softer
                                            // hint, and the trust hint still follows.
                                            if (originalMessage.Contains("Messages size 825110831 bytes") || originalMessage.Contains("Messages size 808333615 bytes"))
                                            {
                                                outermostException.AddDetail(
                                                    "With the 'opc.tcp' scheme, this error likely means that you mistakenly specified a port that is actually running an HTTP endpoint.");
                                                messageSizeSpecialMessageSpecified = true;
                                            }
                                            else
                                            {
                                                outermostException.AddDetail(
                                                    "With the 'opc.tcp' scheme, this error can also appear if you mistakenly specify a port that is actually running an HTTP endpoint, especially if the indicated message size appears extremely large.");
                                            }
                                            break;

                                        case UACodeBits.BadSecureChannelClosed:
                                            {
                                                var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
                                                if (endpointDescriptor != null)
                                                {
                                                    string scheme = endpointDescriptor.Scheme ?? "";
                                                    // A scheme longer than its prefix is treated as a
                                                    // typo: "opc.tcpx" has 8 characters and matches,
                                                    // while "opc.tcp" has 7 and does not. Likewise
                                                    // "httpsx" matches and "https" does not.
                                                    if ((scheme.StartsWith("opc.tcp", StringComparison.Ordinal) && scheme.Length >= 8)
                                                        || (scheme.StartsWith("https", StringComparison.Ordinal) && scheme.Length >= 6))
                                                    {
                                                        outermostException.AddDetail(
                                                            $"The scheme used, '{scheme}', appears to be unsupported. Isn't it a typo?");
                                                        messageSizeSpecialMessageSpecified = true;
                                                        // This break leaves the inner switch, so the "server
                                                        // not running" sentence below is skipped after a
                                                        // typo hint.
                                                        break;
                                                    }
                                                }
                                            }
                                            // Reached when there is no descriptor or the scheme
                                            // does not look mistyped.
                                            outermostException.AddDetail(
                                                "A possible cause of this error could also be that the OPC-UA server is not running, or that it has rejected the connection due to security reasons.");
                                            break;

                                    }
                                }

                                // The trust hint is the fallback for a closed channel on an
                                // unconnected session when no special explanation was given.
                                if (!messageSizeSpecialMessageSpecified)
                                {
                                    outermostException.AddDetail(
                                        "The server may have rejected the connection because it does not trust the client (e.g. certificate problem); check the diagnostics on the server side, if possible.");
                                }
                            }
                        }
                        break;

                    case UACodeBits.BadUserAccessDenied:
                        // Only this exact server message is handled. Its phrase is rewritten to "
                        // does not support " through WeakSetInternalMessage before the client-side
                        // explanation is added.
                        if (serviceException1.Message.Contains("Endpoint does not supported the user identity type provided."))
                        {
                            serviceException1.WeakSetInternalMessage(
                                serviceException1.Message.Replace(" does not supported ", " does not support "));

                            outermostException.AddDetail("This is a client-side error. Provide the user identity type required by the server endpoint, or change the endpoint configuration on the server to support the user identity type provided by the client (if possible).");
                        }
                        break;
                }

                // Runs the generic status mapping on the same code unless a scheme or
                // not-connected case above already explained it.
                if (checkAndProcessEndpointDescriptorScheme)
                {
                    ProcessStatusCode(serviceResult.StatusCode);
                }
            }

            // Maps status code bits to reporting flags and fixed hints. It is used directly for
            // status-code exceptions and at the end of service exception handling. Codes without a
            // case change nothing.
            void ProcessStatusCode(UAStatusCode statusCode)
            {
                // Check code, and find specific cause
                var codeBits = statusCode.CodeBits;
                switch (codeBits)
                {
                    // Every Uncertain code listed here points to a value problem on a particular
                    // node, so only the node descriptor is reported.
                    case UACodeBits.UncertainNoCommunicationLastUsableValue:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainLastUsableValue:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainSubstituteValue:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.UncertainInitialValue:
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

                    case UACodeBits.UncertainReferenceNotDeleted:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadDataTypeIdUnknown:
                        addNodeDescriptor = true;
                        break;

                    // An invalid certificate gets a fixed explanation of the server-side
                    // validation and asks for no context items.
                    case UACodeBits.BadCertificateInvalid:
                        outermostException.AddDetail(
                            "When this error is received from the OPC-UA server, it indicates that the certificate provided by the client failed the validation checks performed by the server. Depending on the situation, the resolution may be to provide a proper client certificate, or to configure the server so that the current client certificate validates successfully.");
                        break;

                    case UACodeBits.BadSecurityChecksFailed:
                        // Failed security checks are tied to the endpoint, so its URL string is
                        // reported.
                        addEndpointUrlString = true;
                        break;

                    case UACodeBits.BadCertificateHostNameInvalid:
                        // The text names the session-level setting that governs this check.
                        outermostException.AddDetail(
                            "This error may be an indication of a spoofing attempt. A possible cause is that the effective host name in endpoint URL returned by the server does not match any of the domain names in the server certificate.\r\n Associated session-level setting: \"CheckEndpointDomain\".");
                        break;

                    // Server rejected the client certificate or the TLS server certificate.
                    case UACodeBits.BadCertificateUntrusted:
                        // When the outermost exception is marked as an engine-level error with a
                        // boxed true, the server-trust hint is skipped. A missing or non-bool
                        // marker lets it through.
                        if (outermostException.Data.TryGetValue(UAEngineBase.IsEngineLevelErrorExceptionDataKey, out object isEngineLevelError)
                            && isEngineLevelError is bool && (bool)isEngineLevelError)
                        {
                            break;
                        }
                        // The hint names the two client settings that relax the server certificate
                        // check: accept any certificate, or list trusted endpoint URLs.
                        outermostException.AddDetail(
                            "One reason for this error could be that the server certificate is not trusted by the client. The error can be resolved by properly configuring the certificate trusts." +
                            " For development and testing purposes, or if your application does not require the server certificate check, you can set " +
                            @"EasyUAClientCore.SharedParameters.EngineParameters.CertificateAcceptancePolicy.AcceptAnyCertificate = true" +
                            " in your application to bypass the server certificate check on the client side, or (a bit safer), include the endpoint URL of your server in " +
                            @"EasyUAClientCore.SharedParameters.EngineParameters.CertificateAcceptancePolicy.TrustedEndpointUrlStrings" +
                            " list.");
                        break;

                    case UACodeBits.BadUserAccessDenied:
                        // Access denial reports the user identity too, because some servers use
                        // this code where an identity rejection would fit.
                        addUserIdentity = true;
                        outermostException.AddDetail(
                            "This error should mean an authorization (permissions) problem, not an authentication problem, " +
                            "but some servers are using it instead of rejecting the identity token (BadIdentityTokenRejected).");
                        break;

                    // Both identity token failures report only the user identity details.
                    case UACodeBits.BadIdentityTokenInvalid:
                        addUserIdentity = true;
                        break;

                    case UACodeBits.BadIdentityTokenRejected:
                        addUserIdentity = true;
                        break;

                    case UACodeBits.BadSessionIdInvalid:
                        // Stalling the client can let the server session expire, which makes the
                        // session id invalid.
                        outermostException.AddDetail(
                            "This error can occur if the client stalls (e.g. due to debugging breakpoint), and the server session times out. Check the session timeout value.");
                        break;

                    // NodeIdInvalid()
                    case UACodeBits.BadNodeIdInvalid:
                        addNodeDescriptor = true;
                        break;

                    // NodeIdUnknown()
                    case UACodeBits.BadNodeIdUnknown:
                        // Besides reporting the descriptor, an unknown node id with a concrete
                        // NodeId is run through the node id analyzer.
                        addNodeDescriptor = true;

                        var nodeDescriptor = getDataItemFunction("NodeDescriptor") as UANodeDescriptor;
                        if (nodeDescriptor != null && nodeDescriptor.HasNodeId)
                        {
                            genericDiagnosticList.AddRange(UANodeIdValueAnalyzer.Instance.Analyze(nodeDescriptor.NodeId));
                        }

                        break;

                    // AttributeIdInvalid()
                    case UACodeBits.BadAttributeIdInvalid:
                        // An invalid attribute id reports both the node and the attribute id.
                        addNodeDescriptor = true;
                        addAttributeId = true;
                        break;

                    // IndexRangeInvalid()
                    case UACodeBits.BadIndexRangeInvalid:
                        // Index range failures report the node and the range list used.
                        addNodeDescriptor = true;
                        addIndexRangeList = true;
                        break;

                    // IndexRangeNoData()
                    case UACodeBits.BadIndexRangeNoData:
                        addNodeDescriptor = true;
                        addIndexRangeList = true;
                        break;

                    case UACodeBits.BadDataEncodingInvalid:
                        // Encoding failures report the encoding name together with the node.
                        addEncodingName = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadDataEncodingUnsupported:
                        addEncodingName = true;
                        addNodeDescriptor = true;
                        break;

                    // NotReadable()
                    case UACodeBits.BadNotReadable:
                        addNodeDescriptor = true;
                        break;

                    // NotWritable()
                    case UACodeBits.BadNotWritable:
                        // A not-writable node also reports the attribute, since only some
                        // attributes of a node may be writable.
                        addAttributeId = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadOutOfRange:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadObjectDeleted:
                        addNodeDescriptor = true;
                        break;

                    // FilterNotAllowed()
                    case UACodeBits.BadFilterNotAllowed:
                        // A filter that is not allowed reports only the attribute id, without the
                        // node.
                        addAttributeId = true;
                        break;

                    case UACodeBits.BadEventFilterInvalid:
                        {
                            // The empty Select clause hint requires the event filter,
                            // AutoConditionRefresh as a boxed false, and zero select clauses. Any
                            // other combination adds nothing.
                            var eventFilter = getDataItemFunction("EventFilter") as UAEventFilter;
                            if (eventFilter != null)
                            {
                                var autoConditionRefresh = getDataItemFunction("AutoConditionRefresh");
                                if (autoConditionRefresh is bool &&
                                    (bool)autoConditionRefresh == false &&
                                    eventFilter.SelectClauses.Count == 0)
                                {
                                    outermostException.AddDetail(
                                        "No Select clause has been specified in the event filter. At least one valid clause must be specified.");
                                }
                            }
                        }
                        break;

                    case UACodeBits.BadParentNodeIdInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadReferenceNotAllowed:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNodeIdRejected:
                        addNodeDescriptor = true;
                        break;

                    // NodeIdExists()
                    case UACodeBits.BadNodeIdExists:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNodeClassInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadBrowseNameInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadBrowseNameDuplicated:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNodeAttributesInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadTypeDefinitionInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadSourceNodeIdInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadTargetNodeIdInvalid:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadDuplicateReferenceNotAllowed:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadInvalidSelfReference:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadReferenceLocalOnly:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNoDeleteRights:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadViewIdUnknown:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadMaxAgeInvalid:
                        addMaximumAge = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadWriteNotSupported:
                        // The node is always reported. Each check after it stops early, so the
                        // complex-data hint is reached only with an engine exception, attribute
                        // data, and a complex value.
                        addNodeDescriptor = true;

                        if (originatingEngineException == null)
                        {
                            break;
                        }
                        var attributeData1 = getDataItemFunction("AttributeData") as UAAttributeData;
                        if (attributeData1 == null)
                        {
                            break;
                        }
                        // A UAAttributeData wrapped inside another UAAttributeData value is
                        // reported as a developer error, and the complex-data checks are skipped.
                        if (attributeData1.Value is UAAttributeData)
                        {
                            outermostException.AddDetail("Developer error: UAAttributeData passed as the value to be written.");
                            break;
                        }
                        if (!UAInternalUtilities.IsEncodedOrDecodedComplexDataValue(attributeData1.Value))
                        {
                            break;
                        }
                        var buildInfo1 = GetSdkBuildInfo(originatingEngineException);
                        // The property pattern fails on null build info, so that case gets the
                        // generic complex-data hint. One specific ProductUri gets its own wording.
                        if (buildInfo1 is { ProductUri: "urn:KUKA_Roboter_GmbH:Kuka:KukaOpcUAService" })
                        {
                            outermostException.AddDetail("KUKA.OPC UA server generates this error for an attempt to write UA complex data that is not supported by the server.");
                        }
                        else
                        {
                            outermostException.AddDetail("Some OPC servers generate this error for an attempt to write UA complex data that is not supported by the server.");
                        }
                        break;

                    case UACodeBits.BadTypeMismatch:
                        addAttributeId = true;
                        addNodeDescriptor = true;

                        // For WriteMultiple, type details are added only when attribute data is
                        // present. The target type is reported only for the Value attribute, then
                        // the runtime type of the written value follows; a null value prints an
                        // empty type.
                        if (methodOrEventName == "WriteMultiple")
                        {
                            if (!(getDataItemFunction("AttributeData") is UAAttributeData attributeData))
                            {
                                break;
                            }
                            var attribute = getDataItemFunction("AttributeId");

                            if (attribute is UAAttributeId && (UAAttributeId)attribute == UAAttributeId.Value)
                            {
                                var valueType = getDataItemFunction("ValueType") as Type;
                                if (valueType != null)
                                {
                                    outermostException.AddDetail($"The target value type specified was \"{valueType}\".");
                                }
                            }
                            outermostException.AddDetail($"The type of the value passed to the operation was \"{attributeData.Value?.GetType()}\".");
                        }
                        break;

                    // MethodInvalid()
                    case UACodeBits.BadMethodInvalid:
                        addMethodNodeDescriptor = true;
                        addNodeDescriptor = true;
                        break;

                    // ArgumentsMissing()
                    case UACodeBits.BadArgumentsMissing:
                        addInputArgumentCount = true;
                        addMethodNodeDescriptor = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadTooManySubscriptions:
                        outermostException.AddDetail("Some (typically embedded) servers only support zero, one or two subscriptions per session. Try to disable the status subscription to reduce the number of subscriptions used.");
                        // This requests build info, which is read later from the outermost
                        // exception. The subscription estimate below reads from the engine
                        // exception instead.
                        addBuildInfo = true;

                        if (originatingEngineException != null)
                        {
                            var serverProfileArray = GetSdkServerProfileArray(originatingEngineException);
                            var buildInfo = GetSdkBuildInfo(originatingEngineException);
                            if (serverProfileArray == null)
                            {
                                // A missing profile array is passed as empty so that the profile
                                // calculation still runs on build info alone.
                                serverProfileArray = Array.Empty<string>();
                            }
                            var serverProfileData = UAEnhancedClientSession.CalculateEffectiveServerProfileData(serverProfileArray, buildInfo, true);

                            int maximumSubscriptionsPerSession = serverProfileData.MaximumSubscriptionsPerSession;
                            // int.MaxValue is treated as no limit being determined, in which case
                            // no subscription estimate is reported.
                            if (maximumSubscriptionsPerSession != int.MaxValue)
                            {
                                outermostException.AddDetail($"We have determined that the server profile level is '{serverProfileData.ServerProfileLevel}' and this server probably supports {maximumSubscriptionsPerSession} subscription(s) per session or more.");
                            }
                        }
                        break;

                    case UACodeBits.BadTcpInternalError:
                        // An internal TCP error reports the endpoint URL along with the usual
                        // causes for an unreachable server.
                        addEndpointUrlString = true;
                        outermostException.AddDetail(
                            "Some possible causes of this error are that the OPC-UA server is not running, or is not configured to listen on the specified port. Also, the network connection may be broken (cable unplugged?).");
                        break;

                    case UACodeBits.BadRequestTimeout:
                        // A request timeout gets only a question about the server's state, since
                        // the code cannot tell a connection timeout from a later one.
                        outermostException.AddDetail("If this error happens during connection to a server: Is the server running and fully operational?");
                        break;

                    case UACodeBits.BadConfigurationError:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNotConnected:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadDeviceFailure:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadSensorFailure:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadOutOfService:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadDeadbandFilterInvalid:
                        addNodeDescriptor = true;
                        break;

                    // This mapping is skipped when the service handling already explained
                    // BadInvalidArgument as a missing scheme binding.
                    case UACodeBits.BadInvalidArgument:
                        addMethodNodeDescriptor = true;
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadInvalidTimestampArgument:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadNotTypeDefinition:
                        addNodeDescriptor = true;
                        break;

                    case UACodeBits.BadSecurityModeInsufficient:
                        // Insufficient security mode reports the message security modes allowed by
                        // the effective endpoint selection policy.
                        addSecurityMode = true;
                        break;

                    case UACodeBits.BadNotExecutable:
                        addNodeDescriptor = true;
                        break;
                }
            }
        }
    }
}
