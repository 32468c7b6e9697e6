using BriviNex.BaseLib.CommandLine.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// Contains parameters that determine which certificates are accepted.
/// </summary>
[Serializable]
[ComVisible(true)]
[ClassInterface(ClassInterfaceType.None)]
[CLSCompliant(true)]
[Guid("E115752C-CA16-4BED-851E-CAA3CB8E62DA")]
[Description("Contains parameters that determine which certificates are accepted.")]
[DisplayName("Certificate Acceptance Policy")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Designable]
public class CertificateAcceptancePolicy : Parameters, ComTypes._CertificateAcceptancePolicy
{
	#region Construction

	/// <summary>
	/// The default value of the <see cref="AcceptAnyCertificate"/> property.
	/// </summary>
	public const bool DefaultAcceptAnyCertificate = false;

	/// <summary>
	/// Creates a policy with default values.
	/// </summary>
	public CertificateAcceptancePolicy()
	{
	}

	/// <summary>
	/// Creates a policy by copying another policy.
	/// </summary>
	/// <param name="certificateAcceptancePolicy">The policy to copy.</param>
	public CertificateAcceptancePolicy([NotNull] CertificateAcceptancePolicy certificateAcceptancePolicy)
		: base(Always.PassThroughNonNull(certificateAcceptancePolicy, nameof(certificateAcceptancePolicy)))
	{
		AcceptAnyCertificate = certificateAcceptancePolicy.AcceptAnyCertificate;
	}

	/// <summary>
	/// Creates a policy from serialized data.
	/// </summary>
	protected CertificateAcceptancePolicy([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		AcceptAnyCertificate = info.GetBoolean("AcceptAnyCertificate");
	}

	#endregion

	/// <summary>
	/// The default policy. A new instance is returned on every access.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static CertificateAcceptancePolicy Default => new();

	/// <summary>
	/// Determines whether two policies are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] CertificateAcceptancePolicy left, [CanBeNull] CertificateAcceptancePolicy right) =>
		Equals(left, right);

	/// <summary>
	/// Determines whether two policies are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] CertificateAcceptancePolicy left, [CanBeNull] CertificateAcceptancePolicy right) =>
		!Equals(left, right);

	/// <summary>
	/// If true, any certificate will be accepted. If false, certificate validation will determine
	/// whether to accept the certificate.
	/// </summary>
	[Category("Fallback")]
	[DefaultValue(DefaultAcceptAnyCertificate)]
	[Description("Determines whether any certificate will be accepted, even if a certificate validation error occurs.")]
	[DisplayName("Accept Any Certificate")]
	public bool AcceptAnyCertificate { get; set; } = DefaultAcceptAnyCertificate;

	/// <summary>
	/// Adds the corresponding settings to a hierarchy of command-line options.
	/// </summary>
	/// <param name="configureCommandLineOptions">Target to add the settings to.</param>
	public void AddToCommandLine([NotNull] CommandLine.IConfigureCommandLineOptions configureCommandLineOptions)
	{
		Always.RequiresNotNull(configureCommandLineOptions, nameof(configureCommandLineOptions));

		configureCommandLineOptions.AddSingleValueOption(
			"AcceptAnyCertificate", "aac",
			$"Accept any certificate (default {AcceptAnyCertificate})", "bool",
			s => AcceptAnyCertificate = bool.Parse(s));
	}

	#region Overrides

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		return Equals((CertificateAcceptancePolicy)obj);
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			return (base.GetHashCode() * 397) ^ AcceptAnyCertificate.GetHashCode();
		}
	}

	/// <summary>
	/// Returns a string that represents the policy.
	/// </summary>
	public override string ToString() => AcceptAnyCertificate ? "(AcceptAnyCertificate)" : base.ToString();

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new CertificateAcceptancePolicy(this);

	string ComTypes._CertificateAcceptancePolicy.DisplayString => ToString();

	Type ComTypes._CertificateAcceptancePolicy.GetType() => GetType();

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue("AcceptAnyCertificate", AcceptAnyCertificate);
	}

	/// <summary>
	/// Reads the XML elements of this class.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);

		AcceptAnyCertificate = reader.ReadElementContentAsBooleanWithDefault("AcceptAnyCertificate", XmlNs, DefaultAcceptAnyCertificate);
	}

	/// <summary>
	/// Writes the XML elements of this class.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		writer.WriteElementStringAsBooleanWithDefault("AcceptAnyCertificate", XmlNs, AcceptAnyCertificate, DefaultAcceptAnyCertificate);
	}

	#endregion

	/// <summary>
	/// Determines whether the specified policy is equal to the current one.
	/// </summary>
	protected bool Equals([NotNull] CertificateAcceptancePolicy other)
	{
		Always.RequiresNotNull(other, nameof(other));

		return base.Equals(other) && AcceptAnyCertificate == other.AcceptAnyCertificate;
	}

	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<CertificateAcceptancePolicy>(this);
}
