/*
 * Holds a discovery URL and discovery parameters, and creates SDK discovery clients for them. The
 * static CreateSdkDiscoveryClient runs two SDK steps through the client engine's PerformSdkAction,
 * creating a message context and then the client itself, and stops at the first failure. The
 * instance overload parses DiscoveryUrlString into a Uri and then delegates to the static method
 * with the engine's SetupSdkTransportChannelForHttpsValidation. For that reason ClientEngine must
 * be set before it is called. Failures are returned as exceptions, and a thrown exception causes
 * any created client to be disposed before it is rethrown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// The concrete implementation.
    /// </summary>
    internal class UADiscoverySessionBase
    {
        // ------------------------------------------------------------------------------------------
        // Constructors, initializers, destructors
        // ------------------------------------------------------------------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        public UADiscoverySessionBase([NotNull] string discoveryUrlString)
        {
            // The URL is stored without validation. Parsing is deferred to
            // CreateSdkDiscoveryClient, where a malformed string becomes an InvalidUri error.
            DiscoveryUrlString = discoveryUrlString;
            // This is a virtual call from the constructor, so a derived override runs before the
            // derived class's own constructor body has executed.
            _discoveryParameters = CreateDiscoveryParameters();
        }

        // ------------------------------------------------------------------------------------------
        // Methods
        // ------------------------------------------------------------------------------------------

        /// <summary>
        /// Create an SDK discoveryClient object.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("ReSharper", "AccessToModifiedClosure")]
        public static Exception CreateSdkDiscoveryClient([NotNull] UAClientEngineBase clientEngine, [NotNull] Uri uri,
            [NotNull] EndpointConfiguration sdkEndpointConfiguration, [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [NotNull] Action<ApplicationConfiguration, ITransportChannel> setupSdkTransportChannel,
            [CanBeNull] out ISdkDiscoveryClient sdkDiscoveryClient)
        {
            // Cleared first so that every failure path leaves the out value null.
            sdkDiscoveryClient = null;

            // Create the SDK message context
            ServiceMessageContext sdkServiceMessageContext = null;
            // First step: building the message context. A failure here returns before any client
            // is created.
            var actionException = clientEngine.PerformSdkAction(UASdkCallType.Method, "ApplicationConfiguration.CreateMessageContext", () =>
                sdkServiceMessageContext = sdkApplicationConfiguration.CreateMessageContext(false));
            if (actionException != null)
                return actionException;

            // Create the discovery client proper
            ISdkDiscoveryClient sdkTempClient = null;
            // The before-call diagnostics record the URI, and the after-call callback adds
            // nothing. The new client is held in a local variable until the call succeeds.
            actionException = clientEngine.PerformSdkAction(UASdkCallType.Method, "static DiscoveryClient.Create",
                diagnostics => diagnostics.Details = $"uri = \"{uri}\"",
                diagnostics => { },
                () => sdkTempClient = ToolkitDiscoveryClient.Create(uri, sdkApplicationConfiguration, sdkEndpointConfiguration, setupSdkTransportChannel));
            // Only a BadProtocolVersionUnsupported service error on an "http" URI, with the scheme
            // compared case-insensitively, gets the extra detail. All other errors pass through as
            // they are.
            if (actionException != null)
            {
                // Add additional advice in some exceptions.
                if (actionException is UAServiceException serviceException &&
                    serviceException.ServiceResult == UACodeBits.BadProtocolVersionUnsupported &&
                    uri.Scheme.ToLowerInvariant() == "http")
                {
                    actionException.AddDetail("HTTP is not supported in OPC UA stack for .NET Standard.");
                }

                return actionException;
            }
            
            // Finished
            sdkDiscoveryClient = sdkTempClient;
            // The out value is assigned only after both steps have succeeded.
            return null;
        }

        /// <summary>
        /// The client engine object.
        /// </summary>
        [CanBeNull]
        public UAClientEngine ClientEngine { get; set; }

        /// <summary>
        /// The discovery URL string.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string DiscoveryUrlString { get; }

        /// <summary>
        /// The discovery-exclusive parameters.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public UADiscoveryParameters DiscoveryParameters
        {
            get => _discoveryParameters;
            // Null is rejected here. Together with the non-null default from
            // CreateDiscoveryParameters, this keeps the field non-null for the object's whole
            // lifetime.
            set => _discoveryParameters = Check.PassThroughNonNull(value, nameof(value));
        }
        [NotNull]
        private UADiscoveryParameters _discoveryParameters;

        /// <summary>
        /// A virtual factory method for discovery parameters.
        /// </summary>
        [NotNull]
        protected virtual UADiscoveryParameters CreateDiscoveryParameters()
        {
            // The default parameters are used unless a subclass overrides this factory.
            return UADiscoveryParameters.Default;
        }

        /// <summary>
        /// Create an internal instance of Opc.Ua.DiscoveryClient class.
        /// </summary>
        /// <param name="sdkEndpointConfiguration">The description of the other endpoint.</param>
        /// <param name="sdkApplicationConfiguration">The application configuration.</param>
        /// <param name="sdkDiscoveryClient">The created object or null.</param>
        [CanBeNull]
        protected Exception CreateSdkDiscoveryClient([NotNull] EndpointConfiguration sdkEndpointConfiguration,
            [NotNull] ApplicationConfiguration sdkApplicationConfiguration,
            [CanBeNull] out ISdkDiscoveryClient sdkDiscoveryClient)
        {
            sdkDiscoveryClient = null;
            // The outer try covers thrown exceptions only; returned errors pass straight through.
            // The catch disposes any client already handed out and then rethrows, keeping the
            // original stack trace.
            try
            {
                // Create a .NET URI object
                Uri uri;
                try
                {
                    // A relative or malformed string throws UriFormatException, which is converted
                    // to an InvalidUri error below. Other exceptions reach the outer catch.
                    uri = new Uri(DiscoveryUrlString);
                }
                catch (UriFormatException exception)
                {
                    return UAEngineException.Create(UACoreErrorCodes.InvalidUri, exception, DiscoveryUrlString);
                }

                // Create the discovery client
                var exception2 = CreateSdkDiscoveryClient(ClientEngine, uri, sdkEndpointConfiguration,
                    sdkApplicationConfiguration, ClientEngine.SetupSdkTransportChannelForHttpsValidation,
                    out sdkDiscoveryClient);
                if (exception2 != null)
                    return exception2;

                // Finished
                return null;
            }
            catch(Exception)
            {
                // The null-conditional call covers failures that happen before a client has been
                // assigned to the out parameter.
                sdkDiscoveryClient?.Dispose();
                throw;
            }
        }

        // ------------------------------------------------------------------------------------------
        // Object invariant
        // ------------------------------------------------------------------------------------------

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
