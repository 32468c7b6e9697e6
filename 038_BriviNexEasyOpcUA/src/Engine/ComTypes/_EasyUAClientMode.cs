namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{

/// <summary>
/// <c>EasyUAClientMode</c> interface from namespace <c>BriviNex.EasyOpc.UA.Engine.ComTypes</c>.
/// Specifies common parameters that influence the OPC-UA client mode of operation.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Diagnostics.Contracts.ContractClass(typeof(_EasyUAClientModeContract))]
[System.ComponentModel.Description("Specifies common parameters that influence the OPC-UA client mode of operation.")]
[System.Runtime.InteropServices.Guid("298B87ED-7C5B-4FA0-BD41-8B0A88F8BAD3")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.DualInterface)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
public interface _EasyUAClientMode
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
	/// Gets or sets the <c>StandardName</c> property.
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	string StandardName {
		// An empty string means the current combination of parameters matches no standard name.
		[System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}
}


} // generated namespace
