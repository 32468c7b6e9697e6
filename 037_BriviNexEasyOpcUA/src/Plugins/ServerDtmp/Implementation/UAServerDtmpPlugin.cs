/*
 * Registers server-based data type model, dictionary and definition providers in three
 * accumulation pipelines taken from the service provider. Activate looks up all three pipelines
 * first and returns before any registration if one is missing, so none is registered unless all
 * three exist. Each registered factory takes a client, captures the alias provider resolved at
 * activation, and builds its provider around a UAOperationFactory. When the pipeline passes a null
 * client, the factory creates one from EasyUAClientCoreProvider using the plugin's ClientSelector
 * parameter and an empty licensing context.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeModel.Implementation;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Operations;
using System;
using System.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Plugins.ServerDtmp.Implementation
{
    /// <summary>
    /// <see cref="IPlugin"/> for the client-server data type model.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <remarks>
    /// Implements the <see cref="IPlugin"/> interface.
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once RedundantExtendsListEntry
    internal sealed class UAServerDtmpPlugin : Plugin<UAServerDtmpPluginParameters>
    {
        /// -------------------------------------------------------------------------
        /// <summary>
        /// Initializes the instance of this plugin object.
        /// </summary>
        /// <param name="serviceProvider">The service provider facilitating communication between the plugin API and the plugin object.</param>
        /// <param name="serviceContainer"></param>
        /// <remarks>Implements the <see cref="IPlugin.Activate"/> method.</remarks>
        /// -------------------------------------------------------------------------
        public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
        {
            base.Activate(serviceProvider, serviceContainer);

            // Get the mandatory services
            var dataTypeModelPipeline = GetMandatoryService<IAccumulate<Func<IEasyUAClient, IUADataTypeModelProvider>>>(serviceProvider);
            // Returning here, before any Add call, keeps the three pipelines consistent: no
            // factory is registered when a later lookup would fail.
            if (dataTypeModelPipeline == null)
            {
                return;
            }

            // Get the mandatory services
            var dataTypeDictionaryProviderPipeline = GetMandatoryService<IAccumulate<Func<IEasyUAClient, IUADataTypeDictionaryProvider>>>(serviceProvider);
            if (dataTypeDictionaryProviderPipeline == null)
            {
                return;
            }

            // Get the mandatory services
            var dataTypeDefinitionProviderPipeline = GetMandatoryService<IAccumulate<Func<IEasyUAClient, IUADataTypeDefinitionProvider>>>(serviceProvider);
            if (dataTypeDefinitionProviderPipeline == null)
            {
                return;
            }

            // Get the optional services
            IAliasProvider? aliasProvider = (IAliasProvider?)serviceProvider.GetService(typeof(IAliasProvider));
            if (aliasProvider == null)
            {
                // The fallback keeps aliasProvider non-null, as the factory methods require
                // through their NotNull parameter.
                aliasProvider = EmptyAliasRepository.Instance;
            }

            // Register the new data-type system
            dataTypeModelPipeline.Add((IEasyUAClient client) => CreateServerDataTypeModelProvider(client, aliasProvider));
            // Each lambda defers provider creation until the pipeline supplies a client; they
            // share the single aliasProvider captured here.
            dataTypeDictionaryProviderPipeline.Add((IEasyUAClient client) => CreateServerDataTypeDictionaryProvider(client, aliasProvider));
            dataTypeDefinitionProviderPipeline.Add((IEasyUAClient client) => CreateServerDataTypeDefinitionProvider(client, aliasProvider));
        }

        [NotNull]
        private IEasyUAClient CreateOperationClient([NotNull] IEasyUAClient innerClient)
        {
            // Called by the operation factory's delegate, so the client is wrapped with request
            // merging on each invocation of that delegate, not once at provider creation.
            return innerClient.WithRequestMerging();
        }

        [NotNull]
        private UAServerDataTypeDefinitionProvider CreateServerDataTypeDefinitionProvider([CanBeNull] IEasyUAClient client, [NotNull] IAliasProvider aliasProvider)
        {
            if (client == null)
            {
                // A null client is replaced by a core client chosen by the plugin's
                // ClientSelector; the alias provider is passed along to that lookup.
                client = (EasyUAClientCoreProvider.Instance).ProvideObject((Parameters.ClientSelector, LicensingContext.Empty, aliasProvider));
            }
            // The lambda captures the resolved client, so later operations always use this same
            // client, wrapped by CreateOperationClient.
            return new UAServerDataTypeDefinitionProvider(new UAOperationFactory(() => CreateOperationClient(client)));
        }

        [NotNull]
        private UAServerDataTypeDictionaryProvider CreateServerDataTypeDictionaryProvider([CanBeNull] IEasyUAClient client, [NotNull] IAliasProvider aliasProvider)
        {
            if (client == null)
            {
                client = (EasyUAClientCoreProvider.Instance).ProvideObject((Parameters.ClientSelector, LicensingContext.Empty, aliasProvider));
            }
            // Same construction as the definition provider, but producing the dictionary provider.
            return new UAServerDataTypeDictionaryProvider(new UAOperationFactory(() => CreateOperationClient(client)));
        }

        [NotNull]
        private UAServerDataTypeModelProvider CreateServerDataTypeModelProvider([CanBeNull] IEasyUAClient client, [NotNull] IAliasProvider aliasProvider)
        {
            if (client == null)
            {
                // Same fallback as the other two factories, using the plugin's ClientSelector and
                // an empty licensing context.
                client = (EasyUAClientCoreProvider.Instance).ProvideObject((Parameters.ClientSelector, LicensingContext.Empty, aliasProvider));
            }
            return new UAServerDataTypeModelProvider(new UAOperationFactory(() => CreateOperationClient(client)))
            {
                // Only the model provider receives the plugin's Parameters; the dictionary and
                // definition providers are built without them.
                Parameters = Parameters
            };
        }
    }
}
