/*
 * Provides a subscription identified by a UASmartSubscriptionKey and built from that key's
 * subscription parameters. A requested monitored item is created from a monitoring entry, given
 * its own parameters object built from the subscription's current client monitored-item
 * parameters, given caller-built state, and then added. Releasing an item removes it. When the
 * session changes, the session is exposed again as UASmartClientSession. Keys match when their
 * parameters are equal and their Isolator is the same reference, and the hash uses the parameters
 * only.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
internal class UASmartClientSubscription : UAEnhancedClientSubscription
{
    public UASmartClientSubscription([NotNull] UASmartSubscriptionKey smartSubscriptionKey)
        : base(Check.PassThroughNonNull(smartSubscriptionKey, "smartSubscriptionKey").SubscriptionParameters)
    {
        _clientMonitoredItemParameters = UAClientMonitoredItemParameters.Default;
        SmartSubscriptionKey = smartSubscriptionKey;
    }

    protected override void OnSessionChange([CanBeNull] UASession oldValue)
    {
        base.OnSessionChange(oldValue);

        // An explicit cast: a null session leaves SmartClientSession null, and a session of any
        // other type throws InvalidCastException.
        this.SmartClientSession = (UASmartClientSession)(this.Session);
    }

    [NotNull]
    public UASmartClientMonitoredItem RequestSmartMonitoredItem([NotNull] UAMonitoringEntry monitoringEntry,
        [NotNull] Func<UASmartClientMonitoredItem, object> createStateFunc)
    {
        var item = new UASmartClientMonitoredItem(monitoringEntry);
        // Parameters are set before createStateFunc runs, so the function sees a configured item.
        // State is set before the item is added to the subscription.
        SetupSmartMonitoredItem(item);
        item.State = createStateFunc(item);
        AddMonitoredItem(item);
        return item;
    }

    public void ReleaseSmartMonitoredItem([NotNull] UASmartClientMonitoredItem monitoredItem)
    {
        RemoveMonitoredItem(monitoredItem);
    }

    [NotNull]
    [InvalidValue(null, typeof (ArgumentNullException))]
    public UAClientMonitoredItemParameters ClientMonitoredItemParameters
    {
        get { return _clientMonitoredItemParameters; }
        set { _clientMonitoredItemParameters = Check.PassThroughNonNull(value, "value"); }
    }

    [CanBeNull]
    public UASmartClientSession SmartClientSession { get; private set; }

    [NotNull]
    [InvalidValue(null, typeof (ArgumentNullException))]
    public UASmartSubscriptionKey SmartSubscriptionKey { get; }

    protected virtual void SetupSmartMonitoredItem([NotNull] UASmartClientMonitoredItem smartClientMonitoredItem)
    {
        // Each item gets a new parameters object built from the current settings instead of
        // sharing the subscription's instance, so replacing ClientMonitoredItemParameters later
        // does not reassign the parameters of existing items.
        smartClientMonitoredItem.ClientMonitoredItemParameters =
            new UAClientMonitoredItemParameters(ClientMonitoredItemParameters);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [NotNull] private UAClientMonitoredItemParameters _clientMonitoredItemParameters;
    /// <summary>
    /// Plain settable counter. This class never reads or changes it.
    /// </summary>
    public int UsageCount { get; set; }
}

internal class UASmartSubscriptionKey
{
    public UASmartSubscriptionKey([NotNull] UASubscriptionParameters subscriptionParameters,
        [CanBeNull] object isolator)
    {
        SubscriptionParameters = subscriptionParameters;
        Isolator = isolator;
    }

    /// <summary>
    /// The copy gets a new parameters object but keeps the same Isolator reference, and Equals
    /// compares Isolator by identity.
    /// </summary>
    public UASmartSubscriptionKey([NotNull] UASmartSubscriptionKey smartSubscriptionKey)
        : this(
            new UASubscriptionParameters(Check.PassThroughNonNull(smartSubscriptionKey, "smartSubscriptionKey").
                SubscriptionParameters),
            Check.PassThroughNonNull(smartSubscriptionKey, "smartSubscriptionKey").Isolator)
    {
    }

    public static bool operator ==([CanBeNull] UASmartSubscriptionKey left,
        [CanBeNull] UASmartSubscriptionKey right)
    {
        // The static object.Equals returns true when both are null and false when only one is
        // null. Otherwise it calls the overridden Equals.
        return (Equals(left, right));
    }

    public static bool operator !=([CanBeNull] UASmartSubscriptionKey left,
        [CanBeNull] UASmartSubscriptionKey right)
    {
        return !(Equals(left, right));
    }

    [NotNull]
    public UASubscriptionParameters SubscriptionParameters { get; }

    [CanBeNull]
    public object Isolator { get; private set; }

    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact runtime type must match, so a key of a derived class never equals a base-class
        // key.
        if (obj.GetType() != GetType())
            return false;
        return Equals((UASmartSubscriptionKey)obj);
    }

    public override int GetHashCode()
    {
        // Isolator is left out of the hash. For a parameters hash h, the result is (0 * 397) ^ h =
        // h, so keys that differ only by Isolator share a hash while still comparing unequal.
        var hashCode = 0;
        hashCode = (hashCode * 397) ^ SubscriptionParameters.GetHashCode();
        return hashCode;
    }

    protected bool Equals([NotNull] UASmartSubscriptionKey other)
    {
        // Isolator is typed object, so == here compares references, not values.
        return (SubscriptionParameters.Equals(other.SubscriptionParameters) &&
                (Isolator == other.Isolator));
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
}
