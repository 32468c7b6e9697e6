using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasySparkplug.Implementation;

/// <summary>
/// Base class for *Forwarding*ComponentProvider implementations.
/// </summary>
internal abstract class ForwardingSparkplugComponentProvider : ISparkplugComponentProvider
{
    /// <summary>
    /// The inner <see cref="ISparkplugComponentProvider"/> to forward requests to.
    /// </summary>
    [NotNull]
    private readonly ISparkplugComponentProvider _innerComponentProvider;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="innerComponentProvider">Specifies the inner component provider.</param>
    protected ForwardingSparkplugComponentProvider([NotNull] ISparkplugComponentProvider innerComponentProvider)
    {
        // The inner provider's events are re-raised with this object as sender, so handlers
        // attached here see the wrapper, not the inner object.
        _innerComponentProvider = innerComponentProvider;
        // The anonymous handlers are never detached, so the inner provider keeps this wrapper
        // alive for as long as it lives.
        _innerComponentProvider.Starting += delegate(object sender, EventArgs args) { OnStarting(); };
        _innerComponentProvider.Stopped += delegate(object sender, EventArgs args) { OnStopped(); };
    }

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">Specifies the type of the service to get.</param>
    /// <returns>
    /// A service object of the specified type.
    /// </returns>
    [CanBeNull]
    [ThrowsNothing]
    public virtual object GetService([NotNull] Type serviceType) => _innerComponentProvider.GetService(serviceType);

    /// <summary>
    /// Started state lives only in the inner provider; this wrapper keeps none of its own.
    /// </summary>
    public bool IsStarted => _innerComponentProvider.IsStarted;

    /// <summary>
    /// Occurs when the component is starting.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler Starting;

    /// <summary>
    /// Occurs when the component is stopped.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler Stopped;

    /// <summary>
    /// Specifies the effective client ID to use.
    /// </summary>
    public string EffectiveClientId => _innerComponentProvider.EffectiveClientId;

    /// <summary>
    /// Specifies the connection parameters.
    /// </summary>
    public SparkplugConnectionParameters SystemConnectionParameters
    {
        get => _innerComponentProvider.SystemConnectionParameters;
        // Null is rejected here before reaching the inner provider.
        set => _innerComponentProvider.SystemConnectionParameters = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Specifies the system descriptor.
    /// </summary>
    public SparkplugSystemDescriptor SystemDescriptor
    {
        get => _innerComponentProvider.SystemDescriptor;
        // Null is rejected here before reaching the inner provider.
        set => _innerComponentProvider.SystemDescriptor = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Gets the current connected condition.
    /// </summary>
    /// <returns>
    /// Current connected condition.
    /// </returns>
    public ConnectedCondition GetSteadyConnectedCondition() => _innerComponentProvider.GetSteadyConnectedCondition();

    /// <summary>
    /// Starts the SPARKPLUG engine component.
    /// </summary>
    public virtual void Start() => _innerComponentProvider.Start();

    /// <summary>
    /// Stops the SPARKPLUG engine component.
    /// </summary>
    public virtual void Stop() => _innerComponentProvider.Stop();

    /// <summary>
    /// Runs when the inner provider raises Starting.
    /// </summary>
    private void OnStarting()
    {
        Starting?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Runs when the inner provider raises Stopped.
    /// </summary>
    private void OnStopped()
    {
        Stopped?.Invoke(this, EventArgs.Empty);
    }
}
