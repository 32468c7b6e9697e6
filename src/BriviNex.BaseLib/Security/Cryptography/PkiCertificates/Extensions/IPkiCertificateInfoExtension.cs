using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;

[ComVisible(false)]
public static class IPkiCertificateInfoExtension
{
    /// <summary>
    ///     Gets the default file name for PKI certificate described in this instance.
    /// </summary>
    /// <param name="pkiCertificateInfo">
    ///     The PKI certificate info. Must not be null.
    /// </param>
    /// <returns>
    ///     The default file name.
    /// </returns>
    [NotNull]
    public static string GetDefaultFileName([NotNull] this IPkiCertificateInfo pkiCertificateInfo)
    {
        Always.RequiresNotNull(pkiCertificateInfo);

        // A null FriendlyName is treated the same as an empty one.
        string result = pkiCertificateInfo.FriendlyName ?? "";
        // Falls back to the subject's simple name; if both are missing the result is an empty
        // string, never null.
        if (String.IsNullOrEmpty(result))
        {
            result = pkiCertificateInfo.SubjectSimpleName ?? "";
        }

        return result;
    }
}
