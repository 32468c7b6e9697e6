/*
 * Serves two managed MQTT servers keyed by instance name: an unnamed one on the default endpoint
 * and one named "$tls" on an encrypted endpoint. Each is produced through an Initialize wrapper
 * around its creation method. Every creation path builds options, wraps them, creates the server
 * from the factory and starts it before handing it out.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Server;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;

namespace BriviNex.MqttNet.ManagedServer;

/// <summary>
/// MQTTnet Factory extender.
/// </summary>
// Reference: https://stackoverflow.com/a/71990439
internal class MqttFactoryExtender
{
    private readonly Initialize<Task<IManagedMqttServer>> _initializeAsyncTlsServerInstance;

    private readonly Initialize<Task<IManagedMqttServer>> _initializeAsyncUnnamedServerInstance;

    private readonly MqttFactory _mqttFactory;

    private readonly IServiceProvider _serviceProvider;

    public MqttFactoryExtender(MqttFactory mqttFactory, IServiceProvider serviceProvider)
    {
        _initializeAsyncTlsServerInstance = new Initialize<Task<IManagedMqttServer>>(CreateTlsServerInstanceAsync);
        _initializeAsyncUnnamedServerInstance = new Initialize<Task<IManagedMqttServer>>(CreateUnnamedServerInstanceAsync);
        _mqttFactory = mqttFactory;
        _serviceProvider = serviceProvider;
    }

    /// <summary>
    /// Null or empty selects the unnamed server and exactly "$tls" selects the TLS one; any other
    /// name, for example "tls", gets a completed task holding null rather than an error.
    /// </summary>
    public Task<IManagedMqttServer?> FindManagedMqttServerAsync(string? instanceName)
    {
        if (string.IsNullOrEmpty(instanceName))
        {
            return _initializeAsyncUnnamedServerInstance.Value;
        }
        if (instanceName == "$tls")
        {
            return _initializeAsyncTlsServerInstance.Value;
        }
        return Task.FromResult<IManagedMqttServer?>(null);
    }

    private async Task<IManagedMqttServer> CreateServerInstanceAsync(IManagedMqttServerOptions managedMqttServerOptions)
    {
        var mqttServerOptions = managedMqttServerOptions.ServerOptions;
        var mqttServer = _mqttFactory.CreateMqttServer(mqttServerOptions);
        var managedMqttServer = new ManagedMqttServer(managedMqttServerOptions, mqttServer);
        // The wrapper is returned only after StartAsync completes; if start fails, the exception
        // propagates and the wrapper is never handed out.
        try
        {
            await mqttServer.StartAsync();
        }
        catch (Exception exception)
        {
            // A CryptographicException with this exact message gets an explanatory detail added,
            // then the bare throw rethrows it with its original stack trace.
            if (exception is System.Security.Cryptography.CryptographicException
                && exception.Message == "m_safeCertContext is an invalid handle.")
            {
                exception.AddDetail("This error may indicate a physically invalid certificate (corrupted, or it does not represent a certificate at all).");
            }
            throw;
        }
        return managedMqttServer;
    }

    private async Task<IManagedMqttServer> CreateTlsServerInstanceAsync()
    {
        // Reads TlsCertificate.pfx relative to the current working directory and passes no
        // password; a missing file faults the returned task instead of throwing synchronously,
        // since this is an async method.
        var certificateBytes = File.ReadAllBytes("TlsCertificate.pfx");
        var mqttServerOptions = new MqttServerOptionsBuilder()
            .WithEncryptedEndpoint()
            .WithEncryptionCertificate(certificateBytes, null)
            .Build();

        var managedMqttServerOptions = new ManagedMqttServerOptions(mqttServerOptions);
        return await CreateServerInstanceAsync(managedMqttServerOptions);
    }

    private async Task<IManagedMqttServer> CreateUnnamedServerInstanceAsync()
    {
        var mqttServerOptions = new MqttServerOptionsBuilder()
            .WithDefaultEndpoint()
            .Build();
        var managedMqttServerOptions = new ManagedMqttServerOptions(mqttServerOptions);
        return await CreateServerInstanceAsync(managedMqttServerOptions);
    }
}
