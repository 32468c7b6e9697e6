namespace BriviNex.BaseLib.Security;

using CommandLine.Extensions;
using Runtime.Serialization.Extensions;

/// <summary>
/// Certificate security parameters.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._CertificateSecurityParameters))]
[CLSCompliant(true)]
[Guid("C4C6A5B2-35A5-438C-806E-E62E9AD165A2")]
[Serializable]
[Description("Contains parameters that define the behavior related to certificate security.")]
[DisplayName("Certificate Security Parameters")]
[Testing.Instances(typeof(CertificateSecurityParameters))]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class CertificateSecurityParameters :
	Parameters, ComTypes._CertificateSecurityParameters
{
	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="CertificateSecurityParameters"/> class.
	/// </summary>
	public CertificateSecurityParameters()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="CertificateSecurityParameters"/> class
	/// based on another, specified instance.
	/// </summary>
	/// <param name="certificateSecurityParameters">
	/// Instance of <see cref="CertificateSecurityParameters"/> to copy the values from.
	/// </param>
	public CertificateSecurityParameters([NotNull] CertificateSecurityParameters certificateSecurityParameters)
		: base(Always.PassThroughNonNull(certificateSecurityParameters, nameof(certificateSecurityParameters)))
	{
		// Fails before any field is touched, so a null source never yields a partly copied
		// instance.
		Always.RequiresNotNull(certificateSecurityParameters, nameof(certificateSecurityParameters));

		this.AllowInteraction = certificateSecurityParameters.AllowInteraction;
		this.AllowHandler = certificateSecurityParameters.AllowHandler;
		this.AllowStatic = certificateSecurityParameters.AllowStatic;
		this._interactionCertificateSecurityParameters = new Internal.InteractionCertificateSecurityParameters(
			certificateSecurityParameters._interactionCertificateSecurityParameters);
		// Builds a new static parameters object instead of sharing the source's reference. Later
		// edits to either instance's local queries or acceptance policy do not leak into the
		// other.
		this._staticCertificateSecurityParameters =
			new StaticCertificateSecurityParameters(certificateSecurityParameters.StaticCertificateSecurityParameters);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="CertificateSecurityParameters"/> class
	/// with serialized data.
	/// </summary>
	/// <param name="info">
	///     The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized
	///     object data about the exception being thrown.
	/// </param>
	/// <param name="context">
	///     The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual
	///     information about the source or destination.
	/// </param>
	[SuppressMessage("ReSharper", "SuggestBaseTypeForParameter")]
	protected CertificateSecurityParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// Values are read by key name, so their order need not match the order in GetObjectData.
		// SerializationInfo throws SerializationException if a key is absent.
		AllowInteraction = info.GetBoolean("AllowInteraction");
		AllowHandler = info.GetBoolean("AllowHandler");
		AllowStatic = info.GetBoolean("AllowStatic");
		// GetObjectNotNull is used so the NotNull field stays non-null after deserialization.
		this._staticCertificateSecurityParameters =
			info.GetObjectNotNull<StaticCertificateSecurityParameters>("StaticCertificateSecurityParameters");
	}
	#endregion

	/// <summary>
	/// Default value of this type. Used e.g. as a default value for corresponding DependencyProperty.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static CertificateSecurityParameters Default => new();

	/// <summary>
	/// Indicates whether the values of two specified <see cref="CertificateSecurityParameters"/>
	/// objects are equal.
	/// </summary>
	/// <param name="left">
	/// First object to compare.
	/// </param>
	/// <param name="right">
	/// Second object to compare.
	/// </param>
	/// <returns>
	/// <c>true</c> if <paramref name="left"/> and <paramref name="right"/>
	/// are equal; otherwise, <c>false</c>.
	/// </returns>
	public static bool operator ==([CanBeNull] CertificateSecurityParameters left, [CanBeNull] CertificateSecurityParameters right)
	{
		// object.Equals handles null on either side: both null gives true, one null gives false.
		// Otherwise it dispatches to the overridden Equals, so this compares values, not
		// references.
		return object.Equals(left, right);
	}

	/// <summary>
	/// Indicates whether the values of two specified <see cref="CertificateSecurityParameters"/>
	/// objects are equal.
	/// </summary>
	/// <param name="left">
	/// First object to compare.
	/// </param>
	/// <param name="right">
	/// Second object to compare.
	/// </param>
	/// <returns>
	/// <c>true</c> if <paramref name="left"/> and <paramref name="right"/>
	/// are unequal; otherwise, <c>false</c>.
	/// </returns>
	public static bool operator !=([CanBeNull] CertificateSecurityParameters left, [CanBeNull] CertificateSecurityParameters right)
	{
		// Defined as the exact negation of ==, so the two operators can never both be true.
		return !object.Equals(left, right);
	}

	/// <summary>
	/// Gets or sets whether a user interaction will be allowed to influence the certificate security behavior.
	/// </summary>
	/// <!-- @@@Property Description-Snippet -->
	/// <remarks>
	/// <para>
	/// Example: <c>true</c>.
	/// </para>
	/// </remarks>
	[DefaultValue(true)]
	[Description("Specifies whether a user interaction will be allowed to influence the certificate security behavior.")]
	[DisplayName("Allow Interaction")]
	[Testing.PropertyBehavior(hasSecondValue: true)]
	public bool AllowInteraction { get; set; } = true;

	/// <summary>
	/// Gets or sets whether a handler in the code will be allowed to influence the certificate security behavior.
	/// </summary>
	/// <!-- @@@Property Description-Snippet -->
	/// <remarks>
	/// <para>
	/// Example: <c>true</c>.
	/// </para>
	/// </remarks>
	[DefaultValue(true)]
	[Description("Specifies whether a handler in the code will be allowed to influence the certificate security behavior.")]
	[DisplayName("Allow Handler")]
	[Testing.PropertyBehavior(hasSecondValue: true)]
	public bool AllowHandler { get; set; } = true;

	/// <summary>
	/// Gets or sets whether a static definition will be allowed to influence the certificate security behavior.
	/// </summary>
	/// <!-- @@@Property Description-Snippet -->
	/// <remarks>
	/// <para>
	/// Example: <c>true</c>.
	/// </para>
	/// </remarks>
	[DefaultValue(true)]
	[Description("Specifies whether a static definition will be allowed to influence the certificate security behavior.")]
	[DisplayName("Allow Static")]
	[Testing.PropertyBehavior(hasSecondValue: true)]
	public bool AllowStatic { get; set; } = true;

	/// <summary>
	/// Field for <see cref="StaticCertificateSecurityParameters"/> property.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private StaticCertificateSecurityParameters _staticCertificateSecurityParameters =
		StaticCertificateSecurityParameters.Default;


#region Internal native InteractionCertificateSecurityParameters property

	/// <summary>
	/// Gets or sets parameters for the certificate security interaction.
	/// </summary>
	/// <!-- @@@Property Description-Snippet -->
	/// <remarks>
	/// <para>
	/// <see cref="InteractionCertificateSecurityParameters"/> is a native .NET property.
	/// </para>
	/// </remarks>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[Description("Contains parameters for the certificate security interaction.")]
	[DisplayName("Interaction Certificate Security Parameters")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[Testing.PropertyBehavior(hasSecondValue: true)]
	public Internal.InteractionCertificateSecurityParameters InteractionCertificateSecurityParameters
	{
		get => _interactionCertificateSecurityParameters;
		// Null is rejected, so the getter never returns null and Equals can compare the field
		// without a null guard.
		set => _interactionCertificateSecurityParameters = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// Field for <see cref="InteractionCertificateSecurityParameters"/> property.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private Internal.InteractionCertificateSecurityParameters _interactionCertificateSecurityParameters =
		Internal.InteractionCertificateSecurityParameters.Default;


	/// <summary>
	/// Resets <see cref="InteractionCertificateSecurityParameters"/>.
	/// </summary>
	/// <!-- @@@DependencyXxx.ResetXxx Description-Snippet -->
	private void ResetInteractionCertificateSecurityParameters()
	{
		// Assigns through the property so the non-null check applies here too.
		InteractionCertificateSecurityParameters = Internal.InteractionCertificateSecurityParameters.Default;
	}

	/// <summary>
	/// Returns <c>true</c> if the current value of the
	/// <see cref="InteractionCertificateSecurityParameters"/> differs from default, meaning it should be serialized.
	/// </summary>
	/// <!-- @@@DependencyXxx.ShouldSerializeXxx Description-Snippet -->
	private bool ShouldSerializeInteractionCertificateSecurityParameters()
	{
		// Uses the value-based != operator, so an instance equal in value to Default is not
		// serialized even if it is a different object.
		return InteractionCertificateSecurityParameters != Internal.InteractionCertificateSecurityParameters.Default;
	}
#endregion


	/// <summary>
	/// Gets or sets parameters that define the certificate security statically.
	/// </summary>
	/// <!-- @@@Property Description-Snippet -->
	/// <remarks>
	/// <para>
	/// <see cref="StaticCertificateSecurityParameters"/> is a native .NET property.
	/// </para>
	/// </remarks>
	[Description("Contains parameters that define the certificate security statically.")]
	[DisplayName("Static Certificate Security Parameters")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[Testing.PropertyBehavior(hasSecondValue: true)]
	public StaticCertificateSecurityParameters StaticCertificateSecurityParameters
	{
		get => _staticCertificateSecurityParameters;
		set => _staticCertificateSecurityParameters = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// Resets <see cref="StaticCertificateSecurityParameters"/>.
	/// </summary>
	/// <!-- @@@DependencyXxx.ResetXxx Description-Snippet -->
	private void ResetStaticCertificateSecurityParameters()
	{
		// StaticCertificateSecurityParameters.Default returns a new instance on every read, so the
		// reset value is never shared with another owner.
		StaticCertificateSecurityParameters = StaticCertificateSecurityParameters.Default;
	}

	/// <summary>
	/// Returns <c>true</c> if the current value of the
	/// <see cref="StaticCertificateSecurityParameters"/> differs from default, meaning it should be serialized.
	/// </summary>
	/// <!-- @@@DependencyXxx.ShouldSerializeXxx Description-Snippet -->
	private bool ShouldSerializeStaticCertificateSecurityParameters()
	{
		// Default is a fresh instance on each call, so only a value comparison through != can give
		// false here. A reference comparison would always report a difference.
		return StaticCertificateSecurityParameters != StaticCertificateSecurityParameters.Default;
	}

	/// <summary>
	/// Adds the corresponding settings to a hierarchy of commad-line options.
	/// </summary>
	/// <param name="configureCommandLineOptions">
	/// Target to add the settings to.
	/// </param>
	/// <remarks>
	/// This allows the user to provide the setting values through a command-line instead
	/// of in the code.
	/// </remarks>
	public void AddToCommandLine([NotNull] CommandLine.IConfigureCommandLineOptions configureCommandLineOptions)
	{
		Always.RequiresNotNull(configureCommandLineOptions, nameof(configureCommandLineOptions));

		// The help text embeds the current value when the option is registered, not when it is
		// parsed. bool.Parse accepts "true" or "false" in any letter case and throws
		// FormatException otherwise.
		configureCommandLineOptions.AddSingleValueOption(
			"AllowInteraction", "ai",
			$"Allow interaction (default {AllowInteraction})", "bool",
			s => AllowInteraction = bool.Parse(s));

		// Same parsing rules as above. A value given on the command line overwrites whatever the
		// code set before parsing.
		configureCommandLineOptions.AddSingleValueOption(
			"AllowStatic", "as",
			$"Allow static (default {AllowStatic})", "bool",
			s => AllowStatic = bool.Parse(s));

		// The static part registers its options on the same target, so its option names share one
		// namespace with "AllowInteraction" and "AllowStatic".
		StaticCertificateSecurityParameters.AddToCommandLine(configureCommandLineOptions);
	}

	/// <summary>
	/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="Object"/>.
	/// </summary>
	/// <param name="obj">
	/// The <see cref="Object"/> to compare with the current <see cref="Object"/>
	/// </param>
	/// <returns>
	/// <c>true</c> if the specified Object is equal to the current Object; otherwise, <c>false</c>.
	/// </returns>
	public override bool Equals(object obj)
	{
		// Null is never equal, which keeps x.Equals(null) false as the object contract requires.
		if (obj == null)
			return false;
		// A reference shortcut that skips the field-by-field comparison when both sides are the
		// same object.
		if (ReferenceEquals(this, obj))
			return true;
		// Requires the exact runtime type, so a derived instance never equals a base instance.
		// This keeps equality symmetric.
		if (obj.GetType() != GetType())
			return false;
		// The cast is safe after the type check, and it selects the typed protected overload.
		return Equals((CertificateSecurityParameters) obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode()
	{
		// A multiply-by-397-then-XOR chain. It wraps in C#'s default unchecked context. Example:
		// base 0, static 0, all flags true (true hashes to 1): 0 → 1 → 396 → 157213.
		return ((((base.GetHashCode() * 397 ^ this._staticCertificateSecurityParameters.GetHashCode()) * 397 ^
			AllowHandler.GetHashCode()) * 397 ^ AllowInteraction.GetHashCode()) * 397 ^ AllowStatic.GetHashCode());
	}

	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	public override string ToString()
	{
		return "Certificate Security Parameters";
	}

#pragma warning disable RS0016
	/// <summary>
	/// Creates a deep-copy clone of this instance.
	/// </summary>
	/// <returns>
	/// An object that is a deep-copy clone of this instance.
	/// </returns>
	public override object Clone()
	{
		// Delegates to the copy constructor, so Clone copies exactly what that constructor copies.
		return DeepClone();
	}
#pragma warning restore RS0016

#pragma warning disable RS0016
	/// <summary>
	/// Sets the <see cref="SerializationInfo"/> with information about the exception.
	/// </summary>
	/// <param name="info">
	///	The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized
	/// object data about the exception being thrown.
	/// </param>
	/// <param name="context">
	///	The <see cref="StreamingContext"/> that contains contextual information about the
	/// source or destination.
	/// </param>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		// The base data is written first. The keys below must match the names read in the
		// deserializing constructor, or deserialization throws.
		base.GetObjectData(info, context);
		info.AddValue("AllowHandler", AllowHandler);
		info.AddValue("AllowInteraction", AllowInteraction);
		info.AddValue("AllowStatic", AllowStatic);
		// Stores the nested object itself. The deserializing constructor reads it back with
		// GetObjectNotNull under this same key.
		info.AddValue("StaticCertificateSecurityParameters", StaticCertificateSecurityParameters);
	}
#pragma warning restore RS0016

	#region _CertificateSecurityParameters implementation

	/// <summary>
	/// String that represents the current object.
	/// </summary>
	/// <value>
	/// String that represents the current object.
	/// </value>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._CertificateSecurityParameters.DisplayString => ToString();

	/// <summary>
	/// Type of the instance.
	/// </summary>
	/// <returns>
	/// Type of the instance.
	/// </returns>
	Type ComTypes._CertificateSecurityParameters.GetType()
	{
		// Explicit interface member: inside the class this GetType call binds to object.GetType,
		// not back to this member, so it does not recurse.
		return GetType();
	}

	/// <summary>
	/// The standard name of the parameters.
	/// </summary>
	/// <value>
	/// The standard name of the parameters.
	/// </value>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IgnoreDataMember]
	// ReSharper disable once HeapView.CanAvoidClosure
	string ComTypes._CertificateSecurityParameters.StandardName
	{
		// Forwards to the base _Parameters implementation, so both interfaces read and write one
		// stored name.
		get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
		set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
	}

	#endregion

#pragma warning disable CA1062 // Validate arguments of public methods
#pragma warning disable CA1508 // Avoid dead conditional code
	/// <summary>
	/// Determines whether the specified <see cref="CertificateSecurityParameters"/> is equal to the
	/// current <see cref="CertificateSecurityParameters"/>.
	/// </summary>
	/// <param name="other">
	/// The <see cref="CertificateSecurityParameters"/> to compare with the current
	/// <see cref="CertificateSecurityParameters"/>.
	/// </param>
	/// <returns>
	/// <c>true</c> if the specified <see cref="CertificateSecurityParameters"/> is equal to the
	/// current <see cref="CertificateSecurityParameters"/>; otherwise, <c>false</c>.
	/// </returns>
	protected bool Equals([NotNull] CertificateSecurityParameters other)
	{
		// Reached from Equals(object) only after the null and type checks. A direct call with null
		// throws instead of returning false.
		Always.RequiresNotNull(other, nameof(other));

		// The static object.Equals is used for the nested fields, so a null on either side yields
		// false rather than an exception.
		return base.Equals(other)
			&& other is not null && Equals(this._interactionCertificateSecurityParameters, other._interactionCertificateSecurityParameters)
			&& other is not null && Equals(this._staticCertificateSecurityParameters, other._staticCertificateSecurityParameters)
			&& AllowHandler == other.AllowHandler
			&& AllowInteraction == other.AllowInteraction
			&& AllowStatic == other.AllowStatic;
	}
#pragma warning restore CA1508 // Avoid dead conditional code
#pragma warning restore CA1062 // Validate arguments of public methods

	#region Private methods

	/// <summary>
	/// Creates a deep clone of this instance.
	/// </summary>
	[NotNull]
	private CertificateSecurityParameters DeepClone()
	{
		// Goes through the copy constructor, so the clone gets its own static parameters object.
		return new CertificateSecurityParameters(this);
	}

#pragma warning disable IDE0060 // Remove unused parameter
#pragma warning disable CA1822 // Mark members as static
	/// <summary>
	/// Checks class invariant.
	/// </summary>
	// ReSharper disable once UnusedParameter.Local
	// ReSharper disable once UnusedMember.Local
	// ncrunch: no coverage start
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
#pragma warning restore CA1822 // Mark members as static
#pragma warning restore IDE0060 // Remove unused parameter
	// ncrunch: no coverage end

	#endregion
}
