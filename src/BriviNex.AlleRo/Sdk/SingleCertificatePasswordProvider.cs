namespace BriviNex.EasyOpc.UA.Sdk;

/// <summary>
/// Single certificate password provider.
/// </summary>
internal class SingleCertificatePasswordProvider : Opc.Ua.ICertificatePasswordProvider
{
    /// <summary>
    /// May be null, in which case GetPassword returns null even for a matching certificate.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    private readonly string _password;

    [JetBrains.Annotations.NotNull]
    private readonly Opc.Ua.CertificateIdentifier _matchCertificateIdentifier;

    /// <summary>
    /// Initializes a new instance of the <see cref="SingleCertificatePasswordProvider"/> class.
    /// </summary>
    /// <param name="matchCertificateIdentifier">The certificate identifier which is supported with password.</param>
    /// <param name="password">The password to the certificate private key.</param>
    public SingleCertificatePasswordProvider([JetBrains.Annotations.NotNull] Opc.Ua.CertificateIdentifier matchCertificateIdentifier, [JetBrains.Annotations.CanBeNull] string password)
    {
        _matchCertificateIdentifier = matchCertificateIdentifier;
        _password = password;
    }

    /// <inheritdoc/>
    [JetBrains.Annotations.CanBeNull]
    public char[] GetPassword([JetBrains.Annotations.NotNull] Opc.Ua.CertificateIdentifier certificateIdentifier)
    {
        // A fresh char array is returned on each call, so the caller may clear it without
        // affecting the stored password.
        var passwordAsString = this.Match(certificateIdentifier) ? _password : null;
        return passwordAsString?.ToCharArray();
    }

    /// <summary>
    /// Check if password will be provided.
    /// </summary>
    /// <param name="certificateIdentifier">Certificate identifier to check if match set identifier.</param>
    /// <returns>True if the identifier matches.</returns>
    private bool Match([JetBrains.Annotations.NotNull] Opc.Ua.CertificateIdentifier certificateIdentifier)
    {
        // check for thumbprint match.
        if (_matchCertificateIdentifier.Certificate != null && certificateIdentifier.Certificate != null)
        {
            // When both sides hold a loaded certificate, the thumbprint comparison decides alone
            // and the later checks are skipped.
            return _matchCertificateIdentifier.Certificate.Thumbprint == certificateIdentifier.Certificate.Thumbprint;
        }

        // A thumbprint match is enough; a mismatch or missing thumbprint falls through to the
        // store path, subject and type checks.
        if (_matchCertificateIdentifier.Thumbprint != null && _matchCertificateIdentifier.Thumbprint == certificateIdentifier.Thumbprint)
        {
            return true;
        }

        // These comparisons are ordinal and case-sensitive, and two null values count as equal, so
        // identifiers with only nulls match each other.
        if (_matchCertificateIdentifier.StorePath != certificateIdentifier.StorePath)
        {
            return false;
        }

        if (_matchCertificateIdentifier.SubjectName != certificateIdentifier.SubjectName)
        {
            return false;
        }

        if (_matchCertificateIdentifier.CertificateType != certificateIdentifier.CertificateType)
        {
            return false;
        }

        return true;
    }
}
