using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Represents an OPC UA monitored item.
/// </summary>
[PublicAPI]
[CLSCompliant(false)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class UAMonitoredItem
{
    /// <summary>
    /// Gets or sets the <see cref="UASubscription">subscription</see> containing this item.
    /// </summary>
    /// <value>
    /// The subscription containing this item.
    /// </value>
    [CanBeNull]
    public UASubscription Subscription
    {
        get => _subscriptionValue;
        internal set
        {
            // The old value is kept so that the change hook gets it, and the hook runs only after
            // the field already holds the new value.
            var oldValue = _subscriptionValue;
            _subscriptionValue = value;
            // A reference comparison: assigning the same subscription again does not raise the
            // change.
            if (_subscriptionValue != oldValue)
            {
                OnSubscriptionChange(oldValue);
            }
        }
    }

    /// <summary>
    /// Raises the <see cref="Subscription"/> property value change event.
    /// </summary>
    /// <param name="oldValue">The property value before the change.</param>
    [NotifyPropertyChangedInvocator]
    protected virtual void OnSubscriptionChange([CanBeNull] UASubscription oldValue) { }

    /// <summary>
    /// The field is hidden from the debugger so that only the property shows, with the same value.
    /// </summary>
    [CanBeNull]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private UASubscription _subscriptionValue;
}
