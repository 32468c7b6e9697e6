using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Extensibility.Internal;

/// <summary>
/// Base class (helper) for other plug-in implementations.
/// TParameters generic argument specifies the type of parameter object to be used in the plug-in.
/// </summary>
/// <typeparam name="TParameters">The type of parameter object to be used in the plug-in.</typeparam>
[CLSCompliant(true)]
[ComVisible(false)]
public class Plugin<TParameters>
    : IPlugin, Configuration.Abstract.Internal.IConfigurationService
    where TParameters : new()
{
    /// <summary>
    /// Gets the parameters.
    /// </summary>
    [NotNull]
    public TParameters Parameters
    {
        get
        {
            // Never null. The field starts as new TParameters(), and ConfigurationParts ignores a
            // collection that lacks this part.
            return _parameters;
        }
    }

    /// <summary>
    /// Activates the plug-in; external components (besides the host) may need to be aware of the plug-in by then.
    /// </summary>
    public virtual void Activate(IServiceProvider serviceProvider, System.ComponentModel.Design.IServiceContainer serviceContainer)
    {
        // Overrides that call the base method get these argument checks.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));
    }

    // --- BriviNex.BaseLib.Extensibility.Internal.Plugin+Of{P}.GetMandatoryService.M(System.IServiceProvider) start ---
    [CanBeNull]
    protected TService GetMandatoryService<TService>([NotNull] IServiceProvider serviceProvider)
        where TService : class
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        // The result can be null despite the method name. Callers must handle that case.
        var result = serviceProvider.GetService<TService>();
        if (result == null)
        {
            // Logging happens only when a logging invoker is registered. Otherwise a missing
            // service only shows up as a null return.
            var loggingInvoker = serviceProvider.GetService<Instrumentation.Internal.ILoggingInvoker>();
            if (loggingInvoker != null)
            {
                // The message is only built when there is somewhere to log it.
                string Message() => $"Mandatory service '{typeof(TService)}' not available from the service provider \"{serviceProvider}\" in plugin \"{GetType()}\".";
                var logEntryEventArgs = new Instrumentation.LogEntryEventArgs(this.GetStaticType().Name, Message(), Instrumentation.LogEntryType.Information, 1);
                loggingInvoker.OnLogEntry(logEntryEventArgs);
            }
        }
        return result;
    }
    // --- BriviNex.BaseLib.Extensibility.Internal.Plugin+Of{P}.GetMandatoryService.M(System.IServiceProvider) end ---

    #region IConfigurationService members

    /// <summary>
    /// The configuration parts.
    /// </summary>
    /// <value>
    /// The configuration parts.
    /// </value>
    [ItemNotNull]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    ConfigurationPartCollection Configuration.Abstract.Internal.IConfigurationService.ConfigurationParts
    {
        get
        {
            // A new collection is made on each get. It holds the live parameters object, not a
            // copy.
            return new ConfigurationPartCollection{ _parameters };
        }

        set
        {
            Always.RequiresAllNotNull(value, nameof(value));
            var parameters = value.Find<TParameters>();
            // Keep previous value if the new collection does not contain needed part; risky but error avoidance
            if (parameters == null)
                return;
            // Nothing to do when the parameters did not change
            if (ReferenceEquals(parameters, _parameters))
                return;
            // The event fires only when a different instance is supplied. Changing the current
            // object in place raises nothing.
            _parameters = parameters;
            OnConfigurationPartsChanged();
        }
    }

    IEnumerable<Type> Configuration.Abstract.Internal.IConfigurationService.PartTypes
    {
        get
        {
            // This is the only part type the plug-in asks the configuration for.
            return new Type[] { typeof(TParameters) };
        }
    }

    bool Configuration.Abstract.Internal.IConfigurationService.RestartNeeded { get; set; }

    [field: NonSerialized]
    public event EventHandler ConfigurationPartsChanged;

    private void OnConfigurationPartsChanged()
    {
        // With no subscribers this does nothing.
        ConfigurationPartsChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    public Plugin()
    {
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Holds after construction because the field initializer and the ConfigurationParts setter
        // never store null.
        Contract.Invariant(_parameters != null);
    }

    // --- BriviNex.BaseLib.Extensibility.Internal.Plugin+Of{P}._parameters start ---
    [NotNull]
    private TParameters _parameters = new TParameters();
    // --- BriviNex.BaseLib.Extensibility.Internal.Plugin+Of{P}._parameters end ---
}
