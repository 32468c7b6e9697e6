using System;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Engine
{
    /// <summary>
    /// Utilities for working with security policies.
    /// </summary>
    [ComVisible(false)]
    public static class UASecurityPolicyUtilities
    {
        #region Public Methods

        /// <summary>
        /// Determines whether the specified security policy URI is obsolete.
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string containing total URI of the security policy.
        /// </param>
        /// <returns>
        /// <c>True</c> if the specified URI of the security policy is obsolete; <c>False</c> otherwise.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        public static bool IsObsolete([NotNull] string securityPolicyUriString)
        {
            // Null is rejected up front; the comparisons below would treat null as not equal and
            // quietly return false.
            Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

            // The comparison ignores case, so a URI that differs only in letter case from a listed
            // policy still counts as obsolete. Only these three URIs are obsolete; any other
            // string, including an empty or unknown one, gives false.
            return
                string.Compare(securityPolicyUriString, SecurityPolicies.Basic128Rsa15,
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, SecurityPolicies.Basic256,
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, SecurityPolicies.Https,
                    StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Converts display name string (i.g. Basic256Sha256) of the security policy to the
        /// total URI (i.e. http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256).
        /// </summary>
        /// <param name="displayName">
        /// The display name of the security policy.
        /// </param>
        /// <returns>
        /// The string containing total URI of the security policy;
        /// can be empty string if the parameter string does not correspond to a known security policy.
        /// </returns>
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        public static string DisplayNameToUriString([NotNull] string displayName)
        {
            Always.RequiresNotNull(displayName, nameof(displayName));

            // Display names use '-' where the URI fragment uses '_', so each hyphen is turned back
            // into an underscore before the prefix is added. For example, "ECC-nistP256" becomes
            // the fragment "ECC_nistP256". This is the reverse of UriStringToDisplayName.
            return NameToUriString(displayName.Replace('-', '_'));
        }

        /// <summary>
        /// Determines the display name of the security policy with the specified string from
        /// its URI string.
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string representing total URI of the security policy.
        /// </param>
        /// <returns>
        /// The security policy name found in parameter string (i.e. Basic256Sha256);
        /// can be empty string if the parameter string does not correspond to a known security policy.
        /// </returns>
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        public static string UriStringToDisplayName([NotNull] string securityPolicyUriString)
        {
            Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

            // The reverse of DisplayNameToUriString: every underscore in the fragment becomes a
            // hyphen. A URI without the policy prefix gives an empty string, and replacing
            // characters in it still gives an empty string.
            return UriStringToName(securityPolicyUriString).Replace('_', '-');
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Determines whether given security policy is allowed.
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string containing total URI of the security policy.
        /// </param>
        /// <param name="allowObsoleteSecurityPolicies">
        /// <c>true</c> if obsolete security policies should be allowed, <c>false</c> otherwise.
        /// </param>
        /// <param name="allowEccSecurityPolicies">
        /// <c>true</c> if ECC security policies should be allowed, <c>false</c> otherwise.
        /// </param>
        /// <param name="allowRsaSecurityPolicies">
        /// <c>true</c> if RSA security policies should be allowed, <c>false</c> otherwise.
        /// </param>
        /// <returns>
        /// <c>True</c> if given security policy is allowed; <c>False</c> otherwise.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        internal static bool IsAllowed([NotNull] string securityPolicyUriString, 
            bool allowObsoleteSecurityPolicies, bool allowEccSecurityPolicies, bool allowRsaSecurityPolicies)
        {
            // Overload for callers that need only the verdict. The reason for denial is thrown
            // away.
            return IsAllowed(Check.PassThroughNonNull(securityPolicyUriString, nameof(securityPolicyUriString)),
                allowObsoleteSecurityPolicies, allowEccSecurityPolicies, allowRsaSecurityPolicies, out _);
        }

        /// <summary>
        /// Determines whether given security policy is allowed.
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string containing total URI of the security policy.
        /// </param>
        /// <param name="allowObsoleteSecurityPolicies">
        /// <c>true</c> if obsolete security policies should be allowed, <c>false</c> otherwise.
        /// </param>
        /// <param name="allowEccSecurityPolicies">
        /// <c>true</c> if ECC security policies should be allowed, <c>false</c> otherwise.
        /// </param>
        /// <param name="allowRsaSecurityPolicies">
        /// <c>true</c> if RSA security policies should be allowed, <c>false</c> otherwise.
        /// </param>
        /// <param name="denialReason">
        /// If returning <c>false</c>: The reason for denial, if known; <c>null</c> otherwise.
        /// </param>
        /// <returns>
        /// <c>True</c> if given security policy is allowed; <c>False</c> otherwise.
        /// </returns>
        [Pure]
        internal static bool IsAllowed([NotNull] string securityPolicyUriString,
            bool allowObsoleteSecurityPolicies, bool allowEccSecurityPolicies, bool allowRsaSecurityPolicies, out string? denialReason)
        {
            // The out value stays null whenever the method returns true.
            denialReason = null;

            // isObsolete
            if (!allowObsoleteSecurityPolicies && IsObsolete(securityPolicyUriString))
            {
                denialReason = "Obsolete";
                return false;
            }

            // isEcc
            if (!allowEccSecurityPolicies && IsEcc(securityPolicyUriString))
            {
                denialReason = "Ecc";
                return false;
            }

            // isRsa
            if (!allowRsaSecurityPolicies && IsRsa(securityPolicyUriString))
            {
                denialReason = "Rsa";
                return false;
            }

            // Allowed
            return true;
        }

        /// <summary>
        /// Determines whether the specified security policy URI is based on ECC technology.
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string containing total URI of the security policy.
        /// </param>
        /// <returns>
        /// <c>True</c> if the specified security policy URI is using ECC technology; <c>False</c> otherwise.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        internal static bool IsEcc([NotNull] string securityPolicyUriString)
        {
            // Four ECC URIs come from the stack's constants. The two NIST curve URIs are written
            // out literally. The comparison ignores case, as in IsObsolete.
            return
                string.Compare(securityPolicyUriString, SecurityPolicies.ECC_brainpoolP256r1,
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, SecurityPolicies.ECC_brainpoolP384r1,
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, SecurityPolicies.ECC_curve25519,
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, SecurityPolicies.ECC_curve448,
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#ECC_nistP256",
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#ECC_nistP384",
                    StringComparison.OrdinalIgnoreCase) == 0
                ;
        }

        /// <summary>
        /// Determines whether the specified security policy URI is based on RSA technology.
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string containing total URI of the security policy.
        /// </param>
        /// <returns>
        /// <c>True</c> if the specified security policy URI is using RSA technology; <c>False</c> otherwise.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        internal static bool IsRsa([NotNull] string securityPolicyUriString)
        {
            // Basic128Rsa15 and Basic256 appear here and also in IsObsolete, so whether they are
            // allowed depends on two flags. They pass only when both obsolete and RSA policies are
            // allowed.
            return
                string.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep",
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Aes256_Sha256_RsaPss",
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, SecurityPolicies.Basic128Rsa15,
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, SecurityPolicies.Basic256,
                    StringComparison.OrdinalIgnoreCase) == 0
                ||
                string.Compare(securityPolicyUriString, SecurityPolicies.Basic256Sha256,
                    StringComparison.OrdinalIgnoreCase) == 0
                ;
        }

        /// <summary>
        /// Determines whether the specified Security Policy URI is supported in the current version of the library.
        /// It checks against the currently known values that are known and should be handled.
        /// (Not that any subsequent ones may not.)
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string containing total URI of the security policy.
        /// </param>
        /// <returns>
        /// <c>True</c> if the specified Security Policy URI is supported by the library; <c>False</c> otherwise.
        /// </returns>
        [MustUseReturnValue]
        [Pure]
        internal static bool IsSupported([NotNull] string securityPolicyUriString)
        {
            // A URI without the policy prefix gives an empty name. It counts as supported only if
            // the stack's list of display names contains an empty string.
            var name = UriStringToName(securityPolicyUriString);
            // The stack's display names are compared in full, with case. A fragment written with
            // different letter case is therefore reported as not supported, even though the prefix
            // match ignores case.
            return SecurityPolicies.GetDisplayNames().Contains(name);
        }

        /// <summary>
        /// Converts display name string (i.g. Basic256Sha256) of the security policy to the
        /// total URI (i.e. http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256).
        /// </summary>
        /// <param name="displayName">
        /// The display name of the security policy.
        /// </param>
        /// <returns>
        /// The string containing total URI of the security policy;
        /// can be empty string if the parameter string does not correspond to a known security policy.
        /// </returns>
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        internal static string NameToUriString([NotNull] string displayName)
        {
            // Empty input maps to an empty string rather than to the bare prefix. The name is
            // added as given, without checking it against known policies.
            return string.IsNullOrEmpty(displayName)
                ? string.Empty
                : @"http://opcfoundation.org/UA/SecurityPolicy#" + displayName;
        }

        /// <summary>
        /// Determines the display name of the security policy with the specified string from
        /// it's URI string.
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string representing total URI of the security policy.
        /// </param>
        /// <returns>
        /// The security policy name found in parameter string (i.e. Basic256Sha256);
        /// can be empty string if the parameter string does not correspond to a known security policy.
        /// </returns>
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        internal static string UriStringToName([NotNull] string securityPolicyUriString)
        {
            // Unlike NameToUriString, no '-' or '_' substitution is done here; the fragment is
            // returned as it appears in the URI.
            const string prefix = "http://opcfoundation.org/UA/SecurityPolicy#";

            // The prefix match ignores case. A URI that is exactly the prefix gives an empty name,
            // which cannot be told apart from a URI without the prefix.
            return securityPolicyUriString.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)
                ? securityPolicyUriString.Mid(prefix.Length)
                : string.Empty;
        }

        /// <summary>
        /// Determines the display name of the security policy with the specified string from
        /// it's URI string. If not possible to determine, the string passed as a parameter
        /// is returned as a welll-defined C# literal.
        /// </summary>
        /// <param name="securityPolicyUriString">
        /// The string representing total URI of the security policy.
        /// </param>
        /// <returns>
        /// The security policy name found in parameter string; when no found, the returned
        /// string is a well-defined C# literal with the same meaning as the string passed as a parameter.
        /// </returns>
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        internal static string UriStringToNameOrLiteral([NotNull] string securityPolicyUriString)
        {
            // If no name is found, the input is returned wrapped in double quotes. For example,
            // "urn:x" becomes "\"urn:x\"". Embedded quotes are not escaped.
            var name = UriStringToName(securityPolicyUriString);
            return !string.IsNullOrEmpty(name)
                ? name
                : @$"""{securityPolicyUriString}""";  // literal; literals won't occur in the spec
        }
        #endregion
    }
}
