namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{

/// <summary>
/// <c>UALocalDiscoveryQuery</c> interface from namespace <c>BriviNex.EasyOpc.UA.Discovery.ComTypes</c>.
/// An OPC UA discovery query for applications local to a specified host.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Diagnostics.Contracts.ContractClass(typeof(_UALocalDiscoveryQueryContract))]
[System.ComponentModel.Description("An OPC UA discovery query for applications local to a specified host.")]
[System.Runtime.InteropServices.Guid("92F2028A-D199-400B-89C8-6D9FACD5CC3B")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.DualInterface)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAFindServersDiscoveryQuery))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
public interface _UALocalDiscoveryQuery
{
    /// <summary>Returns the <c>Type</c> of the current instance.</summary>
	[System.ComponentModel.Description("Gets the Type of the current instance.")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
	[JetBrains.Annotations.CanBeNull]
	System.Type GetType();

	/// <summary>
	/// Gets the <c>DisplayString</c> property.
	/// The display string for the current object.
	/// </summary>
	[System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
	string DisplayString {
		// DispId 0 makes this the default member, so late-bound COM clients that read the object
		// without naming a member get this string.
		[System.ComponentModel.Description("The display string for the current object.")]
		get;
	}

	/// <summary>
	/// Provides a method equivalent to method <c>Clone</c> in the <c>BriviNex.BaseLib.ICloneable</c> interface
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.ICloneable"/>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
	object Clone();

	/// <summary>
	/// Gets or sets the <c>ApplicationTypes</c> property.
	/// Application types to be discovered.
	/// </summary>
	UAApplicationTypes ApplicationTypes {
		// The getter and setter carry no null rule because the value is an enumeration; range
		// checking is stated in the contract class.
		[System.ComponentModel.Description("Application types to be discovered.")]
		get;
		// The contract class declares (UAApplicationTypes)123999 as an invalid value that must
		// raise InvalidEnumArgumentException.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>DiscoveryHost</c> property.
	/// The name of the machine that runs the discovery server that will be used for performing the discovery.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	string DiscoveryHost {
		// The getter is marked NotNull while the setter accepts null, so implementations must map
		// a null assignment to a non-null value.
		[System.ComponentModel.Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")]
		get;
		// Null is accepted here even though the contract setter body throws ArgumentNullException;
		// the contract class is never run, only read by the contracts tooling.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}
}


} // generated namespace
