using System;
using System.Collections.Generic;


namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
/// <summary>
/// Mandatory contract class for COM-visible interface <see cref="_UANetworkDiscoveryQuery"/>.
/// </summary>
#pragma warning disable 3009 // warning CS3009: base type is not CLS-compliant
[System.Diagnostics.Contracts.ContractClassFor(typeof(_UANetworkDiscoveryQuery))]
#pragma warning restore 3009
internal abstract class _UANetworkDiscoveryQueryContract : _UANetworkDiscoveryQuery
{
    #region // Mandatory contract code

	/// <summary>
	/// Gets the <c>DisplayString</c> property.
	/// The display string for the current object.
	/// </summary>
	[System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description("The display string for the current object.")]
	string _UANetworkDiscoveryQuery.DisplayString { get { return default(string); } }

	/// <summary>
	/// Provides a method equivalent to method <c>Clone</c> in the <c>BriviNex.BaseLib.ICloneable</c> interface
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.ICloneable"/>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
	object _UANetworkDiscoveryQuery.Clone() { return default(object); }

	/// <summary>
	/// Gets or sets the <c>DiscoveryHost</c> property.
	/// The name of the machine that runs the discovery server that will be used for performing the discovery.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")]
	string _UANetworkDiscoveryQuery.DiscoveryHost
	{
		// Placeholder body; only the declared attributes form the contract.
		get { return default(string); }
		// The parameter is CanBeNull, so the throwing body here does not describe the runtime rule
		// for null.
		[param: JetBrains.Annotations.CanBeNull]
		set { throw new System.ArgumentNullException(); }
	}

	/// <summary>
	/// Gets or sets the <c>ServerCapabilityFilter</c> property.
	/// List of Server capability filters. Only records with all of the specified server capabilities are returned.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
	[System.ComponentModel.Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
	BriviNex.BaseLib.Collections.Specialized.StringCollection _UANetworkDiscoveryQuery.ServerCapabilityFilter { get { return default(BriviNex.BaseLib.Collections.Specialized.StringCollection); } set { throw new System.ArgumentNullException(); } }
    #endregion
}
} // generated namespace
