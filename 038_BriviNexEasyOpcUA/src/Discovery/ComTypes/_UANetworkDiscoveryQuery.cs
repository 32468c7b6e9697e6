namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{

/// <summary>
/// <c>UANetworkDiscoveryQuery</c> interface from namespace <c>BriviNex.EasyOpc.UA.Discovery.ComTypes</c>.
/// An OPC UA discovery query for applications on a network.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Diagnostics.Contracts.ContractClass(typeof(_UANetworkDiscoveryQueryContract))]
[System.ComponentModel.Description("An OPC UA discovery query for applications on a network.")]
[System.Runtime.InteropServices.Guid("CD4B741D-9B6B-42AD-9274-0FDB53DA6CB7")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.DualInterface)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UADiscoveryQuery))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
public interface _UANetworkDiscoveryQuery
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
		// DispId 0 makes this the default member for late-bound COM callers.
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
	/// Gets or sets the <c>DiscoveryHost</c> property.
	/// The name of the machine that runs the discovery server that will be used for performing the discovery.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	string DiscoveryHost {
		// Unlike the local query, this interface has no ApplicationTypes member; its members come
		// from the discovery query base named in MembersFrom.
		[System.ComponentModel.Description("The name of the machine that runs the discovery server that will be used for performing the discovery.")]
		get;
		// A null assignment is allowed, but the getter must still return non-null, so
		// implementations substitute a value.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ServerCapabilityFilter</c> property.
	/// List of Server capability filters. Only records with all of the specified server capabilities are returned.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
	BriviNex.BaseLib.Collections.Specialized.StringCollection ServerCapabilityFilter {
		// All listed capabilities must match: a record missing any one of them is excluded, so an
		// empty collection filters nothing out.
		[System.ComponentModel.Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
		get;
		// Assigning null is declared invalid and must raise ArgumentNullException, per the
		// InvalidValue attribute.
		set;
	}
}


} // generated namespace
