using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Internal
{

/// <summary>
/// Maps the item handles between the values that the inner client returns and receives and the manipulated handles of its own.
/// </summary>
/// <remarks>
/// This class might be useful when there are more clients over one inner client object,
/// all of them having separate independent collections of subscription handles.
/// </remarks>
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
public class HandleMappingEasyDAClient : ForwardingEasyDAClient
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="cookieManager">The cookie manager to use to manage the exposed handles. Must be "short" (32 bit signed).</param>
	/// <param name="innerClient">The inner client.</param>
	public HandleMappingEasyDAClient([NotNull] CookieManager cookieManager, [NotNull] IEasyDAClient innerClient)
		: base(Always.PassThroughNonNull(innerClient, nameof(innerClient)))
	{
		// Required to be short so that every handle it hands out fits in a 32-bit signed int.
		Always.RequiresNotNull(cookieManager, nameof(cookieManager));
		Always.Requires(cookieManager.IsShort, $"{nameof(cookieManager)}.IsShort");
		_cookieManager = cookieManager;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="offset">The offset where the numbering should start.
	/// This must be in valid range for <see cref="int"/> value, and also greater than the maximum value of positive device item handles in the inner client.
	/// </param>
	/// <param name="innerClient">The inner client.</param>
	public HandleMappingEasyDAClient(int offset, [NotNull] IEasyDAClient innerClient)
		: this(CookieManager.Create(offset, true), Always.PassThroughNonNull(innerClient, nameof(innerClient)))
	{
	}

	/// <summary>
	/// Maps the handles of the item subscription arguments (exposed handles) to differently numbered handles
	/// (inner handles) which are used for subscriptions by the inner client.
	/// Records the pairs of exposed and inner handles in a collection, to be later used
	/// for method <see cref="GetItemSubscriptionArguments"/>.
	/// </summary>
	[NotNull]
	public int[] MappedSubscribeMultipleItems([ElementsNotNull, NotNull] Dictionary<int, EasyDAItemSubscriptionArguments> itemSubscriptionArgumentsDictionary)
	{
		Always.RequiresAllNotNull(itemSubscriptionArgumentsDictionary, nameof(itemSubscriptionArgumentsDictionary));
		// An empty request returns at once, without calling the inner client.
		if (itemSubscriptionArgumentsDictionary.Count == 0)
			return Array.Empty<int>();

		// The inner client is called outside the lock, so a slow subscribe does not block other
		// handle lookups.
		int[] innerHandleArray = base.SubscribeMultipleItems(itemSubscriptionArgumentsDictionary.Values.ToArray());
		// Keys and Values of a Dictionary enumerate in the same order, so index i of the inner
		// handles pairs with key i here.
		int[] outerHandleArray = itemSubscriptionArgumentsDictionary.Keys.ToArray();
		lock (_serialize)
		{
			int handleCount = innerHandleArray.Length;
			for (int index = 0; index < handleCount; index++)
			{
				int outerHandle = outerHandleArray[index];
				// The indexer overwrites an existing mapping for a duplicate outer handle instead
				// of throwing.
				_innerHandleDictionary[outerHandle] = innerHandleArray[index];
			}
		}

		// The exposed (outer) handles are returned, never the inner ones.
		return outerHandleArray;
	}
	
	/// <inheritdoc cref="IEasyDAClient.GetItemSubscriptionArguments"/>
	[Pure]
	public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
	{
		int innerHandle;
		lock (_serialize)
			innerHandle = GetInnerHandle(handle);
		return base.GetItemSubscriptionArguments(innerHandle);
	}

	/// <inheritdoc cref="IEasyDAClient.IsKnownItemSubscriptionHandle"/>
	[Pure]
	public override bool IsKnownItemSubscriptionHandle(int handle)
	{
		// Answered from the local map alone, so handles owned by other wrappers over the same
		// inner client count as unknown.
		lock (_serialize)
			return _innerHandleDictionary.ContainsKey(handle);
	}

	// ------------------------------------------------------------------------
	/// <inheritdoc cref="IEasyDAClient.SubscribeMultipleItems"/>
	public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
	{
		Always.RequiresAllNotNull(itemSubscriptionArgumentsArray, nameof(itemSubscriptionArgumentsArray));

		Dictionary<int, EasyDAItemSubscriptionArguments> itemNebulaSubscriptionArgumentsDictionary = new Dictionary<int, EasyDAItemSubscriptionArguments>(itemSubscriptionArgumentsArray.Length);
		foreach (EasyDAItemSubscriptionArguments itemSubscriptionArguments in itemSubscriptionArgumentsArray)
		{
			// Each new handle is checked against the map but not added to it until the
			// subscription succeeds.
			int handle = ObtainNewHandle();
			itemNebulaSubscriptionArgumentsDictionary.AddNew(handle, itemSubscriptionArguments);
		}

		return MappedSubscribeMultipleItems(itemNebulaSubscriptionArgumentsDictionary);
	}

	/// <inheritdoc cref="IEasyDAClient.ChangeMultipleItemSubscriptions"/>
	public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
	{
		Always.RequiresAllNotNull(argumentsArray, nameof(argumentsArray));

		DAHandleGroupArguments[] resultArgumentsArray;
		lock (_serialize)
		{
			int count = argumentsArray.Length;
			resultArgumentsArray = new DAHandleGroupArguments[count];
			for (int i = 0; i < count; i++)
			{
				DAHandleGroupArguments arguments = argumentsArray[i];
				int innerHandle = GetInnerHandle(arguments.Handle);
				// A shallow copy is taken so the caller's arguments keep their outer handle; only
				// the copy carries the inner handle.
				DAHandleGroupArguments innerArguments = (DAHandleGroupArguments) arguments.MemberwiseClone();
				innerArguments.Handle = innerHandle;
				resultArgumentsArray[i] = innerArguments;
			}
		}

		base.ChangeMultipleItemSubscriptions(resultArgumentsArray);
	}

	/// <inheritdoc cref="IEasyDAClient.UnsubscribeMultipleItems(System.Collections.Generic.IEnumerable{int})"/>
	public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
	{
		Always.RequiresNotNull(handlesToUnsubscribe, nameof(handlesToUnsubscribe));

		List<int> innerHandleList;
		lock (_serialize)
		{
			// If any handle is unknown, this throws before anything is removed, so the map stays
			// unchanged.
			GetOuterAndInnerHandleLists(handlesToUnsubscribe, out List<int> outerHandleList, out innerHandleList);
			// Remove mappings for all unsubscribed handles
			_innerHandleDictionary.RemoveRange(outerHandleList);
		}

		// The mappings are already gone before the inner unsubscribe runs; if that call fails, the
		// outer handles stay unknown.
		base.UnsubscribeMultipleItems(innerHandleList);
	}

	/// <inheritdoc cref="IEasyDAClient.UnsubscribeAllItems()"/>
	public override void UnsubscribeAllItems()
	{
		// Only the handles mapped by this client are unsubscribed in the inner client, then the local map is cleared.
		List<int> innerHandleList;
		lock (_serialize)
			innerHandleList = _innerHandleDictionary.Values.ToList();
		base.UnsubscribeMultipleItems(innerHandleList);
		lock (_serialize)
			_innerHandleDictionary.Clear();
	}

	// ------------------------------------------------------------------------

	/// <summary>
	/// Returns all item subscription handles, externally visible (not inner) ones.
	/// </summary>
	[NotNull]
	protected IEnumerable<int> GetItemSubscriptionHandles()
	{
		lock (_serialize)
		{
			// Return a snapshot of the keys, taken under the lock
			return _innerHandleDictionary.Keys.ToArray();
		}
	}

	/// <summary>
	/// Determines whether the externally visible (not inner) item subscription handle is currently used.
	/// </summary>
	protected virtual bool IsItemSubscriptionHandleTaken(int handle)
	{
		lock (_serialize)
			return _innerHandleDictionary.ContainsKey(handle);
	}

	/// <summary>
	/// Obtains the new externally visible item subscription handle.
	/// </summary>
	protected int ObtainNewHandle()
	{
		// Find a cookie value (handle) such that it has not been used yet.
		return _cookieManager.NextCookieValueThat(handle => !IsItemSubscriptionHandleTaken(handle));
	}

	/// <summary>
	/// Remaps the externally visible (not inner) handle to another one.
	/// </summary>
	/// <param name="oldHandle">The old handle.</param>
	/// <param name="newHandle">The new (replacement) handle.</param>
	protected void RemapHandle(int oldHandle, int newHandle)
	{
		lock (_serialize)
		{
			// Throws KeyNotFoundException when oldHandle is unmapped; AddNew on the next lines
			// also expects newHandle to be free.
			int innerHandle = _innerHandleDictionary[oldHandle];
			_innerHandleDictionary.RemoveExisting(oldHandle);
			_innerHandleDictionary.AddNew(newHandle, innerHandle);
		}
	}

	// ------------------------------------------------------------------------

	[Throws(typeof(ArgumentException))]
	private int GetInnerHandle(int handle)
	{
		if (!_innerHandleDictionary.TryGetValue(handle, out int value))
			throw new ArgumentException(
				$"Item subscription handle {handle} is unknown in handle mapping OPC Data Access client.").SetErrorId(
				"BriviNex.{FED4BAD4}");
		return value;
	}

	/// <summary>
	/// Throws at the first unknown handle; handles before it are already in the output lists.
	/// </summary>
	[Throws(typeof(ArgumentException))]
	private void GetOuterAndInnerHandleLists([NotNull] IEnumerable<int> outerHandles, [NotNull] out List<int> outerHandleList, [NotNull] out List<int> innerHandleList)
	{
		outerHandleList = new List<int>();
		innerHandleList = new List<int>();
		foreach (int outerHandle in outerHandles)
		{
			outerHandleList.Add(outerHandle);
			int innerHandle = GetInnerHandle(outerHandle);
			innerHandleList.Add(innerHandle);
		}
	}

	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	// ------------------------------------------------------------------------

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly CookieManager _cookieManager;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly Dictionary<int, int> _innerHandleDictionary = new Dictionary<int, int>();

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly object _serialize = new object();
}

}
