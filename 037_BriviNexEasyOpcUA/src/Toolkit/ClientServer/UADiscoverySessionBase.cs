/*
 * Builds an OPC UA SDK discovery client for a discovery URL string and reports failures as
 * returned exceptions rather than thrown ones. The instance method parses the string into a Uri
 * and then hands off to the static overload, passing the session's ClientEngine and that engine's
 * HTTPS validation hook for transport channels. The static overload runs three SDK steps in a
 * fixed order through the engine's PerformSdkAction: the message context, then a binding factory
 * built from it, then the discovery client. Discovery parameters start from a virtual factory
 * called in the constructor, and can later be replaced with any non-null value.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
using Engine;

internal class UADiscoverySessionBase
{
    public UADiscoverySessionBase([NotNull] string discoveryUrlString)
    {
        DiscoveryUrlString = discoveryUrlString;
        // A derived override of CreateDiscoveryParameters runs here, before the derived
        // constructor body, so it must not depend on fields that the derived constructor sets.
        _discoveryParameters = CreateDiscoveryParameters();
    }

    [CanBeNull]
    protected Exception CreateSdkDiscoveryClient(
        [NotNull] Opc.Ua.EndpointConfiguration sdkEndpointConfiguration,
        [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
        [CanBeNull] out ISdkDiscoveryClient sdkDiscoveryClient)
    {
        // The out parameter is null on every early return, so callers can rely on it only when the
        // result is null.
        sdkDiscoveryClient = null;
        try
        {
            Uri uri;
            // A malformed string becomes engine exception 1201, carrying the original error and
            // the URL text, instead of propagating UriFormatException.
            try
            {
                uri = new Uri(DiscoveryUrlString);
            }
            catch (UriFormatException uriFormatException)
            {
                return (UAEngineException.Create(1201,
                    uriFormatException,
                    DiscoveryUrlString));
            }

            // The engine's HTTPS validation setup is passed as the callback that configures each
            // transport channel the client creates.
            var exception = CreateSdkDiscoveryClient(ClientEngine,
                uri, sdkEndpointConfiguration, sdkApplicationConfiguration,
                ClientEngine.SetupSdkTransportChannelForHttpsValidation, out sdkDiscoveryClient);
            if (exception != null)
                return exception;
            return null;
        }
        catch (Exception)
        {
            // Reached only for an unexpected throw, such as from a null ClientEngine. Any client
            // already handed out is disposed before the exception is rethrown.
            sdkDiscoveryClient?.Dispose();
            throw;
        }
    }

    [CanBeNull]
    public static Exception CreateSdkDiscoveryClient([NotNull] UAClientEngineBase clientEngine,
        [NotNull] Uri uri,
        [NotNull] Opc.Ua.EndpointConfiguration sdkEndpointConfiguration,
        [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] Action<Opc.Ua.ITransportChannel> setupSdkTransportChannel,
        [CanBeNull] out ISdkDiscoveryClient sdkDiscoveryClient)
    {
        sdkDiscoveryClient = null;
        Opc.Ua.ServiceMessageContext sdkServiceMessageContext = null;
        // A non-null result from PerformSdkAction means the step failed. It is returned at once,
        // and the later steps, which need this step's output, are skipped.
        var exception = clientEngine.PerformSdkAction(UASdkCallType.Method, "ApplicationConfiguration.CreateMessageContext",
            () => sdkServiceMessageContext = sdkApplicationConfiguration.CreateMessageContext());
        if (exception != null)
            return (exception);
        Opc.Ua.BindingFactory sdkBindingFactory = null;
        // The binding factory needs the message context from the previous step, so these steps
        // cannot be reordered.
        exception = clientEngine.PerformSdkAction(UASdkCallType.Method, "static BindingFactory.Create",
            () => sdkBindingFactory =
                Opc.Ua.BindingFactory.Create(sdkApplicationConfiguration, sdkServiceMessageContext));
        if (exception != null)
            return (exception);
        // The client is held in a local and copied to the out parameter only after creation
        // succeeds, so a failed call leaves the out value null.
        ISdkDiscoveryClient sdkTempClient = null;
        exception = clientEngine.PerformSdkAction(UASdkCallType.Target, "static DiscoveryClient.Create",
            diagnostics =>
                diagnostics.Details = string.Format(CultureInfo.InvariantCulture, "uri = \"{0}\"", uri),
            diagnostics => { }, () => sdkTempClient =
                ToolkitDiscoveryClient.Create(uri, sdkBindingFactory, sdkEndpointConfiguration,
                    setupSdkTransportChannel));
        if (exception != null)
            return (exception);
        sdkDiscoveryClient = sdkTempClient;
        return null;
    }

    /// <summary>
    /// Gets or sets the value of UA client engine.
    /// </summary>
    /// <value>
    /// UA client engine.
    /// </value>
    [CanBeNull]
    public UAClientEngine ClientEngine { get; set; }

    /// <summary>
    /// Gets the value of discovery URL.
    /// </summary>
    /// <value>
    /// Discovery URL.
    /// </value>
    [NotNull]
    [InvalidValue(null, typeof (ArgumentNullException))]
    public string DiscoveryUrlString { get; }

    /// <summary>
    /// Gets or sets the value of parameters.
    /// </summary>
    /// <value>
    /// UA discovery parameters.
    /// </value>
    [NotNull]
    [InvalidValue(null, typeof (ArgumentNullException))]
    public UADiscoveryParameters DiscoveryParameters
    {
        get { return _discoveryParameters; }
        // Null is rejected here, which keeps the field non-null from construction onward.
        set { _discoveryParameters = Check.PassThroughNonNull(value, "value"); }
    }

    [NotNull]
    protected virtual UADiscoveryParameters CreateDiscoveryParameters()
    {
        return UADiscoveryParameters.Default;
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [NotNull] private UADiscoveryParameters _discoveryParameters;
}
}
