using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{
/// <summary>
/// A forwarding client that can transform what it passes to the inner client (server descriptors, node descriptors,
/// group parameters) and what comes back (item changed notifications).
/// </summary>
/// <remarks>
/// <para>
/// Derived classes switch a transformation on by overriding the matching <c>Does...</c> property, and implement it
/// by overriding the matching <c>Transform...</c> (and optionally <c>WillTransform...</c>) method.
/// </para>
/// <para>
/// Item subscriptions whose arguments are transformed are "delegated": the inner client gets the transformed
/// arguments, with this client's delegation record as the state and no callback. Notifications coming back are
/// "undelegated" to the arguments the caller gave, and the caller's callback is invoked here. When a
/// transformation can fail, the subscriptions go through a handle mapping client, so that an item whose
/// arguments could not be transformed still gets a handle; its failure is notified instead.
/// </para>
/// </remarks>
[ComVisible(false)]
[InheritTesters(false)]
[DisplayName("Delegating Easy OPC-DA Client")]
public class DelegatingEasyDAClient : ForwardingEasyDAClient
{
	#region Construction

	public DelegatingEasyDAClient([NotNull] IEasyDAClient innerClient) : base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
	{
		_lazyHandleMappingClient = new Lazy<HandleMappingEasyDAClient>(() => new HandleMappingEasyDAClient(CookieManager, innerClient));
	}

	#endregion

	#region Overridable switches

	/// <summary>
	/// Whether this client needs to see the item changed notifications (they are then undelegated here).
	/// </summary>
	protected virtual bool DoesInterceptItemChanged => false;

	/// <summary>
	/// Whether <see cref="TransformBackItemChangedEventArgsExceptArguments"/> is applied to the notifications.
	/// </summary>
	protected virtual bool DoesTransformBackItemChangedEventArgsExceptArguments => false;

	/// <summary>
	/// Whether <see cref="TransformGroupParameters"/> is applied to the group parameters of item subscriptions.
	/// </summary>
	protected virtual bool DoesTransformGroupParameters => false;

	/// <summary>
	/// Whether <see cref="TransformNodeDescriptor"/> is applied to node (item) descriptors.
	/// </summary>
	protected virtual bool DoesTransformNodeDescriptor => false;

	/// <summary>
	/// Whether <see cref="TransformServerDescriptor"/> is applied to server descriptors.
	/// </summary>
	protected virtual bool DoesTransformServerDescriptor => false;

	/// <summary>
	/// Whether any part of the item subscription arguments is transformed.
	/// </summary>
	protected bool DoesTransformItemSubscriptionArguments =>
		DoesTransformServerDescriptor || DoesTransformNodeDescriptor || DoesTransformGroupParameters;

	/// <summary>
	/// Whether transforming item subscription arguments can fail (then the subscriptions go through handle mapping).
	/// </summary>
	protected virtual bool ItemSubscriptionArgumentsTransformationCanFail => true;

	/// <summary>
	/// Whether transforming item subscription arguments takes long (then the items are transformed in parallel).
	/// </summary>
	protected virtual bool ItemSubscriptionArgumentsTransformationIsSlow => false;

	#endregion

	#region Overridable transformations

	[NotNull]
	protected virtual ValueResult<DAGroupParameters> TransformGroupParameters([NotNull] DAGroupParameters groupParameters)
	{
		Always.RequiresNotNull(groupParameters, nameof(groupParameters));
		Always.RequiresState(DoesTransformGroupParameters);
		return ValueResult.Success(groupParameters);
	}

	[NotNull]
	protected virtual ValueResult<DANodeDescriptor> TransformNodeDescriptor([NotNull] ServerDescriptor serverDescriptor,
		[NotNull] DANodeDescriptor nodeDescriptor, [NotNull] string operationName)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		Always.RequiresNotNull(operationName, nameof(operationName));
		Always.RequiresState(DoesTransformNodeDescriptor);
		return ValueResult.Success(nodeDescriptor);
	}

	[NotNull]
	protected virtual ValueResult<ServerDescriptor> TransformServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresState(DoesTransformServerDescriptor);
		return ValueResult.Success(serverDescriptor);
	}

	[NotNull]
	protected virtual EasyDAItemChangedEventArgs TransformBackItemChangedEventArgsExceptArguments([NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs)
	{
		Always.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));
		Always.RequiresState(DoesTransformBackItemChangedEventArgsExceptArguments);
		return itemChangedEventArgs;
	}

	protected virtual bool WillTransformNodeDescriptor([NotNull] ServerDescriptor serverDescriptor,
		[NotNull] DANodeDescriptor nodeDescriptor, [NotNull] string operationName)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		return true;
	}

	protected virtual bool WillTransformServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		return true;
	}

	#endregion

	#region IEasyDAClient overrides - read, write, properties

	public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		return TransformAndCall(argumentsArray, nameof(ReadMultipleItems),
			arguments => arguments.ServerDescriptor, arguments => arguments.ItemDescriptor,
			(arguments, serverDescriptor, nodeDescriptor) => new DAReadItemArguments(arguments)
			{
				ServerDescriptor = serverDescriptor,
				ItemDescriptor = (DAItemDescriptor)nodeDescriptor,
			},
			(arguments, exception) => new DAVtqResult(arguments.State, exception),
			base.ReadMultipleItems);
	}

	public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		return TransformAndCall(argumentsArray, nameof(GetMultiplePropertyValues),
			arguments => arguments.ServerDescriptor, arguments => arguments.NodeDescriptor,
			(arguments, serverDescriptor, nodeDescriptor) => new DAPropertyArguments(arguments)
			{
				ServerDescriptor = serverDescriptor,
				NodeDescriptor = nodeDescriptor,
			},
			(arguments, exception) => new ValueResult(arguments.State, exception),
			base.GetMultiplePropertyValues);
	}

	public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		return TransformAndCall(argumentsArray, nameof(WriteMultipleItems),
			arguments => arguments.ServerDescriptor, arguments => arguments.ItemDescriptor,
			(arguments, serverDescriptor, nodeDescriptor) => new DAItemVtqArguments(arguments)
			{
				ServerDescriptor = serverDescriptor,
				ItemDescriptor = (DAItemDescriptor)nodeDescriptor,
			},
			(arguments, exception) => new OperationResult(arguments.State, exception),
			base.WriteMultipleItems);
	}

	public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		return TransformAndCall(argumentsArray, nameof(WriteMultipleItemValues),
			arguments => arguments.ServerDescriptor, arguments => arguments.ItemDescriptor,
			(arguments, serverDescriptor, nodeDescriptor) => new DAItemValueArguments(arguments)
			{
				ServerDescriptor = serverDescriptor,
				ItemDescriptor = (DAItemDescriptor)nodeDescriptor,
			},
			(arguments, exception) => new OperationResult(arguments.State, exception),
			base.WriteMultipleItemValues);
	}

	#endregion

	#region IEasyDAClient overrides - browsing

	public override DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
		DABrowseParameters browseParameters)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
		Always.RequiresNotNull(browseParameters, nameof(browseParameters));
		serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
		parentNodeDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, parentNodeDescriptor, nameof(BrowseNodes));
		return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
	}

	public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
		nodeDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, nodeDescriptor, nameof(BrowseAccessPaths));
		return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
	}

	public override DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
	{
		Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
		Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
		serverDescriptor = TransformServerDescriptorIfNeeded(serverDescriptor);
		nodeDescriptor = TransformNodeDescriptorIfNeeded(serverDescriptor, nodeDescriptor, nameof(BrowseProperties));
		return base.BrowseProperties(serverDescriptor, nodeDescriptor);
	}

	#endregion

	#region IEasyDAClient overrides - subscriptions

	public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
	{
		if (!DoesDelegateItemSubscriptionArguments)
			return base.GetItemSubscriptionArguments(handle);
		lock (FailedItemSubscriptionDictionary)
			if (FailedItemSubscriptionDictionary.TryGetValue(handle, out var failedSubscription))
				return new EasyDAItemSubscriptionArguments(failedSubscription.Item1);
		EasyDAItemSubscriptionArguments arguments = SubscriptionTargetClient.GetItemSubscriptionArguments(handle);
		return arguments is null ? null : UndelegateItemSubscriptionArguments(arguments);
	}

	public override bool IsKnownItemSubscriptionHandle(int handle)
	{
		if (!RequiresHandleMapping)
			return base.IsKnownItemSubscriptionHandle(handle);
		lock (FailedItemSubscriptionDictionary)
			if (FailedItemSubscriptionDictionary.ContainsKey(handle))
				return true;
		return HandleMappingClient.IsKnownItemSubscriptionHandle(handle);
	}

	public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
	{
		Always.RequiresAllNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));
		if (!DoesDelegateItemSubscriptionArguments)
			return base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);

		ValueResult<EasyDAItemSubscriptionArguments>[] delegationResults = ItemSubscriptionArgumentsTransformationIsSlow
			? itemSubscriptionArgumentsArray.AsParallel().AsOrdered().Select(DelegateItemSubscriptionArguments).ToArray()
			: itemSubscriptionArgumentsArray.Select(DelegateItemSubscriptionArguments).ToArray();

		if (!RequiresHandleMapping)
		{
			// The transformation cannot fail here, so every result carries delegated arguments.
			return InnerClient.SubscribeMultipleItems(delegationResults.Select(result => result.Value).ToArray());
		}

		// Every item gets its handle from this client; only the items whose arguments could be transformed reach the
		// inner client, the others are kept here with their failure.
		int count = itemSubscriptionArgumentsArray.Length;
		var handles = new int[count];
		var delegatedDictionary = new Dictionary<int, EasyDAItemSubscriptionArguments>();
		var failed = new List<(int Handle, EasyDAItemSubscriptionArguments Arguments, Exception Exception)>();
		lock (FailedItemSubscriptionDictionary)
			for (int index = 0; index < count; index++)
			{
				int handle = ObtainNewHandle(delegatedDictionary);
				handles[index] = handle;
				ValueResult<EasyDAItemSubscriptionArguments> delegationResult = delegationResults[index];
				if (delegationResult.Succeeded)
					delegatedDictionary.Add(handle, delegationResult.Value);
				else
				{
					var arguments = new EasyDAItemSubscriptionArguments(itemSubscriptionArgumentsArray[index]);
					FailedItemSubscriptionDictionary.Add(handle, (arguments, delegationResult.Exception));
					failed.Add((handle, arguments, delegationResult.Exception));
				}
			}
		if (delegatedDictionary.Count != 0)
			HandleMappingClient.MappedSubscribeMultipleItems(delegatedDictionary);
		foreach (var failure in failed)
			NotifyFailure(failure.Arguments, failure.Exception);
		return handles;
	}

	public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));
		if (!DoesDelegateItemSubscriptionArguments)
		{
			base.ChangeMultipleItemSubscriptions(argumentsArray);
			return;
		}

		var innerArguments = new List<DAHandleGroupArguments>();
		foreach (DAHandleGroupArguments arguments in argumentsArray)
		{
			// A failed subscription only records the new parameters.
			lock (FailedItemSubscriptionDictionary)
				if (FailedItemSubscriptionDictionary.TryGetValue(arguments.Handle, out var failedSubscription))
				{
					failedSubscription.Item1.GroupParameters = new DAGroupParameters(arguments.GroupParameters);
					continue;
				}

			DAGroupParameters groupParameters = arguments.GroupParameters;
			if (DoesTransformGroupParameters)
			{
				ValueResult<DAGroupParameters> transformationResult = TransformGroupParameters(groupParameters);
				if (!transformationResult.Succeeded)
					throw OpcException.Create(transformationResult.Exception);
				groupParameters = transformationResult.Value;
			}
			innerArguments.Add(new DAHandleGroupArguments(arguments.Handle, groupParameters, arguments.State));

			// The arguments the caller sees reflect the change.
			EasyDAItemSubscriptionArguments delegatedArguments = SubscriptionTargetClient.GetItemSubscriptionArguments(arguments.Handle);
			if (delegatedArguments?.State is ComponentDelegationRecord<EasyDAItemSubscriptionArguments, DelegatingEasyDAClient> delegationRecord
				&& ReferenceEquals(delegationRecord.DelegatingComponent, this))
				delegationRecord.Arguments.GroupParameters = new DAGroupParameters(arguments.GroupParameters);
		}
		if (innerArguments.Count != 0)
			SubscriptionTargetClient.ChangeMultipleItemSubscriptions(innerArguments.ToArray());
	}

	public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
	{
		Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));
		if (!RequiresHandleMapping)
		{
			base.UnsubscribeMultipleItems(handlesToUnsubscribe);
			return;
		}

		var innerHandles = new List<int>();
		lock (FailedItemSubscriptionDictionary)
			foreach (int handle in handlesToUnsubscribe)
				if (!FailedItemSubscriptionDictionary.Remove(handle))
					innerHandles.Add(handle);
		if (innerHandles.Count != 0)
			HandleMappingClient.UnsubscribeMultipleItems(innerHandles);
	}

	public override void UnsubscribeAllItems()
	{
		if (!RequiresHandleMapping)
		{
			base.UnsubscribeAllItems();
			return;
		}

		lock (FailedItemSubscriptionDictionary)
			FailedItemSubscriptionDictionary.Clear();
		HandleMappingClient.UnsubscribeAllItems();
	}

	public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
	{
		EasyDAItemChangedEventArgs[] itemChanges = base.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
		if (itemChanges is null || !DoesUndelegateItemChangedEventArgs)
			return itemChanges;
		return itemChanges.Select(itemChangedEventArgs => UndelegateItemChangedEventArgs(itemChangedEventArgs, out _)).ToArray();
	}

	#endregion

	#region ForwardingEasyDAClient overrides

	protected override void InnerClientOnItemChanged(object sender, EasyDAItemChangedEventArgs itemChangedEventArgs)
	{
		Always.RequiresNotNull(sender, nameof(sender));
		Always.RequiresNotNull(itemChangedEventArgs, nameof(itemChangedEventArgs));
		bool undelegated = false;
		if (DoesUndelegateItemChangedEventArgs)
			itemChangedEventArgs = UndelegateItemChangedEventArgs(itemChangedEventArgs, out undelegated);
		base.InnerClientOnItemChanged(sender, itemChangedEventArgs);
		// The inner client got no callback for a delegated subscription, so the caller's callback is invoked here.
		if (undelegated)
			InvokeItemChangedEventHandler(itemChangedEventArgs.Arguments.Callback, itemChangedEventArgs);
	}

	protected override void InnerDispose(bool disposing)
	{
		if (disposing && _lazyHandleMappingClient.IsValueCreated)
			HandleMappingClient.ItemChanged -= InnerClientOnItemChanged;
		base.InnerDispose(disposing);
	}

	#endregion

	#region Private properties

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private CookieManager CookieManager => _lazyCookieManager.Value;

	/// <summary>
	/// Subscriptions whose arguments could not be transformed, with their failure.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private Dictionary<int, (EasyDAItemSubscriptionArguments, Exception)> FailedItemSubscriptionDictionary => _lazyFailedItemSubscriptionDictionary.Value;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private HandleMappingEasyDAClient HandleMappingClient
	{
		get
		{
			bool hook = !_lazyHandleMappingClient.IsValueCreated;
			HandleMappingEasyDAClient client = _lazyHandleMappingClient.Value;
			if (hook)
				lock (_lazyHandleMappingClient)
					if (!_handleMappingClientHooked)
					{
						// The mapping client sits on the same inner client; this client listens to the inner client
						// already, so the mapping client's own events are not needed.
						_handleMappingClientHooked = true;
					}
			return client;
		}
	}

	private bool DoesDelegateItemSubscriptionArguments =>
		DoesInterceptItemChanged || DoesTransformItemSubscriptionArguments || DoesTransformBackItemChangedEventArgsExceptArguments;

	private bool DoesUndelegateItemChangedEventArgs => DoesDelegateItemSubscriptionArguments;

	private bool RequiresHandleMapping => DoesTransformItemSubscriptionArguments && ItemSubscriptionArgumentsTransformationCanFail;

	[NotNull]
	private IEasyDAClient SubscriptionTargetClient => RequiresHandleMapping ? HandleMappingClient : InnerClient;

	#endregion

	#region Private methods

	[NotNull]
	private TResult[] TransformAndCall<TArguments, TResult>([NotNull] TArguments[] argumentsArray, [NotNull] string operationName,
		[NotNull] Func<TArguments, ServerDescriptor> getServerDescriptor, [NotNull] Func<TArguments, DANodeDescriptor> getNodeDescriptor,
		[NotNull] Func<TArguments, ServerDescriptor, DANodeDescriptor, TArguments> makeArguments,
		[NotNull] Func<TArguments, Exception, TResult> makeFailedResult,
		[NotNull] Func<TArguments[], TResult[]> call)
		where TArguments : OperationArguments
	{
		if (!DoesTransformServerDescriptor && !DoesTransformNodeDescriptor)
			return call(argumentsArray);

		// Arguments that cannot be transformed get a failed result in their place; the others go to the inner client
		// in one call, and their results are put back at their indexes.
		var results = new TResult[argumentsArray.Length];
		var innerIndexes = new List<int>();
		var innerArguments = new List<TArguments>();
		for (int index = 0; index < argumentsArray.Length; index++)
		{
			TArguments arguments = argumentsArray[index];
			ServerDescriptor serverDescriptor = getServerDescriptor(arguments);
			DANodeDescriptor nodeDescriptor = getNodeDescriptor(arguments);
			Exception exception = null;
			if (DoesTransformServerDescriptor && WillTransformServerDescriptor(serverDescriptor))
			{
				ValueResult<ServerDescriptor> serverDescriptorResult = TransformServerDescriptor(serverDescriptor);
				if (serverDescriptorResult.Succeeded)
					serverDescriptor = serverDescriptorResult.Value;
				else
					exception = serverDescriptorResult.Exception;
			}
			if (exception is null && DoesTransformNodeDescriptor && WillTransformNodeDescriptor(serverDescriptor, nodeDescriptor, operationName))
			{
				ValueResult<DANodeDescriptor> nodeDescriptorResult = TransformNodeDescriptor(serverDescriptor, nodeDescriptor, operationName);
				if (nodeDescriptorResult.Succeeded)
					nodeDescriptor = nodeDescriptorResult.Value;
				else
					exception = nodeDescriptorResult.Exception;
			}
			if (exception != null)
			{
				results[index] = makeFailedResult(arguments, exception);
				continue;
			}
			innerIndexes.Add(index);
			innerArguments.Add(ReferenceEquals(serverDescriptor, getServerDescriptor(arguments)) && ReferenceEquals(nodeDescriptor, getNodeDescriptor(arguments))
				? arguments
				: makeArguments(arguments, serverDescriptor, nodeDescriptor));
		}
		if (innerArguments.Count != 0)
		{
			TResult[] innerResults = call(innerArguments.ToArray());
			for (int i = 0; i < innerIndexes.Count; i++)
				results[innerIndexes[i]] = innerResults[i];
		}
		return results;
	}

	[NotNull]
	[Throws(typeof(OpcException))]
	private DANodeDescriptor TransformNodeDescriptorIfNeeded([NotNull] ServerDescriptor serverDescriptor,
		[NotNull] DANodeDescriptor nodeDescriptor, [NotNull] string operationName)
	{
		if (DoesTransformNodeDescriptor && WillTransformNodeDescriptor(serverDescriptor, nodeDescriptor, operationName))
		{
			ValueResult<DANodeDescriptor> transformationResult = TransformNodeDescriptor(serverDescriptor, nodeDescriptor, operationName);
			if (!transformationResult.Succeeded)
				throw OpcException.Create(transformationResult.Exception);
			nodeDescriptor = transformationResult.Value;
		}
		return nodeDescriptor;
	}

	[NotNull]
	[Throws(typeof(OpcException))]
	private ServerDescriptor TransformServerDescriptorIfNeeded([NotNull] ServerDescriptor serverDescriptor)
	{
		if (DoesTransformServerDescriptor && WillTransformServerDescriptor(serverDescriptor))
		{
			ValueResult<ServerDescriptor> transformationResult = TransformServerDescriptor(serverDescriptor);
			if (!transformationResult.Succeeded)
				throw OpcException.Create(transformationResult.Exception);
			serverDescriptor = transformationResult.Value;
		}
		return serverDescriptor;
	}

	/// <summary>
	/// Transforms the item subscription arguments (as needed) and makes them carry this client's delegation record
	/// instead of the caller's state and callback.
	/// </summary>
	[NotNull]
	private ValueResult<EasyDAItemSubscriptionArguments> DelegateItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments)
	{
		ServerDescriptor serverDescriptor = itemSubscriptionArguments.ServerDescriptor;
		DANodeDescriptor itemDescriptor = itemSubscriptionArguments.ItemDescriptor;
		DAGroupParameters groupParameters = itemSubscriptionArguments.GroupParameters;
		if (DoesTransformServerDescriptor && WillTransformServerDescriptor(serverDescriptor))
		{
			ValueResult<ServerDescriptor> result = TransformServerDescriptor(serverDescriptor);
			if (!result.Succeeded)
				return ValueResult.FromFailed<EasyDAItemSubscriptionArguments>(result);
			serverDescriptor = result.Value;
		}
		if (DoesTransformNodeDescriptor && WillTransformNodeDescriptor(serverDescriptor, itemDescriptor, nameof(SubscribeMultipleItems)))
		{
			ValueResult<DANodeDescriptor> result = TransformNodeDescriptor(serverDescriptor, itemDescriptor, nameof(SubscribeMultipleItems));
			if (!result.Succeeded)
				return ValueResult.FromFailed<EasyDAItemSubscriptionArguments>(result);
			itemDescriptor = result.Value;
		}
		if (DoesTransformGroupParameters)
		{
			ValueResult<DAGroupParameters> result = TransformGroupParameters(groupParameters);
			if (!result.Succeeded)
				return ValueResult.FromFailed<EasyDAItemSubscriptionArguments>(result);
			groupParameters = result.Value;
		}
		var delegatedArguments = new EasyDAItemSubscriptionArguments(serverDescriptor,
			itemDescriptor as DAItemDescriptor ?? new DAItemDescriptor(itemDescriptor),
			groupParameters, null,
			new ComponentDelegationRecord<EasyDAItemSubscriptionArguments, DelegatingEasyDAClient>(
				new EasyDAItemSubscriptionArguments(itemSubscriptionArguments), this));
		return ValueResult.Success(delegatedArguments);
	}

	/// <summary>
	/// Returns the arguments the caller gave, if the given arguments carry this client's delegation record.
	/// </summary>
	[NotNull]
	private EasyDAItemSubscriptionArguments UndelegateItemSubscriptionArguments([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments)
	{
		var delegationRecord = itemSubscriptionArguments.State as ComponentDelegationRecord<EasyDAItemSubscriptionArguments, DelegatingEasyDAClient>;
		if (delegationRecord is null || !ReferenceEquals(delegationRecord.DelegatingComponent, this))
			return itemSubscriptionArguments;
		return new EasyDAItemSubscriptionArguments(delegationRecord.Arguments);
	}

	[NotNull]
	private EasyDAItemChangedEventArgs UndelegateItemChangedEventArgs([NotNull] EasyDAItemChangedEventArgs itemChangedEventArgs, out bool undelegated)
	{
		var delegationRecord = itemChangedEventArgs.Arguments.State as ComponentDelegationRecord<EasyDAItemSubscriptionArguments, DelegatingEasyDAClient>;
		undelegated = delegationRecord != null && ReferenceEquals(delegationRecord.DelegatingComponent, this);
		if (!undelegated)
			return itemChangedEventArgs;
		itemChangedEventArgs = (EasyDAItemChangedEventArgs)itemChangedEventArgs.MemberwiseClone();
		itemChangedEventArgs.Arguments = delegationRecord.Arguments;
		if (DoesTransformBackItemChangedEventArgsExceptArguments)
			itemChangedEventArgs = TransformBackItemChangedEventArgsExceptArguments(itemChangedEventArgs);
		return itemChangedEventArgs;
	}

	/// <summary>
	/// Notifies a subscription whose arguments could not be transformed.
	/// </summary>
	private void NotifyFailure([NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments, [NotNull] Exception exception)
	{
		var itemChangedEventArgs = new EasyDAItemChangedEventArgs(itemSubscriptionArguments) { Exception = exception };
		if (DoesTransformBackItemChangedEventArgsExceptArguments)
			itemChangedEventArgs = TransformBackItemChangedEventArgsExceptArguments(itemChangedEventArgs);
		InvokeItemChangedEventAndCallback(itemChangedEventArgs);
	}

	private int ObtainNewHandle([NotNull] Dictionary<int, EasyDAItemSubscriptionArguments> handlesBeingAssigned)
	{
		return CookieManager.NextCookieValueThat(handle =>
			!handlesBeingAssigned.ContainsKey(handle) && !FailedItemSubscriptionDictionary.ContainsKey(handle) &&
			!HandleMappingClient.IsKnownItemSubscriptionHandle(handle));
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	#endregion

	#region Fields

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy<HandleMappingEasyDAClient> _lazyHandleMappingClient;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy<CookieManager> _lazyCookieManager = new Lazy<CookieManager>(() => CookieManager.Create(703000000, true));

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Lazy<Dictionary<int, (EasyDAItemSubscriptionArguments, Exception)>> _lazyFailedItemSubscriptionDictionary =
		new Lazy<Dictionary<int, (EasyDAItemSubscriptionArguments, Exception)>>(() => new Dictionary<int, (EasyDAItemSubscriptionArguments, Exception)>());

	private bool _handleMappingClientHooked;

	#endregion
} // class DelegatingEasyDAClient
} // namespace BriviNex.EasyOpc.DataAccess.Internal
