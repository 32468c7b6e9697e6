using BriviNex.BaseLib.Algorithms.ComTypes;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Algorithms;

/// <summary>
/// Contains parameters for the periodic resolver object.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("A4C7E2F9-1B3D-4E6A-8F05-3D9B7C1E2A64")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_PeriodicResolverParameters))]
[Description("Contains parameters for the periodic resolver object.")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class PeriodicResolverParameters : Parameters, _PeriodicResolverParameters
{
	/// <summary>
	/// Default value of <see cref="SuccessRetrialDelay"/> (one hour), in milliseconds.
	/// </summary>
	public const int DefaultSuccessRetrialDelay = 60 * 60 * 1000;

	/// <summary>
	/// Default value of <see cref="FailureRetrialDelay"/> (one minute), in milliseconds.
	/// </summary>
	public const int DefaultFailureRetrialDelay = 60 * 1000;

	/// <summary>
	/// Default value of <see cref="MaximumWaitDelay"/> (ten seconds), in milliseconds.
	/// </summary>
	public const int DefaultMaximumWaitDelay = 10 * 1000;

	/// <summary>
	/// Initializes a new instance with the default delays.
	/// </summary>
	public PeriodicResolverParameters()
		: this(DefaultSuccessRetrialDelay, DefaultFailureRetrialDelay, DefaultMaximumWaitDelay)
	{
	}

	/// <summary>
	/// Initializes a new instance with the given delays.
	/// </summary>
	/// <param name="successRetrialDelay">Delay before a new resolution attempt after a successful resolution. In milliseconds.</param>
	/// <param name="failureRetrialDelay">Delay before a new resolution attempt after a failed resolution. In milliseconds.</param>
	/// <param name="maximumWaitDelay">Maximum allowed wait time before a resolution attempt. In milliseconds.</param>
	public PeriodicResolverParameters(int successRetrialDelay, int failureRetrialDelay, int maximumWaitDelay)
	{
		SuccessRetrialDelay = successRetrialDelay;
		FailureRetrialDelay = failureRetrialDelay;
		MaximumWaitDelay = maximumWaitDelay;
	}

	/// <summary>
	/// Initializes a new instance with values copied from another instance.
	/// </summary>
	/// <param name="periodicResolverParameters">The instance to copy from.</param>
	public PeriodicResolverParameters([NotNull] PeriodicResolverParameters periodicResolverParameters)
		: base(Always.PassThroughNonNull(periodicResolverParameters, nameof(periodicResolverParameters)))
	{
		SuccessRetrialDelay = periodicResolverParameters.SuccessRetrialDelay;
		FailureRetrialDelay = periodicResolverParameters.FailureRetrialDelay;
		MaximumWaitDelay = periodicResolverParameters.MaximumWaitDelay;
	}

	/// <summary>
	/// Initializes a new instance from serialized data.
	/// </summary>
	protected PeriodicResolverParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		SuccessRetrialDelay = info.GetInt32(nameof(SuccessRetrialDelay));
		FailureRetrialDelay = info.GetInt32(nameof(FailureRetrialDelay));
		MaximumWaitDelay = info.GetInt32(nameof(MaximumWaitDelay));
	}

	/// <summary>
	/// A new instance with the default delays.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public new static PeriodicResolverParameters Default => new PeriodicResolverParameters();

	/// <summary>
	/// Delay before a new resolution attempt after a failed resolution. In milliseconds.
	/// </summary>
	[DefaultValue(DefaultFailureRetrialDelay)]
	public int FailureRetrialDelay { get; set; }

	/// <summary>
	/// Maximum allowed wait time before a resolution attempt. In milliseconds.
	/// </summary>
	[DefaultValue(DefaultMaximumWaitDelay)]
	public int MaximumWaitDelay { get; set; }

	/// <summary>
	/// Delay before a new resolution attempt after a successful resolution. In milliseconds.
	/// </summary>
	[DefaultValue(DefaultSuccessRetrialDelay)]
	public int SuccessRetrialDelay { get; set; }

	/// <inheritdoc />
	public override bool Equals(object obj) =>
		obj is PeriodicResolverParameters other && (other.GetType() == GetType()) && base.Equals(other) &&
		(other.FailureRetrialDelay == FailureRetrialDelay) &&
		(other.MaximumWaitDelay == MaximumWaitDelay) &&
		(other.SuccessRetrialDelay == SuccessRetrialDelay);

	/// <inheritdoc />
	public override int GetHashCode()
	{
		unchecked
		{
			return (((FailureRetrialDelay * 397) ^ MaximumWaitDelay) * 397) ^ SuccessRetrialDelay;
		}
	}

	/// <inheritdoc />
	public override string ToString() =>
		string.Format(CultureInfo.InvariantCulture, "SuccessRetrialDelay={0}, FailureRetrialDelay={1}, MaximumWaitDelay={2}",
			SuccessRetrialDelay, FailureRetrialDelay, MaximumWaitDelay);

	/// <inheritdoc />
	public override object Clone() => new PeriodicResolverParameters(this);

	/// <inheritdoc />
	public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue(nameof(SuccessRetrialDelay), SuccessRetrialDelay);
		info.AddValue(nameof(FailureRetrialDelay), FailureRetrialDelay);
		info.AddValue(nameof(MaximumWaitDelay), MaximumWaitDelay);
	}

	/// <inheritdoc />
	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		base.ReadXmlElement(reader);
		SuccessRetrialDelay = reader.ReadElementContentAsIntWithDefault(nameof(SuccessRetrialDelay), XmlNs, DefaultSuccessRetrialDelay);
		FailureRetrialDelay = reader.ReadElementContentAsIntWithDefault(nameof(FailureRetrialDelay), XmlNs, DefaultFailureRetrialDelay);
		MaximumWaitDelay = reader.ReadElementContentAsIntWithDefault(nameof(MaximumWaitDelay), XmlNs, DefaultMaximumWaitDelay);
	}

	/// <inheritdoc />
	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		base.WriteXmlElement(writer);
		writer.WriteElementStringAsIntWithDefault(nameof(SuccessRetrialDelay), XmlNs, SuccessRetrialDelay, DefaultSuccessRetrialDelay);
		writer.WriteElementStringAsIntWithDefault(nameof(FailureRetrialDelay), XmlNs, FailureRetrialDelay, DefaultFailureRetrialDelay);
		writer.WriteElementStringAsIntWithDefault(nameof(MaximumWaitDelay), XmlNs, MaximumWaitDelay, DefaultMaximumWaitDelay);
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace<PeriodicResolverParameters>(this);

	string _PeriodicResolverParameters.DisplayString => ToString();

	string _PeriodicResolverParameters.StandardName
	{
		get => StandardName;
		set => StandardName = value ?? "";
	}

	Type _PeriodicResolverParameters.GetType() => GetType();
}
