namespace BriviNex.BaseLib.Security;

using System.Linq;
using BaseLib.Extensions.Internal;
using Collections.Generic;
using Collections.Generic.Extensions;
using Collections.Generic.Internal.Extensions;
using CommandLine.Extensions;
using Runtime.Serialization.Extensions;

/// <summary>
/// Static certificate security parameters.
/// </summary>
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._StaticCertificateSecurityParameters))]
[CLSCompliant(true)]
[Guid("9CEF45F1-13A8-465A-85AF-9D7E2A4C5D3F")]
[Serializable]
[Description("Contains parameters that define the certificate security statically.")]
[DisplayName("Static Certificate Security Parameters")]
[Testing.Instances(typeof(StaticCertificateSecurityParameters))]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class StaticCertificateSecurityParameters :
	Parameters, ComTypes._StaticCertificateSecurityParameters
{
	/// <summary>
	/// Field for <see cref="LocalCertificateQueries"/> property.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	[ItemNotNull]
	private CertificateQueryCollection _localCertificateQueries = [];

	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="StaticCertificateSecurityParameters"/> class.
	/// </summary>
	public StaticCertificateSecurityParameters()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="StaticCertificateSecurityParameters"/> class.
	/// </summary>
	/// <param name="localCertificateQuery">
	/// Query to select a local certificate.
	/// </param>
	public StaticCertificateSecurityParameters([NotNull] CertificateQuery localCertificateQuery)
	{
		// The query is added to the collection already created by the field initializer. A null
		// query throws before anything is added.
		Always.RequiresNotNull(localCertificateQuery, nameof(localCertificateQuery));

		this._localCertificateQueries.Add(localCertificateQuery);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="StaticCertificateSecurityParameters"/> class.
	/// </summary>
	/// <param name="localCertificateQueries">
	/// Queries to select local certificates.
	/// </param>
	public StaticCertificateSecurityParameters([NotNull] IEnumerable<CertificateQuery> localCertificateQueries)
	{
		Always.RequiresNotNull(localCertificateQueries, nameof(localCertificateQueries));

		// Items are appended in enumeration order. The sequence is enumerated once, and duplicates
		// are kept.
		this._localCertificateQueries.AddRange(localCertificateQueries);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="StaticCertificateSecurityParameters"/> class
	/// based on another, specified instance.
	/// </summary>
	/// <param name="staticCertificateSecurityParameters">
	/// Instance of <see cref="StaticCertificateSecurityParameters"/> to copy the values from.
	/// </param>
	public StaticCertificateSecurityParameters(
		[NotNull] StaticCertificateSecurityParameters staticCertificateSecurityParameters)
		: base(Always.PassThroughNonNull(staticCertificateSecurityParameters, nameof(staticCertificateSecurityParameters)))
	{
		// Each query is cloned with TypedClone, so the new collection shares no query objects with
		// the source. Order is preserved, which matters because equality uses SequenceEqual.
		this._localCertificateQueries =
			new CertificateQueryCollection(
				staticCertificateSecurityParameters.LocalCertificateQueries.Select(query => query.TypedClone()));
		// The policy is copied as well, so changing it on one instance does not affect the other.
		this._remoteCertificateAcceptancePolicy =
			new CertificateAcceptancePolicy(staticCertificateSecurityParameters._remoteCertificateAcceptancePolicy);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="StaticCertificateSecurityParameters"/> class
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
	protected StaticCertificateSecurityParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		// The key spelling must match the one used in GetObjectData exactly. The two names differ
		// from the property name, and a mismatch throws SerializationException on read.
		this._localCertificateQueries = info.GetObjectNotNull<CertificateQueryCollection>("LocalCertificatesQueries");
		this._remoteCertificateAcceptancePolicy =
			info.GetObjectNotNull<CertificateAcceptancePolicy>("RemoteCertificateAcceptancePolicy");
	}
	#endregion

	/// <summary>
	/// Default value of this type. Used e.g. as a default value for corresponding DependencyProperty.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static StaticCertificateSecurityParameters Default => new();

	/// <summary>
	/// Indicates whether the values of two specified <see cref="StaticCertificateSecurityParameters"/>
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
	public static bool operator ==([CanBeNull] StaticCertificateSecurityParameters left, [CanBeNull] StaticCertificateSecurityParameters right)
	{
		// Null-tolerant on both sides, and value-based through the overridden Equals.
		return object.Equals(left, right);
	}

	/// <summary>
	/// Indicates whether the values of two specified <see cref="StaticCertificateSecurityParameters"/>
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
	public static bool operator !=([CanBeNull] StaticCertificateSecurityParameters left, [CanBeNull] StaticCertificateSecurityParameters right)
	{
		return !object.Equals(left, right);
	}

	#region LocalCertificateQueries property

	/// <summary>
	/// Gets or sets queries for supplying local certificates.
	/// </summary>
	/// <!-- @@@Property Description-Snippet -->
	/// <remarks>
	/// <para>
	/// Example: [].
	/// </para>
	/// </remarks>
	/// <!-- @@@DependencyXxx.ResetXxx Description-Snippet -->
	/// <!-- @@@DependencyXxx.ShouldSerializeXxx Description-Snippet -->
	[Description("Specifies queries for supplying local certificates.")]
	[DisplayName("Local Certificate Queries")]
	[ItemNotNull]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[Testing.PropertyBehavior(hasSecondValue: true)]
	public CertificateQueryCollection LocalCertificateQueries
	{
		get => this._localCertificateQueries;
		// Rejects a null collection and also a collection that contains null, which keeps the
		// ItemNotNull rule on the field.
		set => this._localCertificateQueries = Always.PassThroughAllNonNull(value, nameof(value));
	}

#pragma warning disable CA1822 // Mark members as static
	/// <summary>
	/// Resets <see cref="LocalCertificateQueries"/>.
	/// </summary>
	private void ResetLocalCertificateQueries()
	{
		// Clears the existing collection in place instead of replacing it. Any other holder of the
		// same collection reference sees it emptied.
		LocalCertificateQueries.Clear();
	}

	/// <summary>
	/// Returns <c>true</c> if the current value of the
	/// <see cref="LocalCertificateQueries"/> differs from default, meaning it should be serialized.
	/// </summary>
	private bool ShouldSerializeLocalCertificateQueries()
	{
		// The default is an empty collection, so "differs from default" reduces to a non-zero
		// count.
		return LocalCertificateQueries.Count != 0;
	}
#pragma warning restore CA1822 // Mark members as static
	#endregion


	#region RemoteCertificateAcceptancePolicy property

	/// <summary>
	/// Gets or sets criteria for accepting remote certificates.
	/// </summary>
	/// <!-- @@@Property Description-Snippet -->
	/// <remarks>
	/// <para>
	/// Example: <see cref="CertificateAcceptancePolicy"/> with defaults.
	/// </para>
	/// </remarks>
	/// <!-- @@@DependencyXxx.ResetXxx Description-Snippet -->
	/// <!-- @@@DependencyXxx.ShouldSerializeXxx Description-Snippet -->
	[Description("Specifies criteria for accepting remote certificates.")]
	[DisplayName("Remote Certificate Acceptance Policy")]
	[Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[Testing.PropertyBehavior(hasSecondValue: true)]
	public CertificateAcceptancePolicy RemoteCertificateAcceptancePolicy
	{
		get => _remoteCertificateAcceptancePolicy;
		// Null is rejected, so Equals can call methods on the field without a null guard.
		set => _remoteCertificateAcceptancePolicy = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// Field for <see cref="RemoteCertificateAcceptancePolicy"/> property.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private CertificateAcceptancePolicy _remoteCertificateAcceptancePolicy = new();

	/// <summary>
	/// Resets <see cref="RemoteCertificateAcceptancePolicy"/>.
	/// </summary>
	private void ResetRemoteCertificateAcceptancePolicy()
	{
		// Replaces the policy object rather than editing it, so a reference held elsewhere keeps
		// its old values.
		RemoteCertificateAcceptancePolicy = CertificateAcceptancePolicy.Default;
	}

	/// <summary>
	/// Returns <c>true</c> if the current value of the
	/// <see cref="RemoteCertificateAcceptancePolicy"/> differs from default, meaning it should be serialized.
	/// </summary>
	private bool ShouldSerializeRemoteCertificateAcceptancePolicy()
	{
		// Relies on the policy's != operator, so this is a value comparison only if that type
		// defines one.
		return RemoteCertificateAcceptancePolicy != CertificateAcceptancePolicy.Default;
	}
	#endregion

	/// <summary>
	/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
	/// </summary>
	/// <param name="obj">
	///     The <see cref="Object"/> to compare with the current <see cref="Object"/>.
	/// </param>
	/// <returns>
	///     <c>true</c> if the specified Object is equal to the current Object; otherwise, <c>false</c>.
	/// </returns>
	public override bool Equals(object obj)
	{
		// Same contract as the outer class: null is never equal, and only an exact type match is
		// compared by value.
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((StaticCertificateSecurityParameters) obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode()
	{
		// Combines the base hash with an order-sensitive element hash of the queries. Two
		// instances that are equal under SequenceEqual thus get the same query contribution.
		return base.GetHashCode() * 397 ^ this._localCertificateQueries.HashCodeOfElements();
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
		// Delegates to the copy constructor, so the clone holds cloned queries and a copied
		// policy.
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

		// The base data is written first. The keys below are the ones read by the deserializing
		// constructor.
		base.GetObjectData(info, context);
		info.AddValue("LocalCertificatesQueries", this._localCertificateQueries);
		info.AddValue("RemoteCertificateAcceptancePolicy", this._remoteCertificateAcceptancePolicy);
	}
#pragma warning restore RS0016

	#region _StaticCertificateSecurityParameters implementation

	/// <summary>
	/// String that represents the current object.
	/// </summary>
	/// <value>
	/// String that represents the current object.
	/// </value>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string ComTypes._StaticCertificateSecurityParameters.DisplayString => ToString();

	/// <summary>
	/// Type of the instance.
	/// </summary>
	/// <returns>
	/// Type of the instance.
	/// </returns>
	Type ComTypes._StaticCertificateSecurityParameters.GetType()
	{
		// Binds to object.GetType inside the class, so it does not recurse into this explicit
		// member.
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
	string ComTypes._StaticCertificateSecurityParameters.StandardName
	{
		// Forwards to the base _Parameters member, so both interfaces share one stored name.
		get { return ((BaseLib.ComTypes._Parameters)this).StandardName; }
		set { ((BaseLib.ComTypes._Parameters)this).StandardName = value; }
	}

	#endregion

#pragma warning disable CA1062 // Validate arguments of public methods
#pragma warning disable CA1508 // Avoid dead conditional code
	/// <summary>
	/// Determines whether the specified <see cref="StaticCertificateSecurityParameters"/> is equal to the
	/// current <see cref="StaticCertificateSecurityParameters"/>.
	/// </summary>
	/// <param name="other">
	/// The <see cref="StaticCertificateSecurityParameters"/> to compare with the current
	/// <see cref="StaticCertificateSecurityParameters"/>.
	/// </param>
	/// <returns>
	/// <c>true</c> if the specified <see cref="StaticCertificateSecurityParameters"/> is equal to the
	/// current <see cref="StaticCertificateSecurityParameters"/>; otherwise, <c>false</c>.
	/// </returns>
	protected bool Equals([NotNull] StaticCertificateSecurityParameters other)
	{
		Always.RequiresNotNull(other, nameof(other));

		// SequenceEqual is order-sensitive: the same queries in a different order are not equal,
		// and duplicates count.
		return base.Equals(other)
			&& other is not null && this._localCertificateQueries.SequenceEqual(other._localCertificateQueries)
			&& this._remoteCertificateAcceptancePolicy.Equals(other._remoteCertificateAcceptancePolicy);
	}
#pragma warning restore CA1508 // Avoid dead conditional code
#pragma warning restore CA1062 // Validate arguments of public methods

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
	internal void AddToCommandLine([NotNull] CommandLine.IConfigureCommandLineOptions configureCommandLineOptions)
	{
		// These entries only document value syntax for the help output. They register no option
		// and parse nothing.
		configureCommandLineOptions.AddParameter("pkiStoreQuery", @"<storeLocation>\<storeName>?<findType>:<string>");
		configureCommandLineOptions.AddParameter("findType",
			BaseLib.Utilities.Internal.EnumUtilities.NameChoiceSyntaxString(typeof(Cryptography.PkiCertificates.PkiFindType)));
		configureCommandLineOptions.AddParameter("storeLocation",
			BaseLib.Utilities.Internal.EnumUtilities.NameChoiceSyntaxString(typeof(Cryptography.PkiCertificates.PkiStoreLocation)));
		configureCommandLineOptions.AddParameter("storeName",
			BaseLib.Utilities.Internal.EnumUtilities.NameChoiceSyntaxString(typeof(Cryptography.PkiCertificates.PkiStoreName)));

		// Each value becomes one query and is appended to the current collection. Queries set in
		// code are kept and not replaced, and repeating the option adds more queries.
		configureCommandLineOptions.AddMultipleValueOption("LocalCertFile",
			"lcf", "Local certificate from file",
			"string",
			e => LocalCertificateQueries.AddRange(
				e.Select(s => new CertificateQuery(s))));

		// Each value must match the pkiStoreQuery syntax above. A value that ParsePkiStoreQuery
		// rejects fails the whole option.
		configureCommandLineOptions.AddMultipleValueOption("LocalCertPkiStore",
			"lcps", "Local certificate from PKI store",
			"pkiStoreQuery",
			e => LocalCertificateQueries.AddRange(
				e.Select(CertificateQuery.ParsePkiStoreQuery)));

		// The nested wrapper gives the policy's options the prefix "RemotePolicy"/"rp", so their
		// names cannot clash with the local options here.
		RemoteCertificateAcceptancePolicy.AddToCommandLine(
			new CommandLine.NestedConfigureCommandLineOptions(
				configureCommandLineOptions, "RemotePolicy", "rp", "Remote policy: "));
	}
#pragma warning disable RS0016
#pragma warning disable CA1062 // Validate arguments of public methods

	#region Private methods

	/// <summary>
	/// Creates a deep clone of this instance.
	/// </summary>
	[NotNull]
	private StaticCertificateSecurityParameters DeepClone()
	{
		// Goes through the copy constructor, which clones each query instead of sharing it.
		return new StaticCertificateSecurityParameters(this);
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
#pragma warning restore CA1062 // Validate arguments of public methods
#pragma warning restore RS0016
}
