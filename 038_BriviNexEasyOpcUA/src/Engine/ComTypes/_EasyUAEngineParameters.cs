namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{

/// <summary>
/// <c>EasyUAEngineParameters</c> interface from namespace <c>BriviNex.EasyOpc.UA.Engine.ComTypes</c>.
/// Contains values for determining certain OPC-UA parameters heuristically.
/// </summary>
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Diagnostics.Contracts.ContractClass(typeof(_EasyUAEngineParametersContract))]
[System.ComponentModel.Description("Contains values for determining certain OPC-UA parameters heuristically.")]
[System.Runtime.InteropServices.Guid("CAD749B4-8F4B-49B9-9C25-CD45CA885C43")]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.DualInterface)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.UA.Engine.ComTypes._UASmartEngineParameters))]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
public interface _EasyUAEngineParameters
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

	/// <summary>
	/// Gets or sets the <c>AllowCertificatePrompt</c> property.
	/// Determines whether the component can interact with the user when checking or creating an application instance certificate.
	/// </summary>
	bool AllowCertificatePrompt {
		// When false, certificate checking and creation must proceed without asking the user.
		[System.ComponentModel.Description("Determines whether the component can interact with the user when checking or creating an application instance certificate.")]
		get;
		// There is no range rule; both values are valid.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationCertificateStore</c> property.
	/// The store containing application instance certificate (or where the application instance certificate will be created).
	/// </summary>
    [JetBrains.Annotations.NotNull]
	string ApplicationCertificateStore {
		// The same store is used both to find an existing certificate and to create a new one.
		[System.ComponentModel.Description("The store containing application instance certificate (or where the application instance certificate will be created).")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationCertificateSubject</c> property.
	/// The subject name of the client application certificate. When empty, the component will make a subject name automatically.
	/// </summary>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
	[System.ObsoleteAttribute("It is strongly recommended to use the AplicationName property instead.")]
	string ApplicationCertificateSubject {
		// This member is hidden from editors and marked obsolete; an empty value lets the
		// component build the subject name itself.
		[System.ComponentModel.Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationName</c> property.
	/// The OPC-UA client application name. When empty, the component will make an application name automatically.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	string ApplicationName {
		// An empty value lets the component make the application name automatically.
		[System.ComponentModel.Description("The OPC-UA client application name. When empty, the component will make an application name automatically.")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationUriString</c> property.
	/// The OPC-UA client application URI string. When empty, the component will make a URI string automatically.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	string ApplicationUriString {
		// An empty value lets the component make the URI automatically; the value stays a string
		// for COM interop.
		[System.ComponentModel.Description("The OPC-UA client application URI string. When empty, the component will make a URI string automatically.")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ConfigurationSources</c> property.
	/// Determines the source of the UA configuration.
	/// </summary>
	UAConfigurationSources ConfigurationSources {
		// This is a flags value, so sources can be combined; for example, Internal | AppConfig is
		// 6.
		[System.ComponentModel.Description("Determines the source of the UA configuration.")]
		get;
		// An undefined value such as (UAConfigurationSources)123999 must raise
		// InvalidEnumArgumentException.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ProductUriString</c> property.
	/// The OPC-UA client product URI string. When empty, the component will make a URI string automatically.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	string ProductUriString {
		// An empty value lets the component make the URI automatically.
		[System.ComponentModel.Description("The OPC-UA client product URI string. When empty, the component will make a URI string automatically.")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>RetrialDelay</c> property.
	/// A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).
	/// </summary>
	System.Int32 RetrialDelay {
		// The value is in milliseconds; for example, 10 * 1000 is 10 seconds, which the contract
		// lists as out of range.
		[System.ComponentModel.Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
		get;
		// Out-of-range values must raise ArgumentOutOfRangeException.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>ReconnectionPeriod</c> property.
	/// How often the component checks and processes the list of objects that may need reconnection. In milliseconds.
	/// </summary>
	System.Int32 ReconnectionPeriod {
		// The value is in milliseconds; the contract lists 1000 as out of range.
		[System.ComponentModel.Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
		get;
		// Out-of-range values must raise ArgumentOutOfRangeException.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>TrustedPeersCertificateStore</c> property.
	/// The store containing any trusted peer certificates.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	string TrustedPeersCertificateStore {
		// This store holds the peer certificates that are trusted.
		[System.ComponentModel.Description("The store containing any trusted peer certificates.")]
		get;
		// Null is accepted on assignment; the getter still promises a non-null string.
		[param:JetBrains.Annotations.CanBeNull]
		set;
	}

	/// <summary>
	/// Gets or sets the <c>UseParallelNotifier</c> property.
	/// Determines whether to show notifications to the user in parallel, in one common dialog.
	/// </summary>
	bool UseParallelNotifier {
		// When true, notifications are shown together in one shared dialog instead of one after
		// another.
		[System.ComponentModel.Description("Determines whether to show notifications to the user in parallel, in one common dialog.")]
		get;
		// There is no range rule; both values are valid.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>GarbageCollectionPeriod</c> property.
	/// How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.
	/// </summary>
	System.Int32 GarbageCollectionPeriod {
		// The value is in milliseconds; the contract lists 10000 as out of range.
		[System.ComponentModel.Description("How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")]
		get;
		// Out-of-range values must raise ArgumentOutOfRangeException.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>AutomaticPublishingFactor</c> property.
	/// Automatic publishing factor that the component uses to determine the publishing interval.
	/// </summary>
	System.Single AutomaticPublishingFactor {
		// This is a single-precision multiplier; the contract declares no invalid value for it.
		[System.ComponentModel.Description("Automatic publishing factor that the component uses to determine the publishing interval.")]
		get;
		// No range rule is declared here, so any value is accepted by the shown contract.
		set;
	}

	/// <summary>
	/// Gets or sets the <c>FastestAutomaticPublishingInterval</c> property.
	/// Fastest publishing interval that the component will use when calculating it.
	/// </summary>
	System.Int32 FastestAutomaticPublishingInterval {
		// This is the lower bound applied when the publishing interval is calculated
		// automatically.
		[System.ComponentModel.Description("Fastest publishing interval that the component will use when calculating it.")]
		get;
		// No invalid value is declared for this property in the contract.
		set;
	}
}


} // generated namespace
