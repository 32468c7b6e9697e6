using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Networking.Internal;

/// <summary>
/// This is an internal (non-interoperable, non-localizable) utility class intended for use by the library's own products.
/// It can change at any time and any code using it should include the source code rather than use a binary reference.
/// </summary>

[ComVisible(false)]
public static class DomainNameUtilities
{
	/// <summary>
	/// The name of 'local' domain (either a DNS domain or a DNS-SD domain).
	/// </summary>

	public const string LocalName = "local";

	/// <summary>
	/// Performs a case-insensitive comparison.
	/// </summary>

	public static bool Equal([NotNull] string domainName1, [NotNull] string domainName2)
	{
		Always.RequiresNotNull(domainName1, nameof(domainName1));
		Always.RequiresNotNull(domainName2, nameof(domainName2));

		// Both sides are lowered with the invariant culture, so the comparison does not depend on
		// the current culture; "Example.COM" equals "example.com".
		return domainName1.ToLowerInvariant() == domainName2.ToLowerInvariant();
	}

	[NotNull]
	public static string RemoveLocalDomainSuffix([NotNull] string fqdn)
	{
		Always.RequiresNotNull(fqdn, nameof(fqdn));

		// The suffix is compared whole, so only a name with exactly one label after the host loses
		// it: "printer.local" becomes "printer", while "printer.lab.local" and "printer.local.net"
		// come back unchanged.
		SplitFqdnToHostNameAndDomainSuffix(fqdn, out var hostName, out var domainSuffix);

		// A name with no dot has an empty suffix and is returned as given.
		if (domainSuffix.ToLowerInvariant() != LocalName)
			return fqdn;

		return hostName;
	}

	/// <summary>
	/// Splits fully qualified domain name to host and domain suffix.
	/// </summary>

	public static void SplitFqdnToHostNameAndDomainSuffix([NotNull] string fqdn, [NotNull] out string hostName,
		[NotNull] out string domainSuffix)
	{
		Always.RequiresNotNull(fqdn, nameof(fqdn));

		// Split always returns at least one element, so labels[0] exists even for an empty string;
		// "host" gives an empty suffix and "host.example.com." gives "example.com".
		var labels = SplitFqdnToLabels(fqdn);
		hostName = labels[0];
		domainSuffix = string.Join(".", labels.Skip(1).ToArray());
	}

	/// <summary>
	/// Splits fully qualified domain name to labels.
	/// </summary>
	/// <param name="fqdn">
	/// The fully qualified domain name as a string in the form "host.example.com."
	/// (with a trailing dot -- the DNS root, aka root zone) or "host.example.com" (without the trailing dot).
	/// Note that in either case, the relative portion of the host name is "host".
	/// Also, in either case, domain suffix is "example.com". (Just defining these terms here,
	/// isn't intended to make any OS call.)
	/// </param>

	[ElementsNotNull]
	[NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ParameterTypeCanBeEnumerable.Global")]
	public static string[] SplitFqdnToLabels([NotNull] string fqdn)
	{
		Always.RequiresNotNull(fqdn, nameof(fqdn));

		var result = fqdn.Split('.');

		// Removing the trailing empty string, which indicates the root zone on the end. (If there
		// are less than 2 elements in the result, it can't be there.)
		var n = result.Length;
		// Only one trailing empty label is dropped: "a.b.." becomes "a", "b", "". A lone "."
		// splits into two empty strings and leaves one empty label, while "" stays a single empty
		// label.
		if ((n >= 2) && string.IsNullOrEmpty(result[n-1]))
			return result.TakeAllButLast().ToArray();

		// Default return
		return result;
	}

}
