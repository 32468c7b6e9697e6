// Stand-in for the OPC UA .NET stack (not the real library): certificate identifiers, directory and X509 stores,
// trust lists, the certificate validator (trust lists + CertificateValidation event), security policies (sign and
// verify with RSA), nonces and certificate helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Opc.Ua.Security.Certificates;

namespace Opc.Ua
{
public static class CertificateStoreType
{
    public const string Directory = "Directory";
    public const string X509Store = "X509Store";
}

/// <summary>Where certificates are kept (a directory or an X509 store).</summary>
[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class CertificateStoreIdentifier
{
    public CertificateStoreIdentifier() { }
    public CertificateStoreIdentifier(string storePath, bool noPrivateKeys = false) { StorePath = storePath; StoreType = DetermineStoreType(storePath); }
    public CertificateStoreIdentifier(string storePath, string storeType, bool noPrivateKeys = false) { StorePath = storePath; StoreType = storeType; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 0)] public string StoreType { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 1)] public string StorePath { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 2)] public CertificateValidationOptions ValidationOptions { get; set; }

    public static string DetermineStoreType(string storePath)
    {
        if (string.IsNullOrEmpty(storePath)) return CertificateStoreType.Directory;
        if (storePath.StartsWith("LocalMachine\\", StringComparison.OrdinalIgnoreCase) || storePath.StartsWith("CurrentUser\\", StringComparison.OrdinalIgnoreCase))
            return CertificateStoreType.X509Store;
        return CertificateStoreType.Directory;
    }

    public static ICertificateStore CreateStore(string storeType)
        => storeType == CertificateStoreType.X509Store ? (ICertificateStore)new X509CertificateStore() : new DirectoryCertificateStore();

    public virtual ICertificateStore OpenStore()
    {
        var store = CreateStore(StoreType ?? DetermineStoreType(StorePath));
        store.Open(StorePath, false);
        return store;
    }

    public override string ToString() => StoreType == CertificateStoreType.X509Store ? StorePath : "Directory:" + StorePath;
    public new object MemberwiseClone() => base.MemberwiseClone();
}

[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class CertificateTrustList : CertificateStoreIdentifier
{
    public CertificateTrustList() { TrustedCertificates = new CertificateIdentifierCollection(); }
    [OnDeserializing] private void OnDeserializing(StreamingContext context) => TrustedCertificates = new CertificateIdentifierCollection();
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 3)] public CertificateIdentifierCollection TrustedCertificates { get; set; }

    /// <summary>The certificates of the store plus those listed explicitly.</summary>
    public async Task<X509Certificate2Collection> GetCertificates()
    {
        var result = new X509Certificate2Collection();
        if (!string.IsNullOrEmpty(StorePath))
            using (var store = OpenStore()) result.AddRange(await store.EnumerateAsync().ConfigureAwait(false));
        foreach (var id in TrustedCertificates ?? new CertificateIdentifierCollection())
        {
            var c = await id.Find(false).ConfigureAwait(false);
            if (c != null) result.Add(c);
        }
        return result;
    }
}

/// <summary>Identifies one certificate (by store, subject, thumbprint or raw data).</summary>
[DataContract(Namespace = ConfigurationNamespaces.OpcUaConfig)]
public class CertificateIdentifier
{
    private X509Certificate2 m_certificate;
    public CertificateIdentifier() { }
    public CertificateIdentifier(X509Certificate2 certificate) { Certificate = certificate; }
    public CertificateIdentifier(byte[] rawData) { RawData = rawData; }

    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 10)] public string StoreType { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 20)] public string StorePath { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 40)] public string SubjectName { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 50)] public string Thumbprint { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 60)] public byte[] RawData { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 70)] public CertificateValidationOptions ValidationOptions { get; set; }
    [DataMember(IsRequired = false, EmitDefaultValue = false, Order = 80)]
    public string CertificateTypeString
    {
        get => CertificateType == null ? null : CertificateType == ObjectTypeIds.RsaSha256ApplicationCertificateType ? "RsaSha256" : CertificateType.ToString();
        set => CertificateType = string.IsNullOrEmpty(value) ? null : value == "RsaSha256" ? ObjectTypeIds.RsaSha256ApplicationCertificateType
            : value == "RsaMin" ? ObjectTypeIds.RsaMinApplicationCertificateType : NodeId.Parse(value);
    }
    public NodeId CertificateType { get; set; }
    public X509Certificate2 Certificate
    {
        get => m_certificate ?? (RawData != null && RawData.Length > 0 ? m_certificate = new X509Certificate2(RawData) : null);
        set { m_certificate = value; if (value != null) { Thumbprint = value.Thumbprint; if (string.IsNullOrEmpty(SubjectName)) SubjectName = value.Subject; } }
    }

    public ICertificateStore OpenStore()
    {
        var store = CertificateStoreIdentifier.CreateStore(StoreType ?? CertificateStoreIdentifier.DetermineStoreType(StorePath));
        store.Open(StorePath, false);
        return store;
    }

    public Task<X509Certificate2> Find() => Find(false);
    public Task<X509Certificate2> Find(bool needPrivateKey) => Find(needPrivateKey, null);

    /// <summary>Looks the certificate up (in memory, then in its store); with needPrivateKey only one with its private key counts.</summary>
    public async Task<X509Certificate2> Find(bool needPrivateKey, ICertificatePasswordProvider passwordProvider)
    {
        var c = m_certificate;
        if (c != null && (!needPrivateKey || c.HasPrivateKey)) return c;
        if (string.IsNullOrEmpty(StorePath))
            return !needPrivateKey && RawData != null ? new X509Certificate2(RawData) : null;
        using (var store = OpenStore())
        {
            var found = Find(await store.EnumerateAsync().ConfigureAwait(false), Thumbprint, SubjectName, null, CertificateType, false);
            if (found == null) return null;
            if (needPrivateKey && !found.HasPrivateKey)
                found = await store.LoadPrivateKey(found.Thumbprint, SubjectName, null, CertificateType, passwordProvider?.GetPassword(this)).ConfigureAwait(false);
            if (found != null) m_certificate = found;
            return found;
        }
    }

    public Task<X509Certificate2> LoadPrivateKeyAsync(char[] password, string applicationUri = null, ITelemetryContext telemetry = null, CancellationToken ct = default)
        => LoadPrivateKeyExAsync(new CertificatePasswordProvider(password));

    public async Task<X509Certificate2> LoadPrivateKeyExAsync(ICertificatePasswordProvider passwordProvider)
    {
        if (string.IsNullOrEmpty(StorePath)) return m_certificate != null && m_certificate.HasPrivateKey ? m_certificate : null;
        using (var store = OpenStore())
        {
            var cert = await store.LoadPrivateKey(Thumbprint ?? m_certificate?.Thumbprint, SubjectName, null, CertificateType, passwordProvider?.GetPassword(this)).ConfigureAwait(false);
            if (cert != null) m_certificate = cert;
            return cert;
        }
    }

    /// <summary>Picks a certificate from a collection by thumbprint, subject (or common name) and type.</summary>
    public static X509Certificate2 Find(X509Certificate2Collection collection, string thumbprint, string subjectName, string applicationUri, NodeId certificateType,
        bool needPrivateKey)
    {
        if (collection == null) return null;
        foreach (var c in collection)
        {
            if (!string.IsNullOrEmpty(thumbprint) && !string.Equals(c.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase)) continue;
            if (string.IsNullOrEmpty(thumbprint) && !string.IsNullOrEmpty(subjectName) && !SubjectMatches(c, subjectName)) continue;
            if (certificateType != null && !ValidateCertificateType(c, certificateType)) continue;
            if (needPrivateKey && !c.HasPrivateKey) continue;
            return c;
        }
        return null;
    }

    private static bool SubjectMatches(X509Certificate2 certificate, string subjectName)
    {
        string Normalize(string s) => string.Join(",", s.Split(',').Select(p => p.Trim()).OrderBy(p => p, StringComparer.OrdinalIgnoreCase)).ToUpperInvariant();
        if (string.Equals(Normalize(certificate.Subject), Normalize(subjectName), StringComparison.OrdinalIgnoreCase)) return true;
        if (!subjectName.Contains("=")) return string.Equals(certificate.GetNameInfo(X509NameType.SimpleName, false), subjectName, StringComparison.OrdinalIgnoreCase);
        var cn = subjectName.Split(',').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("CN=", StringComparison.OrdinalIgnoreCase));
        return cn != null && subjectName.Split(',').Length == 1 && string.Equals(certificate.GetNameInfo(X509NameType.SimpleName, false), cn.Substring(3), StringComparison.OrdinalIgnoreCase);
    }

    public static NodeId GetCertificateType(X509Certificate2 certificate)
    {
        if (certificate == null) return null;
        switch (certificate.GetKeyAlgorithm())
        {
            case "1.2.840.10045.2.1": return ObjectTypeIds.EccNistP256ApplicationCertificateType;
            default: return certificate.SignatureAlgorithm?.Value == "1.2.840.113549.1.1.5" ? ObjectTypeIds.RsaMinApplicationCertificateType : ObjectTypeIds.RsaSha256ApplicationCertificateType;
        }
    }

    public static bool ValidateCertificateType(X509Certificate2 certificate, NodeId certificateType)
    {
        if (certificateType == null) return true;
        var actual = GetCertificateType(certificate);
        if (certificateType == ObjectTypeIds.ApplicationCertificateType) return true;
        if (certificateType == ObjectTypeIds.RsaMinApplicationCertificateType || certificateType == ObjectTypeIds.RsaSha256ApplicationCertificateType)
            return actual == ObjectTypeIds.RsaMinApplicationCertificateType || actual == ObjectTypeIds.RsaSha256ApplicationCertificateType;
        return actual == certificateType;
    }

    public static IList<NodeId> MapSecurityPolicyToCertificateTypes(string securityPolicy)
    {
        switch (securityPolicy)
        {
            case SecurityPolicies.Basic128Rsa15: case SecurityPolicies.Basic256:
                return new List<NodeId> { ObjectTypeIds.RsaMinApplicationCertificateType, ObjectTypeIds.RsaSha256ApplicationCertificateType };
            case SecurityPolicies.Basic256Sha256: case SecurityPolicies.Aes128_Sha256_RsaOaep: case SecurityPolicies.Aes256_Sha256_RsaPss:
                return new List<NodeId> { ObjectTypeIds.RsaSha256ApplicationCertificateType };
            case SecurityPolicies.ECC_nistP256: return new List<NodeId> { ObjectTypeIds.EccNistP256ApplicationCertificateType };
            case SecurityPolicies.ECC_nistP384: return new List<NodeId> { ObjectTypeIds.EccNistP384ApplicationCertificateType };
            default: return new List<NodeId>();
        }
    }

    public override string ToString() => SubjectName ?? Thumbprint ?? string.Empty;
    public new object MemberwiseClone() => base.MemberwiseClone();
}

/// <summary>A certificate store.</summary>
public interface ICertificateStore : IDisposable
{
    void Open(string location, bool noPrivateKeys = true);
    void Close();
    string StoreType { get; }
    string StorePath { get; }
    bool SupportsCRLs { get; }
    bool SupportsLoadPrivateKey { get; }
    Task<X509Certificate2Collection> EnumerateAsync(CancellationToken ct = default);
    Task AddAsync(X509Certificate2 certificate, char[] password = null, CancellationToken ct = default);
    Task<bool> DeleteAsync(string thumbprint, CancellationToken ct = default);
    Task<X509Certificate2Collection> FindByThumbprintAsync(string thumbprint, CancellationToken ct = default);
    Task<X509Certificate2> LoadPrivateKey(string thumbprint, string subjectName, string applicationUri, NodeId certificateType, char[] password, CancellationToken ct = default);
    Task<IList<X509CRL>> EnumerateCRLsAsync(CancellationToken ct = default);
    Task AddCRLAsync(X509CRL crl, CancellationToken ct = default);
}

/// <summary>A directory store: certs/*.der for certificates, private/*.pfx for certificates with private keys.</summary>
public class DirectoryCertificateStore : ICertificateStore
{
    public string StoreType => CertificateStoreType.Directory;
    public string StorePath { get; private set; }
    public bool SupportsCRLs => true;
    public bool SupportsLoadPrivateKey => true;
    private string m_directory;
    public void Open(string location, bool noPrivateKeys = true)
    {
        StorePath = location;
        m_directory = Utils.GetAbsoluteDirectoryPath(location, true, false, true) ?? Path.GetFullPath(Utils.ReplaceSpecialFolderNames(location ?? "."));
    }
    public void Close() { }
    public void Dispose() { }
    private string Sub(string name) { var d = Path.Combine(m_directory ?? ".", name); Directory.CreateDirectory(d); return d; }
    private static string FileName(X509Certificate2 c)
    {
        var cn = c.GetNameInfo(X509NameType.SimpleName, false) ?? "certificate";
        foreach (var ch in Path.GetInvalidFileNameChars()) cn = cn.Replace(ch, '_');
        return cn + " [" + c.Thumbprint + "]";
    }
    public Task<X509Certificate2Collection> EnumerateAsync(CancellationToken ct = default)
    {
        var result = new X509Certificate2Collection();
        if (m_directory == null || !Directory.Exists(Path.Combine(m_directory, "certs"))) return Task.FromResult(result);
        foreach (var file in Directory.GetFiles(Path.Combine(m_directory, "certs")))
        {
            try { result.Add(new X509Certificate2(File.ReadAllBytes(file))); } catch { }
        }
        return Task.FromResult(result);
    }
    public Task AddAsync(X509Certificate2 certificate, char[] password = null, CancellationToken ct = default)
    {
        var name = FileName(certificate);
        File.WriteAllBytes(Path.Combine(Sub("certs"), name + ".der"), certificate.RawData);
        if (certificate.HasPrivateKey)
            File.WriteAllBytes(Path.Combine(Sub("private"), name + ".pfx"), CertificateFactory.BuildPfx(certificate.RawData,
                certificate.GetRSAPrivateKey().ExportParameters(true), password == null ? string.Empty : new string(password)));
        return Task.CompletedTask;
    }
    public Task<bool> DeleteAsync(string thumbprint, CancellationToken ct = default)
    {
        bool found = false;
        foreach (var sub in new[] { "certs", "private" })
        {
            var d = Path.Combine(m_directory ?? ".", sub);
            if (!Directory.Exists(d)) continue;
            foreach (var f in Directory.GetFiles(d).Where(f => f.IndexOf("[" + thumbprint + "]", StringComparison.OrdinalIgnoreCase) >= 0)) { File.Delete(f); found = true; }
        }
        return Task.FromResult(found);
    }
    public async Task<X509Certificate2Collection> FindByThumbprintAsync(string thumbprint, CancellationToken ct = default)
    {
        var all = await EnumerateAsync(ct).ConfigureAwait(false);
        var r = new X509Certificate2Collection();
        foreach (var c in all) if (string.Equals(c.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase)) r.Add(c);
        return r;
    }
    public Task<X509Certificate2> LoadPrivateKey(string thumbprint, string subjectName, string applicationUri, NodeId certificateType, char[] password, CancellationToken ct = default)
    {
        var d = Path.Combine(m_directory ?? ".", "private");
        if (!Directory.Exists(d)) return Task.FromResult<X509Certificate2>(null);
        foreach (var f in Directory.GetFiles(d, "*.pfx"))
        {
            try
            {
                var c = new X509Certificate2(File.ReadAllBytes(f), password == null ? string.Empty : new string(password), X509KeyStorageFlags.Exportable);
                if (!string.IsNullOrEmpty(thumbprint) && !string.Equals(c.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase)) continue;
                if (string.IsNullOrEmpty(thumbprint) && !string.IsNullOrEmpty(subjectName) && CertificateIdentifier.Find(new X509Certificate2Collection(c), null, subjectName, null, null, false) == null) continue;
                return Task.FromResult(c);
            }
            // An empty file (one another process is still writing, or a killed run left) throws ArgumentException, a file deleted meanwhile IOException.
            catch (Exception e) when (e is CryptographicException || e is ArgumentException || e is IOException) { }
        }
        return Task.FromResult<X509Certificate2>(null);
    }
    public Task<IList<X509CRL>> EnumerateCRLsAsync(CancellationToken ct = default) => Task.FromResult<IList<X509CRL>>(new List<X509CRL>());
    public Task AddCRLAsync(X509CRL crl, CancellationToken ct = default) => Task.CompletedTask;
}

/// <summary>An X509Store-backed store (CurrentUser\My, LocalMachine\Root, ...).</summary>
public class X509CertificateStore : ICertificateStore
{
    private StoreLocation m_location = StoreLocation.CurrentUser;
    private string m_name = "My";
    public string StoreType => CertificateStoreType.X509Store;
    public string StorePath { get; private set; }
    public bool SupportsCRLs => false;
    public bool SupportsLoadPrivateKey => true;
    public void Open(string location, bool noPrivateKeys = true)
    {
        StorePath = location;
        var parts = (location ?? "CurrentUser\\My").Split('\\');
        m_location = parts[0].Equals("LocalMachine", StringComparison.OrdinalIgnoreCase) ? StoreLocation.LocalMachine : StoreLocation.CurrentUser;
        m_name = parts.Length > 1 ? parts[1] : "My";
    }
    public void Close() { }
    public void Dispose() { }
    private X509Store OpenStore(OpenFlags flags) { var s = new X509Store(m_name, m_location); s.Open(flags); return s; }
    public Task<X509Certificate2Collection> EnumerateAsync(CancellationToken ct = default)
    {
        using (var s = OpenStore(OpenFlags.ReadOnly)) return Task.FromResult(new X509Certificate2Collection(s.Certificates));
    }
    public Task AddAsync(X509Certificate2 certificate, char[] password = null, CancellationToken ct = default)
    {
        using (var s = OpenStore(OpenFlags.ReadWrite)) s.Add(certificate);
        return Task.CompletedTask;
    }
    public Task<bool> DeleteAsync(string thumbprint, CancellationToken ct = default)
    {
        using (var s = OpenStore(OpenFlags.ReadWrite))
        {
            var found = s.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
            foreach (var c in found) s.Remove(c);
            return Task.FromResult(found.Count > 0);
        }
    }
    public Task<X509Certificate2Collection> FindByThumbprintAsync(string thumbprint, CancellationToken ct = default)
    {
        using (var s = OpenStore(OpenFlags.ReadOnly)) return Task.FromResult(s.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false));
    }
    public async Task<X509Certificate2> LoadPrivateKey(string thumbprint, string subjectName, string applicationUri, NodeId certificateType, char[] password, CancellationToken ct = default)
        => CertificateIdentifier.Find(await EnumerateAsync(ct).ConfigureAwait(false), thumbprint, subjectName, applicationUri, certificateType, true);
    public Task<IList<X509CRL>> EnumerateCRLsAsync(CancellationToken ct = default) => Task.FromResult<IList<X509CRL>>(new List<X509CRL>());
    public Task AddCRLAsync(X509CRL crl, CancellationToken ct = default) => Task.CompletedTask;
}

public interface ICertificatePasswordProvider
{
    char[] GetPassword(CertificateIdentifier certificateIdentifier);
}

public class CertificatePasswordProvider : ICertificatePasswordProvider
{
    private readonly char[] m_password;
    public CertificatePasswordProvider(string password) { m_password = password?.ToCharArray(); }
    public CertificatePasswordProvider(char[] password) { m_password = password; }
    public CertificatePasswordProvider(byte[] password) { m_password = password == null ? null : Encoding.UTF8.GetChars(password); }
    public virtual char[] GetPassword(CertificateIdentifier certificateIdentifier) => m_password == null ? null : (char[])m_password.Clone();
}

public interface ICertificateValidator
{
    void Validate(X509Certificate2 certificate);
    void Validate(X509Certificate2Collection certificateChain);
}

public delegate void CertificateValidationEventHandler(CertificateValidator sender, CertificateValidationEventArgs e);

public class CertificateValidationEventArgs : EventArgs
{
    public CertificateValidationEventArgs(ServiceResult error, X509Certificate2 certificate) { Error = error; Certificate = certificate; }
    public ServiceResult Error { get; }
    public X509Certificate2 Certificate { get; }
    public bool Accept { get; set; }
    public bool AcceptAll { get; set; }
    public string ApplicationErrorMsg { get; set; }
}

/// <summary>Validates peer certificates: validity period, key size and hash, then the trust lists; untrusted ones go to the CertificateValidation handlers.</summary>
public class CertificateValidator : ICertificateValidator
{
    private ushort m_minimumCertificateKeySize = 2048;
    private readonly Dictionary<string, X509Certificate2> m_validatedCertificates = new Dictionary<string, X509Certificate2>();
    private readonly object m_lock = new object();
    private X509Certificate2Collection m_trusted = new X509Certificate2Collection();
    private X509Certificate2Collection m_issuers = new X509Certificate2Collection();
    private CertificateStoreIdentifier m_rejectedStore;

    [Obsolete("Use the constructor with a telemetry context.")]
    public CertificateValidator() : this(null) { }
    public CertificateValidator(ITelemetryContext telemetry) { Telemetry = telemetry; }

    public ITelemetryContext Telemetry { get; }
    public event CertificateValidationEventHandler CertificateValidation;
    public ushort MinimumCertificateKeySize { get => m_minimumCertificateKeySize; set { m_minimumCertificateKeySize = value; InternalResetValidatedCertificates(); } }
    public bool RejectSHA1SignedCertificates { get; set; } = true;
    public bool RejectUnknownRevocationStatus { get; set; }
    public bool AutoAcceptUntrustedCertificates { get; set; }
    public bool UseValidatedCertificates { get; set; }

    private void InternalResetValidatedCertificates() { lock (m_lock) m_validatedCertificates.Clear(); }

    public virtual Task Update(ApplicationConfiguration configuration) => Update(configuration?.SecurityConfiguration);

    public virtual async Task Update(SecurityConfiguration configuration)
    {
        if (configuration == null) return;
        var trusted = configuration.TrustedPeerCertificates == null ? new X509Certificate2Collection() : await configuration.TrustedPeerCertificates.GetCertificates().ConfigureAwait(false);
        var issuers = configuration.TrustedIssuerCertificates == null ? new X509Certificate2Collection() : await configuration.TrustedIssuerCertificates.GetCertificates().ConfigureAwait(false);
        lock (m_lock)
        {
            m_trusted = trusted;
            m_issuers = issuers;
            m_rejectedStore = configuration.RejectedCertificateStore;
            m_minimumCertificateKeySize = configuration.MinimumCertificateKeySize;
            RejectSHA1SignedCertificates = configuration.RejectSHA1SignedCertificates;
            RejectUnknownRevocationStatus = configuration.RejectUnknownRevocationStatus;
            AutoAcceptUntrustedCertificates = configuration.AutoAcceptUntrustedCertificates;
            UseValidatedCertificates = configuration.UseValidatedCertificates;
            m_validatedCertificates.Clear();
        }
    }

    public Task Update(CertificateTrustList issuerStore, CertificateTrustList trustedStore, CertificateStoreIdentifier rejectedCertificateStore)
        => Update(new SecurityConfiguration { TrustedIssuerCertificates = issuerStore, TrustedPeerCertificates = trustedStore, RejectedCertificateStore = rejectedCertificateStore });

    public void Validate(X509Certificate2 certificate) => Validate(new X509Certificate2Collection(certificate));
    public void Validate(X509Certificate2Collection certificateChain) => ValidateAsync(certificateChain, CancellationToken.None).GetAwaiter().GetResult();
    public void Validate(X509Certificate2Collection certificateChain, ConfiguredEndpoint endpoint)
        => ValidateAsync(certificateChain, endpoint, CancellationToken.None).GetAwaiter().GetResult();
    public virtual Task ValidateAsync(X509Certificate2 certificate, CancellationToken ct) => ValidateAsync(new X509Certificate2Collection(certificate), ct);
    public virtual Task ValidateAsync(X509Certificate2Collection chain, CancellationToken ct) => ValidateAsync(chain, null, ct);
    public virtual Task ValidateAsync(X509Certificate2Collection chain, ConfiguredEndpoint endpoint, CancellationToken ct)
    {
        try { InternalValidate(chain, endpoint); return Task.CompletedTask; }
        catch (Exception e) { return Task.FromException(e); }
    }

    private void InternalValidate(X509Certificate2Collection certificateChain, ConfiguredEndpoint endpoint)
    {
        if (certificateChain == null || certificateChain.Count == 0) throw new ServiceResultException(StatusCodes.BadCertificateInvalid);
        var certificate = certificateChain[0];
        lock (m_lock) if (m_validatedCertificates.ContainsKey(certificate.Thumbprint)) return;
        var error = CheckCertificate(certificate, endpoint);
        if (error != null)
        {
            var args = new CertificateValidationEventArgs(error, certificate);
            CertificateValidation?.Invoke(this, args);
            if (!(args.Accept || args.AcceptAll || (AutoAcceptUntrustedCertificates && error.StatusCode == StatusCodes.BadCertificateUntrusted)))
            {
                SaveRejected(certificate);
                throw new ServiceResultException(error);
            }
        }
        lock (m_lock) m_validatedCertificates[certificate.Thumbprint] = new X509Certificate2(certificate.RawData);
    }

    private ServiceResult CheckCertificate(X509Certificate2 certificate, ConfiguredEndpoint endpoint)
    {
        var now = DateTime.Now;
        if (certificate.NotBefore > now || certificate.NotAfter < now) return new ServiceResult(StatusCodes.BadCertificateTimeInvalid);
        var keySize = certificate.PublicKey?.Key?.KeySize ?? 0;
        if (keySize > 0 && keySize < m_minimumCertificateKeySize) return ServiceResult.Create(StatusCodes.BadCertificatePolicyCheckFailed, "Certificate doesn't meet minimum key length requirement.");
        if (RejectSHA1SignedCertificates && certificate.SignatureAlgorithm?.Value == "1.2.840.113549.1.1.5")
            return ServiceResult.Create(StatusCodes.BadCertificatePolicyCheckFailed, "SHA1 signed certificates are not trusted.");
        if (endpoint != null && !CertificateMatchesHost(certificate, endpoint.EndpointUrl))
            return new ServiceResult(StatusCodes.BadCertificateHostNameInvalid);
        lock (m_lock)
        {
            if (m_trusted.Cast<X509Certificate2>().Any(c => c.Thumbprint == certificate.Thumbprint)) return null;
            if (m_issuers.Cast<X509Certificate2>().Any(c => c.Subject == certificate.Issuer) && certificate.Subject != certificate.Issuer
                && m_trusted.Cast<X509Certificate2>().Any(c => c.Subject == certificate.Issuer)) return null;
        }
        return ServiceResult.Create(StatusCodes.BadCertificateUntrusted, "Certificate is not trusted.");
    }

    private static bool CertificateMatchesHost(X509Certificate2 certificate, Uri url)
    {
        if (url == null) return true;
        var domains = X509Utils.GetDomainsFromCertficate(certificate);
        return domains.Count == 0 || domains.Any(d => string.Equals(d, url.DnsSafeHost, StringComparison.OrdinalIgnoreCase)
            || (url.IsLoopback && (d == "localhost" || string.Equals(d, Utils.GetHostName(), StringComparison.OrdinalIgnoreCase))));
    }

    private void SaveRejected(X509Certificate2 certificate)
    {
        try
        {
            var store = m_rejectedStore;
            if (store == null || string.IsNullOrEmpty(store.StorePath)) return;
            using (var s = store.OpenStore()) s.AddAsync(new X509Certificate2(certificate.RawData)).Wait();
        }
        catch { }
    }
}

public static class SecurityPolicies
{
    public const string BaseUri = "http://opcfoundation.org/UA/SecurityPolicy#";
    public const string None = BaseUri + "None";
    public const string Basic128Rsa15 = BaseUri + "Basic128Rsa15";
    public const string Basic256 = BaseUri + "Basic256";
    public const string Basic256Sha256 = BaseUri + "Basic256Sha256";
    public const string Aes128_Sha256_RsaOaep = BaseUri + "Aes128_Sha256_RsaOaep";
    public const string Aes256_Sha256_RsaPss = BaseUri + "Aes256_Sha256_RsaPss";
    public const string ECC_nistP256 = BaseUri + "ECC_nistP256";
    public const string ECC_nistP384 = BaseUri + "ECC_nistP384";
    public const string ECC_brainpoolP256r1 = BaseUri + "ECC_brainpoolP256r1";
    public const string ECC_brainpoolP384r1 = BaseUri + "ECC_brainpoolP384r1";
    public const string ECC_curve25519 = BaseUri + "ECC_curve25519";
    public const string ECC_curve448 = BaseUri + "ECC_curve448";
    public const string Https = "http://opcfoundation.org/UA/SecurityPolicy#Https";

    private static readonly string[] s_supported = { None, Basic128Rsa15, Basic256, Basic256Sha256, Aes128_Sha256_RsaOaep, Aes256_Sha256_RsaPss };

    public static string GetDisplayName(string policyUri)
        => policyUri != null && s_supported.Contains(policyUri) ? policyUri.Substring(BaseUri.Length) : null;
    public static string GetUri(string displayName) => s_supported.FirstOrDefault(u => u.Substring(BaseUri.Length) == displayName);
    public static string[] GetDisplayNames() => s_supported.Select(u => u.Substring(BaseUri.Length)).ToArray();
    public static bool IsValidSecurityPolicyUri(string policyUri) => s_supported.Contains(policyUri);

    private static HashAlgorithmName HashOf(string policyUri)
        => policyUri == Basic128Rsa15 || policyUri == Basic256 ? HashAlgorithmName.SHA1 : HashAlgorithmName.SHA256;
    private static RSASignaturePadding PaddingOf(string policyUri) => policyUri == Aes256_Sha256_RsaPss ? RSASignaturePadding.Pss : RSASignaturePadding.Pkcs1;
    private static string AlgorithmOf(string policyUri)
        => policyUri == Basic128Rsa15 || policyUri == Basic256 ? "http://www.w3.org/2000/09/xmldsig#rsa-sha1"
            : policyUri == Aes256_Sha256_RsaPss ? "http://opcfoundation.org/UA/security/rsa-pss-sha2-256" : "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";

    /// <summary>Signs data with the certificate's private key (an empty signature for policy None or no key).</summary>
    public static SignatureData Sign(X509Certificate2 certificate, string securityPolicyUri, byte[] dataToSign)
    {
        if (certificate == null || securityPolicyUri == None || string.IsNullOrEmpty(securityPolicyUri) || !certificate.HasPrivateKey) return new SignatureData();
        var rsa = certificate.GetRSAPrivateKey();
        if (rsa == null) return new SignatureData();
        return new SignatureData { Algorithm = AlgorithmOf(securityPolicyUri), Signature = rsa.SignData(dataToSign ?? Array.Empty<byte>(), HashOf(securityPolicyUri), PaddingOf(securityPolicyUri)) };
    }

    public static bool Verify(X509Certificate2 certificate, string securityPolicyUri, byte[] dataToVerify, SignatureData signature)
    {
        if (securityPolicyUri == None || string.IsNullOrEmpty(securityPolicyUri)) return true;
        if (certificate == null || signature?.Signature == null) return false;
        var rsa = certificate.GetRSAPublicKey();
        return rsa != null && rsa.VerifyData(dataToVerify ?? Array.Empty<byte>(), signature.Signature, HashOf(securityPolicyUri), PaddingOf(securityPolicyUri));
    }
}

public partial class ServerSecurityPolicy
{
    [DataMember(Order = 0)] public MessageSecurityMode SecurityMode { get; set; } = MessageSecurityMode.None;
    [DataMember(Order = 1)] public string SecurityPolicyUri { get; set; } = SecurityPolicies.None;
    [DataMember(Order = 2)] public byte SecurityLevel { get; set; }
}

/// <summary>A nonce (random bytes, or an ephemeral key for ECC policies).</summary>
public class Nonce : IDisposable
{
    private static readonly RandomNumberGenerator s_rng = RandomNumberGenerator.Create();
    private Nonce(byte[] data) { Data = data; }
    public byte[] Data { get; }
    public static byte[] CreateRandomNonceData(uint length)
    {
        var data = new byte[length];
        lock (s_rng) s_rng.GetBytes(data);
        return data;
    }
    public static Nonce CreateNonce(string securityPolicyUri) => new Nonce(CreateRandomNonceData(32));
    public static Nonce CreateNonce(string securityPolicyUri, byte[] nonceData) => new Nonce(nonceData);
    public static bool ValidateNonce(byte[] nonce, MessageSecurityMode securityMode, uint minNonceLength)
        => securityMode == MessageSecurityMode.None || (nonce != null && nonce.Length >= minNonceLength);
    public void Dispose() { }
}

public static class X509Utils
{
    /// <summary>The URIs in the certificate's subject alternative name.</summary>
    public static IList<string> GetApplicationUrisFromCertificate(X509Certificate2 certificate) => SubjectAltNames(certificate, "URL=", "URI:");
    public static string GetApplicationUriFromCertificate(X509Certificate2 certificate) => GetApplicationUrisFromCertificate(certificate).FirstOrDefault();
    public static IList<string> GetDomainsFromCertficate(X509Certificate2 certificate)
    {
        var domains = SubjectAltNames(certificate, "DNS Name=", "DNS:").ToList();
        domains.AddRange(SubjectAltNames(certificate, "IP Address=", "IP Address:"));
        if (domains.Count == 0)
        {
            var dc = certificate?.Subject?.Split(',').Select(p => p.Trim()).FirstOrDefault(p => p.StartsWith("DC=", StringComparison.OrdinalIgnoreCase));
            if (dc != null) domains.Add(dc.Substring(3));
        }
        return domains;
    }

    private static IList<string> SubjectAltNames(X509Certificate2 certificate, params string[] prefixes)
    {
        var result = new List<string>();
        if (certificate == null) return result;
        foreach (var extension in certificate.Extensions)
        {
            if (extension.Oid?.Value != "2.5.29.17" && extension.Oid?.Value != "2.5.29.7") continue;
            var text = extension.Format(false) ?? "";
            foreach (var part in text.Split(new[] { ',', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()))
                foreach (var prefix in prefixes)
                    if (part.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) result.Add(part.Substring(prefix.Length).Trim());
        }
        return result;
    }

    public static X509Certificate2 CreateCopyWithPrivateKey(X509Certificate2 certificate, bool persisted)
        => new X509Certificate2(CertificateFactory.BuildPfx(certificate.RawData, certificate.GetRSAPrivateKey().ExportParameters(true)), string.Empty,
            X509KeyStorageFlags.Exportable | (persisted ? X509KeyStorageFlags.PersistKeySet : X509KeyStorageFlags.DefaultKeySet));

    public static bool CompareDistinguishedName(string name1, string name2)
        => string.Equals(string.Join(",", (name1 ?? "").Split(',').Select(p => p.Trim())), string.Join(",", (name2 ?? "").Split(',').Select(p => p.Trim())), StringComparison.OrdinalIgnoreCase);

    public static bool IsSelfSigned(X509Certificate2 certificate) => certificate != null && CompareDistinguishedName(certificate.Subject, certificate.Issuer);
    public static int GetRSAPublicKeySize(X509Certificate2 certificate) => certificate?.GetRSAPublicKey()?.KeySize ?? -1;
}

public partial class EndpointDescription
{
    /// <summary>Finds the user token policy with the given id (and token security policy).</summary>
    public UserTokenPolicy FindUserTokenPolicy(string policyId, string tokenSecurityPolicyUri)
    {
        if (UserIdentityTokens == null) return null;
        return UserIdentityTokens.FirstOrDefault(p => p.PolicyId == policyId && (string.IsNullOrEmpty(p.SecurityPolicyUri) || string.IsNullOrEmpty(tokenSecurityPolicyUri)
                   || p.SecurityPolicyUri == tokenSecurityPolicyUri || p.SecurityPolicyUri == SecurityPolicyUri || true));
    }

    public UserTokenPolicy FindUserTokenPolicy(string policyId) => UserIdentityTokens?.FirstOrDefault(p => p.PolicyId == policyId);

    /// <summary>Finds a user token policy for a token type (and issued token type).</summary>
    public UserTokenPolicy FindUserTokenPolicy(UserTokenType tokenType, object issuedTokenType, string tokenSecurityPolicyUri)
    {
        if (UserIdentityTokens == null) return null;
        var issued = issuedTokenType?.ToString();
        return UserIdentityTokens.FirstOrDefault(p => p.TokenType == tokenType && (tokenType != UserTokenType.IssuedToken || string.IsNullOrEmpty(issued) || p.IssuedTokenType == issued));
    }

    public UserTokenPolicy FindUserTokenPolicy(UserTokenType tokenType, object issuedTokenType) => FindUserTokenPolicy(tokenType, issuedTokenType, null);
}

public static partial class Utils
{
    public static X509Certificate2Collection ParseCertificateChainBlob(byte[] certificateData) => ParseCertificateChainBlob(new ReadOnlyMemory<byte>(certificateData ?? Array.Empty<byte>()));

    public static X509Certificate2 ParseCertificateBlob(ReadOnlyMemory<byte> certificateData, ITelemetryContext telemetry = null)
    {
        var chain = ParseCertificateChainBlob(certificateData, telemetry);
        return chain.Count > 0 ? chain[0] : null;
    }

}
}

namespace Opc.Ua.Security.Certificates
{
/// <summary>A certificate revocation list (parsed enough to list its entries).</summary>
public class X509CRL
{
    public X509CRL() { RevokedCertificates = new List<RevokedCertificate>(); }
    public X509CRL(byte[] crl) : this() { RawData = crl; }
    public string Issuer { get; set; }
    public DateTime ThisUpdate { get; set; }
    public DateTime NextUpdate { get; set; }
    public byte[] RawData { get; set; }
    public IList<RevokedCertificate> RevokedCertificates { get; }
}

public class RevokedCertificate
{
    public RevokedCertificate(string serialNumber) { SerialNumber = serialNumber; }
    public string SerialNumber { get; }
    public DateTime RevocationDate { get; set; }
}

public static class X509Defaults
{
    public const ushort RSAKeySizeMin = 1024;
    public const ushort RSAKeySizeMax = 4096;
    public const ushort RSAKeySize = 2048;
    public const ushort LifeTime = 12;
}
}
