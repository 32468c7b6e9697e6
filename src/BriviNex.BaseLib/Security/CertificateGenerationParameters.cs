namespace BriviNex.BaseLib.Security;

using Runtime.Serialization.Extensions;
using Testing;
using BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Contains parameters that determine how certificates are generated.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[Serializable]
[Description("Contains parameters that determine how certificates are generated.")]
[DisplayName("Certificate Generation Parameters")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class CertificateGenerationParameters : Parameters
{
	#region Construction

	/// <summary>
	/// The default validity period of generated certificates, in months.
	/// </summary>
	public const int DefaultValidityPeriodInMonths = 60;

	/// <summary>
	/// The default minimum key size for RSA. Zero means that the default of the certificate generator is used.
	/// </summary>
	public const int DefaultMinimumKeySizeForRsa = 0;

	/// <summary>
	/// Initializes a new instance of the <see cref="CertificateGenerationParameters"/> class, with default values.
	/// </summary>
	public CertificateGenerationParameters()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="CertificateGenerationParameters"/> class based on another,
	/// specified instance.
	/// </summary>
	/// <param name="certificateGenerationParameters">The instance to copy the values from.</param>
	public CertificateGenerationParameters([NotNull] CertificateGenerationParameters certificateGenerationParameters)
		: base(Always.PassThroughNonNull(certificateGenerationParameters, nameof(certificateGenerationParameters)))
	{
		AllowUserInteraction = certificateGenerationParameters.AllowUserInteraction;
		MinimumKeySizeForRsa = certificateGenerationParameters.MinimumKeySizeForRsa;
		ValidityPeriodInMonths = certificateGenerationParameters.ValidityPeriodInMonths;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="CertificateGenerationParameters"/> class with serialized data.
	/// </summary>
	protected CertificateGenerationParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		AllowUserInteraction = info.GetBoolean(nameof(AllowUserInteraction));
		MinimumKeySizeForRsa = info.GetInt32(nameof(MinimumKeySizeForRsa));
		ValidityPeriodInMonths = info.GetInt32(nameof(ValidityPeriodInMonths));
	}

	#endregion

	#region Public properties and operators

	/// <summary>
	/// A new instance with default values.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public new static CertificateGenerationParameters Default => new CertificateGenerationParameters();

	/// <summary>
	/// Determines whether the interaction with the user is allowed when the certificate is generated or checked.
	/// </summary>
	[DefaultValue(true)]
	[Description("Determines whether the interaction with the user is allowed when the certificate is generated or checked.")]
	[DisplayName("Allow User Interaction")]
	public bool AllowUserInteraction { get; set; } = true;

	/// <summary>
	/// The minimum size of RSA keys, in bits. Zero means that the default of the certificate generator is used.
	/// </summary>
	[DefaultValue(DefaultMinimumKeySizeForRsa)]
	[Description("The minimum size of RSA keys, in bits. Zero means that the default of the certificate generator is used.")]
	[DisplayName("Minimum Key Size for RSA")]
	[WellKnownValue(1024)]
	[WellKnownValue(2048)]
	[WellKnownValue(3072)]
	[WellKnownValue(4096)]
	public int MinimumKeySizeForRsa
	{
		get => _minimumKeySizeForRsa;
		set
		{
			if (value < 0)
				throw new ArgumentOutOfRangeException(nameof(value), value, "The minimum key size must not be negative.");
			_minimumKeySizeForRsa = value;
		}
	}

	/// <summary>
	/// The period for which generated certificates are valid, in months.
	/// </summary>
	[DefaultValue(DefaultValidityPeriodInMonths)]
	[Description("The period for which generated certificates are valid, in months.")]
	[DisplayName("Validity Period in Months")]
	[WellKnownValue(12)]
	[WellKnownValue(24)]
	[WellKnownValue(36)]
	[WellKnownValue(60)]
	[WellKnownValue(120)]
	[WellKnownValue(240)]
	public int ValidityPeriodInMonths
	{
		get => _validityPeriodInMonths;
		set
		{
			if (value <= 0)
				throw new ArgumentOutOfRangeException(nameof(value), value, "The validity period must be positive.");
			_validityPeriodInMonths = value;
		}
	}

	/// <summary>
	/// Equality operator.
	/// </summary>
	public static bool operator ==([CanBeNull] CertificateGenerationParameters left, [CanBeNull] CertificateGenerationParameters right) =>
		Equals(left, right);

	/// <summary>
	/// Non-equality operator.
	/// </summary>
	public static bool operator !=([CanBeNull] CertificateGenerationParameters left, [CanBeNull] CertificateGenerationParameters right) =>
		!Equals(left, right);

	#endregion

	#region Public methods

	/// <summary>
	/// Gets the lifetime, in months, of a certificate generated at the given time. The validity period is shortened
	/// where it would end beyond the largest date that can be represented.
	/// </summary>
	/// <param name="startTime">The time at which the certificate becomes valid.</param>
	public int GetLifetimeInMonthsFrom(DateTime startTime)
	{
		int maximumMonths = (DateTime.MaxValue.Year - startTime.Year) * 12 + (DateTime.MaxValue.Month - startTime.Month);
		return Math.Min(ValidityPeriodInMonths, maximumMonths);
	}

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((CertificateGenerationParameters) obj);
	}

	/// <summary>
	/// Returns the hash code for this instance.
	/// </summary>
	public override int GetHashCode() => HashCode.Combine(base.GetHashCode(), MinimumKeySizeForRsa, ValidityPeriodInMonths);

	/// <summary>
	/// Returns a string that represents the current object.
	/// </summary>
	public override string ToString() =>
		$"{ValidityPeriodInMonths} months, minimum RSA key size {MinimumKeySizeForRsa}" + (AllowUserInteraction ? "" : ", no user interaction");

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new CertificateGenerationParameters(this);

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the object.
	/// </summary>
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue(nameof(AllowUserInteraction), AllowUserInteraction);
		info.AddValue(nameof(MinimumKeySizeForRsa), MinimumKeySizeForRsa);
		info.AddValue(nameof(ValidityPeriodInMonths), ValidityPeriodInMonths);
	}

	#endregion

	#region Protected methods

	/// <summary>
	/// Determines whether this instance and another instance have the same values.
	/// </summary>
	protected bool Equals([NotNull] CertificateGenerationParameters other)
	{
		Always.RequiresNotNull(other, nameof(other));
		return base.Equals(other)
		       && AllowUserInteraction == other.AllowUserInteraction
		       && MinimumKeySizeForRsa == other.MinimumKeySizeForRsa
		       && ValidityPeriodInMonths == other.ValidityPeriodInMonths;
	}

	/// <summary>
	/// Reads the elements of this class from the XML reader.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		base.ReadXmlElement(reader);
		AllowUserInteraction = reader.ReadElementContentAsBooleanWithDefault(nameof(AllowUserInteraction), XmlNs, true);
		MinimumKeySizeForRsa = reader.ReadElementContentAsIntWithDefault(nameof(MinimumKeySizeForRsa), XmlNs, DefaultMinimumKeySizeForRsa);
		ValidityPeriodInMonths = reader.ReadElementContentAsIntWithDefault(nameof(ValidityPeriodInMonths), XmlNs, DefaultValidityPeriodInMonths);
	}

	/// <summary>
	/// Writes the elements of this class into the XML writer.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		base.WriteXmlElement(writer);
		writer.WriteElementStringAsBooleanWithDefault(nameof(AllowUserInteraction), XmlNs, AllowUserInteraction, true);
		writer.WriteElementStringAsIntWithDefault(nameof(MinimumKeySizeForRsa), XmlNs, MinimumKeySizeForRsa, DefaultMinimumKeySizeForRsa);
		writer.WriteElementStringAsIntWithDefault(nameof(ValidityPeriodInMonths), XmlNs, ValidityPeriodInMonths, DefaultValidityPeriodInMonths);
	}

	#endregion

	#region Private members

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<CertificateGenerationParameters>(this);

	private int _minimumKeySizeForRsa = DefaultMinimumKeySizeForRsa;

	private int _validityPeriodInMonths = DefaultValidityPeriodInMonths;

	#endregion
}
