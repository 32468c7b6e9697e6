using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Networking.Extensions;

/// <summary>
/// Extends <see cref="BriviNex.BaseLib.Networking.NetworkAddress"/> class with utility methods.
/// </summary>
[ComVisible(false)]
public static class NetworkAddressExtension
{
	/// <summary>
	/// Returns the current network address expressed as resource address.
	/// </summary>
	/// <param name="networkAddress">The current network address.</param>
	[CanBeNull]
	[Description("The current network address expressed as resource address.")]
	public static ResourceAddress? AsResourceAddress([NotNull] this NetworkAddress networkAddress)
	{
		// The cast gives null for any NetworkAddress that is not a ResourceAddress, so callers
		// must check the result; a null argument throws instead.
		return Always.PassThroughNonNull(networkAddress, nameof(networkAddress)) as ResourceAddress;
	}
}
