using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Connectivity.Point
{
/// <summary>
/// A cumulative point subscriber. A subscribe is not performed, until this instance is thawed.
/// </summary>
/// <remarks>
/// <para>
/// When developing a derived class, note that the response to <see cref="PointChanged"/> event should
/// first check for <see cref="LockableExtension.IsThawed"/> condition, because <see cref="PointChanged"/>
/// event may be raised even when the current instance is frozen. This may possibly occur when the value
/// is already in the cache. If this phenomenon is not taken care of, resulting behavior would be
/// difficult to debug.
/// </para>
/// </remarks>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class CumulativePointSubscriber : PointActor, IPointSubscriber, IPointActor
{
    #region Private Fields

    /// <summary>
    /// Keys are handles handed to callers, compared by reference. A null value means the subscribe
    /// is still pending a thaw.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull, ElementsCanBeNull]
    private readonly Dictionary<object, object> _handleDictionary =
        new(ReferenceEqualityComparer<object>.Default);

    /// <summary>
    /// Counts subscribes actually performed minus unsubscribes actually performed. This drives the
    /// first and last subscribe notifications.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _effectiveSubscribeCount;

    /// <summary>
    /// The dictionary and the list below exist only while the instance is frozen. Both are created
    /// in OnFreeze and set to null by OnThaw.
    /// </summary>
    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    private Dictionary<object, SubscribeRecord> _subscribeDictionary;

    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [ItemCanBeNull]
    private List<object> _unsubscribeList;
    #endregion

    #region Protected Members

    /// <summary>
    /// Performs the point subscribe.
    /// </summary>
    [NotNull]
    [Throws(typeof(Licensing.LicensingException))]
    [Throws(typeof(NotSupportedException))]
    protected abstract IEnumerable<object> PerformSubscribes([NotNull] IEnumerable<SubscribeRecord> subscribes);

    /// <summary>
    /// Performs the point unsubscribe.
    /// </summary>
    [Throws(typeof(Licensing.LicensingException))]
    protected abstract void PerformUnsubscribes([ItemCanBeNull][NotNull] IEnumerable<object> unsubscribes);
    #endregion

    #region Public Methods

    /// <inheritdoc/>
    /// <remarks>
    /// <p>
    /// A subscribe is not performed, until this instance is thawed.
    /// </p>
    /// <p>
    /// The given <paramref name="state"/> object is stored in an instance-specific data structure,
    /// which is then in turn available as the <strong>State</strong> property of the respective
    /// <strong>PointChanged</strong> event.
    /// </p>
    /// <p>
    /// The given <paramref name="arguments"/> instance is stored in an instance-specific data structure,
    /// which is then in turn available as the <strong>Arguments</strong> property of the respective
    /// <strong>PointChanged</strong> event.
    /// </p>
    /// </remarks>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(Licensing.LicensingException))]
    [Throws(typeof(NotSupportedException))]
    public virtual object Subscribe([CanBeNull] object state,
        [NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
    {
        // State may be null; the other three arguments are required.
        Always.RequiresNotNull(point, nameof(point));
        Always.RequiresNotNull(parameters, nameof(parameters));
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Construct a subscribe record
        var subscribeRecord = new SubscribeRecord(state, point, parameters, arguments);

        // Create a private, unique handle, for keeping a reference to  the handle that PerformSubscribes returns
        var privateHandle = new object();

        // Checking the frozen flag and updating the dictionaries happen under one lock, so a
        // concurrent thaw cannot split them.
        lock (this.Serialize)
        {
            // A pending subscribe is recorded in both dictionaries under the same handle, which
            // lets Unsubscribe cancel it before a thaw.
            if (this.IsFrozen)
            {
                // Add the key-value pair so we have a record that the subscribe was requested
                _handleDictionary.Add(privateHandle, null);

                // Add the subscribe record to the list of the subscribes requested when in unfrozen state
                _subscribeDictionary!.AddNew(privateHandle, subscribeRecord);
            }
            else
            {
                // Perform the subscribe right away, and retrieve the user handle(s)
                var identifier = this.CallPerformSubscribes(EnumerableUtilities.One(subscribeRecord)).Single();

                // Add the key-value pair so we can match the private handle that the user gets, with the identifier
                _handleDictionary.Add(privateHandle, identifier);
            }
        }

        // Return that private handle as the handle to the subscribe
        return privateHandle;
    }

    /// <inheritdoc/>
    /// <remarks>
    /// <p>
    /// The effect of unsubscribe is not performed, until this instance is thawed.
    /// </p>
    /// </remarks>
    [Throws(typeof(KeyNotFoundException))]
    [Throws(typeof(Licensing.LicensingException))]
    public void Unsubscribe(object handle)
    {
        // An unknown handle throws from the indexer below, before any state has changed.
        lock (this.Serialize)
        {
            // Find the identifier, i.e. resolve our deferred handle
            var identifier = _handleDictionary[handle];

            // While frozen, a pending subscribe is simply removed. One already performed has its
            // identifier queued for unsubscribing on thaw.
            if (this.IsFrozen)
            {
                // If the subscribe was actually performed (the identifier is non-null), recor dinto the unsubscribe list
                if (identifier is not null)
                {
                    // Queued identifiers are always non-null, because a null identifier means the
                    // subscribe never happened.
                    _unsubscribeList!.Add(identifier);
                }
                else
                {
                    // Otherwise, drop the pending subscribe so that it is not performed on thaw
                    _subscribeDictionary!.Remove(handle);
                }
            }
            else
            {
                // Perform the unsubscribe by the instance
                this.CallPerformUnsubscribes(EnumerableUtilities.One(identifier));
            }

            // Forget about the subscribe
            _handleDictionary.RemoveExisting(handle);
        }
    }

    /// <summary>
    /// Occurs when a point changes.
    /// </summary>
    [field:NonSerialized]
    public event EventHandler<PointChangedEventArgs> PointChanged;
    #endregion

    #region Protected Properties

    /// <summary>
    /// Indicates whether there are any active subscriptions.
    /// </summary>
    protected bool IsSubscribed
    {
        // Counts pending subscribes as well as performed ones, so the value can be true before any
        // subscribe has actually run.
        get
        {
            lock (this.Serialize)
            {
                return _handleDictionary.Count != 0;
            }
        }
    }

    #endregion

    #region Protected Methods

    /// <inheritdoc/>
    protected override void OnFreeze()
    {
        base.OnFreeze();

        // The pending collections are created under the same lock that Subscribe and Unsubscribe
        // use.
        lock (this.Serialize)
        {
            // Create a dictionary and a list for processing the subscribes and unsubscribes introduced during the freeze.
            _subscribeDictionary = new Dictionary<object, SubscribeRecord>(ReferenceEqualityComparer<object>.Default);
            _unsubscribeList = new List<object>();
        }
    }

    /// <summary>
    /// Raises the <see cref="PointChanged"/> event.
    /// </summary>
    /// <param name="e">
    /// The event argument.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <strong>e</strong> argument is null.
    /// </exception>
    protected void OnPointChanged([NotNull] PointChangedEventArgs e)
    {
        // Handlers are invoked on whatever thread calls this method, even while the instance is
        // frozen.
        Always.RequiresNotNull(e, nameof(e));
        this.PointChanged?.Invoke(this, e);
    }

    /// <inheritdoc/>
    protected override void OnThaw()
    {
        // The base thaw runs before the lock is taken.
        base.OnThaw();

        // Subscribes are performed before unsubscribes. Only identifiers from earlier performed
        // subscribes are in the unsubscribe list, so the order does not mix them up.
        lock (this.Serialize)
        {
            // Save the collections before anything else is done so that newly added subscriptions/unsubscriptions are not performed twice

            var subscribeDictionary = _subscribeDictionary!;

            // Now that any newly added items should go directly to the collections, process existing ones.
            // Subscribes
            if (subscribeDictionary.Count != 0)
            {
                // Perform the request
                using (var valueEnumerator = this.CallPerformSubscribes(subscribeDictionary.Values).GetEnumerator())
                {
                    // This relies on Keys and Values listing in the same order, and on
                    // PerformSubscribes returning one identifier per record in input order.
                    foreach (var key in subscribeDictionary.Keys)
                    {
                        // The MoveNext result is not checked. The result stream must be at least
                        // as long as the number of keys.
                        valueEnumerator.MoveNext();
                        _handleDictionary[key] = valueEnumerator.Current;
                    }
                }
            }

            // Clear out the collections so that subsequent thaw cannot repeat it
            _subscribeDictionary = null;

            // Unsubscribes
            if (_unsubscribeList!.Count != 0)
            {
                // A failure here skips the line below, so the list stays in place.
                this.CallPerformUnsubscribes(_unsubscribeList);
            }

            // Clear out the collections so that subsequent thaw cannot repeat it
            _unsubscribeList = null;
        }
    }

    /// <summary>
    /// Called after the first subscription to a point has been performed.
    /// </summary>
    protected virtual void OnFirstSubscribePerformed()
    {
    }

    /// <summary>
    /// Called after the last unsubscription to a point has been performed.
    /// </summary>
    protected virtual void OnLastUnsubscribePerformed()
    {
    }

    /// <summary>
    /// Notifies of the first subscribe before PerformSubscribes runs, and raises the count only
    /// after it returns without an exception.
    /// </summary>
    [NotNull]
    [Throws(typeof(Licensing.LicensingException))]
    [Throws(typeof(NotSupportedException))]
    private IEnumerable<object> CallPerformSubscribes(
        [NotNull] IEnumerable<SubscribeRecord> subscribes)
    {
        // Materializes the sequence once, so that counting it and passing it to PerformSubscribes
        // enumerate the same items.
        var listsubscribes = subscribes as IList<SubscribeRecord> ?? subscribes.ToList();
        var numberOfSubscribes = listsubscribes.Count;

        // Notify before performing the first subscribes
        if (_effectiveSubscribeCount == 0)
        {
            // Runs whenever the count is zero, even when the batch holds no records.
            this.OnFirstSubscribePerformed();
        }

        // This probably may throw an exception; a failed LicenseRequired test.
        var result = this.PerformSubscribes(listsubscribes);

        // If no exception occurred, adjust the effective subscribe count after the subscribe operation
        _effectiveSubscribeCount += numberOfSubscribes;

        return result;
    }

    /// <summary>
    /// Lowers the count only after PerformUnsubscribes succeeds; the last-unsubscribe notification
    /// fires when the count reaches exactly zero.
    /// </summary>
    [Throws(typeof(Licensing.LicensingException))]
    private void CallPerformUnsubscribes([ItemCanBeNull][NotNull] IEnumerable<object> unsubscribes)
    {
        // Materializes the sequence once, so that counting it and passing it on enumerate the same
        // items.
        var enumerableUnsubscribes = unsubscribes as IList<object> ?? unsubscribes.ToList();

        var numberOfUnsubscribes = enumerableUnsubscribes.Count();

        // This probably may throw an exception; a failed LicenseRequired test.
        this.PerformUnsubscribes(enumerableUnsubscribes);

        // If no exception occurred, adjust the effective subscribe count after the unsubscribe operation
        _effectiveSubscribeCount -= numberOfUnsubscribes;
        // When the count is zero, the notification fires again on later calls, including calls
        // with an empty batch.
        if (_effectiveSubscribeCount == 0)
        {
            this.OnLastUnsubscribePerformed();
        }
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
}
