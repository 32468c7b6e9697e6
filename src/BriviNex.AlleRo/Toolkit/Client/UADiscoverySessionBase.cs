/*
 * Base for discovery sessions. It holds a discovery URL fixed at construction and discovery
 * parameters that can be replaced but never set to null. It also builds SDK discovery clients. The
 * static CreateSdkDiscoveryClient first creates a message context and then the client, running
 * each step through the engine's PerformSdkAction and returning any failure as an exception. The
 * protected overload parses DiscoveryUrlString and passes the engine's HTTPS validation setup as
 * the transport-channel callback, so ClientEngine must be set before it is called.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Toolkit.Sdk;

namespace BriviNex.EasyOpc.UA.Toolkit.Client;

#pragma warning disable 1591

internal class UADiscoverySessionBase
{
    /// <summary>
    /// Never null: the constructor fills it and the property setter rejects null.
    /// </summary>
    [NotNull]
    private UADiscoveryParameters _discoveryParameters;

    public UADiscoverySessionBase([NotNull] string discoveryUrlString)
    {
        DiscoveryUrlString = discoveryUrlString;
        // A virtual call from the constructor: an override runs before the derived constructor's
        // body has executed.
        _discoveryParameters = CreateDiscoveryParameters();
    }

    [CanBeNull]
    public static Exception CreateSdkDiscoveryClient(
        [NotNull] UAClientEngineBase clientEngine, [NotNull] Uri uri,
        [NotNull] Opc.Ua.EndpointConfiguration sdkEndpointConfiguration,
        [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration,
        [NotNull] Action<Opc.Ua.ApplicationConfiguration, Opc.Ua.ITransportChannel> setupSdkTransportChannel,
        [CanBeNull] out ISdkDiscoveryClient sdkDiscoveryClient)
    {
        sdkDiscoveryClient = null;

        Opc.Ua.ServiceMessageContext sdkServiceMessageContext = null;
        // If the message context cannot be created, that exception is returned and no client
        // creation is tried.
        Exception exception = clientEngine.PerformSdkAction(
            UASdkCallType.Method, "ApplicationConfiguration.CreateMessageContext",
            () => { sdkServiceMessageContext = sdkApplicationConfiguration.CreateMessageContext(); });
        if (exception is not null)
            return exception;

        ISdkDiscoveryClient sdkTempClient = null;
        // The URI is recorded in the diagnostics details; the empty callback records no output
        // detail.
        exception = clientEngine.PerformSdkAction(
            UASdkCallType.Method, "static DiscoveryClient.Create",
            diagnostics => diagnostics.Details = string.Format(
                CultureInfo.InvariantCulture, "uri = \"{0}\"", uri),
            _ => { },
            () => { sdkTempClient = ToolkitDiscoveryClient.Create(uri, sdkApplicationConfiguration,
                sdkEndpointConfiguration, setupSdkTransportChannel); });

        if (exception is not null)
        {
            // Provide explanation for specifically HTTP Not Supported in .NET Standard.
            if (exception is UAServiceException serviceException)
            {
                // The code test reads the service result through UACodeBits. The scheme is
                // compared in lower case, so "HTTP" also matches. Only a detail is added; the same
                // exception is still returned.
                if ((int)(UACodeBits)serviceException.ServiceResult == 0x80BE &&
                    uri.Scheme.ToLowerInvariant() == "http")
                {
                    exception.AddDetail(
                        "HTTP is not supported in OPC UA stack for .NET Standard.");
                }
            }

            return exception;
        }

        // Success
        sdkDiscoveryClient = sdkTempClient;
        return null;
    }

    /// <summary>
    /// Gets or sets the client engine to use.
    /// </summary>
    [CanBeNull]
    public UAClientEngine ClientEngine { get; set; }

    /// <summary>
    /// Gets the discovery URL string.
    /// </summary>
    /// <value>
    /// The discovery URL string.
    /// </value>
    /// <remarks>
    /// <para>
    /// Discovery URL string property specifies the discovery URL string to use. Note the discovery URL string
    /// cannot be changed after the object has been created.
    /// </para>
    /// </remarks>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string DiscoveryUrlString { get; }

    /// <summary>
    /// Gets or sets the discovery parameters.
    /// </summary>
    /// <value>
    /// The discovery parameters.
    /// </value>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UADiscoveryParameters DiscoveryParameters
    {
        get => _discoveryParameters;
        set => _discoveryParameters = Check.PassThroughNonNull(value, "value");
    }

    [NotNull]
    protected virtual UADiscoveryParameters CreateDiscoveryParameters()
    {
        return UADiscoveryParameters.Default;
    }

    [CanBeNull]
    protected Exception CreateSdkDiscoveryClient([NotNull] Opc.Ua.EndpointConfiguration sdkEndpointConfiguration,
        [NotNull] Opc.Ua.ApplicationConfiguration sdkApplicationConfiguration, [CanBeNull] out ISdkDiscoveryClient sdkDiscoveryClient)
    {
        sdkDiscoveryClient = null;
        try
        {
            Uri discoveryUri;
            try
            {
                // A relative or malformed URL string throws here and is turned into a returned
                // engine exception below.
                discoveryUri = new Uri(DiscoveryUrlString);
            }
            catch (UriFormatException uriFormatException)
            {
                // The returned exception carries the offending URL string.
                return UAEngineException.Create(2401, uriFormatException, DiscoveryUrlString);
            }

            // ClientEngine is dereferenced for the callback argument, so a null engine throws here
            // instead of being returned as an exception.
            Exception exception = CreateSdkDiscoveryClient(ClientEngine, discoveryUri, sdkEndpointConfiguration,
                sdkApplicationConfiguration, ClientEngine.SetupSdkTransportChannelForHttpsValidation, out sdkDiscoveryClient);
            if (exception is not null)
                return exception;

            // Success
            return null;
        }
        catch
        {
            // Anything thrown rather than returned disposes a client already handed out before it
            // is rethrown; returned failures leave the out value null, so nothing is disposed for
            // them.
            sdkDiscoveryClient?.Dispose();
            throw;
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
