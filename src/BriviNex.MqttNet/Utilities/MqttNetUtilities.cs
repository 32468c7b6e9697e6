/*
 * Builds MqttClientOptions for one broker URL, starting from the templates in a read-only
 * configuration and working on clones of them. The URL scheme picks the transport: mqtt, tcp,
 * mqtts, ssl and tls give TCP with the host and port taken from the URI, and ws and wss give
 * WebSocket with the whole URL passed on. Secure schemes go through SetupClientTlsOptions, which
 * installs certificate callbacks that run later during the handshake. Query parameters can
 * override the client ID and protocol version, and problems with the URL come back as ValueResult
 * failures instead of exceptions.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using MQTTnet.Client;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Utilities;
using BriviNex.MqttNet.Extensions;

namespace BriviNex.MqttNet.Utilities;

/// <summary>
/// MQTTnet utilities.
/// </summary>
public static class MqttNetUtilities
{
    /// <summary>
    /// Resolves MQTT client options.
    /// </summary>
    /// <param name="readOnlyMqttClientConfiguration"></param>
    /// <param name="urlString">URL.</param>
    /// <param name="clientId">Client ID. Null means it should not be passed.</param>
    /// <param name="cleanSession">Clean session.</param>
    /// <param name="certificateCallbackSender"></param>
    /// <param name="mqttNetConnectionState"></param>
    public static ValueResult<MqttClientOptions> ResolveMqttClientOptions(
        IReadOnlyMqttClientConfiguration readOnlyMqttClientConfiguration, string urlString,
        string? clientId, bool cleanSession, object? certificateCallbackSender,
        MqttNetConnectionState mqttNetConnectionState)
    {
        // If the scheme is in neither list, both stay null and the result carries only what the
        // cloned client options template already holds.
        IMqttClientChannelOptions? mqttClientChannelOptions = null;
        MqttClientCredentials? mqttClientCredentials = null;

        var scheme = UriUtilities.RelaxedExtractScheme(urlString);
        Uri? uri = null;
        if (scheme.SchemeEqualsAnyOf(TcpSchemes))
        {
            // Must be a valid (relaxed) Uri
            var exception = UriUtilities.TryNew(urlString, out uri);
            // TryNew reports a parse failure as a returned exception, which is passed straight
            // into the failure result.
            if (exception is not null)
                return ValueResult.Failure<MqttClientOptions>(exception);
            // Validate the URI - supplied string must contain at least the host
            if (string.IsNullOrEmpty(uri.Host))
            {
                return ValueResult.Failure<MqttClientOptions>(
                    new CustomException($"The host component in the URI string \"{urlString}\" for MQTT client is empty (haven't you forgotten '//' after the scheme?).")
                        .SetErrorId("BriviNex.{F680565F}"));
            }

            // Validation of the URI string for MQTT client - path should be essentially empty
            // For example, it should not be "/topic": topics cannot be given in Uri.
            if (uri.AbsolutePath != "/")
            {
                return ValueResult.Failure<MqttClientOptions>(
                    new CustomException($"The path component in the URI string \"{urlString}\" for MQTT client should be empty, but is \"{uri.AbsolutePath}\" instead.")
                        .SetErrorId("BriviNex.{E3B4A154}"));
            }

            var mqttClientTcpOptions = readOnlyMqttClientConfiguration.MqttClientTcpOptions.TypedClone();
            // User info such as "user:pw@" becomes credentials, with the password sent as UTF-8
            // bytes; an empty user name means no credentials, even if a password is given.
            var (userName, password) = uri.SafeGetUserNameAndPassword();
            if (!string.IsNullOrEmpty(userName))
            {
                mqttClientCredentials = new MqttClientCredentials(userName, Encoding.UTF8.GetBytes(password));
            }

            var mqttClientTlsOptions = mqttClientTcpOptions.TlsOptions;
            int? defaultPort = null;
            // Plain schemes default to port 1883 and switch TLS off explicitly, even if the
            // configured template had it on; secure schemes default to 8883.
            if (scheme.SchemeEqualsAnyOf("mqtt", "tcp"))
            {
                defaultPort = 1883;
                // ??= creates TLS options only when the template has none, so settings from the
                // template are kept.
                mqttClientTlsOptions ??= new MqttClientTlsOptions();
                mqttClientTlsOptions.UseTls = false;
            }
            else if (scheme.SchemeEqualsAnyOf(new[] { "mqtts", "ssl", "tls" }))
            {
                defaultPort = 8883;
                mqttClientTlsOptions ??= new MqttClientTlsOptions();
                exception = SetupClientTlsOptions(readOnlyMqttClientConfiguration, urlString, certificateCallbackSender, mqttClientTlsOptions, mqttNetConnectionState);
                if (exception is not null)
                    return ValueResult.Failure<MqttClientOptions>(exception);
            }

            var uriPort = uri.Port != -1 ? uri.Port : (int?)default;
            var port = uriPort ?? defaultPort;
            mqttClientTcpOptions.Server = uri.Host;
            if (port.HasValue)
                mqttClientTcpOptions.Port = port;
            mqttClientTcpOptions.TlsOptions = mqttClientTlsOptions;
            mqttClientChannelOptions = mqttClientTcpOptions;
        }
        else if (scheme.SchemeEqualsAnyOf(WsSchemes))
        {
            // A valid (relaxed) Uri required, if that fails, proceed with null.
            uri = UriUtilities.SafeNew(urlString);
            // If SafeNew gives null, there are no credentials and the query parameters below are
            // skipped, but the raw URL is still used at the end of this branch.
            var (userName, password) = uri?.SafeGetUserNameAndPassword() ?? ("", "");
            if (!string.IsNullOrEmpty(userName))
            {
                mqttClientCredentials = new MqttClientCredentials(userName, Encoding.UTF8.GetBytes(password));
            }

            var mqttClientWebSocketOptions = readOnlyMqttClientConfiguration.MqttClientWebSocketOptions.TypedClone();
            var mqttClientTlsOptions = mqttClientWebSocketOptions.TlsOptions;
            if (scheme.SchemeEqualsAnyOf("ws"))
            {
                mqttClientTlsOptions ??= new MqttClientTlsOptions();
                mqttClientTlsOptions.UseTls = false;
            }
            else if (scheme.SchemeEqualsAnyOf("wss"))
            {
                mqttClientTlsOptions ??= new MqttClientTlsOptions();
                var exception = SetupClientTlsOptions(readOnlyMqttClientConfiguration, urlString, certificateCallbackSender, mqttClientTlsOptions, mqttNetConnectionState);
                if (exception is not null)
                    return ValueResult.Failure<MqttClientOptions>(exception);
            }

            mqttClientWebSocketOptions.TlsOptions = mqttClientTlsOptions;
            // The full URL string, including any user info and query, becomes the WebSocket
            // address.
            mqttClientWebSocketOptions.Uri = urlString;
            mqttClientChannelOptions = mqttClientWebSocketOptions;
        }

        var setupMqttClientOptions = readOnlyMqttClientConfiguration.MqttClientOptions.TypedClone();

        // Overreach: rudimentary URI handling.
        if (uri is not null)
        {
            // A version value other than 310, 311 or 500 (for example "5") leaves the template's
            // protocol version unchanged, and a clientId in the query replaces the argument.
            var parameters = HttpUtility.ParseQueryString(uri.Query);
            var paramClientId = parameters["clientId"];
            var paramVersion = parameters["version"];
            if (paramClientId is not null)
            {
                clientId = paramClientId;
            }
            switch (paramVersion)
            {
                case "310":
                    setupMqttClientOptions.ProtocolVersion = MQTTnet.Formatter.MqttProtocolVersion.V310;
                    break;
                case "311":
                    setupMqttClientOptions.ProtocolVersion = MQTTnet.Formatter.MqttProtocolVersion.V311;
                    break;
                case "500":
                    setupMqttClientOptions.ProtocolVersion = MQTTnet.Formatter.MqttProtocolVersion.V500;
                    break;
            }
        }

        // Overreach: Setting clearSession to false is not supported for anonymous connections (clientId == null).
        if (clientId is null)
        {
            // Forcing a clean session here means that a false argument has no effect when no
            // client ID is known.
            cleanSession = true;
        }

        // Because of ??=, the template's ChannelOptions, ClientId and Credentials win when they
        // are set; for example, a template ClientId "a" beats a query clientId "b". CleanSession
        // is always overwritten.
        setupMqttClientOptions.ChannelOptions ??= mqttClientChannelOptions;
        setupMqttClientOptions.CleanSession = cleanSession;
        setupMqttClientOptions.ClientId ??= clientId;
        setupMqttClientOptions.Credentials ??= mqttClientCredentials;
        return ValueResult.Success(setupMqttClientOptions);
    }

    /// <summary>
    /// Each access builds a new array, so no caller shares or changes a common instance.
    /// </summary>
    private static string[] TcpSchemes => new string[] { "mqtt", "mqtts", "ssl", "tcp", "tls" };

    private static string[] WsSchemes => new string[] { "ws", "wss" };

    /// <summary>
    /// Switches TLS on and, when the configuration has a certificate security provider, installs a
    /// client certificate provider and a validation handler; without a provider, whatever the
    /// options already held is left unchanged. The shown code always returns null.
    /// </summary>
    private static Exception? SetupClientTlsOptions(IReadOnlyMqttClientConfiguration readOnlyMqttClientConfiguration,
        string urlString, object? certificateCallbackSender, MqttClientTlsOptions mqttClientTlsOptions,
        MqttNetConnectionState mqttNetConnectionState)
    {
        mqttClientTlsOptions.UseTls = true;

        var certificateSecurityProvider = readOnlyMqttClientConfiguration.CertificateSecurityProvider;
        if (certificateSecurityProvider is not null)
        {
            mqttClientTlsOptions.ClientCertificatesProvider = new FunctionDefinedMqttClientCertificateProvider(
                () =>
                {
                    // This lambda runs when MQTTnet asks for client certificates, so each request
                    // calls the provider again, and a missing or failed result throws during
                    // connect rather than from ResolveMqttClientOptions.
                    var getCertificatesInput = new GetCertificatesInput(certificateCallbackSender, target: urlString);
                    var getResult = certificateSecurityProvider.GetLocalCertificates(getCertificatesInput);
                    if (getResult is null)
                    {
                        throw new CustomException(
                                "The certificate security provider in the MQTT client does not provide local certificates.")
                            .SetErrorId("BriviNex.{240A90B7}");
                    }
                    if (!getResult.Succeeded)
                    {
                        throw getResult.Exception!;
                    }
                    // Converts the provider's certificates into the X509CertificateCollection that
                    // MQTTnet expects.
                    var certificateCollection =
                        new System.Security.Cryptography.X509Certificates.X509CertificateCollection(
                            getResult.Value!.Cast<System.Security.Cryptography.X509Certificates.X509Certificate>()
                                .ToArray());
                    return certificateCollection;
                }
            );
            mqttClientTlsOptions.CertificateValidationHandler = args =>
            {
                var validateCertificateInput = new ValidateCertificateInput(certificateCallbackSender,
                    target: urlString, pkiCertificate: new PkiCertificate(args.Certificate),
                    pkiChain: new PkiChain(args.Chain), args.SslPolicyErrors);
                // Each validation overwrites this input on the shared connection state before the
                // provider decides, so afterwards the state holds the most recent certificate
                // checked.
                mqttNetConnectionState.ValidateCertificateInput = validateCertificateInput;
                return certificateSecurityProvider.ValidateRemoteCertificate(validateCertificateInput);
            };
        }

        return null;
    }
}
