/*
 * Checks whether a string can serve as a certificate common name, judging by its length alone.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Security.Cryptography
{

#region X509CertificatesUtilities Class

/// <summary>
/// X509 certificates utilities.
/// </summary>
[ComVisible(false)]
public static class X509CertificatesUtilities
{

#region Private Constants

    // http://www.ietf.org/rfc/rfc3280.txt
    private const int UbCommonName = 64;
         
#endregion

#region Public Methods

    [JetBrains.Annotations.Pure]
    [System.Diagnostics.Contracts.Pure]
    public static bool IsValidCommonName([CanBeNull] string value)
    {
        // Null and empty strings both count as invalid.
        if (String.IsNullOrEmpty(value))
        {
            return false;
        }

        // UbCommonName caps the length at 64 characters, so a 64-character name passes and a
        // 65-character one fails. The characters themselves are not checked.
        if (value.Length > UbCommonName)
        {
            return false;
        }

        return true;
    }

#endregion

}

#endregion

}
