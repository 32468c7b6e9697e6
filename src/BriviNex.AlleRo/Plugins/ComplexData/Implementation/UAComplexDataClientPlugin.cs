/*
 * Plug-in that adds a complex-data layer to each OPC-UA client built through the arrange pipeline.
 * During Activate it registers CreateComplexDataClient as a pipeline segment. It then activates
 * child plug-ins against an inner service container whose parent is this object, so those plug-ins
 * can reach the IAccumulate interfaces through GetService. Through those interfaces they add
 * factories for definition, dictionary and model providers and for data type systems. When a
 * client is arranged, the parameters decide whether its providers are shared ones, built lazily on
 * first use, or new ones built for that client. The providers are combined with cached server
 * tables into a configuration and a converter, each registered data type system is added, and the
 * client is wrapped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeModel.Implementation;
using BriviNex.EasyOpc.UA.Services;

namespace BriviNex.EasyOpc.UA.Plugins.ComplexData.Implementation
{
    /// <summary>An OPC-UA plug-in that adds support for complex data.
    /// Implements the <see cref="IAccumulate{T}" />
    /// interface for interested services that may offer additional capabilities for complex data.</summary>
    /// ------------------------------------------------------------------------------------------------
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    sealed class UAComplexDataClientPlugin : Plugin<UAComplexDataClientPluginParameters>,
        IAccumulate<Func<IEasyUAClient, IUADataTypeDefinitionProvider>>,
        IAccumulate<Func<IEasyUAClient, IUADataTypeDictionaryProvider>>,
        IAccumulate<Func<IEasyUAClient, IUADataTypeModelProvider>>,
        IAccumulate<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>, IServiceProvider
    {
        /// <summary>
        /// Taken from the outer service provider during activation and handed on to child plug-ins
        /// that ask for IAliasProvider; it may be null.
        /// </summary>
        [CanBeNull]
        private IAliasProvider _aliasProvider;

        /// <summary>Constructor.</summary>
        // ------------------------------------------------------------------------------------------------
        public UAComplexDataClientPlugin()
        {
            // Shared providers are built on first use with no client, so all clients without
            // isolated providers reuse one instance; factories added after that first use do not
            // affect them.
            _lazySharedDataTypeDefinitionProvider = new Lazy<IUADataTypeDefinitionProvider>(() => 
                CreateDataTypeDefinitionProvider(null));
            _lazySharedDataTypeDictionaryProvider = new Lazy<IUADataTypeDictionaryProvider>(() => 
                CreateDataTypeDictionaryProvider(null));
            _lazySharedDataTypeModelProvider = new Lazy<IUADataTypeModelProvider>(() => 
                CreateDataTypeModelProvider(null));
            // With this plug-in as parent, requests the container cannot satisfy are forwarded to
            // GetService below.
            _serviceContainer = new ServiceContainer(this);
        }

        void IAccumulate<Func<IEasyUAClient, IUADataTypeDefinitionProvider>>.Add(
            Func<IEasyUAClient, IUADataTypeDefinitionProvider> createDataTypeDefinitionProviderFunction)
        {
            // Factories are only collected here; each provider list may hold at most one entry by
            // the time a provider is built, or building throws.
            _createDataTypeDefinitionProviderFunctionList.Add(createDataTypeDefinitionProviderFunction);
        }

        void IAccumulate<Func<IEasyUAClient, IUADataTypeDictionaryProvider>>.Add(
            Func<IEasyUAClient, IUADataTypeDictionaryProvider> createDataTypeDictionaryProviderFunction)
        {
            _createDataTypeDictionaryProviderFunctionList.Add(createDataTypeDictionaryProviderFunction);
        }

        void IAccumulate<Func<IEasyUAClient, IUADataTypeModelProvider>>.Add(
            Func<IEasyUAClient, IUADataTypeModelProvider> createDataTypeModelProviderFunction)
        {
            _createDataTypeModelProviderFunctionList.Add(createDataTypeModelProviderFunction);
        }

        void IAccumulate<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>.Add(
            Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem> createDataTypeSystemFunction)
        {
            // Unlike the provider lists, any number of data type system factories may be added;
            // each one is invoked for every new complex-data client.
            _createDataTypeSystemFunctionList.Add(createDataTypeSystemFunction);
        }

        public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
        {
            base.Activate(serviceProvider, serviceContainer);

            var arrangePipeline = GetMandatoryService<IArrangePipeline<IEasyUAClient>>(serviceProvider);
            var pluginHost = GetMandatoryService<IPluginHost>(serviceProvider);
            // If either mandatory service is missing, activation stops here: no segment is added
            // and no child plug-ins are activated.
            if ((arrangePipeline == null) || (pluginHost == null))
                return;

            // Optional service, looked up without the mandatory check; null is kept as is.
            _aliasProvider = serviceProvider.GetService<IAliasProvider>();

            // The segment reads the factory lists only when it runs for a client, not at the
            // moment it is registered.
            arrangePipeline.AddSegment(CreateComplexDataClient);
            // Child plug-ins receive this plug-in's container, which is how they reach the
            // IAccumulate implementations to register their factories.
            pluginHost.ActivatePlugins(this, _serviceContainer);
        }

        [CanBeNull]
        public object GetService([CanBeNull] Type serviceType)
        {
            // Wiring for implementing IAccumulate interfaces
            if (serviceType == typeof(IAccumulate<Func<IEasyUAClient, IUADataTypeDefinitionProvider>>))
                return this;
            if (serviceType == typeof(IAccumulate<Func<IEasyUAClient, IUADataTypeDictionaryProvider>>))
                return this;
            if (serviceType == typeof(IAccumulate<Func<IEasyUAClient, IUADataTypeModelProvider>>))
                return this;
            if (serviceType == typeof(IAccumulate<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>))
                return this;

            // Wiring for other services that plug-ins may look for
            if (serviceType == typeof(IAliasProvider))
                return _aliasProvider;

            // Any other type, including null, yields null rather than an exception.
            return null;
        }

        [NotNull]
        private ComplexDataEasyUAClient CreateComplexDataClient([NotNull] IEasyUAClient client)
        {
            // One flag, IsolatedDataTypeModelProvider, decides for all three providers: when set,
            // new providers are built for this client and, if ThisClientForProviderOperations is
            // also set, they receive this client instead of null; otherwise the shared lazy
            // instances are used.
            var dataTypeModelProvider = Parameters.IsolatedDataTypeModelProvider
                ? CreateDataTypeModelProvider(Parameters.ThisClientForProviderOperations ? client : null)
                : _lazySharedDataTypeModelProvider.Value;

            var dataTypeDictionaryProvider = Parameters.IsolatedDataTypeModelProvider
                ? CreateDataTypeDictionaryProvider(Parameters.ThisClientForProviderOperations ? client : null)
                : _lazySharedDataTypeDictionaryProvider.Value;

            var dataTypeDefinitionProvider = Parameters.IsolatedDataTypeModelProvider
                ? CreateDataTypeDefinitionProvider(Parameters.ThisClientForProviderOperations ? client : null)
                : _lazySharedDataTypeDefinitionProvider.Value;

            var timing = SystemTiming.Instance;
            // Server tables read through a caching wrapper around the same client, timed by the
            // system timing instance.
            IUAServerTables serverTables = new UAClientServerTables(new CachingEasyUAClient(client, timing));
            var opcConfiguration = new EasyUAClientComplexData(dataTypeModelProvider, dataTypeDictionaryProvider,
                dataTypeDefinitionProvider, serverTables);
            // The converter is created before the data type systems, so each system factory can be
            // given it.
            var dataConverter = new UAComplexDataConverter(opcConfiguration);
            // When no factories are registered, no data type system is registered with the
            // configuration.
            foreach (var createDataTypeSystemFunction in _createDataTypeSystemFunctionList)
            {
                var dataTypeSystem = createDataTypeSystemFunction(dataTypeDictionaryProvider, dataConverter);
                opcConfiguration.RegisterDataTypeSystem(dataTypeSystem);
            }
            // The incoming client is wrapped together with the configuration and converter built
            // above.
            var complexDataClient = new ComplexDataEasyUAClient(client, opcConfiguration, dataConverter);
            complexDataClient.Parameters = Parameters;
            return complexDataClient;
        }

        [NotNull]
        private IUADataTypeDefinitionProvider CreateDataTypeDefinitionProvider([CanBeNull] IEasyUAClient client)
        {
            // The count decides the outcome: none gives the empty singleton provider, one is
            // called with the client (null for the shared provider), and two or more raise
            // InvalidOperationException when a provider is first needed.
            switch (_createDataTypeDefinitionProviderFunctionList.Count)
            {
                case 0:
                    return UAEmptyDataTypeDefinitionProvider.Instance;

                case 1:
                    return _createDataTypeDefinitionProviderFunctionList[0](client);

                default:
                    throw new InvalidOperationException("No more than one data type definition provider can be configured.")
                            .SetErrorId("BriviNex.{A55B6D98}");
            }
        }

        [NotNull]
        private IUADataTypeDictionaryProvider CreateDataTypeDictionaryProvider([CanBeNull] IEasyUAClient client)
        {
            switch (_createDataTypeDictionaryProviderFunctionList.Count)
            {
                case 0:
                    // Unlike the definition case, a new empty dictionary provider is created on
                    // each call.
                    return new UAEmptyDataTypeDictionaryProvider();

                case 1:
                    return _createDataTypeDictionaryProviderFunctionList[0](client);

                default:
                    throw new InvalidOperationException("No more than one data type dictionary provider can be configured.")
                            .SetErrorId("BriviNex.{BF7E39F6}");
            }
        }

        [NotNull]
        private IUADataTypeModelProvider CreateDataTypeModelProvider([CanBeNull] IEasyUAClient client)
        {
            switch (_createDataTypeModelProviderFunctionList.Count)
            {
                case 0:
                    // Likewise a fresh empty model provider per call when no factory is
                    // registered.
                    return new UAEmptyDataTypeModelProvider();

                case 1:
                    return _createDataTypeModelProviderFunctionList[0](client);

                default:
                    throw new InvalidOperationException("No more than one data type model provider can be configured.")
                            .SetErrorId("BriviNex.{2A0A2B5B}");
            }
        }

        /// <summary>Object invariant.</summary>
        // ------------------------------------------------------------------------------------------------
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Filled by child plug-ins through the IAccumulate Add methods and read each time a
        /// provider is created.
        /// </summary>
        [NotNull, ItemNotNull]
        private readonly List<Func<IEasyUAClient, IUADataTypeDefinitionProvider>>
            _createDataTypeDefinitionProviderFunctionList =
                new List<Func<IEasyUAClient, IUADataTypeDefinitionProvider>>();

        [NotNull, ItemNotNull]
        private readonly List<Func<IEasyUAClient, IUADataTypeDictionaryProvider>>
            _createDataTypeDictionaryProviderFunctionList =
                new List<Func<IEasyUAClient, IUADataTypeDictionaryProvider>>();

        [NotNull, ItemNotNull]
        private readonly List<Func<IEasyUAClient, IUADataTypeModelProvider>> _createDataTypeModelProviderFunctionList =
            new List<Func<IEasyUAClient, IUADataTypeModelProvider>>();

        /// <summary>
        /// Every entry here is called once for each arranged client.
        /// </summary>
        [NotNull, ItemNotNull]
        private readonly List<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>
            _createDataTypeSystemFunctionList =
                new List<Func<IUADataTypeDictionaryProvider, UAComplexDataConverter, IUADataTypeSystem>>();

        /// <summary>
        /// Used only when IsolatedDataTypeModelProvider is off.
        /// </summary>
        [NotNull]
        private readonly Lazy<IUADataTypeDefinitionProvider> _lazySharedDataTypeDefinitionProvider;

        [NotNull]
        private readonly Lazy<IUADataTypeDictionaryProvider> _lazySharedDataTypeDictionaryProvider;

        [NotNull]
        private readonly Lazy<IUADataTypeModelProvider> _lazySharedDataTypeModelProvider;

        /// <summary>
        /// Passed to child plug-ins at activation; its parent provider is this plug-in.
        /// </summary>
        [NotNull]
        private readonly ServiceContainer _serviceContainer;
    }
}
