using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasySparkplug.Implementation;

/// <summary>
/// Base class for all providers that are failing.
/// </summary>
internal abstract class FailingSparkplugComponentProvider : ISparkplugComponentProvider
{
    /// <summary>
    /// Serialization object.
    /// </summary>
    [NotNull]
    protected object Serialize { get; } = new();

    /// <summary>
    /// Specifies the connection parameters.
    /// </summary>
    [NotNull]
    private SparkplugConnectionParameters _connectionParameters = SparkplugConnectionParameters.Default;

    /// <summary>
    /// Specifies the system descriptor.
    /// </summary>
    [NotNull]
    private SparkplugSystemDescriptor _systemDescriptor = SparkplugSystemDescriptor.Null;

    /// <summary>
    /// Every operation of a failing provider reports this exception, so it must describe why the
    /// real component could not be created.
    /// </summary>
    protected FailingSparkplugComponentProvider([NotNull] Exception exception)
    {
        Exception = exception;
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
    public object GetService([NotNull] Type serviceType) => null;

    /// <summary>
    /// Specifies whether the component object was started.
    /// </summary>
    public bool IsStarted { get; private set; }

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
    /// Specifies the effective client ID.
    /// </summary>
    public string EffectiveClientId => "";

    /// <summary>
    /// Specifies the connection parameters.
    /// </summary>
    public SparkplugConnectionParameters SystemConnectionParameters
    {
        // Stored only so the property round-trips; never used to connect.
        get => _connectionParameters;
        set => _connectionParameters = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Specifies the system descriptor.
    /// </summary>
    public SparkplugSystemDescriptor SystemDescriptor
    {
        // Starts as the Null descriptor and rejects null assignments, so readers never see null.
        get => _systemDescriptor;
        set => _systemDescriptor = Check.PassThroughNonNull(value, nameof(value));
    }

    /// <summary>
    /// Gets the current connected condition.
    /// </summary>
    /// <returns>
    /// Current connected condition.
    /// </returns>
    public ConnectedCondition GetSteadyConnectedCondition() => ConnectedCondition;

    /// <summary>
    /// Starts the SPARKPLUG engine component.
    /// </summary>
    public virtual void Start()
    {
        // IsStarted is set before Starting is raised so handlers already observe the started
        // state.
        lock (Serialize)
        {
            IsStarted = true;
            OnStarting();
        }
    }

    /// <summary>
    /// Stops the SPARKPLUG engine component.
    /// </summary>
    public virtual void Stop()
    {
        lock (Serialize)
        {
            // Cleared before Stopped is raised so handlers observe the stopped state.
            IsStarted = false;
            OnStopped();
        }
    }

    /// <summary>
    /// Specifies the exception.
    /// </summary>
    [NotNull]
    protected Exception Exception { get; }

    /// <summary>
    /// Specifies the connected condition of the provider.
    /// </summary>
    [NotNull]
    protected ConnectedCondition ConnectedCondition => new(OperationResult.Failure(Exception));

    /// <summary>
    /// Object Invariant checked upon entry and exit of all public members.
    /// </summary>
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Raised under the Serialize lock held by Start.
    /// </summary>
    private void OnStarting()
    {
        Starting?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Raised under the Serialize lock held by Stop.
    /// </summary>
    private void OnStopped()
    {
        Stopped?.Invoke(this, EventArgs.Empty);
    }
}
