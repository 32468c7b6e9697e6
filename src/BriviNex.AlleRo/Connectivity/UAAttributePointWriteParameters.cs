// Parameters of writing to an OPC UA attribute point, as UAPointWriter, the write point service and
// UAConnectivityConfiguration use them.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity;

/// <summary>
/// Parameters for writing to OPC UA attribute points.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Parameters for writing to OPC UA attribute points.")]
[DisplayName("OPC-UA Attribute Point Write Parameters")]
[TypeConverter(typeof(UAAttributePointWriteParametersTypeConverter))]
[BriviNex.BaseLib.Annotations.ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointWriteParametersControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class UAAttributePointWriteParameters : Parameters
{
	/// <summary>Default value of the <see cref="ValueOnly"/> property.</summary>
	public const bool DefaultValueOnly = true;

	#region Construction

	/// <summary>
	/// Initializes a new instance with default values.
	/// </summary>
	public UAAttributePointWriteParameters()
	{
	}

	/// <summary>
	/// Initializes a new instance as a copy of another instance.
	/// </summary>
	public UAAttributePointWriteParameters([NotNull] UAAttributePointWriteParameters parameters)
		: base(Always.PassThroughNonNull(parameters, nameof(parameters)))
	{
		ValueOnly = parameters.ValueOnly;
		ValueType = parameters.ValueType;
	}

	private UAAttributePointWriteParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		ValueOnly = info.GetBoolean(nameof(ValueOnly));
		var valueTypeName = info.GetString(nameof(ValueType));
		ValueType = string.IsNullOrEmpty(valueTypeName) ? null : Type.GetType(valueTypeName);
	}

	#endregion

	#region Properties

	/// <summary>
	/// Determines whether only the value part will be written (with no status code and timestamps).
	/// </summary>
	[DefaultValue(DefaultValueOnly)]
	[Description("Determines whether only the value part will be written.")]
	[DisplayName("Value Only")]
	[PropertyBehavior(true)]
	public bool ValueOnly { get; set; } = DefaultValueOnly;

	/// <summary>
	/// The type of the value written (when writing the value only); <see langword="null"/> lets the client determine it.
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("The type of the value written; none lets the client determine it.")]
	[DisplayName("Value Type")]
	[PropertyBehavior(true)]
	public Type ValueType { get; set; }

	#endregion

	#region Equality

	public static bool operator ==([CanBeNull] UAAttributePointWriteParameters left, [CanBeNull] UAAttributePointWriteParameters right)
	{
		return Equals(left, right);
	}

	public static bool operator !=([CanBeNull] UAAttributePointWriteParameters left, [CanBeNull] UAAttributePointWriteParameters right)
	{
		return !Equals(left, right);
	}

	public override bool Equals([CanBeNull] object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		var other = (UAAttributePointWriteParameters)obj;
		return base.Equals(other) && ValueOnly == other.ValueOnly && ValueType == other.ValueType;
	}

	public override int GetHashCode()
	{
		return base.GetHashCode() ^ ValueOnly.GetHashCode();
	}

	#endregion

	#region Overrides

	public override object Clone()
	{
		return new UAAttributePointWriteParameters(this);
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue(nameof(ValueOnly), ValueOnly);
		info.AddValue(nameof(ValueType), ValueType?.AssemblyQualifiedName ?? "");
	}

	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		base.ReadXmlElement(reader);
		ValueOnly = reader.ReadElementContentAsBooleanWithDefault(nameof(ValueOnly), XmlNs, DefaultValueOnly);
		var valueTypeName = reader.ReadElementContentAsStringWithDefault(nameof(ValueType), XmlNs, "");
		ValueType = valueTypeName.Length == 0 ? null : Type.GetType(valueTypeName);
	}

	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		base.WriteXmlElement(writer);
		writer.WriteElementStringAsBooleanWithDefault(nameof(ValueOnly), XmlNs, ValueOnly, DefaultValueOnly);
		writer.WriteElementStringWithDefault(nameof(ValueType), XmlNs, ValueType?.AssemblyQualifiedName ?? "", "");
	}

	#endregion

	[NotNull]
	private string XmlNs => "http://schemas.datacontract.org/2004/07/" + typeof(UAAttributePointWriteParameters).Namespace;
}
