using BriviNex.BaseLib.Runtime.InteropServices.ComTypes;
using BriviNex.BaseLib.Runtime.InteropServices.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Runtime.InteropServices;

/// <summary>
/// Contains parameters that influence instantiation in COM (Component Object Model).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_ComInstantiationParameters))]
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Contains parameters that influence instantiation in COM.")]
[Designable]
[DisplayName("COM Instantiation Parameters")]
[Guid("72D185DE-2D9E-49CC-85BA-28431E66C26B")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class ComInstantiationParameters : Parameters, _ComInstantiationParameters
{
	/// <summary>
	/// The default value of the <see cref="ExecutionContext"/> property: CLSCTX_LOCAL_SERVER (4) and
	/// CLSCTX_REMOTE_SERVER (16).
	/// </summary>
	public const int DefaultExecutionContext = 20;

	/// <summary>
	/// The default value of the <see cref="OverrideDefaultSecurity"/> property.
	/// </summary>
	public const bool DefaultOverrideDefaultSecurity = false;

	/// <summary>
	/// The default value of the <see cref="TurnOffActivationSecurity"/> property.
	/// </summary>
	public const bool DefaultTurnOffActivationSecurity = false;

	#region Construction

	/// <summary>
	/// Creates an instance with default values.
	/// </summary>
	public ComInstantiationParameters()
	{
	}

	/// <summary>
	/// Creates an instance by copying another instance.
	/// </summary>
	public ComInstantiationParameters([NotNull] ComInstantiationParameters comInstantiationParameters)
		: base(Always.PassThroughNonNull(comInstantiationParameters, nameof(comInstantiationParameters)))
	{
		ExecutionContext = comInstantiationParameters.ExecutionContext;
		OverrideDefaultSecurity = comInstantiationParameters.OverrideDefaultSecurity;
		TurnOffActivationSecurity = comInstantiationParameters.TurnOffActivationSecurity;
	}

	private ComInstantiationParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		ExecutionContext = info.GetInt32(nameof(ExecutionContext));
		OverrideDefaultSecurity = info.GetBoolean(nameof(OverrideDefaultSecurity));
		TurnOffActivationSecurity = info.GetBoolean(nameof(TurnOffActivationSecurity));
	}

	#endregion

	/// <summary>
	/// The default parameters. A new instance is returned on every access.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static ComInstantiationParameters Default => new();

	/// <summary>
	/// Determines whether two instances are equal.
	/// </summary>
	public static bool operator ==([CanBeNull] ComInstantiationParameters left, [CanBeNull] ComInstantiationParameters right) =>
		Equals(left, right);

	/// <summary>
	/// Determines whether two instances are not equal.
	/// </summary>
	public static bool operator !=([CanBeNull] ComInstantiationParameters left, [CanBeNull] ComInstantiationParameters right) =>
		!Equals(left, right);

	#region Properties

	/// <summary>
	/// Indicates execution contexts (CLSCTX flags) in which the COM object is to be run.
	/// </summary>
	[DefaultValue(DefaultExecutionContext)]
	[Description("Indicates execution contexts in which the COM object is to be run.")]
	[DisplayName("Execution Context")]
	public int ExecutionContext { get; set; } = DefaultExecutionContext;

	/// <summary>
	/// Override the default activation security for machine remote activations.
	/// </summary>
	[DefaultValue(DefaultOverrideDefaultSecurity)]
	[Description("Override the default activation security for machine remote activations.")]
	[DisplayName("Override Default Security")]
	public bool OverrideDefaultSecurity { get; set; } = DefaultOverrideDefaultSecurity;

	/// <summary>
	/// Indicates that activation security should be turned off when the COM object is created.
	/// </summary>
	[DefaultValue(DefaultTurnOffActivationSecurity)]
	[Description("Indicates that activation security should be turned off when the COM object is created.")]
	[DisplayName("Turn Off Activation Security")]
	public bool TurnOffActivationSecurity { get; set; } = DefaultTurnOffActivationSecurity;

	#endregion

	#region Overrides

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj == null || GetType() != obj.GetType())
			return false;
		var other = (ComInstantiationParameters)obj;
		return base.Equals((Parameters)other)
			&& ExecutionContext == other.ExecutionContext
			&& OverrideDefaultSecurity == other.OverrideDefaultSecurity
			&& TurnOffActivationSecurity == other.TurnOffActivationSecurity;
	}

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode()
	{
		unchecked
		{
			int hashCode = ExecutionContext;
			hashCode = (hashCode * 397) ^ OverrideDefaultSecurity.GetHashCode();
			hashCode = (hashCode * 397) ^ TurnOffActivationSecurity.GetHashCode();
			return hashCode;
		}
	}

	/// <summary>
	/// Returns the values that differ from their defaults, e.g. <c>ExecutionContext=4</c>; an empty string for
	/// default parameters.
	/// </summary>
	public override string ToString()
	{
		var items = new List<string>();
		if (ExecutionContext != DefaultExecutionContext)
			items.Add($"{nameof(ExecutionContext)}={ExecutionContext}");
		if (OverrideDefaultSecurity != DefaultOverrideDefaultSecurity)
			items.Add($"{nameof(OverrideDefaultSecurity)}={OverrideDefaultSecurity}");
		if (TurnOffActivationSecurity != DefaultTurnOffActivationSecurity)
			items.Add($"{nameof(TurnOffActivationSecurity)}={TurnOffActivationSecurity}");
		return string.Join(", ", items);
	}

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	public override object Clone() => new ComInstantiationParameters(this);

	/// <summary>
	/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize this object.
	/// </summary>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));

		base.GetObjectData(info, context);
		info.AddValue(nameof(ExecutionContext), ExecutionContext);
		info.AddValue(nameof(OverrideDefaultSecurity), OverrideDefaultSecurity);
		info.AddValue(nameof(TurnOffActivationSecurity), TurnOffActivationSecurity);
	}

	/// <summary>
	/// Reads the XML elements of this class.
	/// </summary>
	protected override void ReadXmlElement(XmlReader reader)
	{
		base.ReadXmlElement(reader);

		ExecutionContext = reader.ReadElementContentAsIntWithDefault(nameof(ExecutionContext), XmlNs, DefaultExecutionContext);
		OverrideDefaultSecurity = reader.ReadElementContentAsBooleanWithDefault(nameof(OverrideDefaultSecurity), XmlNs,
			DefaultOverrideDefaultSecurity);
		TurnOffActivationSecurity = reader.ReadElementContentAsBooleanWithDefault(nameof(TurnOffActivationSecurity), XmlNs,
			DefaultTurnOffActivationSecurity);
	}

	/// <summary>
	/// Writes the XML elements of this class.
	/// </summary>
	protected override void WriteXmlElement(XmlWriter writer)
	{
		base.WriteXmlElement(writer);

		writer.WriteElementStringAsIntWithDefault(nameof(ExecutionContext), XmlNs, ExecutionContext, DefaultExecutionContext);
		writer.WriteElementStringAsBooleanWithDefault(nameof(OverrideDefaultSecurity), XmlNs, OverrideDefaultSecurity,
			DefaultOverrideDefaultSecurity);
		writer.WriteElementStringAsBooleanWithDefault(nameof(TurnOffActivationSecurity), XmlNs, TurnOffActivationSecurity,
			DefaultTurnOffActivationSecurity);
	}

	#endregion

	#region _ComInstantiationParameters implementation

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	string _ComInstantiationParameters.DisplayString => ToString();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[IgnoreDataMember]
	string _ComInstantiationParameters.StandardName
	{
		get => ((BaseLib.ComTypes._Parameters)this).StandardName;
		set => ((BaseLib.ComTypes._Parameters)this).StandardName = value;
	}

	ComInstantiationParameters _ComInstantiationParameters.OverrideBy(object other)
	{
		Always.RequiresNotNull(other, nameof(other));
		return this.OverrideBy((ComInstantiationParameters)other);
	}

	#endregion

	[NotNull]
	private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);
}
