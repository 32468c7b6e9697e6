using System;
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;

// Type visibility SHALL be kept to the minimum. DO NOT CHANGE class visibility unless you really are not interested
// in the design of consistent, integrated, well-thought out, stable public interface of this product.  Instead,
// expose the features on the Easy APIs.

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// The AlleRo client with exception enhancement features.
    /// </summary>
    [DisplayName("Exception Enhancing AlleRo Client")]
    internal class ExceptionEnhancingEasyUAClient : ExceptionProcessingEasyUAClient
    {
        /// <summary>
        /// All wrapper behavior lives in ProcessError; every other call passes straight to the
        /// inner client.
        /// </summary>
        public ExceptionEnhancingEasyUAClient([NotNull] IEasyUAClient innerClient)
            : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
        {
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Scheme lists are checked in order, and only the first matching group adds a detail, so a
        /// scheme present in two lists gets only one hint.
        /// </summary>
        [NotNull]
        private static readonly string[] HttpCommonMisspellings = {"ttp", "htp", "htt", "hhttp", "htttp", "httpp", "thtp", "htpt"};
        [NotNull]
        private static readonly string[] HttpsCommonMisspellings = {"ttps", "htps", "htts", "hhttps", "htttps", "httpps", "httpss", "thtps", "htpts", "httsp"};
        [NotNull]
        private static readonly string[] OpcTcpCommonMisspellings = {"pc.tcp", "oc.tcp", "op.tcp", "opctcp",  "opc.cp", "opc.tp", "opc.tc",  "oopc.tcp", "oppc.tcp", "opcc.tcp", "opc..tcp", "opc.ttcp", "opc.tccp", "opc.tcpp",  "poc.tcp", "ocp.tcp", "op.ctcp", "opct.cp", "opc.ctp", "opc.tpc", "tcp.opc"};
        [NotNull]
        private static readonly string[] OpcWssCommonMisspellings = {"pc.wss", "oc.wss", "op.wss", "opcwss",  "opc.ss", "opc.ws",  "oopc.wss", "oppc.wss", "opcc.wss", "opc..wss", "opc.wwss", "opc.wsss",                "poc.wss", "ocp.wss", "op.cwss", "opcw.ss", "opc.sws", "wss.opc"};

        /// <summary>
        /// Modifies the exception information if the exception was caused by a problem with EndpointDescriptor's scheme.
        /// </summary>
        private static void ProcessEndpointDescriptorScheme([NotNull] Exception exception, [NotNull] Func<Object, Object> getDataItemFunction)
        {
            // The data item may be absent or of another type; in either case no scheme hint is
            // added.
            var endpointDescriptor = getDataItemFunction("EndpointDescriptor") as UAEndpointDescriptor;
            if (endpointDescriptor != null)
            {
                // A null scheme is compared as empty, which matches none of the lists.
                String scheme = endpointDescriptor.Scheme ?? "";
                if (UriUtilities.SchemeEqualsAnyOf(scheme, HttpCommonMisspellings))
                {
                    exception.AddDetail("The scheme used, \"" + scheme + "\", looks like a common misspelling of \"http\".");
                }
                else if (UriUtilities.SchemeEqualsAnyOf(scheme, HttpsCommonMisspellings))
                {
                    exception.AddDetail("The scheme used, \"" + scheme + "\", looks like a common misspelling of \"https\".");
                }
                else if (UriUtilities.SchemeEqualsAnyOf(scheme, OpcTcpCommonMisspellings))
                {
                    exception.AddDetail("The scheme used, \"" + scheme + "\", looks like a common misspelling of \"opc.tcp\".");
                }
                else if (UriUtilities.SchemeEqualsAnyOf(scheme, OpcWssCommonMisspellings))
                {
                    exception.AddDetail("The scheme used, \"" + scheme + "\", looks like a common misspelling of \"opc.wss\".");
                }

                // PubSub hints are checked independently of the misspelling branch above and can
                // add a second detail.
                if (UriUtilities.SchemesEqual(scheme, "opc.udp") || UriUtilities.SchemesEqual(scheme, "opc.eth") || UriUtilities.SchemesEqual(scheme, "amqps") || UriUtilities.SchemesEqual(scheme, "mqtts"))
                {
                    exception.AddDetail("The scheme used, \"" + scheme + "\", is normally used with the OPC UA PubSub and not the client-server model.");
                }

                if (UriUtilities.SchemesEqual(scheme, "wss"))
                {
                    exception.AddDetail("The scheme used, \"" + scheme + "\", is for OPC UA PubSub. The OPC UA client-server model uses \"opc.wss\" instead.");
                }
            }
        }

        /// <summary>
        /// Called by derived classes when an exception occurs. Overridden to provide exception enhancement.
        /// </summary>
        /// <param name="exception">The <see cref="Exception"/> which occurred.</param>
        /// <param name="getDataItemFunction">Optional callback to request a data item value from the client call.</param>
        /// <param name="methodName">Name of the method that was called on this object and caused the exception.
        /// If <c>null</c> or empty, method name will not be added to the exception's Data collection.</param>
        protected override void ProcessError(Exception exception, Func<Object, Object> getDataItemFunction, String methodName = "")
        {
            // ReSharper disable RedundantNameQualifier, SuggestVarOrType_BuiltInTypes
            String clientStaticType = this.GetStaticType<ExceptionEnhancingEasyUAClient>()?.ToString() + ".Processed";
            // ReSharper restore RedundantNameQualifier, SuggestVarOrType_BuiltInTypes
            if (!exception.WeakDataAdd(clientStaticType, true))
                return; // Enhancement has already been performed on this exception

            // Enhancement runs before the method name is appended, so scheme and timeout hints
            // come first in the details.
            this.InternalProcessError(exception, getDataItemFunction, methodName);

            if (!String.IsNullOrEmpty(methodName))
            {
                exception.AddDetail("The client method called was '" + methodName + "'.");
            }
        }

        /// <summary>
        /// Recurses down the InnerException chain, so a matching error nested at any depth still
        /// receives its hint.
        /// </summary>
        private void InternalProcessError([NotNull] Exception exception, [NotNull] Func<Object, Object> getDataItemFunction, [NotNull] String methodName)
        {
            // Captured before any detail or message changes are made to the outer exception.
            Exception innerException = exception.InnerException;

            if (exception is UAEngineException uaEngineException)
            {
                // Error 2303 combined with the GDS namespace URI indicates a GDS-only namespace
                // was looked up on an ordinary server.
                if (uaEngineException.ErrorCode == 2303
                    && uaEngineException.Data["NamespaceUriString"] as String == "http://opcfoundation.org/UA/GDS/")
                {
                    uaEngineException.AddDetail("You might be treating a generic OPC UA Server as a Global Discovery Server (GDS).");
                }
            }
            else if (exception is UAServiceException uaServiceException)
            {
                // Only the low bits are matched; the cast keeps the full 32-bit status code, so
                // these cases match only if ServiceResult holds the short form.
                switch ((int)uaServiceException.ServiceResult)
                {
                    case 0x80AB:
                        // This hint depends on the exact wording of the stack's message text, and
                        // a change in that wording silently disables it.
                        if (uaServiceException.Message.Contains("Description: Could not find binding type for scheme: "))
                        {
                            // Receives the outer exception, not this one, so the scheme hint is
                            // attached where the caller will see it.
                            ProcessEndpointDescriptorScheme(exception, getDataItemFunction);
                        }
                        break;

                    case 0x8025:
                        // A stalled client stops sending keep-alives, which lets the server close
                        // the session.
                        uaServiceException.AddDetail("This error can occur if the client stalls (e.g. due to debugging breakpoint), and the server session times out. Check the session timeout value.");
                        break;

                    // Exception caused by endpoint problem
                    case 0x80BE:
                        // The trailing CRLF is part of the match; a message without it will not
                        // trigger the scheme check.
                        if (uaServiceException.Message.Contains("Unsupported transport profile\r\n"))
                        {
                            ProcessEndpointDescriptorScheme(exception, getDataItemFunction);
                        }
                        break;

                    case 0x801F:
                        if (uaServiceException.Message.Contains("Description: Endpoint does not supported the user identity type provided."))
                        {
                            // Corrects the grammar in the stack's message text before the
                            // exception reaches the user.
                            uaServiceException.WeakSetInternalMessage(uaServiceException.Message.Replace(" does not supported ", " does not support "));
                            uaServiceException.AddDetail("This is a client-side error.");
                        }
                        break;
                }
            }

            // The outer exception is handled first, so its details are added before those of the
            // inner exceptions.
            if (innerException != null)
                this.InternalProcessError(innerException, getDataItemFunction, methodName);
        }
    }
}
