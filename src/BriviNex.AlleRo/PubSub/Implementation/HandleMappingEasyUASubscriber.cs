using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.PubSub.Implementation;

/// <summary>
/// A class that is used as a base class for an AlleRo Subscriber that does handle mapping in front of inner (enclosed) subscriber.<br/>
/// The storage is initialized in constructor, never changed afterwards.
/// </summary>
[Designable(false)]
[InheritTesters(false)]
internal class HandleMappingEasyUASubscriber : ForwardingEasyUASubscriber
{
	// Public Constructors

	public HandleMappingEasyUASubscriber([NotNull] CookieManager cookieManager,
		[NotNull] IEasyUASubscriber innerSubscriber)
		: base(innerSubscriber.PassThroughNonNull(nameof(innerSubscriber)))
	{
		// The cookie manager hands out the outer handles; it is fixed here and never replaced.
		this._cookieManager = cookieManager;
	}

	/// <summary>
	/// The cookie manager is created from the offset, so outer handles start in a range separate
	/// from the inner subscriber's handles.
	/// </summary>
	public HandleMappingEasyUASubscriber(int offset,
		[NotNull] IEasyUASubscriber innerSubscriber)
		: this(CookieManager.Create(offset, true),
			innerSubscriber.PassThroughNonNull(nameof(innerSubscriber)))
	{
	}

	/// <summary>
	/// Subscribes to a specified data set or data sets, and uses given handle value instead of obtaining a new one.
	/// </summary>
	/// <param name="handle">The handle to be used.</param>
	/// <param name="arguments">Args.</param>
	/// <returns>Always same value as parameter <c>handle</c>.</returns>
	public int MappedSubscribeDataSet(int handle, [NotNull] EasyUASubscribeDataSetArguments arguments)
	{
		// The inner subscribe and the map entry are made under one lock, so no other thread can
		// see the inner subscription without its mapping. If the handle is already mapped, the
		// indexer silently replaces the old inner handle.
		lock (this._serialize)
		{
			var innerHandle = base.SubscribeDataSet(arguments);
			this._innerHandleDictionary[handle] = innerHandle;
		}

		return handle;
	}

	// Methods

	public override void ChangeDataSetSubscription(EasyUADataSetSubscriptionChangeArguments dataSetSubscriptionChangeArguments)
	{
		lock (this._serialize)
		{
			var innerHandle = this.GetInnerHandle(dataSetSubscriptionChangeArguments.Handle);
			// A shallow clone is changed rather than the caller's arguments, so the caller keeps
			// its own outer handle.
			var innerDataSubscriptionChangeArguments = (EasyUADataSetSubscriptionChangeArguments) dataSetSubscriptionChangeArguments.MemberwiseClone();
			innerDataSubscriptionChangeArguments.Handle = innerHandle;
			base.ChangeDataSetSubscription(innerDataSubscriptionChangeArguments);
		}
	}

	public override EasyUASubscribeDataSetArguments GetSubscribeDataSetArguments(int dataSetHandle)
	{
		int innerHandle;
		// Only the lookup is locked; the inner call runs outside the lock, so a concurrent
		// unsubscribe may make the inner handle stale.
		lock (this._serialize)
			{ innerHandle = this.GetInnerHandle(dataSetHandle); }
		return base.GetSubscribeDataSetArguments(innerHandle);
	}

	public override EasyUASubscribeDataSetArgumentsDictionary GetSubscribeDataSetArgumentsDictionary()
	{
		lock (this._serialize)
		{
			// Both dictionaries are read under the lock so they match. An outer handle whose inner
			// handle is missing from the inner dictionary makes the indexer throw
			// KeyNotFoundException.
			var innerSubscribeDataSetArgumentsDictionary = base.GetSubscribeDataSetArgumentsDictionary();

			// This is EasyUASubscribeDataSetArgumentsDictionary (not its interface) because the requirement on interface
			// contravariance in derived classes would not allow us to override this method otherwise.
			return new EasyUASubscribeDataSetArgumentsDictionary(
				this._innerHandleDictionary.Select(pair => new KeyValuePair<int, EasyUASubscribeDataSetArguments>(pair.Key,
					innerSubscribeDataSetArgumentsDictionary[pair.Value])));
		}
	}

	[Pure]
	[MustUseReturnValue]
	public override bool IsKnownDataSetSubscriptionHandle(int dataSetHandle)
	{
		lock (this._serialize)
		{
			return this._innerHandleDictionary.ContainsKey(dataSetHandle);
		}
	}

	public override int SubscribeDataSet(EasyUASubscribeDataSetArguments subscribeDataSetArguments)
	{
		// The new handle is chosen before the lock is taken; a handle already mapped is never
		// picked.
		int handle = this.ObtainNewHandle();
		return this.MappedSubscribeDataSet(handle, subscribeDataSetArguments);
	}

	public override void UnsubscribeAllDataSets()
	{
		// The inner subscriptions are removed first, and then the map is cleared under the lock.
		base.UnsubscribeAllDataSets();
		lock (this._serialize)
		{
			this._innerHandleDictionary.Clear();
		}
	}

	public override void UnsubscribeDataSet(int handle)
	{
		lock (this._serialize)
		{
			// An unknown handle throws ArgumentException before the inner subscriber is called, so
			// the map and the inner subscriber stay in step.
			var innerHandle = this.GetInnerHandle(handle);
			base.UnsubscribeDataSet(innerHandle);
			this._innerHandleDictionary.Remove(handle);
		}
	}

	// Protected methods

	[NotNull]
	protected IEnumerable<int> GetMonitoredItemHandles()
	{
		lock (this._serialize)
		{
			// The live Keys collection is returned, not a copy; enumerating it after the lock is
			// released can fail if the map changes meanwhile.
			return this._innerHandleDictionary.Keys;
		}
	}

	// Private Fields

	/// <summary>
	/// Mapping from external handle to internal handle.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly Dictionary<int, int> _innerHandleDictionary = new();

	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly object _serialize = new();

	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly CookieManager _cookieManager;

	protected virtual bool IsMonitoredItemHandleTaken(int handle)
	{
		lock (this._serialize)
		{
			return this._innerHandleDictionary.ContainsKey(handle);
		}
	}

	protected int ObtainNewHandle()
	{
		// Cookie values are skipped while the predicate reports them as taken. Each check takes
		// the lock on its own, so the choice and the later insertion are not atomic.
		return this._cookieManager.NextCookieValueThat(h => !this.IsMonitoredItemHandleTaken(h));
	}

	protected void RemapHandle(int oldHandle, int newHandle)
	{
		lock (this._serialize)
		{
			// A missing old handle throws KeyNotFoundException here, before anything is removed.
			var innerHandle = this._innerHandleDictionary[oldHandle];
			this._innerHandleDictionary.RemoveExisting(oldHandle); // remove the old handle
			this._innerHandleDictionary.AddNew(newHandle, innerHandle); // add new
		}
	}

	// Working with inner handles

	private int GetInnerHandle(int handle)
	{
		int innerHandle;
		// An unknown outer handle becomes an ArgumentException carrying an error id. Callers hold
		// the lock when they call this.
		if (!this._innerHandleDictionary.TryGetValue(handle, out innerHandle))
		{
			throw (new ArgumentException(
					$"Monitored item subscription handle {handle} is unknown in handle mapping OPC Data Access Subscriber.")).
				SetErrorId("BriviNex.{6864D97C}");
		}
		return innerHandle;
	}

	// ReSharper disable UnusedMember.Local
	// ReSharper disable UnusedParameter.Local
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	// ReSharper restore UnusedMember.Local
	// ReSharper restore UnusedParameter.Local
}
