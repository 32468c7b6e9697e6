namespace BriviNex.BaseLib.Connectivity.Point
{

#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

#endregion

/// <summary>
/// This class extends the general <see cref="PointActor"/> class with functionality that accumulates individual
/// subscribe + unsubscribe requests in a queue stack when the actor is frozen, and performs them all at once upon
/// thawing. This results in a performance gain in cases when a server benefits from being called once for multiple
/// nodes, rather than called for multiple nodes one by one.
/// </summary>
/// <remarks>
/// Depending on the implementation of the actor in derived classes, acts can be either executed using a single
/// multi-element operation or accumulated and executed in a loop.
/// </remarks>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class CumulativePointSubscriber : PointActor, IPointSubscriber
{
	#region Template Methods

	/// <summary>
	/// Perform the subscribes themselves and return an enumerable sequence of respective handles.
	/// </summary>
	/// <param name="subscribes">
	/// Sequence of <see cref="SubscribeRecord"/> objects, each one uniquely identifying the subscribe to perform and
	/// containing its parameters.
	/// </param>
	/// <exception cref="LicensingException">
	/// One of the points is of unrecognized type and non-free components are not licensed.
	/// </exception>
	[Throws(typeof(LicensingException))]
	[Throws(typeof(NotSupportedException))]
	[NotNull]
	protected abstract IEnumerable<object> PerformSubscribes([NotNull] IEnumerable<SubscribeRecord> subscribes);

	/// <summary>
	/// Perform the unsubscribes themselves.
	/// </summary>
	/// <param name="unsubscribes">
	/// Sequence of handles to perform the unsubscribes on.
	/// </param>
	/// <exception cref="LicensingException">
	/// One of the points is of unrecognized type and non-free components are not licensed.
	/// </exception>
	[Throws(typeof(LicensingException))]
	protected abstract void PerformUnsubscribes([ElementsCanBeNull] [NotNull] IEnumerable<object> unsubscribes);

	#endregion

	#region Implementation of IPointSubscriber

	/// <summary>
	/// Establishes a subscription to be receiving notifications about the associated point.
	/// </summary>
	/// <param name="state">User-defined state that will be preserved with the subscription and will appear subsequently
	/// in the event arguments of <see cref="PointChanged"/> event. May be null.</param>
	/// <param name="point">Point specification. Must not be a null reference.</param>
	/// <param name="parameters">Parameters of the operation. Must not be a null reference.</param>
	/// <param name="arguments">Arguments of the operation. Must not be a null reference.</param>
	/// <returns>An object that identifies the subscription. This object is to be passed in a
	/// subsequent call to the <see cref="Unsubscribe" />.</returns>
	/// <exception cref="ArgumentNullException">
	///   <para>Parameter <paramref name="point" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>
	///   <para>- or -</para>
	///   <para>Parameter <paramref name="parameters" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>
	///   <para>- or -</para>
	///   <para>Parameter <paramref name="arguments" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(LicensingException))]
	[Throws(typeof(NotSupportedException))]
	public virtual object Subscribe([CanBeNull] object state, [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
	{
		#region Requires

		// The checks run before the lock is taken, so a bad argument never enters the lock or
		// touches the handle dictionary.
		Always.RequiresNotNull(point, nameof(point));
		Always.RequiresNotNull(parameters, nameof(parameters));
		Always.RequiresNotNull(arguments, nameof(arguments));

		#endregion

		// Since we need an exact handle type, construct our own
		var localHandle = new object();
		// Construct the entry
		var subscribeRecord = new SubscribeRecord(state, point, parameters, arguments);
		// Serialize all communication with the server
		lock (Serialize)
		{
			// If the object has been frozen
			if (IsFrozen)
			{
				// "no-connection" marker == null
				_handleDictionary.Add(localHandle, null);
				// Add the request
				_subscribeDictionary.AddNew(localHandle, subscribeRecord);
			}
			else
			{
				// Subscribe for the item
				var serverHandle = CallPerformSubscribes(EnumerableUtilities.One(subscribeRecord)).Single();
				// Add the connection
				_handleDictionary.Add(localHandle, serverHandle);
			}
		}
		// Return the result
		return localHandle;
	}

	/// <summary>
	/// Breaks the the specified subscription.
	/// </summary>
	/// <param name="handle">Object that identifies the subscription to be cancelled. It must be of a type
	/// returned from a previous <see cref="Subscribe" /> call.</param>
	/// <exception cref="LicensingException">
	/// The parameters are of unrecognized type and non-free components are not licensed.
	/// </exception>
	public void Unsubscribe(object handle)
	{
		// Serialize all communication with the server
		lock (Serialize)
		{
			// Find the server handle
			var serverHandle = _handleDictionary[handle];
				// Add the request
			if (IsFrozen)
			{
				// A subscribe still queued is dropped instead of being performed on thaw
				if (!_subscribeDictionary.Remove(handle))
					_unsubscribeList.Add(serverHandle);
			}
			else
				// Unsubscribe from the item
				CallPerformUnsubscribes(EnumerableUtilities.One(serverHandle));
			// Remove the local handle
			_handleDictionary.RemoveExisting(handle);
		}
	}

	#endregion

	#region Protected Properties

	/// <summary>
	/// Gets a value indicating whether the object currently is in a subscribed state.
	/// An object that has no current subscriptions will not in general utilize server
	/// resources, although it may retain connectivity definitions.
	/// </summary>
	protected bool IsSubscribed
	{
		// The count includes local handles whose subscribe is still queued while frozen, so this
		// property is true before any server subscription exists. The lock keeps the read
		// consistent with Subscribe, Unsubscribe and OnThaw, which change the dictionary under the
		// same lock.
		get
		{
			// Avoid overlapped access to handleDictionary
			lock (Serialize)
				return _handleDictionary.Count != 0;
		}
	}


	#endregion

	#region Private Methods

	/// <exception cref="LicensingException">
	/// One of the points is of unrecognized type and non-free components are not presently licensed.
	/// </exception>
	[NotNull]
	[Throws(typeof(LicensingException))]
	[Throws(typeof(NotSupportedException))]
	private IEnumerable<object> CallPerformSubscribes([NotNull] IEnumerable<SubscribeRecord> subscribes)
	{
		// Materialize the sequence
		var subscribeList = subscribes as IList<SubscribeRecord> ?? subscribes.ToList();
		// Determine the number of subscribes
		var subscribesCount = subscribeList.Count;
		// If we are subscribing the first item
		if (_effectiveSubscribeCount == 0)
			// This will establish connection to the server
			OnFirstSubscribePerformed();
		// Accumulate
		_effectiveSubscribeCount += subscribesCount;
		// Runs after OnFirstSubscribePerformed, so anything that hook sets up exists before the
		// server is asked. The list passed here is the one that was counted, so the count and the
		// subscribes cannot diverge.
		var result = PerformSubscribes(subscribeList);
		// Return result
		return result;
	}

	/// <summary>
	/// OnLastUnsubscribePerformed fires only when the counter lands on exactly zero. If
	/// PerformUnsubscribes throws, the counter is left unchanged.
	/// </summary>
	[Throws(typeof(LicensingException))]
	private void CallPerformUnsubscribes([ElementsCanBeNull] [NotNull] IEnumerable<object> unsubscribes)
	{
		// Materialize the sequence
		var unsubscribeList = unsubscribes as IList<object> ?? unsubscribes.ToList();
		// Determine their count
		var unsubscribesCount = unsubscribeList.Count;
		// Unsubscribing happens before the decrement, so the disconnect hook runs only after the
		// server calls have returned.
		PerformUnsubscribes(unsubscribeList);
		//Decrease the number of subscribed items
		_effectiveSubscribeCount -= unsubscribesCount;
		// If we have unsubscribed last item(s)
		if (_effectiveSubscribeCount == 0)
			// Disconnect from the server
			OnLastUnsubscribePerformed();
	}

	#endregion

	#region Private Fields

	/// <summary>
	/// Maps the local handle given to the caller to the server handle. The value is null while a
	/// subscribe made during freezing has not yet been performed. With the reference comparer, keys
	/// match by identity only.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[ElementsCanBeNull]
	[NotNull]
	private readonly Dictionary<object, object> _handleDictionary =
		new Dictionary<object, object>(ReferenceEqualityComparer<object>.Default);

	/// <summary>
	/// Drives the hooks: leaving zero triggers OnFirstSubscribePerformed, and returning to zero
	/// triggers OnLastUnsubscribePerformed.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int _effectiveSubscribeCount;

	/// <summary>
	/// Exists only while frozen. Keys are local handles and values are the pending records. OnThaw
	/// pairs Keys with Values by position, which Dictionary guarantees share the same order.
	/// </summary>
	[CanBeNull]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[ElementsNotNull]
	private Dictionary<object, SubscribeRecord> _subscribeDictionary;

	/// <summary>
	/// Server handles queued while frozen. Elements may be null.
	/// </summary>
	[CanBeNull]
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[ElementsCanBeNull]
	private List<object> _unsubscribeList;

	#endregion

	#region Event Producers

	/// <summary>
	/// Occurs when the item changes.
	/// </summary>
	/// <exception cref="ArgumentException">
	///   <para>The specified event handler is not serializable.</para>
	///   <para>-or-</para>
	///   <para><paramref name="value" /> is not a delegate.</para>
	/// </exception>
	/// <exception cref="ArgumentNullException">
	///   <para>The specified event handler is a null reference (<b>Nothing</b> in Visual Basic).</para>
	///   <para>- or -</para>
	///   <para>The target of the specified event handler cannot be serialized.</para>
	/// </exception>
	/// <exception cref="InvalidOperationException"><see cref="IPointSubscriber.Subscribe" /> has been issued on this instance
	/// with a null reference as the delegate instance.</exception>
	/// <exception cref="LicensingException">
	/// The parameters are of unrecognized type and non-free components are not licensed.
	/// </exception>
	/// <exception cref="NotSupportedException">
	/// Items are of unrecognized or unsupported types.
	/// </exception>
	/// <exception cref="UnauthorizedAccessException">The caller does not have sufficient security permission.</exception>
	/// <exception cref="SubscriptionFailedException">Subscription failed.</exception>
	/// <exception cref="ObjectDisposedException">The instance was disposed previously.</exception>
	[field: NonSerialized]
	public event EventHandler<PointChangedEventArgs> PointChanged;

	/// <summary>
	/// Called when the object is being frozen.
	/// </summary>
	/// <exception cref="LicensingException">
	/// One of the points is of unrecognized type and non-free components are not presently licensed.
	/// </exception>
	protected override void OnFreeze()
	{
		// Call base class
		base.OnFreeze();
		// Freeze already holds this lock when OnFreeze runs. Monitor locks are reentrant, so
		// taking it again here does not block.
		lock (Serialize)
		{
			// Construct the stack
			_subscribeDictionary = new Dictionary<object, SubscribeRecord>(ReferenceEqualityComparer<object>.Default);
			_unsubscribeList = new List<object>();
		}
	}

	/// <summary>
	/// Raises the <see cref="PointChanged"/> event.
	/// </summary>
	/// <param name="e">Event arguments. Must not be a null reference.</param>
	/// <exception cref="ArgumentNullException">
	///   <para>Parameter <paramref name="e" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	protected void OnPointChanged([NotNull] PointChangedEventArgs e)
	{
		#region Requires

		// A null argument is rejected even when no handler is attached.
		Always.RequiresNotNull(e, nameof(e));

		#endregion

		// The delegate field is read once, so a handler removed on another thread between the
		// check and the call cannot cause a null dereference.
		PointChanged?.Invoke(this, e);
	}


	/// <exception cref="LicensingException">
	/// One of the points is of unrecognized type and non-free components are not presently licensed.
	/// </exception>
	protected override void OnThaw()
	{
		// Call base class
		base.OnThaw();
		// Serialize all communication with the server
		lock (Serialize)
		{
			#region Accumulated subscribes

			// The n-th returned server handle is stored under the n-th local handle. This requires
			// PerformSubscribes to yield handles in the order of its input. Subscribes are
			// performed before unsubscribes.
			var subscribeDictionary = _subscribeDictionary;
			// If there are any
			if (subscribeDictionary.Count != 0)
			{
				// Perform the stack
				using (var enumerator = CallPerformSubscribes(subscribeDictionary.Values).GetEnumerator())
					foreach (object localHandle in subscribeDictionary.Keys)
					{
						// Advance the handle enumerator always
						enumerator.MoveNext();
						// Set it to the enumerator value
						_handleDictionary[localHandle] = enumerator.Current;
					}
			}
			// Discard the dictionary
			_subscribeDictionary = null;

			#endregion

			#region Accumulated unsubscribes

			// If there are any
			if (_unsubscribeList.Count != 0)
				// Perform the stack
				CallPerformUnsubscribes(_unsubscribeList);
			// Discard it
			_unsubscribeList = null;

			#endregion
		}
	}

	/// <summary>
	/// Called when the first subscribe is about to be performed.
	/// </summary>
	protected virtual void OnFirstSubscribePerformed()
	{
	}

	/// <summary>
	/// Called when the last unsubscribe have just been performed.
	/// </summary>
	protected virtual void OnLastUnsubscribePerformed()
	{
	}

	#endregion

	#region Object Invariant

	/// <summary>
	/// This method is required by the Microsoft Code Contracts for .NET.
	/// </summary>
	[UsedImplicitly]
	void ObjectInvariant()
	{
	}

	#endregion
}

}
