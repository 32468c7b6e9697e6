using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.Extensions;
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.PubSub
{
public sealed partial class UAPubSubConnectionDescriptor
{
	// -------------------------------------------------
	// Load/save
	// -------------------------------------------------
	#region // Load/save

	public void Logicalize()
	{
		// This clears only the address and transport profile; the name and transport parameters
		// remain.
		ResetNetworkAddress();
		TransportProfileUriString = "";
	}

	#endregion // Load/save

	// -------------------------------------------------
	// Physicalization
	// -------------------------------------------------
	#region // Physicalization

	/// <summary>
	/// Converts the descriptor from a logical to physical form.
	/// </summary>
	/// <exception cref="ArgumentNullException">
	///    <para><paramref name="transportProfileUriString"/> is <c>null</c>.</para>
	/// </exception>
	/// <exception cref="InvalidOperationException">
	///    <para>the descriptor is already physical and <paramref name="force"/> is <c>false</c>.</para>
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(InvalidOperationException))]
	public override void Physicalize([NotNull] string transportProfileUriString, bool assumeTopicTree, bool force)
	{
		Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));

		//
		// Check state
		//
		Always.RequiresState(force || !RequiresResolution(transportProfileUriString, assumeTopicTree));

		//
		// Finally, physicalize
		//
		Name = string.Empty;
	}

	/// <summary>
	/// Determines whether the descriptor needs to be physicalized.
	/// </summary>
	[DefaultValue(false)]
	[Pure]
	[MustUseReturnValue]
	public override bool RequiresResolution([NotNull] string transportProfileUriString, bool assumeTopicTree)
	{
		Always.RequiresNotNull(transportProfileUriString, nameof(transportProfileUriString));
		_ = assumeTopicTree;
		// Only the name and address decide the result. Both arguments are ignored apart from the
		// null check.
		return HasName && (!HasNetworkAddress);
	}

	/// <summary>
	/// Determines whether the descriptor needs to be physicalized, using its own effective transport profile URI string.
	/// </summary>
	[Pure]
	[MustUseReturnValue]
	public bool SelfRequiresResolution(bool assumeTopicTree)
	{
		// This uses the effective string, so an inferred profile is passed when none is set.
		return RequiresResolution(EffectiveTransportProfileUriString, assumeTopicTree);
	}

	#endregion // Physicalization
}

}
