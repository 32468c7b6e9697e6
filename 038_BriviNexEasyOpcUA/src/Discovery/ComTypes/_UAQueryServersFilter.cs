namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{

/// <summary>
/// <c>UAQueryServersFilter</c> interface from namespace <c>BriviNex.EasyOpc.UA.Discovery.ComTypes</c>.
/// A filter used to find servers that meet the specified criteria.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Diagnostics.Contracts.ContractClass(typeof(_UAQueryServersFilterContract))]
[System.ComponentModel.Description("A filter used to find servers that meet the specified criteria.")]
[System.Runtime.InteropServices.Guid("9C92CE87-FCB5-44C7-8AF2-6A0404806E2A")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.DualInterface)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
public interface _UAQueryServersFilter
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
	/// Gets or sets the <c>ApplicationName</c> property.
	/// The ApplicationName of the Applications to return.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ApplicationName")]
    [JetBrains.Annotations.NotNull]
	string ApplicationName {
		// The description says applications, while the contract class says servers for this same
		// property.
		[System.ComponentModel.Description("The ApplicationName of the Applications to return.")]
		get;
		// Null is accepted on assignment, but the getter is NotNull, so null must be stored as
		// some non-null value.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationUriString</c> property.
	/// The ApplicationUri of the Servers to return.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ApplicationUri")]
	string ApplicationUriString {
		// Kept as a string rather than System.Uri for COM interop, which is why CA1056 is
		// suppressed.
		[System.ComponentModel.Description("The ApplicationUri of the Servers to return.")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ProductUriString</c> property.
	/// The ProductUri of the Servers to return.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProductUri")]
	string ProductUriString {
		// Kept as a string for COM interop; CA1056 is suppressed for the same reason as
		// ApplicationUriString.
		[System.ComponentModel.Description("The ProductUri of the Servers to return.")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ServerCapabilities</c> property.
	/// List of Server capability filters. Only records with all of the specified server capabilities are returned.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
	BriviNex.BaseLib.Collections.Specialized.StringCollection ServerCapabilities {
		// A record is returned only when it has every listed capability; an empty list places no
		// restriction.
		[System.ComponentModel.Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
		get;
		// Assigning null must raise ArgumentNullException, per the InvalidValue attribute on the
		// property.
		set;
	}
}


} // generated namespace
