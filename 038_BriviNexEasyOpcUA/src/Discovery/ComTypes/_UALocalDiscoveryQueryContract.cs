using System;


namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
/// <summary>
/// Mandatory contract class for COM-visible interface <see cref="_UALocalDiscoveryQuery"/>.
/// </summary>
#pragma warning disable 3009 // warning CS3009: base type is not CLS-compliant
[System.Diagnostics.Contracts.ContractClassFor(typeof(_UALocalDiscoveryQuery))]
#pragma warning restore 3009
internal abstract class _UALocalDiscoveryQueryContract : _UALocalDiscoveryQuery
{
    #region // Mandatory contract code

	/// <summary>
	/// Gets the <c>DisplayString</c> property.
	/// The display string for the current object.
	/// </summary>
	[System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description("The display string for the current object.")]
	string _UALocalDiscoveryQuery.DisplayString { get { return default(string); } }

	/// <summary>
	/// Provides a method equivalent to method <c>Clone</c> in the <c>BriviNex.BaseLib.ICloneable</c> interface
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.ICloneable"/>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
	object _UALocalDiscoveryQuery.Clone() { return default(object); }

	/// <summary>
	/// Gets or sets the <c>ApplicationTypes</c> property.
	/// Application types to be discovered.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue("(UAApplicationTypes)123999", typeof(System.ComponentModel.InvalidEnumArgumentException))]
	UAApplicationTypes _UALocalDiscoveryQuery.ApplicationTypes
	{
		// Returning default is required only so the contract body compiles; Code Contracts never
		// executes these bodies.
		get { return default(UAApplicationTypes); }
		// The NotNull mark on an enumeration parameter has no effect, since a value type can never
		// be null.
		[param: JetBrains.Annotations.NotNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>DiscoveryHost</c> property.
	/// The name of the machine that runs the discovery server that will be used for performing the discovery.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")]
	string _UALocalDiscoveryQuery.DiscoveryHost
	{
		// Contract placeholder; the NotNull result rule comes from the attribute on the property,
		// not from this body.
		get { return default(string); }
		// The throw exists only to give the setter a body, while the parameter itself is marked
		// CanBeNull.
		[param: JetBrains.Annotations.CanBeNull]
		set { throw new System.ArgumentNullException(); }
	}
    #endregion
}
} // generated namespace
