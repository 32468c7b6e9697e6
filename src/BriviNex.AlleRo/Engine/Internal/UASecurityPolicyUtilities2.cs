using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Engine.Internal
{
	/// <summary>
	/// Utilities for endpoint filtering by security policy.
	/// </summary>
	[ComVisible(false)]
	public static class UASecurityPolicyUtilities2
	{
		/// <summary>
		/// Determines whether the specified security policy string is allowed.
		/// </summary>
		[MustUseReturnValue, Pure]
		public static bool IsAllowed(
			[NotNull] string securityPolicyUriString,
			bool allowObsoleteSecurityPolicies, bool allowNoneSecurityPolicy, bool allowEccSecurityPolicies, bool allowRsaSecurityPolicies)
		{
			// The reason is discarded; callers wanting it use the overload with the out parameter.
			string reason;
			return IsAllowed(BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(securityPolicyUriString, nameof(securityPolicyUriString)), allowObsoleteSecurityPolicies, allowNoneSecurityPolicy, allowEccSecurityPolicies, allowRsaSecurityPolicies, out reason);
		}

		/// <summary>
		/// Determines whether the specified security policy string is allowed.
		/// </summary>
		[Pure]
		public static bool IsAllowed(
			[NotNull] string securityPolicyUriString,
			bool allowObsoleteSecurityPolicies, bool allowNoneSecurityPolicy, bool allowEccSecurityPolicies, bool allowRsaSecurityPolicies, [CanBeNull] out string denialReason)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

			// Null means allowed; on denial it names the first failed check.
			denialReason = null;
			// Checks run in a fixed order, so a URI failing several tests reports only the first,
			// for example "Obsolete" before "Rsa".
			if (!allowObsoleteSecurityPolicies && UASecurityPolicyUtilities.IsObsolete(securityPolicyUriString))
			{
				denialReason = "Obsolete";
				return false;
			}
			// Unlike the other tests, IsNone uses an exact, case-sensitive match, so a differently
			// cased None URI escapes this check.
			if (!allowNoneSecurityPolicy && IsNone(securityPolicyUriString))
			{
				denialReason = "None";
				return false;
			}
			if (!allowEccSecurityPolicies && IsEcc(securityPolicyUriString))
			{
				denialReason = "Ecc";
				return false;
			}
			if (!allowRsaSecurityPolicies && IsRsa(securityPolicyUriString))
			{
				denialReason = "Rsa";
				return false;
			}
			// A URI in no known family passes once it is not obsolete, since only listed URIs can
			// match the ECC, RSA or None tests.
			return true;
		}

		/// <summary>
		/// Determines whether the specified security policy URI string corresponds to an ECC security policy.
		/// </summary>
		[MustUseReturnValue, Pure]
		public static bool IsEcc([NotNull] string securityPolicyUriString)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

			// Comparison ignores case, so differently cased spellings of these URIs also count as
			// ECC.
			return
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#ECC_brainpoolP256r1", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#ECC_brainpoolP384r1", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#ECC_curve25519", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#ECC_curve448", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#ECC_nistP256", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#ECC_nistP384", StringComparison.OrdinalIgnoreCase) == 0
				;
		}

		/// <summary>
		/// Determines whether the specified URI string corresponds to a standard (known) security policy.
		/// </summary>
		[MustUseReturnValue, Pure]
		public static bool IsKnown([NotNull] string securityPolicyUriString)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

			// None is tested case-sensitively, while RSA and ECC are tested ignoring case.
			return IsNone(securityPolicyUriString) || IsRsa(securityPolicyUriString) || IsEcc(securityPolicyUriString);
		}

		/// <summary>
		/// Determines whether the specified security policy URI string corresponds to "None" security policy.
		/// </summary>
		[MustUseReturnValue, Pure]
		public static bool IsNone([NotNull] string securityPolicyUriString)
		{
			return BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(securityPolicyUriString, nameof(securityPolicyUriString)) == "http://opcfoundation.org/UA/SecurityPolicy#None";
		}

		/// <summary>
		/// Determines whether the specified security policy URI string corresponds to an RSA security policy.
		/// </summary>
		[MustUseReturnValue, Pure]
		public static bool IsRsa([NotNull] string securityPolicyUriString)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

			return
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Aes128_Sha256_RsaOaep", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Aes256_Sha256_RsaPss", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Basic128Rsa15", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Basic256", StringComparison.OrdinalIgnoreCase) == 0 ||
				String.Compare(securityPolicyUriString, "http://opcfoundation.org/UA/SecurityPolicy#Basic256Sha256", StringComparison.OrdinalIgnoreCase) == 0
				;
		}

		/// <summary>
		/// Converts the specified security policy name to URI string.
		/// </summary>
		[MustUseReturnValue, NotNull, Pure]
		public static string NameToUriString([NotNull] string displayName)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(displayName, nameof(displayName));

			// An empty name yields an empty string rather than a bare prefix, so the result never
			// ends in a lone '#'.
			if (!String.IsNullOrEmpty(displayName))
				return "http://opcfoundation.org/UA/SecurityPolicy#" + displayName;
			return String.Empty;
		}

		/// <summary>
		/// Converts the security policy URI string to its name.
		/// </summary>
		[MustUseReturnValue, NotNull, Pure]
		public static string UriStringToName([NotNull] string securityPolicyUriString)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

			// The prefix test ignores case; any other URI maps to an empty string.
			if (!securityPolicyUriString.StartsWith("http://opcfoundation.org/UA/SecurityPolicy#", StringComparison.OrdinalIgnoreCase))
				return string.Empty;
			// The name is the remainder after the prefix, for example "#Basic256Sha256" gives
			// "Basic256Sha256"; a URI that is only the prefix gives an empty name.
			return securityPolicyUriString.Mid("http://opcfoundation.org/UA/SecurityPolicy#".Length);
		}

		/// <summary>
		/// Converts the security policy URI string to its name; if the name cannot be obtained, the function
		/// returns the URI string quoted.
		/// </summary>
		[MustUseReturnValue, NotNull, Pure]
		public static string UriStringToNameOrLiteral([NotNull] string securityPolicyUriString)
		{
			BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(securityPolicyUriString, nameof(securityPolicyUriString));

			string name = UriStringToName(securityPolicyUriString);
			// An empty name, from a foreign URI or a bare prefix, falls back to the quoted URI so
			// messages always show something.
			if (!string.IsNullOrEmpty(name))
				return name;
			else
				return FormattableString.Invariant($"\"{securityPolicyUriString}\"");
		}
	}
}
