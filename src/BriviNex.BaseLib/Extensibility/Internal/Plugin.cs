#define PostValidate

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Extensibility.Internal
{
    /// <summary>
    ///     A common basis for implementing plug-ins.
    /// </summary>
    /// <remarks>
    ///     This class is not intended for client usage. A typical plug-in implementation should subclass this class.
    ///     This type is not serializable; the setup (parameters) are to be placed in the <see cref="PluginSetup">PluginSetup</see>
    ///     class.
    /// </remarks>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class Plugin<TParameters> : IPlugin, IConfigurationService
        where TParameters : new()
    {
        /// <summary>
        ///     The plug-in configuration parameters.
        /// </summary>
        [NotNull]
        public TParameters Parameters => _parameters;

        /// <summary>
        ///     Occurs when one or more values are changed on the plug-in instance.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ConfigurationPartsChanged;

        /// <summary>
        ///     Activates the plug-in instance.
        /// </summary>
        /// <param name="serviceProvider">
        ///     A service provider implementation.
        /// </param>
        /// <param name="serviceContainer">
        ///     A service container implementation.
        /// </param>
        /// <remarks>
        ///     The implementation must allow calling the method repeatedly on the same system/operating system, and also
        ///     not work when plug-in disabling conditions are met.
        /// </remarks>
        public virtual void Activate(
            IServiceProvider serviceProvider, IServiceContainer serviceContainer)
        {
            // The base class only checks its arguments; subclasses do the real work, and calling
            // it repeatedly must be allowed.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));
        }

        /// <summary>
        ///     Gets a given service from the service provider, which is mandatory for a plug-in.
        /// </summary>
        [CanBeNull]
        protected TService GetMandatoryService<TService>([NotNull] IServiceProvider serviceProvider)
            where TService : class
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            // A missing service gives back null rather than throwing, so callers must check the
            // result.
            var service = (TService) serviceProvider.GetService(typeof(TService));
            // ReSharper disable once InvertIf
            if (service == null)
            {
                // See if a logging service is available.
                var loggingInvoker = (ILoggingInvoker) serviceProvider.GetService(typeof(ILoggingInvoker));
                if (loggingInvoker != null)
                {
                    // The local function defers building the text until a logger is known to
                    // exist.
                    string Message() =>
                        $"Mandatory service '{typeof(TService)}' not available from the service provider \"{serviceProvider}\" in plugin \"{GetType()}\".";

                    // A missing service is logged at Information level, and the method still
                    // returns null.
                    var e = new LogEntryEventArgs(this.GetStaticType().Name, Message(),
                        LogEntryType.Information, 1);
                    loggingInvoker.OnLogEntry(e);
                }
            }

            return service;
        }

        /// <summary>
        ///     Gets a given service from the service provider, which is mandatory for a plug-in; tells whether it was
        ///     available.
        /// </summary>
        protected bool GetMandatoryService<TService>([NotNull] IServiceProvider serviceProvider, [CanBeNull] out TService service)
            where TService : class
        {
            service = GetMandatoryService<TService>(serviceProvider);
            return service != null;
        }

        [NotNull]
        private TParameters _parameters = new TParameters();


        #region IConfigurationService

        [ItemNotNull]
        [InvalidValue(null, typeof (ArgumentNullException))]
        ConfigurationPartCollection IConfigurationService.ConfigurationParts
        {
            get
            {
                // Each read returns a new collection wrapping the current parameters object, not a
                // copy of it.
                return new ConfigurationPartCollection {_parameters};
            }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));

                // A missing part is ignored, so the current parameters are kept.
                var newParameters = value.Find<TParameters>();
                if (newParameters == null)
                    return;
                // Setting the same instance again raises no change event.
                if (ReferenceEquals(newParameters, _parameters))
                    return;

                _parameters = newParameters;
                OnConfigurationPartsChanged();
            }
        }

        /// <summary>
        /// Only TParameters is advertised as a part type, which matches what the setter looks for.
        /// </summary>
        IEnumerable<Type> IConfigurationService.PartTypes => [typeof (TParameters)];

        bool IConfigurationService.RestartNeeded { get; set; }

        #endregion

        /// <summary>
        ///     For the Code Contracts.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // _parameters
            Contract.Invariant(_parameters != null);
        }

        private void OnConfigurationPartsChanged()
        {
            ConfigurationPartsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
