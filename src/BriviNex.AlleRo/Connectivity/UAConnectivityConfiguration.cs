// Configuration data of UAConnectivityCore: the client selector parameters, the application parameters and the templates of
// new attribute point parameters.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Connectivity;

/// <summary>
/// Configuration data for UAConnectivityCore.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Configuration data for UAConnectivityCore.")]
[Designable]
[DisplayName("OPC-UA Connectivity Configuration")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UAConnectivityConfiguration :
	SelectorConfiguration<EasyUAClientSharedParameters, EasyUAClientAdaptableParameters, EasyUAClientInstanceParameters>
{
	#region Construction

	/// <summary>
	/// Initializes a new instance of the class with default parameters.
	/// </summary>
	public UAConnectivityConfiguration()
		: this(new EasyUAClientSharedParameters(), new EasyUAClientAdaptableParameters(), new EasyUAClientInstanceParameters())
	{
	}

	/// <summary>
	/// Initializes a new instance of the class, copying values from another instance.
	/// </summary>
	public UAConnectivityConfiguration([NotNull] UAConnectivityConfiguration connectivityConfiguration)
		: base(Always.PassThroughNonNull(connectivityConfiguration, nameof(connectivityConfiguration)))
	{
		ApplicationParameters = connectivityConfiguration.ApplicationParameters;
		AttributeReadParametersTemplate = new UAAttributePointReadParameters(connectivityConfiguration.AttributeReadParametersTemplate);
		AttributeSubscribeParametersTemplate = new UAAttributePointSubscribeParameters(connectivityConfiguration.AttributeSubscribeParametersTemplate);
		AttributeWriteParametersTemplate = new UAAttributePointWriteParameters(connectivityConfiguration.AttributeWriteParametersTemplate);
	}

	/// <summary>
	/// Initializes a new instance of the class with the given client selector parameters.
	/// </summary>
	public UAConnectivityConfiguration([NotNull] EasyUAClientSharedParameters sharedParameters,
		[NotNull] EasyUAClientAdaptableParameters isolatedParameters, [NotNull] EasyUAClientInstanceParameters instanceParameters)
		: base(Always.PassThroughNonNull(sharedParameters, nameof(sharedParameters)),
			Always.PassThroughNonNull(isolatedParameters, nameof(isolatedParameters)),
			Always.PassThroughNonNull(instanceParameters, nameof(instanceParameters)))
	{
	}

	private UAConnectivityConfiguration([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		ApplicationParameters = info.GetObjectNotNull<UAClientServerApplicationParameters>(nameof(ApplicationParameters));
		AttributeReadParametersTemplate = info.GetObjectNotNull<UAAttributePointReadParameters>(nameof(AttributeReadParametersTemplate));
		AttributeSubscribeParametersTemplate = info.GetObjectNotNull<UAAttributePointSubscribeParameters>(nameof(AttributeSubscribeParametersTemplate));
		AttributeWriteParametersTemplate = info.GetObjectNotNull<UAAttributePointWriteParameters>(nameof(AttributeWriteParametersTemplate));
	}

	#endregion

	#region Default

	/// <summary>The default application parameters (those of a client/server application that nothing has configured).</summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static UAClientServerApplicationParameters DefaultApplicationParameters => UAClientServerApplicationParameters.Default;

	/// <summary>The default template of attribute read parameters.</summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static UAAttributePointReadParameters DefaultAttributeReadParametersTemplate => new();

	/// <summary>The default template of attribute subscribe parameters.</summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static UAAttributePointSubscribeParameters DefaultAttributeSubscribeParametersTemplate => new();

	/// <summary>The default template of attribute write parameters.</summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static UAAttributePointWriteParameters DefaultAttributeWriteParametersTemplate => new();

	#endregion

	#region Properties

	/// <summary>
	/// Contains parameters that define the OPC UA application and its behavior.
	/// </summary>
	[NotNull]
	[Description("Contains parameters that define the OPC UA application and its behavior.")]
	[PropertyBehavior(true)]
	public UAClientServerApplicationParameters ApplicationParameters
	{
		get => _applicationParameters;
		set => _applicationParameters = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// Template for OPC attribute read parameters in newly added bindings.
	/// </summary>
	[NotNull]
	[Description("Template for OPC attribute read parameters in newly added bindings.")]
	[PropertyBehavior(true)]
	public UAAttributePointReadParameters AttributeReadParametersTemplate
	{
		get => _attributeReadParametersTemplate;
		set => _attributeReadParametersTemplate = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// Template for OPC attribute subscribe parameters in newly added bindings.
	/// </summary>
	[NotNull]
	[Description("Template for OPC attribute subscribe parameters in newly added bindings.")]
	[PropertyBehavior(true)]
	public UAAttributePointSubscribeParameters AttributeSubscribeParametersTemplate
	{
		get => _attributeSubscribeParametersTemplate;
		set => _attributeSubscribeParametersTemplate = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// Template for OPC attribute write parameters in newly added bindings.
	/// </summary>
	[NotNull]
	[Description("Template for OPC attribute write parameters in newly added bindings.")]
	[PropertyBehavior(true)]
	public UAAttributePointWriteParameters AttributeWriteParametersTemplate
	{
		get => _attributeWriteParametersTemplate;
		set => _attributeWriteParametersTemplate = Always.PassThroughNonNull(value, nameof(value));
	}

	#endregion

	#region Operators

	public static bool operator ==([CanBeNull] UAConnectivityConfiguration left, [CanBeNull] UAConnectivityConfiguration right)
	{
		return Equals(left, right);
	}

	public static bool operator !=([CanBeNull] UAConnectivityConfiguration left, [CanBeNull] UAConnectivityConfiguration right)
	{
		return !Equals(left, right);
	}

	#endregion

	#region Overrides

	public override bool Equals([CanBeNull] object obj)
	{
		if (obj is null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		if (obj.GetType() != GetType())
			return false;
		var other = (UAConnectivityConfiguration)obj;
		return base.Equals(other)
			&& ApplicationParameters.Equals(other.ApplicationParameters)
			&& AttributeReadParametersTemplate.Equals(other.AttributeReadParametersTemplate)
			&& AttributeSubscribeParametersTemplate.Equals(other.AttributeSubscribeParametersTemplate)
			&& AttributeWriteParametersTemplate.Equals(other.AttributeWriteParametersTemplate);
	}

	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	public override object Clone()
	{
		return new UAConnectivityConfiguration(this);
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue(nameof(ApplicationParameters), ApplicationParameters);
		info.AddValue(nameof(AttributeReadParametersTemplate), AttributeReadParametersTemplate);
		info.AddValue(nameof(AttributeSubscribeParametersTemplate), AttributeSubscribeParametersTemplate);
		info.AddValue(nameof(AttributeWriteParametersTemplate), AttributeWriteParametersTemplate);
	}

	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		base.ReadXmlElement(reader);
		ApplicationParameters = reader.DeserializeWithDefault(nameof(ApplicationParameters), XmlNs, DefaultApplicationParameters);
		AttributeReadParametersTemplate = reader.DeserializeWithDefault(nameof(AttributeReadParametersTemplate), XmlNs,
			DefaultAttributeReadParametersTemplate);
		AttributeSubscribeParametersTemplate = reader.DeserializeWithDefault(nameof(AttributeSubscribeParametersTemplate), XmlNs,
			DefaultAttributeSubscribeParametersTemplate);
		AttributeWriteParametersTemplate = reader.DeserializeWithDefault(nameof(AttributeWriteParametersTemplate), XmlNs,
			DefaultAttributeWriteParametersTemplate);
	}

	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		base.WriteXmlElement(writer);
		writer.SerializeWithDefault(nameof(ApplicationParameters), XmlNs, ApplicationParameters, DefaultApplicationParameters);
		writer.SerializeWithDefault(nameof(AttributeReadParametersTemplate), XmlNs, AttributeReadParametersTemplate,
			DefaultAttributeReadParametersTemplate);
		writer.SerializeWithDefault(nameof(AttributeSubscribeParametersTemplate), XmlNs, AttributeSubscribeParametersTemplate,
			DefaultAttributeSubscribeParametersTemplate);
		writer.SerializeWithDefault(nameof(AttributeWriteParametersTemplate), XmlNs, AttributeWriteParametersTemplate,
			DefaultAttributeWriteParametersTemplate);
	}

	#endregion

	#region Reset and ShouldSerialize (used by UAConnectivityCore)

	internal void ResetApplicationParameters() => ApplicationParameters = DefaultApplicationParameters;

	internal bool ShouldSerializeApplicationParameters() => !ApplicationParameters.Equals(DefaultApplicationParameters);

	internal void ResetAttributeReadParametersTemplate() => AttributeReadParametersTemplate = DefaultAttributeReadParametersTemplate;

	internal bool ShouldSerializeAttributeReadParametersTemplate() =>
		!AttributeReadParametersTemplate.Equals(DefaultAttributeReadParametersTemplate);

	internal void ResetAttributeSubscribeParametersTemplate() => AttributeSubscribeParametersTemplate = DefaultAttributeSubscribeParametersTemplate;

	internal bool ShouldSerializeAttributeSubscribeParametersTemplate() =>
		!AttributeSubscribeParametersTemplate.Equals(DefaultAttributeSubscribeParametersTemplate);

	internal void ResetAttributeWriteParametersTemplate() => AttributeWriteParametersTemplate = DefaultAttributeWriteParametersTemplate;

	internal bool ShouldSerializeAttributeWriteParametersTemplate() =>
		!AttributeWriteParametersTemplate.Equals(DefaultAttributeWriteParametersTemplate);

	internal new void ResetInstanceParameters() => base.ResetInstanceParameters();

	internal new bool ShouldSerializeInstanceParameters() => base.ShouldSerializeInstanceParameters();

	internal new void ResetIsolatedParameters() => base.ResetIsolatedParameters();

	internal new bool ShouldSerializeIsolatedParameters() => base.ShouldSerializeIsolatedParameters();

	#endregion

	#region Private members

	[NotNull]
	private string XmlNs => "http://schemas.datacontract.org/2004/07/" + typeof(UAConnectivityConfiguration).Namespace;

	[NotNull]
	private UAClientServerApplicationParameters _applicationParameters = DefaultApplicationParameters;

	[NotNull]
	private UAAttributePointReadParameters _attributeReadParametersTemplate = DefaultAttributeReadParametersTemplate;

	[NotNull]
	private UAAttributePointSubscribeParameters _attributeSubscribeParametersTemplate = DefaultAttributeSubscribeParametersTemplate;

	[NotNull]
	private UAAttributePointWriteParameters _attributeWriteParametersTemplate = DefaultAttributeWriteParametersTemplate;

	#endregion
}
