#define PostValidate
#define POST_VALIDATE
#define PERFORM_EXTRA_CHECKS

using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Extensions;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Extensibility.Internal
{
    /// <summary>
    ///     Manages one or more plug-ins.
    /// </summary>
    [ComVisible(false)]
    public class PluginManager : IPluginManagement, IPluginHost
    {
        [NotNull]
        private readonly IPluginResolveService _pluginResolveService;

        [ItemNotNull, NotNull]
        private readonly ConfigurationServiceCompositor _configurationServiceCompositor =
            new ConfigurationServiceCompositor();

        [ElementsNotNull, NotNull]
        private readonly Dictionary<string, ValueResult<IPlugin>> _pluginResultDictionary =
            new Dictionary<string, ValueResult<IPlugin>>();

        [ItemNotNull, NotNull]
        private PluginSetupCollection _pluginSetups = new PluginSetupCollection();

        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginManager">PluginManager</see> class.
        /// </summary>
        /// <param name="pluginResolveService">
        ///     A plugin host implementation.
        /// </param>
        public PluginManager(
            [NotNull] IPluginResolveService pluginResolveService)
        {
            Always.RequiresNotNull(pluginResolveService, nameof(pluginResolveService));

            _pluginResolveService = pluginResolveService;
        }

        /// <summary>
        ///     Gets the configuration service of the plug-in manager.
        /// </summary>
        public IConfigurationService ConfigurationService => _configurationServiceCompositor;

        /// <summary>
        ///     Gets or sets a value representing the setups of the plug-in.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        public PluginSetupCollection PluginSetups
        {
            get { return _pluginSetups; }
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));

                // The compare uses content equality, so assigning an equal collection neither
                // unloads nor loads anything.
                if (value == _pluginSetups)
                    return;

                // Cache the original value
                var oldValue = _pluginSetups;
                // Replace the value
                _pluginSetups = value;

                // The old value is never null, because the field starts out as an empty
                // collection.
                if (oldValue != null)
                    OnPluginSetupsChange(oldValue);
            }
        }

        /// <summary>
        ///     Activates all the plug-ins managed by the plug-in manager.
        /// </summary>
        /// <param name="serviceProvider">
        ///     A service provider implementation.
        /// </param>
        /// <param name="serviceContainer">
        ///     A service container implementation.
        /// </param>
        public void ActivatePlugins(
            IServiceProvider serviceProvider, IServiceContainer serviceContainer)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));

            // Every setup has a dictionary entry only if it was loaded through
            // OnPluginSetupsChange; otherwise the indexer throws KeyNotFoundException.
            foreach (PluginSetup pluginSetup in _pluginSetups)
            {
                if (!pluginSetup.Enabled)
                    continue;

                ValueResult<IPlugin> pluginResult = _pluginResultDictionary[pluginSetup.UriString];
                // Failed loads are skipped silently; their errors stay in the stored result.
                if (pluginResult.Succeeded)
                    pluginResult.Value.SafeActivate(serviceProvider, serviceContainer);
            }
        }

        /// <summary>
        ///     Load a plug-in instance using a plug-in host, and stores it for access through the collection.
        /// </summary>
        /// <param name="uriString">
        ///     URI string of the plug-in to load.
        /// </param>
        private void AddPlugin([NotNull] string uriString)
        {
            ValueResult<IPlugin> parameter = LoadPlugin(uriString);
            // A failed result is stored too, so RemovePlugin can later find and remove every key.
            _pluginResultDictionary.AddNew(uriString, parameter);

            if (parameter.Succeeded)
            {
                // Support for the IConfigurationService. Notice that the following test is rather restrictive,
                // comparing to what is actually needed.

                if (parameter.Value is IConfigurationService configurationService)
                    _configurationServiceCompositor.Add(configurationService);
            }
        }

        /// <summary>
        ///     Loads a plug-in instance using a plug-in host.
        /// </summary>
        /// <param name="uriString">
        ///     URI string of the plug-in to load.
        /// </param>
        [NotNull]
        private ValueResult<IPlugin> LoadPlugin([NotNull] string uriString)
        {
            ValueResult<IPlugin> result = _pluginResolveService.ResolvePlugin(uriString);
            // A null result from the resolver becomes a failure, so the dictionary never holds
            // null values.
            if (result == null)
                // Fallback procedure if the plug-in host implementation failed to provide a useful result.
                return ValueResult.Failure<IPlugin>(
                    new CustomException(
                        string.Format(CultureInfo.CurrentCulture,
                            "Plug-in manager could not resolve plug-in URI \"{0}\".", uriString))
                        .SetErrorId("BriviNex.{9AD4625A}"));

            return result;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // _configurationServiceCompositor
            Contract.Invariant(_configurationServiceCompositor != null);
            // _pluginResolveService
            Contract.Invariant(_pluginResolveService != null);
            // _pluginResultDictionary
            Contract.Invariant(_pluginResultDictionary != null && _pluginResultDictionary.AllValuesNotNull());
            // _pluginSetups
            Contract.Invariant(_pluginSetups != null && _pluginSetups.AllNotNull());
        }

        /// <summary>
        ///     Handles adding/removing of plug-ins after the <see cref="PluginSetups">PluginSetups</see> collection has
        ///     changed.
        /// </summary>
        /// <param name="oldValue">
        ///     Old value of the <see cref="PluginSetups">PluginSetups</see> collection.
        /// </param>
        private void OnPluginSetupsChange([ItemNotNull, NotNull] PluginSetupCollection oldValue)
        {
            // Unload plug-ins that were in old collection but not in the current one

            foreach (PluginSetup pluginSetup in oldValue)
            {
                // Removal comes before loading, so a URI present in both collections is left alone
                // and never added twice.
                if (!_pluginSetups.Contains(pluginSetup.UriString))
                    RemovePlugin(pluginSetup.UriString);
            }

            // Load plug-ins that were in current but not in the old collection

            foreach (PluginSetup pluginSetup in _pluginSetups)
            {
                // A URI in both collections keeps its existing instance, even when its Enabled
                // flag has changed.
                if (!oldValue.Contains(pluginSetup.UriString))
                    AddPlugin(pluginSetup.UriString);
            }
        }

        /// <summary>
        ///     Removes a plug-in instance from the collection.
        /// </summary>
        /// <param name="uriString">
        ///     URI string of the plug-in to remove.
        /// </param>
        private void RemovePlugin([NotNull] string uriString)
        {
            // The key must be present; it was added by AddPlugin for every URI in the old
            // collection.
            ValueResult<IPlugin> pluginResult = _pluginResultDictionary[uriString];
            if (pluginResult.Succeeded)
            {
                // Support for the IConfigurationService. Notice that the following test is rather restrictive,
                // comparing to what is actually needed.
                if (pluginResult.Value is IConfigurationService configurationService)
                    _configurationServiceCompositor.TryRemove(configurationService);
            }

            // Normally, we would now have to remove the plugin using plug-in host, but currently not possible in .NET.

            _pluginResultDictionary.RemoveExisting(uriString);
        }
    }
}
