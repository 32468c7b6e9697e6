namespace BriviNex.BaseLib.Communication.Internal;

using System.Diagnostics.CodeAnalysis;

#region

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

using ComponentModel = System.ComponentModel;
using Contract = System.Diagnostics.Contracts.Contract;
using Timing = BriviNex.BaseLib.Timing;

#endregion

/// <summary>
/// Represents the non-visual aspect of <see cref="BriviNex.BaseLib.GUI.ConnectedConditionControl"/>;
/// more specifically, takes care of the states, state transitions, and their entry and leave actions.
/// Mostly takes care of everything significant except drawing.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[SuppressMessage("Maintainability", "CA1515:Consider making public types internal", Justification = "Attribute marks it as not designable.")]
[SuppressMessage("Maintainability", "CA1001:Types that own disposable fields should be disposable", Justification="Storing a disposable but not owned - via an external interface")]
public class ConnectedConditionStateAutomaton
{
    /// <summary>
    /// The clock supplies the wall-clock timestamp recorded with every state transition.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Timing::ISystemClock _systemClock;


    /// <summary>
    /// The timing source supplies the tick count recorded with every state transition.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Timing::ITiming _timing;


    /// <summary>
    /// Backing field for the <see cref="ConnectedCondition"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private ConnectedCondition _connectedCondition = new ConnectedCondition();


    /// <summary>
    /// Events invoked when connected condition status data is changed.
    /// </summary>
    [field: NonSerialized]
    public event global::System.EventHandler<ConnectedConditionChangedEventArgs> ConnectedConditionChanged;


    /// <summary>
    /// Only this instance is ever updated; event arguments carry copies of it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly ConnectedConditionStatistics _statistics = new ConnectedConditionStatistics();

    /// <summary>
    /// Constructor.
    /// </summary>
    [SuppressMessage("Usage", "CA2214:Form constructors are not allowed to call overridable methods", Justification = "Called method does not access overridable things.")]
    public ConnectedConditionStateAutomaton([NotNull] Timing::ITiming timing, [NotNull] Timing::ISystemClock systemClock)
    {
        timing.RequiresNotNull(nameof(timing));
        systemClock.RequiresNotNull(nameof(systemClock));

        _systemClock = systemClock;
        _timing = timing;

        // Enter Disconnected state

        long tick = timing.GetTickCount64();
        // Uses UTC so recorded timestamps do not depend on the local time zone.
        global::System.DateTime dateTime = systemClock.UtcNow.UtcDateTime;

        // The automaton begins in Disconnected, so its statistics start at construction time.
        _statistics.StateEnter(CommunicationConnectionState.Disconnected, tick, dateTime);
    }


    /// <summary>
    /// The connected condition object.
    /// </summary>
    /// <exception cref="global::System.ArgumentNullException">The value being set is <b>null</b>.</exception>
    [InvalidValue(null, typeof(global::System.ArgumentNullException))]
    [NotNull]
    public ConnectedCondition ConnectedCondition
    {
        // This is necessary to do this way for designers.
        get { return _connectedCondition; }
        // Setting a condition that compares equal to the current one is ignored, with no
        // statistics update and no event.
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            if (value == _connectedCondition)
                return;

            ConnectedCondition oldValue = _connectedCondition;
            _connectedCondition = value;
            // The old value is passed so the state that was left can be recorded.
            OnConnectedConditionChanged(oldValue);
        }
    }


    /// <summary>
    /// Statistics of the connection conditions.
    /// </summary>
    [NotNull]
    public ConnectedConditionStatistics Statistics
    {
        get { return _statistics; }
    }


    /// <summary>
    /// Hooked to ConnectionCondition change.
    /// </summary>
    private void OnConnectedConditionChanged([NotNull] ConnectedCondition oldValue)
    {
        // One tick and one timestamp are shared by the leave and the enter, so no gap appears
        // between the two states.
        long tick = _timing.GetTickCount64();
        global::System.DateTime dateTime = _systemClock.UtcNow.UtcDateTime;

        // Statistics change only when the connection state changes; other changes to the condition
        // only raise the event.
        if (_connectedCondition.ConnectionState != oldValue.ConnectionState)
        {
            // Leave old state
            _statistics.StateLeave(oldValue.ConnectionState, tick, dateTime);

            // Enter new state
            _statistics.StateEnter(_connectedCondition.ConnectionState, tick, dateTime);
        }

        // Handlers receive copies, so they cannot alter the automaton's condition or statistics.
        ConnectedConditionChangedEventArgs eventArgs = new ConnectedConditionChangedEventArgs(
            new ConnectedCondition(_connectedCondition), new ConnectedConditionStatistics(_statistics));
        ConnectedConditionChanged?.Invoke(this, eventArgs);
    }

    [UsedImplicitly]
    [ObjectInvariantMethod]
    private void ObjectInvariant()
    {
    }
}
