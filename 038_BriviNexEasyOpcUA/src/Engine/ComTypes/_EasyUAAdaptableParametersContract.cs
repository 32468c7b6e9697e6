using System;


namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
/// <summary>
/// Mandatory contract class for COM-visible interface <see cref="_EasyUAAdaptableParameters"/>.
/// </summary>
#pragma warning disable 3009 // warning CS3009: base type is not CLS-compliant
[System.Diagnostics.Contracts.ContractClassFor(typeof(_EasyUAAdaptableParameters))]
#pragma warning restore 3009
internal abstract class _EasyUAAdaptableParametersContract : _EasyUAAdaptableParameters
{
    #region // Mandatory contract code

	/// <summary>
	/// Gets the <c>DisplayString</c> property.
	/// The display string for the current object.
	/// </summary>
	[System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description("The display string for the current object.")]
	string _EasyUAAdaptableParameters.DisplayString { get { return default(string); } }

	/// <summary>
	/// Provides a method equivalent to method <c>Clone</c> in the <c>BriviNex.BaseLib.ICloneable</c> interface
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.ICloneable"/>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
	object _EasyUAAdaptableParameters.Clone() { return default(object); }

	/// <summary>
	/// Gets or sets the <c>StandardName</c> property.
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
	string _EasyUAAdaptableParameters.StandardName
	{
		// Placeholder body; the contract rules come from the attributes.
		get { return default(string); }
		// The parameter is CanBeNull, so this throwing body is not the rule for null.
		[param: JetBrains.Annotations.CanBeNull]
		set { throw new System.ArgumentNullException(); }
	}

	/// <summary>
	/// Gets or sets the <c>DiscoveryParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the discovery level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.Aggregate(true)]
	[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the discovery level.")]
	UADiscoveryParameters _EasyUAAdaptableParameters.DiscoveryParameters { get { return default(UADiscoveryParameters); } set { throw new System.ArgumentNullException(); } }

	/// <summary>
	/// Gets or sets the <c>HostParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the host level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.Aggregate(true)]
	[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the host level.")]
	UAHostParameters _EasyUAAdaptableParameters.HostParameters { get { return default(UAHostParameters); } set { throw new System.ArgumentNullException(); } }

	/// <summary>
	/// Gets or sets the <c>MonitoredItemParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the monitored item level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.Aggregate(true)]
	[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
	UAClientMonitoredItemParameters _EasyUAAdaptableParameters.MonitoredItemParameters { get { return default(UAClientMonitoredItemParameters); } set { throw new System.ArgumentNullException(); } }

	/// <summary>
	/// Gets or sets the <c>SessionParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the session level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.Aggregate(true)]
	[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the session level.")]
	UASmartSessionParameters _EasyUAAdaptableParameters.SessionParameters { get { return default(UASmartSessionParameters); } set { throw new System.ArgumentNullException(); } }

	/// <summary>
	/// Gets or sets the <c>SubscriptionParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the subscription level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	[BriviNex.BaseLib.Annotations.Aggregate(true)]
	[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the subscription level.")]
	UAClientSubscriptionParameters _EasyUAAdaptableParameters.SubscriptionParameters { get { return default(UAClientSubscriptionParameters); } set { throw new System.ArgumentNullException(); } }
    #endregion
}
} // generated namespace
