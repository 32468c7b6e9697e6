// Stand-in for the OPC UA .NET stack (not the real library): the application configuration (data-contract
// serializable in the SDK configuration namespace; element order is the declared Order), with its security,
// server, client and transport-quota sections, and ApplicationInstance (start/stop of a server, instance certificates).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace Opc.Ua
{
public static class ConfigurationNamespaces
{
    public const string OpcUaConfig = "http://opcfoundation.org/UA/SDK/Configuration.xsd";
}

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class ApplicationConfiguration
{
    private ITelemetryContext m_telemetry;
    private SecurityConfiguration m_securityConfiguration;

    public ApplicationConfiguration() : this((ITelemetryContext)null) { }
    public ApplicationConfiguration(ITelemetryContext telemetry) { m_telemetry = telemetry; Initialize(); }
    public ApplicationConfiguration(ApplicationConfiguration template)
    {
        Initialize();
        if (template == null) return;
        m_telemetry = template.m_telemetry;
        ApplicationName = template.ApplicationName; ApplicationUri = template.ApplicationUri; ProductUri = template.ProductUri;
        ApplicationType = template.ApplicationType; SecurityConfiguration = template.SecurityConfiguration; TransportConfigurations = template.TransportConfigurations;
        TransportQuotas = template.TransportQuotas; ServerConfiguration = template.ServerConfiguration; ClientConfiguration = template.ClientConfiguration;
        DiscoveryServerConfiguration = template.DiscoveryServerConfiguration; Extensions = template.Extensions; TraceConfiguration = template.TraceConfiguration;
        DisableHiResClock = template.DisableHiResClock; CertificateValidator = template.CertificateValidator; SourceFilePath = template.SourceFilePath;
        m_properties = new Dictionary<string, object>(template.Properties);
    }

    [OnDeserializing]
    private void OnDeserializing(StreamingContext context) => Initialize();

    private void Initialize()
    {
        m_properties = new Dictionary<string, object>();
        TransportQuotas = TransportQuotas ?? new TransportQuotas();
        TransportConfigurations = TransportConfigurations ?? new TransportConfigurationCollection();
        Extensions = Extensions ?? new XmlElementCollection();
        m_securityConfiguration = m_securityConfiguration ?? new SecurityConfiguration();
    }

    private Dictionary<string, object> m_properties;

    [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 0)] public string ApplicationName { get; set; }
    [DataMember(IsRequired = true, EmitDefaultValue = false, Order = 1)] public string ApplicationUri { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)] public string ProductUri { get; set; }
    [DataMember(IsRequired = true, Order = 3)] public ApplicationType ApplicationType { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 4)]
    public SecurityConfiguration SecurityConfiguration { get => m_securityConfiguration; set => m_securityConfiguration = value ?? new SecurityConfiguration(); }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 5)] public TransportConfigurationCollection TransportConfigurations { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 6)] public TransportQuotas TransportQuotas { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 7)] public ServerConfiguration ServerConfiguration { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 8)] public ClientConfiguration ClientConfiguration { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 9)] public DiscoveryServerConfiguration DiscoveryServerConfiguration { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 10)] public XmlElementCollection Extensions { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 11)] public TraceConfiguration TraceConfiguration { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 12)] public bool DisableHiResClock { get; set; }

    public IDictionary<string, object> Properties => m_properties;
    public CertificateValidator CertificateValidator { get; set; }
    public string SourceFilePath { get; set; }
    public ITelemetryContext Telemetry => m_telemetry;

    public ServiceMessageContext CreateMessageContext(bool clonedFactory = false)
    {
        var quotas = TransportQuotas ?? new TransportQuotas();
        return new ServiceMessageContext(m_telemetry)
        {
            MaxStringLength = quotas.MaxStringLength, MaxByteStringLength = quotas.MaxByteStringLength, MaxArrayLength = quotas.MaxArrayLength,
            MaxMessageSize = quotas.MaxMessageSize, MaxEncodingNestingLevels = quotas.MaxEncodingNestingLevels, MaxDecoderRecoveries = quotas.MaxDecoderRecoveries,
            NamespaceUris = new NamespaceTable(), ServerUris = new StringTable(),
            Factory = clonedFactory ? (IEncodeableFactory)EncodeableFactory.GlobalFactory.Clone() : EncodeableFactory.Create()
        };
    }

    /// <summary>Reads a configuration file (data-contract XML) without validating it.</summary>
    public static ApplicationConfiguration LoadWithNoValidation(FileInfo file, Type systemType, ITelemetryContext telemetry = null)
    {
        using (var stream = file.OpenRead())
        {
            var configuration = (ApplicationConfiguration)new DataContractSerializer(systemType ?? typeof(ApplicationConfiguration)).ReadObject(stream);
            configuration.m_telemetry = telemetry;
            configuration.SourceFilePath = file.FullName;
            return configuration;
        }
    }

    public static ApplicationConfiguration LoadWithNoValidation(FileInfo file, Type systemType) => LoadWithNoValidation(file, systemType, null);

    public static async Task<ApplicationConfiguration> Load(FileInfo file, ApplicationType applicationType, Type systemType, bool applyTraceSettings = true,
        ICertificatePasswordProvider certificatePasswordProvider = null, ITelemetryContext telemetry = null)
    {
        var configuration = LoadWithNoValidation(file, systemType, telemetry);
        await configuration.Validate(applicationType).ConfigureAwait(false);
        return configuration;
    }

    public void SaveToFile(string filePath)
    {
        var settings = new XmlWriterSettings { Indent = true };
        using (var writer = XmlWriter.Create(filePath, settings)) new DataContractSerializer(GetType()).WriteObject(writer, this);
    }

    /// <summary>Checks the configuration is complete for the given application type and sets up the certificate validator.</summary>
    public virtual async Task Validate(ApplicationType applicationType)
    {
        if (string.IsNullOrEmpty(ApplicationName)) throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "ApplicationName must be specified.");
        if (SecurityConfiguration == null) throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "SecurityConfiguration must be specified.");
        SecurityConfiguration.Validate();
        if (applicationType == ApplicationType.Server || applicationType == ApplicationType.ClientAndServer || applicationType == ApplicationType.DiscoveryServer)
        {
            if (ServerConfiguration == null) throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "ServerConfiguration must be specified.");
            ServerConfiguration.Validate();
        }
        if (applicationType == ApplicationType.Client || applicationType == ApplicationType.ClientAndServer)
        {
            if (ClientConfiguration == null) throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "ClientConfiguration must be specified.");
        }
        if (string.IsNullOrEmpty(ApplicationUri)) ApplicationUri = "urn:" + Utils.GetHostName() + ":" + ApplicationName.Replace(' ', '_');
        if (CertificateValidator == null) CertificateValidator = new CertificateValidator(m_telemetry);
        await CertificateValidator.Update(this).ConfigureAwait(false);
    }

    public T ParseExtension<T>() => ParseExtension<T>(null);
    public T ParseExtension<T>(XmlQualifiedNameLike elementName)
    {
        var serializer = new DataContractSerializer(typeof(T));
        foreach (var element in Extensions ?? new XmlElementCollection())
        {
            if (element == null) continue;
            if (elementName != null && (element.LocalName != elementName.Name || element.NamespaceURI != elementName.Namespace)) continue;
            try { using (var reader = new XmlNodeReader(element)) return (T)serializer.ReadObject(reader); } catch { }
        }
        return default;
    }
}

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class TransportQuotas
{
    public TransportQuotas() { Initialize(); }
    [OnDeserializing] private void OnDeserializing(StreamingContext context) => Initialize();
    private void Initialize()
    {
        OperationTimeout = 120000; MaxStringLength = 4 * 1024 * 1024; MaxByteStringLength = 4 * 1024 * 1024; MaxArrayLength = ushort.MaxValue;
        MaxMessageSize = 4 * 1024 * 1024; MaxBufferSize = ushort.MaxValue; ChannelLifetime = 300000; SecurityTokenLifetime = 3600000;
        MaxEncodingNestingLevels = 200; MaxDecoderRecoveries = 0;
    }
    [DataMember(IsRequired = false, Order = 0)] public int OperationTimeout { get; set; }
    [DataMember(IsRequired = false, Order = 1)] public int MaxStringLength { get; set; }
    [DataMember(IsRequired = false, Order = 2)] public int MaxByteStringLength { get; set; }
    [DataMember(IsRequired = false, Order = 3)] public int MaxArrayLength { get; set; }
    [DataMember(IsRequired = false, Order = 4)] public int MaxMessageSize { get; set; }
    [DataMember(IsRequired = false, Order = 5)] public int MaxBufferSize { get; set; }
    [DataMember(IsRequired = false, Order = 6)] public int ChannelLifetime { get; set; }
    [DataMember(IsRequired = false, Order = 7)] public int SecurityTokenLifetime { get; set; }
    [DataMember(IsRequired = false, Order = 8)] public int MaxEncodingNestingLevels { get; set; }
    [DataMember(IsRequired = false, Order = 9)] public int MaxDecoderRecoveries { get; set; }
}

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class TransportConfiguration
{
    public TransportConfiguration() { }
    public TransportConfiguration(string urlScheme, Type type) { UriScheme = urlScheme; TypeName = type?.AssemblyQualifiedName; }
    [DataMember(Order = 0)] public string UriScheme { get; set; }
    [DataMember(Order = 1)] public string TypeName { get; set; }
}

[CollectionDataContract(Name = "ListOfTransportConfiguration", Namespace = ConfigurationNamespaces.OpcUaConfig, ItemName = "TransportConfiguration")]
public class TransportConfigurationCollection : List<TransportConfiguration>
{
    public TransportConfigurationCollection() { }
    public TransportConfigurationCollection(IEnumerable<TransportConfiguration> collection) : base(collection) { }
}

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class TraceConfiguration
{
    [DataMember(Order = 0)] public string OutputFilePath { get; set; }
    [DataMember(Order = 1)] public bool DeleteOnLoad { get; set; }
    [DataMember(Order = 2)] public int TraceMasks { get; set; }
    public void ApplySettings() { }
}

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class ClientConfiguration
{
    public ClientConfiguration() { Initialize(); }
    [OnDeserializing] private void OnDeserializing(StreamingContext context) => Initialize();
    private void Initialize()
    {
        DefaultSessionTimeout = 60000; WellKnownDiscoveryUrls = new StringCollection(); DiscoveryServers = new EndpointDescriptionCollection();
        MinSubscriptionLifetime = 10000; OperationLimits = null;
    }
    [DataMember(Order = 0)] public int DefaultSessionTimeout { get; set; }
    [DataMember(Order = 1)] public StringCollection WellKnownDiscoveryUrls { get; set; }
    [DataMember(Order = 2)] public EndpointDescriptionCollection DiscoveryServers { get; set; }
    [DataMember(Order = 3)] public string EndpointCacheFilePath { get; set; }
    [DataMember(Order = 4)] public int MinSubscriptionLifetime { get; set; }
    [DataMember(Order = 5)] public object OperationLimits { get; set; }
}

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class DiscoveryServerConfiguration : ServerBaseConfiguration { }

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class ServerBaseConfiguration
{
    public ServerBaseConfiguration() { Initialize(); }
    [OnDeserializing] private void OnDeserializing(StreamingContext context) => Initialize();
    private void Initialize()
    {
        BaseAddresses = new StringCollection(); AlternateBaseAddresses = new StringCollection(); SecurityPolicies = new ServerSecurityPolicyCollection();
        MinRequestThreadCount = 10; MaxRequestThreadCount = 100; MaxQueuedRequestCount = 2000;
    }
    [DataMember(Order = 0)] public StringCollection BaseAddresses { get; set; }
    [DataMember(Order = 1)] public StringCollection AlternateBaseAddresses { get; set; }
    [DataMember(Order = 2)] public ServerSecurityPolicyCollection SecurityPolicies { get; set; }
    [DataMember(Order = 3)] public int MinRequestThreadCount { get; set; }
    [DataMember(Order = 4)] public int MaxRequestThreadCount { get; set; }
    [DataMember(Order = 5)] public int MaxQueuedRequestCount { get; set; }
    public virtual void Validate()
    {
        if (SecurityPolicies == null || SecurityPolicies.Count == 0)
            SecurityPolicies = new ServerSecurityPolicyCollection { new ServerSecurityPolicy() };
    }
    public new object MemberwiseClone() => base.MemberwiseClone();
}

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class ServerConfiguration : ServerBaseConfiguration
{
    public ServerConfiguration() { Initialize(); }
    [OnDeserializing] private void OnDeserializing(StreamingContext context) => Initialize();
    private void Initialize()
    {
        UserTokenPolicies = new UserTokenPolicyCollection(); MinSessionTimeout = 10000; MaxSessionTimeout = 3600000; MaxSessionCount = 100;
        MaxBrowseContinuationPoints = 10; MaxQueryContinuationPoints = 10; MaxHistoryContinuationPoints = 100; MaxRequestAge = 600000;
        MinPublishingInterval = 100; MaxPublishingInterval = 3600000; PublishingResolution = 100; MaxSubscriptionLifetime = 3600000;
        MaxMessageQueueSize = 10; MaxNotificationQueueSize = 100; MaxNotificationsPerPublish = 1000; MinMetadataSamplingInterval = 1000;
        MaxRegistrationInterval = 30000; MaxPublishRequestCount = 20; MaxSubscriptionCount = 100; MaxEventQueueSize = 10000;
        ServerCapabilities = new StringCollection { "DA" }; SupportedPrivateKeyFormats = new StringCollection();
    }
    [DataMember(Order = 10)] public UserTokenPolicyCollection UserTokenPolicies { get; set; }
    [DataMember(Order = 11)] public bool DiagnosticsEnabled { get; set; }
    [DataMember(Order = 12)] public int MaxSessionCount { get; set; }
    [DataMember(Order = 13)] public int MinSessionTimeout { get; set; }
    [DataMember(Order = 14)] public int MaxSessionTimeout { get; set; }
    [DataMember(Order = 15)] public int MaxBrowseContinuationPoints { get; set; }
    [DataMember(Order = 16)] public int MaxQueryContinuationPoints { get; set; }
    [DataMember(Order = 17)] public int MaxHistoryContinuationPoints { get; set; }
    [DataMember(Order = 18)] public int MaxRequestAge { get; set; }
    [DataMember(Order = 19)] public int MinPublishingInterval { get; set; }
    [DataMember(Order = 20)] public int MaxPublishingInterval { get; set; }
    [DataMember(Order = 21)] public int PublishingResolution { get; set; }
    [DataMember(Order = 22)] public int MaxSubscriptionLifetime { get; set; }
    [DataMember(Order = 23)] public int MaxMessageQueueSize { get; set; }
    [DataMember(Order = 24)] public int MaxNotificationQueueSize { get; set; }
    [DataMember(Order = 25)] public int MaxNotificationsPerPublish { get; set; }
    [DataMember(Order = 26)] public int MinMetadataSamplingInterval { get; set; }
    [DataMember(Order = 27)] public EndpointDescription RegistrationEndpoint { get; set; }
    [DataMember(Order = 28)] public int MaxRegistrationInterval { get; set; }
    [DataMember(Order = 29)] public string NodeManagerSaveFile { get; set; }
    [DataMember(Order = 30)] public int MinSubscriptionLifetime { get; set; }
    [DataMember(Order = 31)] public int MaxPublishRequestCount { get; set; }
    [DataMember(Order = 32)] public int MaxSubscriptionCount { get; set; }
    [DataMember(Order = 33)] public int MaxEventQueueSize { get; set; }
    [DataMember(Order = 34)] public StringCollection ServerProfileArray { get; set; }
    [DataMember(Order = 35)] public int ShutdownDelay { get; set; }
    [DataMember(Order = 36)] public StringCollection ServerCapabilities { get; set; }
    [DataMember(Order = 37)] public StringCollection SupportedPrivateKeyFormats { get; set; }
    [DataMember(Order = 38)] public int MaxTrustListSize { get; set; }
    [DataMember(Order = 39)] public bool MultiCastDnsEnabled { get; set; }
    [DataMember(Order = 40)] public bool AuditingEnabled { get; set; }
    public override void Validate()
    {
        base.Validate();
        if (UserTokenPolicies == null || UserTokenPolicies.Count == 0) UserTokenPolicies = new UserTokenPolicyCollection { new UserTokenPolicy { TokenType = UserTokenType.Anonymous } };
    }
}

/// <summary>The security section: own certificates, trust lists and validation settings.</summary>
[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class SecurityConfiguration
{
    public SecurityConfiguration() { Initialize(); }
    [OnDeserializing] private void OnDeserializing(StreamingContext context) => Initialize();
    private void Initialize()
    {
        ApplicationCertificates = new CertificateIdentifierCollection();
        TrustedIssuerCertificates = new CertificateTrustList(); TrustedPeerCertificates = new CertificateTrustList();
        TrustedHttpsCertificates = new CertificateTrustList(); HttpsIssuerCertificates = new CertificateTrustList();
        TrustedUserCertificates = new CertificateTrustList(); UserIssuerCertificates = new CertificateTrustList();
        NonceLength = 32; MaxRejectedCertificates = 5; RejectSHA1SignedCertificates = true; MinimumCertificateKeySize = 2048; SendCertificateChain = true;
    }

    public CertificateIdentifier ApplicationCertificate
    {
        get => ApplicationCertificates?.FirstOrDefault();
        set
        {
            if (ApplicationCertificates == null) ApplicationCertificates = new CertificateIdentifierCollection();
            if (ApplicationCertificates.Count == 0) { if (value != null) ApplicationCertificates.Add(value); }
            else if (value == null) ApplicationCertificates.RemoveAt(0);
            else ApplicationCertificates[0] = value;
        }
    }

    [DataMember(Name = "ApplicationCertificate", IsRequired = false, EmitDefaultValue = false, Order = 0)]
    private CertificateIdentifier ApplicationCertificateForXml
    {
        get => ApplicationCertificates != null && ApplicationCertificates.Count == 1 ? ApplicationCertificates[0] : null;
        set { if (value != null) ApplicationCertificate = value; }
    }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 1)] public CertificateIdentifierCollection ApplicationCertificates { get; set; }
    [DataMember(Order = 2)] public CertificateTrustList TrustedIssuerCertificates { get; set; }
    [DataMember(Order = 3)] public CertificateTrustList TrustedPeerCertificates { get; set; }
    [DataMember(Order = 4)] public CertificateTrustList TrustedHttpsCertificates { get; set; }
    [DataMember(Order = 5)] public CertificateTrustList HttpsIssuerCertificates { get; set; }
    [DataMember(Order = 6)] public CertificateTrustList TrustedUserCertificates { get; set; }
    [DataMember(Order = 7)] public CertificateTrustList UserIssuerCertificates { get; set; }
    [DataMember(Order = 8)] public int NonceLength { get; set; }
    [DataMember(Order = 9)] public CertificateStoreIdentifier RejectedCertificateStore { get; set; }
    [DataMember(Order = 10)] public int MaxRejectedCertificates { get; set; }
    [DataMember(Order = 11)] public bool AutoAcceptUntrustedCertificates { get; set; }
    [DataMember(Order = 12)] public string UserRoleDirectory { get; set; }
    [DataMember(Order = 13)] public bool RejectSHA1SignedCertificates { get; set; }
    [DataMember(Order = 14)] public bool RejectUnknownRevocationStatus { get; set; }
    [DataMember(Order = 15)] public ushort MinimumCertificateKeySize { get; set; }
    [DataMember(Order = 16)] public bool UseValidatedCertificates { get; set; }
    [DataMember(Order = 17)] public bool AddAppCertToTrustedStore { get; set; }
    [DataMember(Order = 18)] public bool SendCertificateChain { get; set; }
    [DataMember(Order = 19)] public bool SuppressNonceValidationErrors { get; set; }
    [DataMember(Order = 20)] public bool IsDeprecatedConfiguration { get; set; }
    public ICertificatePasswordProvider CertificatePasswordProvider { get; set; }

    public void Validate()
    {
        if (ApplicationCertificates == null) ApplicationCertificates = new CertificateIdentifierCollection();
        if (NonceLength < 32) NonceLength = 32;
    }

    public new object MemberwiseClone() => base.MemberwiseClone();
}

/// <summary>A security policy the server offers, and its endpoints' security level.</summary>
[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public partial class ServerSecurityPolicy
{
    public static byte CalculateSecurityLevel(MessageSecurityMode mode, string policyUri)
    {
        if (mode == MessageSecurityMode.None || policyUri == SecurityPolicies.None) return 0;
        byte level = mode == MessageSecurityMode.SignAndEncrypt ? (byte)100 : (byte)50;
        switch (policyUri)
        {
            case SecurityPolicies.Basic128Rsa15: level += 2; break;
            case SecurityPolicies.Basic256: level += 4; break;
            case SecurityPolicies.Basic256Sha256: level += 6; break;
            case SecurityPolicies.Aes128_Sha256_RsaOaep: level += 8; break;
            case SecurityPolicies.Aes256_Sha256_RsaPss: level += 10; break;
            default: level += 1; break;
        }
        return level;
    }
}
}

namespace Opc.Ua.Configuration
{
/// <summary>Shows messages to the user (the application supplies it).</summary>
public abstract class IApplicationMessageDlg
{
    public abstract void Message(string text, bool ask = false);
    public abstract Task<bool> ShowAsync();
}

/// <summary>One application: its configuration, its instance certificates and the server it runs.</summary>
public class ApplicationInstance
{
    public ApplicationInstance() : this((ITelemetryContext)null) { }
    public ApplicationInstance(ITelemetryContext telemetry) { Telemetry = telemetry; }
    public ApplicationInstance(ApplicationConfiguration applicationConfiguration, ITelemetryContext telemetry = null) : this(telemetry)
    {
        ApplicationConfiguration = applicationConfiguration;
        if (applicationConfiguration != null)
        {
            ApplicationName = applicationConfiguration.ApplicationName;
            ApplicationType = applicationConfiguration.ApplicationType;
        }
    }

    public static IApplicationMessageDlg MessageDlg { get; set; }
    public ITelemetryContext Telemetry { get; }
    public string ApplicationName { get; set; }
    public ApplicationType ApplicationType { get; set; }
    public string ConfigSectionName { get; set; }
    public Type ConfigurationType { get; set; }
    public ApplicationConfiguration ApplicationConfiguration { get; set; }
    public ServerBase Server { get; private set; }
    public bool NoGdsAgentAdmin { get; set; }
    public ICertificatePasswordProvider CertificatePasswordProvider { get; set; }
    public bool DisableCertificateAutoCreation { get; set; }

    /// <summary>The configuration file named in the application's app.config section (null when there is none).</summary>
    public static string GetFilePathFromAppConfig(string sectionName)
    {
        try
        {
            var value = System.Configuration.ConfigurationManager.AppSettings[sectionName ?? ""];
            return string.IsNullOrEmpty(value) ? null : Utils.GetAbsoluteFilePath(value, true, false, false);
        }
        catch { return null; }
    }

    public async Task<ApplicationConfiguration> LoadApplicationConfiguration(string filePath, bool silent)
    {
        var configuration = ApplicationConfiguration.LoadWithNoValidation(new FileInfo(filePath), ConfigurationType, Telemetry);
        await configuration.Validate(ApplicationType).ConfigureAwait(false);
        ApplicationConfiguration = configuration;
        return configuration;
    }

    /// <summary>Starts a server with this application's configuration.</summary>
    public async Task StartAsync(ServerBase server)
    {
        Server = server ?? throw new ArgumentNullException(nameof(server));
        if (ApplicationConfiguration == null) throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "The application has no configuration.");
        await server.StartAsync(ApplicationConfiguration).ConfigureAwait(false);
    }

    public void Start(ServerBase server) => StartAsync(server).GetAwaiter().GetResult();

    public async Task StopAsync()
    {
        var server = Server;
        if (server != null) await server.StopAsync().ConfigureAwait(false);
    }

    public void Stop() => StopAsync().GetAwaiter().GetResult();

    /// <summary>Finds each instance certificate in its store; a missing one is created (self-signed) unless creation is disabled.</summary>
    public async Task<bool> CheckApplicationInstanceCertificatesAsync(bool silent, ushort? lifeTimeInMonths = null, CancellationToken ct = default)
    {
        var configuration = ApplicationConfiguration ?? throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "The application has no configuration.");
        var identifiers = configuration.SecurityConfiguration?.ApplicationCertificates;
        if (identifiers == null || identifiers.Count == 0)
            throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "The security configuration names no application certificate.");
        foreach (var id in identifiers)
        {
            var certificate = await id.Find(true, CertificatePasswordProvider).ConfigureAwait(false);
            if (certificate != null)
            {
                if (certificate.NotAfter < DateTime.Now || certificate.NotBefore > DateTime.Now)
                {
                    if (DisableCertificateAutoCreation) throw ServiceResultException.Create(StatusCodes.BadCertificateTimeInvalid, "The application certificate has expired.");
                }
                else continue;
            }
            if (DisableCertificateAutoCreation) throw ServiceResultException.Create(StatusCodes.BadConfigurationError, "There is no instance certificate.");
            var domains = new List<string> { Utils.GetHostName() };
            var created = CertificateFactory.CreateCertificate(configuration.ApplicationUri, configuration.ApplicationName, id.SubjectName, domains)
                .SetLifeTime(lifeTimeInMonths ?? 12).CreateForRSA();
            if (!string.IsNullOrEmpty(id.StorePath))
            {
                using (var store = id.OpenStore())
                    await store.AddAsync(created, CertificatePasswordProvider?.GetPassword(id)).ConfigureAwait(false);
            }
            id.Certificate = created;
            if (configuration.SecurityConfiguration.AddAppCertToTrustedStore) await AddToTrustedStoreAsync(configuration, created, ct).ConfigureAwait(false);
        }
        return true;
    }

    public async Task AddToTrustedStoreAsync(ApplicationConfiguration configuration, X509Certificate2 certificate, CancellationToken ct = default)
    {
        var trustList = configuration?.SecurityConfiguration?.TrustedPeerCertificates;
        if (trustList == null || string.IsNullOrEmpty(trustList.StorePath) || certificate == null) return;
        using (var store = trustList.OpenStore())
        {
            var existing = await store.FindByThumbprintAsync(certificate.Thumbprint).ConfigureAwait(false);
            if (existing.Count == 0) await store.AddAsync(new X509Certificate2(certificate.RawData)).ConfigureAwait(false);
        }
    }

    public async Task DeleteApplicationInstanceCertificateAsync(string[] profileIds = null, CancellationToken ct = default)
    {
        foreach (var id in ApplicationConfiguration?.SecurityConfiguration?.ApplicationCertificates ?? new CertificateIdentifierCollection())
        {
            var certificate = await id.Find(false).ConfigureAwait(false);
            if (certificate == null || string.IsNullOrEmpty(id.StorePath)) continue;
            using (var store = id.OpenStore()) await store.DeleteAsync(certificate.Thumbprint).ConfigureAwait(false);
        }
    }
}
}
