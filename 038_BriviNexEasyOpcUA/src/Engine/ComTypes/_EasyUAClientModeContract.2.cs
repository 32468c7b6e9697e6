using System;


namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
/// <summary>
/// Mandatory contract class for COM-visible interface <see cref="_EasyUAClientMode"/>.
/// </summary>
#pragma warning disable 3009 // warning CS3009: base type is not CLS-compliant
[System.Diagnostics.Contracts.ContractClassFor(typeof(_EasyUAClientMode))]
#pragma warning restore 3009
internal abstract class _EasyUAClientModeContract : _EasyUAClientMode
{
    #region // Mandatory contract code

	/// <summary>
	/// Gets the <c>DisplayString</c> property.
	/// The display string for the current object.
	/// </summary>
	[System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description("The display string for the current object.")]
	string _EasyUAClientMode.DisplayString { get { return default(string); } }

	/// <summary>
	/// Provides a method equivalent to method <c>Clone</c> in the <c>BriviNex.BaseLib.ICloneable</c> interface
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.ICloneable"/>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
	object _EasyUAClientMode.Clone() { return default(object); }

	/// <summary>
	/// Gets or sets the <c>StandardName</c> property.
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
	string _EasyUAClientMode.StandardName
	{
		// Placeholder body; only the attributes form the contract.
		get { return default(string); }
		// The parameter is CanBeNull despite the throwing body, which exists only to give the
		// setter a body.
		[param: JetBrains.Annotations.CanBeNull]
		set { throw new System.ArgumentNullException(); }
	}
    #endregion
}
} // generated namespace
