using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// PubSub component state.
/// </summary>
[PublicAPI]
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public class PubSubStatus
{
    /// <summary>
    /// Initializes a new instance of the <see cref="PubSubStatus"/> class.
    /// </summary>
    /// <param name="component">The PubSub component.</param>
    /// <param name="state">The PubSub component state.</param>
    public PubSubStatus([NotNull] PubSubComponent component, PubSubState state)
    {
        Always.RequiresNotNull(component, nameof(component));

        this.Component = component;
        this._state = state;
    }

    /// <summary>
    /// Gets the PubSub configuration component whose status is being tracked.
    /// </summary>
    [NotNull]
    public PubSubComponent Component { get; }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private PubSubState _state;

    /// <summary>
    /// The PubSub component's current state.
    /// </summary>
    public PubSubState State
    {
        get => this._state;
        private set
        {
            // Setting the same state again fires no change notification, so repeated calls raise
            // no duplicate Starting or Stopping events.
            if (value == this._state)
            {
                return;
            }
            var oldValue = this._state;
            // The new state is stored before notification so handlers and children read the
            // updated value.
            this._state = value;
            OnStateChange(oldValue);
        }
    }

    /// <summary>
    /// Attempts the disable the PubSub component; the state can change.
    /// </summary>
    /// <returns>True if the component has been disabled; false if it was already disabled.</returns>
    /// <seealso cref="o:PubSubStatus.Enable"/>
    public bool Disable()
    {
        if (this.State == PubSubState.Disabled)
        {
            return false; // Already disabled
        }
        // The state changes before the flag is cleared, so handlers during Stopping still see
        // Enabled as true.
        this.State = PubSubState.Disabled;
        Component.SetEnabled(false);
        return true; // Disabled
    } // Disable

    /// <summary>
    /// Attempts the enable the PubSub component; the state can change.
    /// </summary>
    /// <returns>True if the component has been enabled; false if it was already enabled.</returns>
    /// <seealso cref="o:PubSubStatus.Disable"/>
    public bool Enable()
    {
        if (this.State != PubSubState.Disabled)
        {
            return false; // Already enabled
        }
        // The flag is set first because ParentStateChanged in children checks GetEnabled while the
        // new state propagates.
        Component.SetEnabled(true);
        // A component with no parent, or with an operational parent, becomes Operational;
        // otherwise it waits in Paused.
        this.State = Component.Parent == null || Component.Parent.Status.State == PubSubState.Operational
            ? PubSubState.Operational
            : PubSubState.Paused;
        return true; // Enabled
    }

    /// <summary>
    /// Returns a string that represents the current state tracking object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    [MustUseReturnValue]
    public override string ToString()
    {
        return $"{this.State} on {Component}";
    }

    // ---------------
    // internal operations
    // ---------------

    /// <summary>
    /// Clear error state.
    /// </summary>
    /// <returns>True if the state was <see cref="PubSubState.Error"/> and this operation has succeeded.</returns>
    internal bool ClearError()
    {
        if (this.State != PubSubState.Error)
        {
            return false;
        }
        // Clearing an error always returns to Operational; the parent's state is not consulted
        // here.
        this.State = PubSubState.Operational;
        return true;
    }

    /// <summary>
    /// Method called by parent to set child state.
    /// </summary>
    /// <param name="oldValue"></param>
    internal void ParentStateChanged(PubSubState oldValue)
    {
        // Only called for children, so Parent is assumed to be set here.
        var parentState = Component.Parent.Status.State;
        var currentState = this.State;
        switch (currentState)
        {
            case PubSubState.Paused:
                // The PubSub component is enabled but paused
                if (parentState == PubSubState.Operational && Component.GetEnabled())
                {
                    // The PubSub parent is operational so the PubSub component can operate
                    this.State = PubSubState.Operational;
                }
                break;

            // Disabled children are left unchanged; Enable has to be called for them explicitly.
            case PubSubState.Operational:
            case PubSubState.Error:
                // The PubSub component is operational or in error.
                if (parentState is PubSubState.Disabled or PubSubState.Paused)
                {
                    // The PubSub parent is disabled or paused so the PubSub component must be paused
                    this.State = PubSubState.Paused;
                }
                break;
        }
    }

    /// <summary>
    /// Set an error PubSub state.
    /// </summary>
    /// <returns>True if the state was <see cref="PubSubState.Operational"/> and this operation has succeeded.</returns>
    internal bool SetError()
    {
        // Only an Operational component can go into Error; from Paused or Disabled this returns
        // false and leaves the state unchanged.
        if (this.State != PubSubState.Operational)
        {
            return false;
        }
        this.State = PubSubState.Error;
        return true;
    }

    // ---------------
    // helpers
    // ---------------

    /// <summary>
    /// Handle state change to manage starting and stopping the component.
    /// </summary>
    /// <param name="oldValue">The old value of state.</param>
    private void OnStateChange(PubSubState oldValue)
    {
        Component.StateChanged(oldValue);
    }
}
