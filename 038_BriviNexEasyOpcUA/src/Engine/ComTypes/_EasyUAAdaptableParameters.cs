namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{

/// <summary>
/// <c>EasyUAAdaptableParameters</c> interface from namespace <c>BriviNex.EasyOpc.UA.Engine.ComTypes</c>.
/// Adaptable parameters for non-isolated OPC-UA client objects.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Diagnostics.Contracts.ContractClass(typeof(_EasyUAAdaptableParametersContract))]
[System.ComponentModel.Description("Adaptable parameters for non-isolated OPC-UA client objects.")]
[System.Runtime.InteropServices.Guid("6019F1FB-ED9A-409A-93D3-43C45EBA78A7")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.DualInterface)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.UA.Engine.ComTypes._UASmartClientIsolator))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
public interface _EasyUAAdaptableParameters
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
		// An empty string means the current combination of parameters has no standard name.
		[System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
		get;
		// Null may be assigned, but the getter is NotNull, so null must be stored as a non-null
		// value.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>DiscoveryParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the discovery level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	UADiscoveryParameters DiscoveryParameters {
		// This nested parameter object is marked Aggregate in the contract, so it is treated as
		// part of this object.
		[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the discovery level.")]
		get;
		// Null must raise ArgumentNullException, because the getter promises a non-null object.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>HostParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the host level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	UAHostParameters HostParameters {
		// This nested parameter object is marked Aggregate in the contract.
		[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the host level.")]
		get;
		// Null must raise ArgumentNullException.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>MonitoredItemParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the monitored item level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	UAClientMonitoredItemParameters MonitoredItemParameters {
		// This nested parameter object is marked Aggregate in the contract.
		[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
		get;
		// Null must raise ArgumentNullException.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>SessionParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the session level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	UASmartSessionParameters SessionParameters {
		// This nested parameter object is marked Aggregate in the contract.
		[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the session level.")]
		get;
		// Null must raise ArgumentNullException.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>SubscriptionParameters</c> property.
	/// Contains parameters that influence the behavior of the component on the subscription level.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	UAClientSubscriptionParameters SubscriptionParameters {
		// This nested parameter object is marked Aggregate in the contract.
		[System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the subscription level.")]
		get;
		// Null must raise ArgumentNullException.
		set;
	}
}


} // generated namespace
