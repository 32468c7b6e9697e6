using System;


namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
/// <summary>
/// Mandatory contract class for COM-visible interface <see cref="_EasyUAEngineParameters"/>.
/// </summary>
#pragma warning disable 3009 // warning CS3009: base type is not CLS-compliant
[System.Diagnostics.Contracts.ContractClassFor(typeof(_EasyUAEngineParameters))]
#pragma warning restore 3009
internal abstract class _EasyUAEngineParametersContract : _EasyUAEngineParameters
{
    #region // Mandatory contract code

	/// <summary>
	/// Gets the <c>DisplayString</c> property.
	/// The display string for the current object.
	/// </summary>
	[System.Runtime.InteropServices.DispId(0)]
    [JetBrains.Annotations.CanBeNull]
	[System.ComponentModel.Description("The display string for the current object.")]
	string _EasyUAEngineParameters.DisplayString { get { return default(string); } }

	/// <summary>
	/// Provides a method equivalent to method <c>Clone</c> in the <c>BriviNex.BaseLib.ICloneable</c> interface
	/// </summary>
	/// <seealso cref="BriviNex.BaseLib.ICloneable"/>
	[JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
	object _EasyUAEngineParameters.Clone() { return default(object); }

	/// <summary>
	/// Gets or sets the <c>StandardName</c> property.
	/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
	string _EasyUAEngineParameters.StandardName
	{
		// Placeholder body; only the attributes form the contract.
		get { return default(string); }
		// The parameter is CanBeNull, so this throwing body is not the rule for null.
		[param: JetBrains.Annotations.CanBeNull]
		set { throw new System.ArgumentNullException(); }
	}

	/// <summary>
	/// Gets or sets the <c>AllowCertificatePrompt</c> property.
	/// Determines whether the component can interact with the user when checking or creating an application instance certificate.
	/// </summary>
	[System.ComponentModel.Description("Determines whether the component can interact with the user when checking or creating an application instance certificate.")]
	bool _EasyUAEngineParameters.AllowCertificatePrompt
	{
		// Placeholder body required for the contract class to compile.
		get { return default(bool); }
		// The empty setter declares no precondition.
		set
		{
		}
	}
	/// <summary>
	/// Gets or sets the <c>ApplicationCertificateStore</c> property.
	/// The store containing application instance certificate (or where the application instance certificate will be created).
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("The store containing application instance certificate (or where the application instance certificate will be created).")]
	string _EasyUAEngineParameters.ApplicationCertificateStore
	{
		// Placeholder body; the NotNull result rule comes from the attribute.
		get { return default(string); }
		// Null is accepted on assignment with no precondition.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationCertificateSubject</c> property.
	/// The subject name of the client application certificate. When empty, the component will make a subject name automatically.
	/// </summary>
	[System.ComponentModel.Browsable(false)]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")]
	string _EasyUAEngineParameters.ApplicationCertificateSubject
	{
		// Placeholder body for the hidden, obsolete property.
		get { return default(string); }
		// Null is accepted on assignment with no precondition.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationName</c> property.
	/// The OPC-UA client application name. When empty, the component will make an application name automatically.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("The OPC-UA client application name. When empty, the component will make an application name automatically.")]
	string _EasyUAEngineParameters.ApplicationName
	{
		// Placeholder body; the NotNull result rule comes from the attribute.
		get { return default(string); }
		// Null is accepted on assignment with no precondition.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ApplicationUriString</c> property.
	/// The OPC-UA client application URI string. When empty, the component will make a URI string automatically.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	[System.ComponentModel.Description("The OPC-UA client application URI string. When empty, the component will make a URI string automatically.")]
	string _EasyUAEngineParameters.ApplicationUriString
	{
		// Placeholder body; the NotNull result rule comes from the attribute.
		get { return default(string); }
		// Null is accepted on assignment with no precondition.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ConfigurationSources</c> property.
	/// Determines the source of the UA configuration.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue("(UAConfigurationSources)123999", typeof(System.ComponentModel.InvalidEnumArgumentException))]
	[System.ComponentModel.Description("Determines the source of the UA configuration.")]
	BriviNex.EasyOpc.UA.Engine.UAConfigurationSources _EasyUAEngineParameters.ConfigurationSources
	{
		// The InvalidValue attribute above, not this body, states that undefined values must be
		// rejected.
		get { return default(BriviNex.EasyOpc.UA.Engine.UAConfigurationSources); }
		// An undefined enumeration value must raise InvalidEnumArgumentException.
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ProductUriString</c> property.
	/// The OPC-UA client product URI string. When empty, the component will make a URI string automatically.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
	[System.ComponentModel.Description("The OPC-UA client product URI string. When empty, the component will make a URI string automatically.")]
	string _EasyUAEngineParameters.ProductUriString
	{
		// Placeholder body; the NotNull result rule comes from the attribute.
		get { return default(string); }
		// Null is accepted on assignment with no precondition.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>RetrialDelay</c> property.
	/// A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue("10 * 1000", typeof(System.ArgumentOutOfRangeException))]
	[System.ComponentModel.Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
	System.Int32 _EasyUAEngineParameters.RetrialDelay
	{
		// A value of 10000 milliseconds must raise ArgumentOutOfRangeException, per the
		// InvalidValue attribute.
		get { return default(System.Int32); }
		// The empty body states no range itself; the attribute carries the test case.
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>ReconnectionPeriod</c> property.
	/// How often the component checks and processes the list of objects that may need reconnection. In milliseconds.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue("1000", typeof(System.ArgumentOutOfRangeException))]
	[System.ComponentModel.Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
	System.Int32 _EasyUAEngineParameters.ReconnectionPeriod
	{
		// A value of 1000 milliseconds must raise ArgumentOutOfRangeException, per the
		// InvalidValue attribute.
		get { return default(System.Int32); }
		// The empty body states no range itself.
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>TrustedPeersCertificateStore</c> property.
	/// The store containing any trusted peer certificates.
	/// </summary>
    [JetBrains.Annotations.NotNull]
	[System.ComponentModel.Description("The store containing any trusted peer certificates.")]
	string _EasyUAEngineParameters.TrustedPeersCertificateStore
	{
		// Placeholder body; the NotNull result rule comes from the attribute.
		get { return default(string); }
		// Null is accepted on assignment with no precondition.
		[param: JetBrains.Annotations.CanBeNull]
		set
		{
		}
	}
	/// <summary>
	/// Gets or sets the <c>UseParallelNotifier</c> property.
	/// Determines whether to show notifications to the user in parallel, in one common dialog.
	/// </summary>
	[System.ComponentModel.Description("Determines whether to show notifications to the user in parallel, in one common dialog.")]
	bool _EasyUAEngineParameters.UseParallelNotifier
	{
		// Placeholder body required for the contract class to compile.
		get { return default(bool); }
		// The empty setter declares no precondition.
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>GarbageCollectionPeriod</c> property.
	/// How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.
	/// </summary>
	[BriviNex.BaseLib.Testing.InvalidValue("10000", typeof(System.ArgumentOutOfRangeException))]
	[System.ComponentModel.Description("How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")]
	System.Int32 _EasyUAEngineParameters.GarbageCollectionPeriod
	{
		// A value of 10000 milliseconds must raise ArgumentOutOfRangeException, per the
		// InvalidValue attribute.
		get { return default(System.Int32); }
		// The empty body states no range itself.
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>AutomaticPublishingFactor</c> property.
	/// Automatic publishing factor that the component uses to determine the publishing interval.
	/// </summary>
	[System.ComponentModel.Description("Automatic publishing factor that the component uses to determine the publishing interval.")]
	System.Single _EasyUAEngineParameters.AutomaticPublishingFactor
	{
		// Placeholder body; no invalid value is declared for this property.
		get { return default(System.Single); }
		// The empty setter declares no precondition.
		set
		{
		}
	}

	/// <summary>
	/// Gets or sets the <c>FastestAutomaticPublishingInterval</c> property.
	/// Fastest publishing interval that the component will use when calculating it.
	/// </summary>
	[System.ComponentModel.Description("Fastest publishing interval that the component will use when calculating it.")]
	System.Int32 _EasyUAEngineParameters.FastestAutomaticPublishingInterval
	{
		// Placeholder body; no invalid value is declared for this property.
		get { return default(System.Int32); }
		// The empty setter declares no precondition.
		set
		{
		}
	}
    #endregion
}
} // generated namespace
