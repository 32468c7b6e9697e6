// Parameters of subscribing to an OPC UA attribute point, as UAPointSubscriber, the subscribe point service and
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
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.Connectivity.Internal;

namespace BriviNex.EasyOpc.UA.Connectivity;

/// <summary>
/// Parameters for subscribing to OPC UA attribute points.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Parameters for subscribing to OPC UA attribute points.")]
[DisplayName("OPC-UA Attribute Point Subscribe Parameters")]
[TypeConverter(typeof(UAAttributePointSubscribeParametersTypeConverter))]
[BriviNex.BaseLib.Annotations.ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointSubscribeParametersBasicControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", PageId = 100)]
[BriviNex.BaseLib.Annotations.ValueControl("BriviNex.EasyOpc.UA.Forms.Implementation.UAAttributePointSubscribeParametersAdvancedControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", PageId = 900)]
public sealed class UAAttributePointSubscribeParameters : Parameters
{
	#region Construction

	/// <summary>
	/// Initializes a new instance with the default monitoring and subscription parameters.
	/// </summary>
	public UAAttributePointSubscribeParameters()
	{
	}

	/// <summary>
	/// Initializes a new instance as a copy of another instance.
	/// </summary>
	public UAAttributePointSubscribeParameters([NotNull] UAAttributePointSubscribeParameters parameters)
		: base(Always.PassThroughNonNull(parameters, nameof(parameters)))
	{
		MonitoringParameters = new UAMonitoringParameters(parameters.MonitoringParameters);
		SubscriptionParameters = new UASubscriptionParameters(parameters.SubscriptionParameters);
	}

	/// <summary>
	/// Initializes a new instance with the given monitoring parameters (and the default subscription parameters).
	/// </summary>
	public UAAttributePointSubscribeParameters([NotNull] UAMonitoringParameters monitoringParameters)
	{
		MonitoringParameters = new UAMonitoringParameters(Always.PassThroughNonNull(monitoringParameters, nameof(monitoringParameters)));
	}

	private UAAttributePointSubscribeParameters([NotNull] SerializationInfo info, StreamingContext context)
		: base(Check.PassThroughNonNull(info, nameof(info)), context)
	{
		MonitoringParameters = info.GetObjectNotNull<UAMonitoringParameters>(nameof(MonitoringParameters));
		SubscriptionParameters = info.GetObjectNotNull<UASubscriptionParameters>(nameof(SubscriptionParameters));
	}

	#endregion

	#region Properties

	/// <summary>
	/// The monitoring parameters of the monitored item made for the point.
	/// </summary>
	[NotNull]
	[Description("Monitoring parameters.")]
	[DisplayName("Monitoring Parameters")]
	[PropertyBehavior(true)]
	public UAMonitoringParameters MonitoringParameters
	{
		get => _monitoringParameters;
		set => _monitoringParameters = Always.PassThroughNonNull(value, nameof(value));
	}

	/// <summary>
	/// The parameters of the subscription that holds the monitored item.
	/// </summary>
	[NotNull]
	[Description("Subscription parameters.")]
	[DisplayName("Subscription Parameters")]
	[PropertyBehavior(true)]
	public UASubscriptionParameters SubscriptionParameters
	{
		get => _subscriptionParameters;
		set => _subscriptionParameters = Always.PassThroughNonNull(value, nameof(value));
	}

	#endregion

	#region Equality

	public static bool operator ==([CanBeNull] UAAttributePointSubscribeParameters left, [CanBeNull] UAAttributePointSubscribeParameters right)
	{
		return Equals(left, right);
	}

	public static bool operator !=([CanBeNull] UAAttributePointSubscribeParameters left, [CanBeNull] UAAttributePointSubscribeParameters right)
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
		var other = (UAAttributePointSubscribeParameters)obj;
		return base.Equals(other)
			&& MonitoringParameters.Equals(other.MonitoringParameters)
			&& SubscriptionParameters.Equals(other.SubscriptionParameters);
	}

	public override int GetHashCode()
	{
		return base.GetHashCode() ^ MonitoringParameters.GetHashCode();
	}

	#endregion

	#region Overrides

	public override object Clone()
	{
		return new UAAttributePointSubscribeParameters(this);
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		Always.RequiresNotNull(info, nameof(info));
		base.GetObjectData(info, context);
		info.AddValue(nameof(MonitoringParameters), MonitoringParameters);
		info.AddValue(nameof(SubscriptionParameters), SubscriptionParameters);
	}

	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, nameof(reader));
		base.ReadXmlElement(reader);
		MonitoringParameters = reader.DeserializeWithDefault(nameof(MonitoringParameters), XmlNs, new UAMonitoringParameters());
		SubscriptionParameters = reader.DeserializeWithDefault(nameof(SubscriptionParameters), XmlNs, new UASubscriptionParameters());
	}

	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, nameof(writer));
		base.WriteXmlElement(writer);
		writer.SerializeWithDefault(nameof(MonitoringParameters), XmlNs, MonitoringParameters, new UAMonitoringParameters());
		writer.SerializeWithDefault(nameof(SubscriptionParameters), XmlNs, SubscriptionParameters, new UASubscriptionParameters());
	}

	#endregion

	#region Private members

	[NotNull]
	private string XmlNs => "http://schemas.datacontract.org/2004/07/" + typeof(UAAttributePointSubscribeParameters).Namespace;

	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UAMonitoringParameters _monitoringParameters = new();

	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private UASubscriptionParameters _subscriptionParameters = new();

	#endregion
}
