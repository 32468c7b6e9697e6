using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Threading.Tasks;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;

/// <summary>
/// PubSub component.
/// </summary>
[PublicAPI]
[CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(false)]
public abstract class PubSubComponent
{
    /// <summary>
    /// Holds only the components added through AddChild; state changes are pushed to these, so a
    /// child not added here never leaves Paused when this component starts.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    // ReSharper disable once MemberCanBePrivate.Global
    [ItemNotNull, NotNull]
    internal HashSet<PubSubComponent> Children { get; } = new();

    #region " Creation "

    // ---------------
    // Creation
    // ---------------

    /// <summary>
    /// Initializes a new instance of the <see cref="PubSubComponent"/> class.
    /// </summary>
    /// <param name="parent">The parent of the PubSub component.</param>
    /// <param name="enabled">A value indicating whether the PubSub component is enabled.</param>
    protected PubSubComponent([CanBeNull] PubSubComponent parent, bool enabled)
    {
        this.Parent = parent;
        // A component with no parent behaves as if under an operational parent, so an enabled root
        // starts Operational.
        var parentState = parent?.Status.State ?? Opc.Ua.PubSubState.Operational;
        // An enabled child under a non-operational parent starts Paused; a disabled flag always
        // gives Disabled whatever the parent is.
        var state =
            enabled ?
                parentState == Opc.Ua.PubSubState.Operational ? Opc.Ua.PubSubState.Operational : Opc.Ua.PubSubState.Paused
                : Opc.Ua.PubSubState.Disabled;
        // The status is created last so that Parent is already set when the status reads it.
        this.Status = new PubSubStatus(this, state);
    }

    #endregion

    /// <summary>
    /// Gets the parent of the PubSub component.
    /// </summary>
    [CanBeNull]
    public PubSubComponent Parent { get; }

    /// <summary>
    /// Gets the status of the PubSub component.
    /// </summary>
    [NotNull]
    public PubSubStatus Status { get; }

    // ---------------
    // abstract methods
    // ---------------

    /// <summary>
    /// Returns a value indicating whether the PubSub component is enabled.
    /// </summary>
    /// <returns>A value indicating whether the PubSub component is enabled.</returns>
    protected internal abstract bool GetEnabled();

    /// <summary>
    /// Sets a value indicating whether the PubSub component is enabled.
    /// </summary>
    /// <param name="enabled">A value indicating whether the PubSub component is enabled.</param>
    protected internal abstract void SetEnabled(bool enabled);

    // ---------------
    // helpers
    // ---------------

    /// <summary>
    /// Adds the specified child to children.
    /// </summary>
    /// <param name="child">The child to add.</param>
    protected void AddChild([NotNull] PubSubComponent child)
    {
        Always.RequiresNotNull(child, nameof(child));

        // OnStart is raised here rather than in the constructor, so Starting fires only after the
        // child is registered and the caller could subscribe during the Adding event.
        this.Children.AddNew(child);
        if (child.Status.State == Opc.Ua.PubSubState.Operational)
        {
            child.OnStart();
        }
    }

    /// <summary>
    /// Event handler that is called when the PubSub component is starting.
    /// </summary>
    protected virtual void OnStart()
    {
        Starting?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Event handler that is called when the PubSub component is no longer starting.
    /// </summary>
    protected virtual void OnStop()
    {
        Stopping?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Removes the specified child.
    /// </summary>
    /// <param name="child">The child to remove.</param>
    protected void RemoveChild([NotNull] PubSubComponent child)
    {
        Always.RequiresNotNull(child, nameof(child));

        // Stopping is raised before the child leaves Children, mirroring AddChild; a
        // non-operational child gets no Stopping event.
        if (child.Status.State == Opc.Ua.PubSubState.Operational)
        {
            child.OnStop();
        }
        this.Children.RemoveExisting(child);
    }

    // ---------------
    // events
    // ---------------

    /// <summary>
    /// Event handler that is called when the PubSub component is starting.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler Starting;

    /// <summary>
    /// Event handler that is called when the PubSub component is no longer starting.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler Stopping;

    /// <summary>
    /// This method is called on a PubSubComponent status StateChanged event and internally fires the Starting and
    /// Stopping events on the state change.
    /// </summary>
    /// <param name="oldValue"></param>
    internal void StateChanged(Opc.Ua.PubSubState oldValue)
    {
        // Fire Starting event if now running
        if (this.Status.State.IsRunning() && !oldValue.IsRunning())
        {
            // Starting fires before the children are told, so a parent is running before any child
            // becomes Operational.
            OnStart();
        }

        // Notify children
        ParallelUtilities.OptimizedForEach(this.Children,
            // ReSharper disable once NotNullMemberIsNotInitialized
            component => component.Status.ParentStateChanged(oldValue));

        // Fire Stopping event if not running
        if (oldValue.IsRunning() && !this.Status.State.IsRunning())
        {
            // Stopping fires after the children have been moved to Paused, so children stop before
            // their parent does.
            OnStop();
        }
    }
}
