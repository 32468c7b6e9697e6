using System;
using System.Collections.Generic;


namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
/// <summary>
/// Mandatory contract class for COM-visible interface <see cref="_UAQueryServersFilter"/>.
/// </summary>
#pragma warning disable 3009 // warning CS3009: base type is not CLS-compliant
[System.Diagnostics.Contracts.ContractClassFor(typeof(_UAQueryServersFilter))]
#pragma warning restore 3009
internal abstract class _UAQueryServersFilterContract : _UAQueryServersFilter
{
    #region // Mandatory contract code

	/// <summary>
	/// Gets the <c>DisplayString</c> property.
	/// The display string for the current object.
	/// </summary>
	[System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description("The display string for the current object.")]
	string _UAQueryServersFilter.DisplayString { get { return default(string); } }

	/// <summary>
	/// Provides a method equivalent to method <c>Clone</c> in the <c>BriviNex.BaseLib.ICloneable</c> interface
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.ICloneable"/>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
	object _UAQueryServersFilter.Clone() { return default(object); }

	/// <summary>
	/// Gets or sets the <c>ApplicationName</c> property.
	/// The ApplicationName of the Applications to return.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ApplicationName")]
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("The ApplicationName of the Servers to return.")]
	string _UAQueryServersFilter.ApplicationName
	{
		// Placeholder body; the contract is expressed only through the attributes.
		get { return default(string); }
		// CanBeNull on the setter paired with NotNull on the getter means null must be turned into
		// a non-null value.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationUriString</c> property.
	/// The ApplicationUri of the Servers to return.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ApplicationUri")]
	[System.ComponentModel.Description("The ApplicationUri of the Servers to return.")]
	string _UAQueryServersFilter.ApplicationUriString
	{
		// Placeholder body; the contract is expressed only through the attributes.
		get { return default(string); }
		// Null is allowed on assignment, and the empty setter body places no extra rule on it.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ProductUriString</c> property.
	/// The ProductUri of the Servers to return.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProductUri")]
	[System.ComponentModel.Description("The ProductUri of the Servers to return.")]
	string _UAQueryServersFilter.ProductUriString
	{
		// Placeholder body; the contract is expressed only through the attributes.
		get { return default(string); }
		// Null is allowed on assignment, and the empty setter body places no extra rule on it.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ServerCapabilities</c> property.
	/// List of Server capability filters. Only records with all of the specified server capabilities are returned.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
	[System.ComponentModel.Description("List of Server capability filters. Only records with all of the specified server capabilities are returned.")]
	BriviNex.BaseLib.Collections.Specialized.StringCollection _UAQueryServersFilter.ServerCapabilities { get { return default(BriviNex.BaseLib.Collections.Specialized.StringCollection); } set { throw new System.ArgumentNullException(); } }
    #endregion
}
} // generated namespace
