using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.OperationModel;


namespace BriviNex.EasyOpc.UA.LiveMapping
{
/// <summary>
/// Represents the source of data mapping between of an OPC-UA node and a .NET component.
/// Allows two-way mapping: gets data from the OPC-UA server, and can also write back information from the .NET component back to the OPC-UA server.
/// </summary>
/// 
/// <remarks>
/// <para>
/// A map source together with one or more destinations is the basic construct for what is known as the 
/// LiveMapping™ technology.
/// </para>
/// 
/// <para>
/// You use the map source and then use the appropriate map destinations to specify an OPC-UA server node to which the
/// server that is to be bound with an object. All you have to do then is to subscribe using an appropriate 
/// client component, and the client itself will keep the destination object up to date with the 
/// OPC-UA server node.
/// </para>
/// 
/// <para>
/// The typical usage scenario is to include a <see cref="UAClientDataMapping"/> object 
/// in a <see cref="UAClientMapper"/> object 
/// so that the downloaded information corresponding to a single source node can be downloaded 
/// into a number of mapped .NET members.
/// </para>
/// </remarks>
/// 
[ComVisible(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed class UAClientDataMappingSource : UAMappingSource
{
	#region Construction

		/// <summary>
		/// Overload for a source with no monitoring, subscription or read parameters; all three are
		/// passed on as null.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		public UAClientDataMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList)
			: this(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList, null, null, null)
	{
		// The null checks repeat those of the full constructor so that each public entry point
		// states its own preconditions.
		ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
		ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
		ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
	}

		/// <summary>
		/// Overload for subscribing with explicit monitoring and subscription parameters; read
		/// parameters stay null.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		public UAClientDataMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList,
			[CanBeNull] UAMonitoringParameters monitoringParameters, [CanBeNull] UASubscriptionParameters subscriptionParameters)
			: this(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList, monitoringParameters, subscriptionParameters,
			null)
	{
		ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
		ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
		ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
	}

		/// <summary>
		/// Overload for reading; unlike the other overloads, it requires the read parameters to be
		/// non-null.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		public UAClientDataMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList,
			[NotNull] UAReadParameters readParameters)
			: this(endpointDescriptor, nodeDescriptor, attributeId, indexRangeList, null, null, readParameters)
	{
		ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
		ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
		ContractUtils.RequiresNotNull(readParameters, "readParameters");
		// ReSharper disable once AssignNullToNotNullAttribute
		ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");
	}

	/// <summary>
	/// Initializes a new instance of the <c>UAClientDataMappingSource</c> class.
	/// </summary>
	/// 
	/// <param name="endpointDescriptor">
	/// The OPC-UA server (endpoint) involved in the operation.
	/// </param>
	/// 
	/// <param name="nodeDescriptor">
	/// An <see cref="UANodeDescriptor"/> object containing information about the OPC-UA node from which to get data from the server.
	/// </param>
	/// 
	/// <param name="attributeId">
	/// Attribute Id. Identifies an attribute of a node.
	/// </param>
	/// <param name="indexRangeList">
	/// List of index ranges for individual array dimensions.
	/// </param>
	/// <param name="monitoringParameters">
	/// Contains monitoring parameters (such as the sampling interval, and optional data change filter).
	/// </param>
	/// <param name="subscriptionParameters">
	/// An object containing subscription parameters, such as the requested update rate and latency.
	/// </param>
	/// <param name="readParameters">
	/// The read parameters (such as data source).
	/// </param>
	/// <overloads>
	/// Initializes a new instance of the <c>UAClientDataMappingSource</c> class.
	/// </overloads>

	[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
	public UAClientDataMappingSource([NotNull] UAEndpointDescriptor endpointDescriptor,
		[NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] UAIndexRangeList indexRangeList,
		[CanBeNull] UAMonitoringParameters monitoringParameters, [CanBeNull] UASubscriptionParameters subscriptionParameters,
		[CanBeNull] UAReadParameters readParameters)
		: base(endpointDescriptor)
	{
		// Monitoring, subscription and read parameters may be null; Equals and GetHashCode treat
		// null as a legal value for each of them.
		ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
		ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
		ContractUtils.RequiresNotNull(indexRangeList, "indexRangeList");

		NodeDescriptor = nodeDescriptor;
		AttributeId = attributeId;
		IndexRangeList = indexRangeList;
		MonitoringParameters = monitoringParameters;
		SubscriptionParameters = subscriptionParameters;
		ReadParameters = readParameters;
	}

	#endregion


	#region Operators

	/// <summary>
	/// Goes through object.Equals, which handles null on either side before calling the virtual
	/// Equals.
	/// </summary>
	public static bool operator ==([CanBeNull] UAClientDataMappingSource left, [CanBeNull] UAClientDataMappingSource right)
	{
		return Equals(left, right);
	}

	public static bool operator !=([CanBeNull] UAClientDataMappingSource left, [CanBeNull] UAClientDataMappingSource right)
	{
		return !Equals(left, right);
	}

	#endregion


	#region Non-Data Properties

	/// <summary>
	/// Attribute Id. Identifies an attribute of a node.
	/// </summary>
	/// <exception cref="InvalidEnumArgumentException">The value being set is not a valid member of the <see cref="UAAttributeId"/> enumeration.</exception>
	[DefaultValue(UAAttributeId.Value)]
	[Description("Attribute Id. Identifies an attribute of a node.")]
	public UAAttributeId AttributeId { get; private set; }

	/// <summary>
	/// List of index ranges for individual array dimensions.
	/// </summary>
	[NotNull]
	[Description("List of index ranges for individual array dimensions.")]
	[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
	public UAIndexRangeList IndexRangeList { get; private set; }

	/// <summary>
	/// Called by name through the component model's ShouldSerialize convention, so an empty index
	/// range list is left out of serialization.
	/// </summary>
	private bool ShouldSerializeIndexRangeList()
	{
		return IndexRangeList.Count != 0;
	}

	/// <summary>
	/// Contains monitoring parameters (such as the sampling interval, and optional data change filter).
	/// </summary>
	[CanBeNull]
	[DefaultValue(null)]
	[Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")]
	public UAMonitoringParameters MonitoringParameters { get; private set; }

	/// <summary>
	/// The descriptor of the OPC node involved in the operation.
	/// Must be a descriptor of a single node, it cannot be a regular expression.
	/// </summary>
	[NotNull]
	[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
	[Description("The descriptor of the OPC-UA node involved in the operation.")]
	public UANodeDescriptor NodeDescriptor { get; private set; }

	/// <summary>
	/// An object containing subscription parameters, such as the requested update rate and latency.
	/// </summary>
	[DefaultValue(null)]
	[CanBeNull]
	[Description("An object containing subscription parameters, such as the requested update rate.")]
	public UASubscriptionParameters SubscriptionParameters { get; private set; }

	/// <summary>
	/// The read parameters (such as a data source).
	/// </summary>
	[DefaultValue(null)]
	[CanBeNull]
	[Description("The read parameters (such as data source or value age).")]
	public UAReadParameters ReadParameters { get; private set; }

	#endregion


	#region Runtime Properties

	/// <summary>
	/// Set by the client when it subscribes this source; it is not part of Equals or GetHashCode.
	/// </summary>
	internal int SubscriptionHandle { get; set; }

	/// <summary>
	/// Gets the number of subscriptions tied to this source.
	/// </summary>
	[DefaultValue(0)]
	[Description("Gets the number of subscriptions tied to this source.")]
	public int SubscribedCount { get; internal set; }

	#endregion


	#region Public Methods

	public override bool Equals(object obj)
	{
		if (obj == null)
			return false;
		if (ReferenceEquals(this, obj))
			return true;
		// Any other type, including a different UAMappingSource subclass, compares unequal.
		var target = obj as UAClientDataMappingSource;
		return target != null && Equals(target);
	}

	[ContractVerification(false)]
	[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
	public bool Equals([CanBeNull] UAClientDataMappingSource other)
	{
		if (other == null)
			return false;
		if (ReferenceEquals(this, other))
			return true;
		// Two sources are equal only when the endpoint and every descriptor and parameter match;
		// the runtime handle and count are ignored.
		return base.Equals(other) &&
			Equals(other.NodeDescriptor, NodeDescriptor) &&
			other.AttributeId == AttributeId &&
			Equals(other.IndexRangeList, IndexRangeList) &&
			Equals(other.MonitoringParameters, MonitoringParameters) &&
			Equals(other.SubscriptionParameters, SubscriptionParameters) &&
			Equals(other.ReadParameters, ReadParameters);
	}

	public override int GetHashCode()
	{
		unchecked
		{
			int result = base.GetHashCode();
			// Only the base hash is multiplied by 397; the remaining fields are combined by plain
			// XOR. unchecked lets the multiplication wrap instead of throwing on overflow.
			result = (result * 397) ^ NodeDescriptor.GetHashCode();
			result = result ^ AttributeId.GetHashCode();
			result = result ^ IndexRangeList.GetHashCode();
			// Null parameters contribute 0, which matches Equals treating two nulls as equal.
			result = result ^ (MonitoringParameters != null ? MonitoringParameters.GetHashCode() : 0);
			result = result ^ (SubscriptionParameters != null ? SubscriptionParameters.GetHashCode() : 0);
			result = result ^ (ReadParameters != null ? ReadParameters.GetHashCode() : 0);
			return result;
		}
	}

	public override string ToString()
	{
		return NodeDescriptor.ToString();
	}

	#endregion


	/// <summary>
	/// Checked by Code Contracts after each public member; both the index range list and the node
	/// descriptor must stay non-null.
	/// </summary>
	[ContractInvariantMethod]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		Contract.Invariant(this.IndexRangeList != null);
		Contract.Invariant(NodeDescriptor != null);
	}

	[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
	internal void DataChangeNotification([NotNull] object sender, [NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
	{
		ContractUtils.RequiresNotNull(sender, "sender");
		ContractUtils.RequiresNotNull(eventArgs, "eventArgs");

		// The State on the notification must be a UAClientMapper; any other state violates this
		// precondition.
		Contract.Requires<ArgumentException>(eventArgs.Arguments.State is UAClientMapper,
			"Internal error. UADataMappingSource received a State that is not a UAClientMapper.");
	}

	#region Private Methods

	[NotNull] private IEnumerable<UAClientDataMapping> Mappings
	{
		get
		{
			ContractUtils.EnsuresNotNullResult<IEnumerable<UAClientDataMapping>>();
			return null;
		}
	}

	#endregion
}
}
