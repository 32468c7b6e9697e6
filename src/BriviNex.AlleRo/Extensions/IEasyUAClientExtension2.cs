using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Graphs;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities.Internal;

namespace BriviNex.EasyOpc.UA.Extensions;

/// <summary>
/// Provides typed and multi-node read helpers, and node browsing and testing helpers, for <see cref="IEasyUAClient"/>.
/// </summary>
/// <remarks>
/// Everything here is done through the operations of the client itself (<see cref="IEasyUAClient.ReadMultiple"/> and
/// <see cref="IEasyUAClient.BrowseMultiple"/>), so that the pipeline of the client (licensing included) applies.
/// The methods that return a value throw a <see cref="UAException"/> when the operation fails.
/// </remarks>
[ComVisible(false)]
public static class IEasyUAClientExtension2
{
	#region Node existence

	/// <summary>
	/// Determines whether the node exists in the server.
	/// </summary>
	/// <returns><c>false</c> when the server reports the node as unknown (or the browse path as not matching), <c>true</c>
	/// when its NodeId attribute can be read.</returns>
	/// <exception cref="UAException">The read has failed for another reason.</exception>
	public static bool NodeExists([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
	{
		var result = client.ReadAttribute(endpointDescriptor, nodeDescriptor, UAAttributeId.NodeId);
		if (result.Succeeded)
			return true;
		if (UAInternalUtilities.IndicatesNonexistentNode(result.Exception!))
			return false;
		throw UAException.Create(result.Exception!);
	}

	#endregion

	#region Typed value reads

	/// <summary>
	/// Reads the value of a node and converts it to the given type.
	/// </summary>
	/// <exception cref="UAException">The read or the conversion has failed.</exception>
	[CanBeNull]
	public static TValue ReadValue<TValue>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor) =>
		client.ReadAttribute(endpointDescriptor, nodeDescriptor, UAAttributeId.Value)
			.ToGoodValueResult<TValue>(exception => exception)
			.GetValueOrThrow(UAException.Create);

	/// <summary>
	/// Reads the value of a node, converted to the given type, and requires it to be not null.
	/// </summary>
	/// <exception cref="UAException">The read or the conversion has failed, or the value is null.</exception>
	[NotNull]
	public static TValue ReadValueNonNull<TValue>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor) =>
		client.ReadOneValueNonNull<TValue>(endpointDescriptor, nodeDescriptor).GetValueNotNullOrThrow(UAException.Create);

	/// <summary>
	/// Reads the value of a node, converted to the given type; a node that does not exist, or a null value, gives the
	/// default value.
	/// </summary>
	/// <exception cref="UAException">The read has failed for another reason, or the conversion has failed.</exception>
	[CanBeNull]
	public static TValue ReadValueWithDefault<TValue>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
		[CanBeNull] TValue defaultValue) =>
		ValueOrDefault(client.ReadAttribute(endpointDescriptor, nodeDescriptor, UAAttributeId.Value), defaultValue);

	/// <summary>
	/// Reads an attribute of a node, converted to the given type, and requires it to be not null. Does not throw:
	/// the failure is in the result.
	/// </summary>
	[NotNull]
	public static ValueResult<TValue> ReadOneValueNonNull<TValue>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
		UAAttributeId attributeId = UAAttributeId.Value)
	{
		var readArguments = new UAReadArguments(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
			nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)), attributeId);
		return client.PassThroughNonNull(nameof(client)).ReadMultiple(new[] { readArguments })[0]
			.ToNotNullValueResult<TValue>(exception => exception, () => readArguments);
	}

	#endregion

	#region Multi-node reads

	/// <summary>Reads the values of two nodes in one operation, each converted to its type.</summary>
	/// <exception cref="UAException">Any of the reads or conversions has failed.</exception>
	public static (T1, T2) ReadAllValues<T1, T2>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, (UANodeDescriptor, UANodeDescriptor) nodeDescriptors)
	{
		var r = client.ReadValues(endpointDescriptor, nodeDescriptors.Item1, nodeDescriptors.Item2);
		return (Value<T1>(r[0]), Value<T2>(r[1]));
	}

	/// <summary>Reads the values of three nodes in one operation, each converted to its type.</summary>
	/// <exception cref="UAException">Any of the reads or conversions has failed.</exception>
	public static (T1, T2, T3) ReadAllValues<T1, T2, T3>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, (UANodeDescriptor, UANodeDescriptor, UANodeDescriptor) nodeDescriptors)
	{
		var r = client.ReadValues(endpointDescriptor, nodeDescriptors.Item1, nodeDescriptors.Item2, nodeDescriptors.Item3);
		return (Value<T1>(r[0]), Value<T2>(r[1]), Value<T3>(r[2]));
	}

	/// <summary>Reads the values of four nodes in one operation, each converted to its type.</summary>
	/// <exception cref="UAException">Any of the reads or conversions has failed.</exception>
	public static (T1, T2, T3, T4) ReadAllValues<T1, T2, T3, T4>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor,
		(UANodeDescriptor, UANodeDescriptor, UANodeDescriptor, UANodeDescriptor) nodeDescriptors)
	{
		var r = client.ReadValues(endpointDescriptor, nodeDescriptors.Item1, nodeDescriptors.Item2, nodeDescriptors.Item3,
			nodeDescriptors.Item4);
		return (Value<T1>(r[0]), Value<T2>(r[1]), Value<T3>(r[2]), Value<T4>(r[3]));
	}

	/// <summary>Reads the values of five nodes in one operation, each converted to its type.</summary>
	/// <exception cref="UAException">Any of the reads or conversions has failed.</exception>
	public static (T1, T2, T3, T4, T5) ReadAllValues<T1, T2, T3, T4, T5>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor,
		(UANodeDescriptor, UANodeDescriptor, UANodeDescriptor, UANodeDescriptor, UANodeDescriptor) nodeDescriptors)
	{
		var r = client.ReadValues(endpointDescriptor, nodeDescriptors.Item1, nodeDescriptors.Item2, nodeDescriptors.Item3,
			nodeDescriptors.Item4, nodeDescriptors.Item5);
		return (Value<T1>(r[0]), Value<T2>(r[1]), Value<T3>(r[2]), Value<T4>(r[3]), Value<T5>(r[4]));
	}

	/// <summary>Reads the values of six nodes in one operation, each converted to its type.</summary>
	/// <exception cref="UAException">Any of the reads or conversions has failed.</exception>
	public static (T1, T2, T3, T4, T5, T6) ReadAllValues<T1, T2, T3, T4, T5, T6>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor,
		(UANodeDescriptor, UANodeDescriptor, UANodeDescriptor, UANodeDescriptor, UANodeDescriptor, UANodeDescriptor) nodeDescriptors)
	{
		var r = client.ReadValues(endpointDescriptor, nodeDescriptors.Item1, nodeDescriptors.Item2, nodeDescriptors.Item3,
			nodeDescriptors.Item4, nodeDescriptors.Item5, nodeDescriptors.Item6);
		return (Value<T1>(r[0]), Value<T2>(r[1]), Value<T3>(r[2]), Value<T4>(r[3]), Value<T5>(r[4]), Value<T6>(r[5]));
	}

	/// <summary>
	/// Reads the values of two nodes in one operation, each converted to its type; a node that does not exist, or a
	/// null value, gives its default value.
	/// </summary>
	/// <exception cref="UAException">Any of the reads has failed for another reason, or a conversion has failed.</exception>
	public static (T1, T2) ReadAllValuesWithDefaults<T1, T2>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, (UANodeDescriptor, UANodeDescriptor) nodeDescriptors,
		(T1, T2) defaultValues)
	{
		var r = client.ReadValues(endpointDescriptor, nodeDescriptors.Item1, nodeDescriptors.Item2);
		return (ValueOrDefault(r[0], defaultValues.Item1), ValueOrDefault(r[1], defaultValues.Item2));
	}

	/// <summary>
	/// Reads the values of four nodes in one operation, each converted to its type; a node that does not exist, or a
	/// null value, gives its default value.
	/// </summary>
	/// <exception cref="UAException">Any of the reads has failed for another reason, or a conversion has failed.</exception>
	public static (T1, T2, T3, T4) ReadAllValuesWithDefaults<T1, T2, T3, T4>([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor,
		(UANodeDescriptor, UANodeDescriptor, UANodeDescriptor, UANodeDescriptor) nodeDescriptors,
		(T1, T2, T3, T4) defaultValues)
	{
		var r = client.ReadValues(endpointDescriptor, nodeDescriptors.Item1, nodeDescriptors.Item2, nodeDescriptors.Item3,
			nodeDescriptors.Item4);
		return (ValueOrDefault(r[0], defaultValues.Item1), ValueOrDefault(r[1], defaultValues.Item2),
			ValueOrDefault(r[2], defaultValues.Item3), ValueOrDefault(r[3], defaultValues.Item4));
	}

	#endregion

	#region Node attributes

	/// <summary>
	/// Reads the DataType attribute of a variable (or variable type) node.
	/// </summary>
	/// <exception cref="UAException">The read has failed.</exception>
	[NotNull]
	public static UANodeId ReadDataType([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor) =>
		client.ReadOneValueNonNull<UANodeId>(endpointDescriptor, nodeDescriptor, UAAttributeId.DataType)
			.GetValueNotNullOrThrow(UAException.Create);

	/// <summary>
	/// Reads the ValueRank attribute of a variable (or variable type) node.
	/// </summary>
	/// <exception cref="UAException">The read has failed.</exception>
	public static int ReadValueRank([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor) =>
		client.ReadOneValueNonNull<int>(endpointDescriptor, nodeDescriptor, UAAttributeId.ValueRank)
			.GetValueNotNullOrThrow(UAException.Create);

	/// <summary>
	/// Reads the node element (node ID, node class, browse name and display name) of a node. Does not throw: the
	/// failure is in the result.
	/// </summary>
	[NotNull]
	public static ValueResult<UANodeElement> ReadNodeElement([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
	{
		var r = client.ReadAttributes(endpointDescriptor, nodeDescriptor,
			UAAttributeId.NodeId, UAAttributeId.NodeClass, UAAttributeId.BrowseName, UAAttributeId.DisplayName);
		var nodeId = r[0].ToNotNullValueResult<UANodeId>(exception => exception, () => r[0].State as OperationArguments);
		if (!nodeId.Succeeded)
			return ValueResult.FromFailed<UANodeElement>(nodeId);
		var nodeClass = r[1].ToNotNullValueResult<int>(exception => exception, () => null);
		if (!nodeClass.Succeeded)
			return ValueResult.FromFailed<UANodeElement>(nodeClass);
		var browseName = r[2].ToNotNullValueResult<UAQualifiedName>(exception => exception, () => null);
		if (!browseName.Succeeded)
			return ValueResult.FromFailed<UANodeElement>(browseName);
		var displayName = r[3].ToGoodValueResult<object>(exception => exception);
		if (!displayName.Succeeded)
			return ValueResult.FromFailed<UANodeElement>(displayName);
		return ValueResult.Success(new UANodeElement(nodeId.Value, (UANodeClass)nodeClass.Value, browseName.Value,
			displayName.Value?.ToString() ?? "", UANodeId.Null));
	}

	#endregion

	#region Browsing

	/// <summary>
	/// Gives the tree of nodes under a node, as reached by browsing with the given parameters. The nodes are browsed
	/// as the tree is traversed; a node that cannot be browsed has the browse exception and no children.
	/// </summary>
	/// <param name="client">The client.</param>
	/// <param name="endpointDescriptor">The endpoint of the server.</param>
	/// <param name="nodeDescriptor">The root node of the tree.</param>
	/// <param name="browseParameters">The parameters of each browse.</param>
	[NotNull]
	public static ITreeTraversable<UANodeTreePosition> BrowseTree([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
		[NotNull] UABrowseParameters browseParameters)
	{
		client.RequiresNotNull(nameof(client));
		endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
		nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
		browseParameters.RequiresNotNull(nameof(browseParameters));

		// The root position carries only the node ID; its own attributes are not read.
		return new TreeTraverserCreatorTreeTraversable<UANodeTreePosition>(
			() => new FunctionDefinedTreeTraverser<UANodeTreePosition>(
				() => BrowsePosition(client, endpointDescriptor, browseParameters,
					new UANodeElement(nodeDescriptor.NodeId), null)));
	}

	#endregion

	#region Endpoint

	/// <summary>
	/// Tests the connection to the endpoint, by reading the service level of the server (0=worst, 255=best), which is
	/// the value of the result. Does not throw: the failure is in the result.
	/// </summary>
	[NotNull]
	public static ValueResult TestEndpoint([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor)
	{
		var result = client.ReadAttribute(endpointDescriptor, UAVariableIds.Server_ServiceLevel, UAAttributeId.Value);
		return result.Succeeded ? new ValueResult((object)null, result.AttributeData.Value) : new ValueResult((object)null, result.Exception);
	}

	#endregion

	#region Private

	[NotNull]
	private static UAAttributeDataResult ReadAttribute([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId) =>
		client.ReadAttributes(endpointDescriptor, nodeDescriptor, attributeId)[0];

	[NotNull, ItemNotNull]
	private static UAAttributeDataResult[] ReadAttributes([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
		[NotNull] params UAAttributeId[] attributeIds)
	{
		client.RequiresNotNull(nameof(client));
		endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
		nodeDescriptor.RequiresNotNull(nameof(nodeDescriptor));
		return client.ReadMultiple(attributeIds.Select(attributeId =>
			new UAReadArguments(endpointDescriptor, nodeDescriptor, attributeId)).ToArray());
	}

	[NotNull, ItemNotNull]
	private static UAAttributeDataResult[] ReadValues([NotNull] this IEasyUAClient client,
		[NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull, ItemNotNull] params UANodeDescriptor[] nodeDescriptors)
	{
		client.RequiresNotNull(nameof(client));
		endpointDescriptor.RequiresNotNull(nameof(endpointDescriptor));
		nodeDescriptors.RequiresAllNotNull(nameof(nodeDescriptors));
		return client.ReadMultiple(nodeDescriptors.Select(nodeDescriptor =>
			new UAReadArguments(endpointDescriptor, nodeDescriptor)).ToArray());
	}

	[CanBeNull]
	private static TValue Value<TValue>([NotNull] UAAttributeDataResult result) =>
		result.ToGoodValueResult<TValue>(exception => exception).GetValueOrThrow(UAException.Create);

	[CanBeNull]
	private static TValue ValueOrDefault<TValue>([NotNull] UAAttributeDataResult result, [CanBeNull] TValue defaultValue)
	{
		if (!result.Succeeded && UAInternalUtilities.IndicatesNonexistentNode(result.Exception!))
			return defaultValue;
		var valueResult = result.ToGoodValueResult<object>(exception => exception);
		if (valueResult.Succeeded && valueResult.Value is null)
			return defaultValue;
		return Value<TValue>(result);
	}

	private static (UANodeTreePosition, IEnumerator<ITreeTraverser<UANodeTreePosition>>) BrowsePosition(
		[NotNull] IEasyUAClient client, [NotNull] UAEndpointDescriptor endpointDescriptor,
		[NotNull] UABrowseParameters browseParameters, [NotNull] IUANodeElement nodeElement,
		[CanBeNull] UANodeTreePosition parentPosition)
	{
		var position = new UANodeTreePosition(nodeElement, parentPosition);
		var browseResult = client.BrowseMultiple(new[]
			{ new UABrowseArguments(endpointDescriptor, nodeElement.NodeId, browseParameters) })[0];
		if (!browseResult.Succeeded)
		{
			position.BrowseException = browseResult.Exception;
			return (position, EmptyEnumerator<ITreeTraverser<UANodeTreePosition>>.Instance);
		}

		var children = browseResult.Value.Select(childElement => (ITreeTraverser<UANodeTreePosition>)
			new FunctionDefinedTreeTraverser<UANodeTreePosition>(
				() => BrowsePosition(client, endpointDescriptor, browseParameters, childElement, position)));
		return (position, children.ToList().GetEnumerator());
	}

	#endregion
}
