using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Configuration
{
    /// <summary>
    /// Configuration service compositor.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.51.465.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ConfigurationServiceCompositor : InterfaceCompositorBase<IConfigurationService>, IConfigurationService
    {
        /// <summary>
        /// Configuration.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public object Configuration
        {
            get { return _interfaceConfigurations; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                IEnumerable<object> enumerable = value as IEnumerable<object>;
                // Value types cannot be cast to IEnumerable<object>, so a List<int> is rejected
                // here; the list of objects must match the service order one to one.
                if (!(value is IEnumerable<object>))
                    throw new ArgumentException("A configuration object passed to configuration service compositor must be enumerable.");

                List<object> list = enumerable.ToList();

                int count = list.Count;
                // Counts must match exactly; an empty enumerable is accepted only when no services
                // are registered.
                if (count != _interfaceConfigurations.Count)
                    throw new ArgumentException("A configuration enumerable passed to configuration service compositor has an incorrect number of elements.");

                // Assign the configuration values
                _configurationHasChanged = false;
                // Suspending forwarding makes each service's change notification only set the
                // flag, so one batch raises at most one event below.
                _suspendConfigurationChangedEvents = true;
                try
                {
                    for (int index = 0; index < count; index++)
                    {
                        object configurationValue = list[index];
                        IConfigurationService service = this[index];
                        try
                        {
                            // _interfaceConfigurations still holds the previous values at this
                            // point, which is what lets the rollback restore services 0 to
                            // index-1.
                            service.Configuration = configurationValue;
                        }
                        catch (Exception)
                        {
                            // Undo the changes
                            for (int i = 0; i < index; i++)
                                this[i].Configuration = _interfaceConfigurations[i];
                            // Cleared after the rollback so the restoring assignments do not
                            // trigger a notification; the failing service itself is not rolled
                            // back.
                            _configurationHasChanged = false;

                            // OK, rethrow the exception
                            throw;
                        }
                    }
                }
                finally
                {
                    _suspendConfigurationChangedEvents = false;
                }
                // The stored copy is updated only after every service accepted its value, so a
                // failure leaves it matching the restored services.
                for (int index = 0; index < count; index++)
                    _interfaceConfigurations[index] = list[index];

                // Send only a single event
                if (_configurationHasChanged)
                    OnConfigurationChanged();
            }
        }

        /// <summary>
        /// Indicates whether an application restart is needed for the configuration changes to take effect.
        /// </summary>
        public bool RestartNeeded
        {
            get { return this.Any(service => service.RestartNeeded); }
        }

        /// <summary>
        /// Performs an action after a new service has been added.
        /// </summary>
        protected override void AfterAdd(IConfigurationService service)
        {
            Always.RequiresNotNull(service, nameof(service));

            base.AfterAdd(service);

            // Get the service configuration
            object serviceConfiguration = service.Configuration;

            // Add the item to the collection, at correct position (we must assure the correspondence with Services).
            var index = FindIndex(service);
            // The stored configuration must sit at the same index as the service, because the
            // setter pairs list[index] with this[index].
            _interfaceConfigurations.Insert(index, serviceConfiguration);

            // Register events
            service.ConfigurationChanged += ServiceOnConfigurationChanged;

            // Adding a service changes the composite configuration, so listeners are told even
            // though no service raised its own event.
            OnConfigurationChanged();
        }

        /// <summary>
        /// Performs an action after a service has been removed.
        /// </summary>
        protected override void AfterRemove(IConfigurationService service)
        {
            Always.RequiresNotNull(service, nameof(service));

            base.AfterRemove(service);
            OnConfigurationChanged();
        }

        /// <summary>
        /// Performs an action before a service is removed.
        /// </summary>
        protected override void BeforeRemove(IConfigurationService service)
        {
            Always.RequiresNotNull(service, nameof(service));

            // Unregister events
            service.ConfigurationChanged -= ServiceOnConfigurationChanged;

            // Remove a corresponding entry from the configuration collection.
            var index = FindIndex(service);
            // Done before the base removal so FindIndex still finds the service and the two
            // collections stay aligned.
            _interfaceConfigurations.RemoveAt(index);

            base.BeforeRemove(service);
        }

        /// <summary>
        /// Method invoked before the ConfigurationChanged event occurs.
        /// </summary>
        protected virtual void OnConfigurationChanged()
        {
            ConfigurationChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// ObjectInvariant method.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification="Keep parameterless instance method together with other class members.")]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Service ConfigurationChanged event handler.
        /// </summary>
        private void ServiceOnConfigurationChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Recorded even while suspended so the batch setter knows whether to raise its single
            // event afterwards.
            _configurationHasChanged = true;
            if (!_suspendConfigurationChangedEvents)
                OnConfigurationChanged();
        }

        /// <summary>
        /// Configuration is stored here.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never), NotNull]
        private readonly ConfigurationCollection<object> _interfaceConfigurations = new ConfigurationCollection<object>();

        private bool _configurationHasChanged;

        private bool _suspendConfigurationChangedEvents;

        /// <summary>
        /// Occurs when a configuration changes.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ConfigurationChanged;
    }
}
