using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using Opc.Ua.Client;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions;

/// <summary>
/// A class providing extension methods for the <see cref="Session"/> type.
/// </summary>
internal static class SessionExtension
{
    /// <summary>
    /// Field names are bound once here; if any field is missing, the whole type fails to
    /// initialize.
    /// </summary>
    static SessionExtension()
    {
        InternalInstanceCertificateFieldInfo =
            typeof(Session).GetRequiredField("m_instanceCertificate", BindingFlags.NonPublic | BindingFlags.Instance);
        InternalMaxRequestMessageSizeFieldInfo = typeof(Session).GetRequiredField("m_maxRequestMessageSize",
            BindingFlags.NonPublic | BindingFlags.Instance);
        InternalServerNonceFieldInfo =
            typeof(Session).GetRequiredField("m_serverNonce", BindingFlags.NonPublic | BindingFlags.Instance);
    }

    #region Public Extension Methods

    /// <summary>
    /// Gets the internal value of the instance certificate.
    /// The SDK code declares a non-null value, but we can't rely on that.
    /// </summary>
    /// <param name="session">The session.</param>
    [CanBeNull]
    public static X509Certificate2? GetInternalInstanceCertificate([NotNull] this Session session)
    {
        return (X509Certificate2?) InternalInstanceCertificateFieldInfo.GetValue(session);
    }

    /// <summary>
    /// Gets the internal value of the maximum request message size.
    /// </summary>
    /// <param name="session">The session.</param>
    public static uint GetInternalMaxRequestMessageSize([NotNull] this Session session)
    {
        // Unboxing to uint throws if the field is null or has a different type.
        return (uint) InternalMaxRequestMessageSizeFieldInfo.GetValue(session)!;
    }

    /// <summary>
    /// Gets the internal value of the server nonce.
    /// The SDK code declares a non-null value, but we can't rely on that.
    /// </summary>
    /// <param name="session">The session.</param>
    [CanBeNull]
    public static byte[]? GetInternalServerNonce([NotNull] this Session session)
    {
        return (byte[]?) InternalServerNonceFieldInfo.GetValue(session);
    }

    #endregion

    #region Private Class Invariant

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    #endregion

    #region Private Fields

    [NotNull] private static readonly FieldInfo InternalInstanceCertificateFieldInfo;
    [NotNull] private static readonly FieldInfo InternalMaxRequestMessageSizeFieldInfo;
    [NotNull] private static readonly FieldInfo InternalServerNonceFieldInfo;

    #endregion
}
