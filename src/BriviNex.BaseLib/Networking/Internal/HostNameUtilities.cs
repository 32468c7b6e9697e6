using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.Net.Internal;
using BriviNex.BaseLib.Networking.ValueDomains;

namespace BriviNex.BaseLib.Networking.Internal;

/// <summary>
/// This is an internal (non-interoperable, non-localizable) utility class intended for use by the library's own products.
/// It can change at any time and any code using it should include the source code rather than use a binary reference.
/// </summary>

[ComVisible(false)]
public static class HostNameUtilities
{
	/// <summary>
	/// "255.255.255.255" represents the broadcast address -- the host accepts packets servicing all addresses.
	/// </summary>

	public const string BroadcastHostAddress = "255.255.255.255";

	/// <summary>
	/// The name of the broadcast host.
	/// </summary>

	public const string BroadcastHostName = "broadcasthost";

	/// <summary>
	/// "127.0.0.1" represents the local loopback address for IPv4.
	/// </summary>

	public const string LocalhostAddress = "127.0.0.1";

	/// <summary>
	/// "::1" represents the local loopback address for IPv6.
	/// </summary>

	public const string LocalhostAddressV6 = "::1";

	/// <summary>
	/// The name of the local node. "localhost" is commonly defined in /etc/hosts.
	/// </summary>

	public const string LocalhostName = "localhost";

	/// <summary>
	/// The name of the loop back interface. "loopback" is defined in /etc/networks
	/// -- it is not a host name, but a network name.
	/// </summary>

	public const string LoopbackName = "loopback";

	/// <summary>
	/// Returns the list of common well-known names.
	/// </summary>

	[NotNull]
	public static IEnumerable<string> CommonNames
	{
		get
		{
			// This enumerates only the loopback and broadcast names, not "localhost".
			yield return LoopbackName;
			yield return BroadcastHostName;
		}
	}

	/// <summary>
	/// Returns the list of common well-known addresses.
	/// </summary>

	[NotNull]
	public static IEnumerable<string> CommonAddresses
	{
		get
		{
			yield return BroadcastHostAddress;
		}
	}

	/// <summary>
	/// Returns the DNS host name (the primary fully-qualified name), or an empty string if it cannot be obtained.
	/// </summary>

	[NotNull]
	public static string LocalDnsHostName => DnsUtilities.SafeGetHostName() ?? "";

	/// <summary>
	/// Returns host names by which this computer can be accessed.
	/// </summary>

	[NotNull]
	public static IEnumerable<string> ThisComputerNames
	{
		get
		{
			// The set drops a machine name that differs from the DNS host name only by case.
			// Either source can come back empty, so empty entries are filtered out rather than
			// allowed to match.
			var computerNames =
				new HashSet<string>(
					new[]
					{
						LocalDnsHostName,
						SystemEnvironment.Instance.SafeGetMachineName()
					},
					StringComparer.InvariantCultureIgnoreCase);

			// Filtering is deferred, so the host name and the machine name are looked up again
			// each time the result is enumerated.
			return computerNames.Where(s => !string.IsNullOrEmpty(s));
		}
	}

	/// <summary>
	/// Canonicalizes the host name string.
	/// Only simple transformations are performed (uppercase to lowercase); no lookup is performed.
	/// </summary>

	[NotNull]
	public static string Canonicalize([NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName)
	{
		Always.RequiresNotNull(hostName, nameof(hostName));

		var result = hostName.ToLowerInvariant();

		return result;
	}

	/// <summary>
	/// Gets a warning about a host name that looks wrong (e.g. a typo of a common or reserved name, or disallowed
	/// characters), as given by the <see cref="Analysis.DnsComputerNameValueAnalyzer"/>.
	/// </summary>
	/// <returns>The text of the first warning, or <see langword="null"/> if there is none.</returns>
	[CanBeNull]
	public static string? GetWarning([NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName)
	{
		Always.RequiresNotNull(hostName, nameof(hostName));

		return Analysis.DnsComputerNameValueAnalyzer.Instance.Analyze(hostName).FirstOrDefault()?.Message;
	}

	/// <summary>
	/// Determines whether the host name string refers to local host -- to this (our) computer.
	/// </summary>

	public static bool IsLocalHost([NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName)
	{
		Always.RequiresNotNull(hostName, nameof(hostName));

		// Only the literal name "localhost", in any case, counts here; the loopback addresses are
		// handled by IsLocalHostOrAddress.
		return Canonicalize(hostName) == LocalhostName;
	}

	/// <summary>
	/// Determines whether the host name string refers to a certain known name or address that resolves to local host --
	/// to this (our) computer.
	/// </summary>

	public static bool IsLocalHostOrAddress([NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName)
	{
		Always.RequiresNotNull(hostName, nameof(hostName));

		var hostNameCanonicalized = Canonicalize(hostName);
		// Addresses are compared as text, so only these exact spellings match, and other forms of
		// a loopback address do not.
		return
			(hostNameCanonicalized == LoopbackName) ||
			(hostNameCanonicalized == LocalhostName) ||
			(hostNameCanonicalized == LocalhostAddress) ||
			(hostNameCanonicalized == LocalhostAddressV6);
	}

	/// <summary>
	/// Determines whether the host name string refers to this (our) computer.
	/// </summary>

	public static bool IsThisComputerName([NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName)
	{
		Always.RequiresNotNull(hostName, nameof(hostName));

		// If any of the names matches
		return ThisComputerNames.Any(
			localComputerName => Match(localComputerName, hostName));
	}

	/// <summary>
	/// Determines whether the host name matches another one.
	/// </summary>

	public static bool Match(
		[NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName1,
		[NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName2)
	{
		Always.RequiresNotNull(hostName1, nameof(hostName1));
		Always.RequiresNotNull(hostName2, nameof(hostName2));

		var isLocalHostOrAddress1 = IsLocalHostOrAddress(hostName1);
		var isLocalHostOrAddress2 = IsLocalHostOrAddress(hostName2);
		var eitherIsLocalHostOrAddress = isLocalHostOrAddress1 | isLocalHostOrAddress2;

		// Any two local-host aliases match each other, for example "LOCALHOST" and "::1". A
		// local-host alias never matches a real name, even this computer's own name.
		if (eitherIsLocalHostOrAddress)
			return isLocalHostOrAddress1 == isLocalHostOrAddress2;

		// Neither side is a local-host alias, so the names match only when they are equal after
		// lowercasing, with no DNS lookup.
		return Canonicalize(hostName1) == Canonicalize(hostName2);
	}

	/// <summary>
	/// Resolves the host name to its canonical form.
	/// </summary>

	[NotNull]
	public static string Resolve([NotNull] [ValueDomain(typeof(DnsComputerNameValueDomain))] string hostName)
	{
		Always.RequiresNotNull(hostName, nameof(hostName));

		// Any name of this computer resolves to "localhost"
		if (IsThisComputerName(hostName))
			return LocalhostName;

		return hostName;
	}
}
