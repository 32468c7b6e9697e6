/*
 * On activation, registers three per-client factories for the data type model, dictionary and
 * definition providers, each in its own required accumulator. Each provider reads from the server
 * through a UAOperationFactory. That factory wraps the client with request merging when it is
 * invoked. A null client is replaced by one from EasyUAClientCoreProvider, chosen by
 * Parameters.ClientSelector.
 */
using Microsoft.Extensions.DependencyInjection;
using System.ComponentModel.Design;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.DataTypeModel.Implementation;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Operations;
namespace BriviNex.EasyOpc.UA.Plugins.ServerDtmp.Implementation;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class UAServerDtmpPlugin : Plugin<UAServerDtmpPluginParameters>
{
    public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
    {
        base.Activate(serviceProvider, serviceContainer);

        // All three accumulators are fetched before anything is added. If any one is missing,
        // activation returns with nothing registered.
        IAccumulate<Func<IEasyUAClient, IUADataTypeModelProvider>>? modelProviderTarget;
        if (this.GetMandatoryService(serviceProvider, out modelProviderTarget) == false)
        {
            return;
        }

        IAccumulate<Func<IEasyUAClient, IUADataTypeDictionaryProvider>>? dictionaryProviderTarget;
        if (this.GetMandatoryService(serviceProvider, out dictionaryProviderTarget) == false)
        {
            return;
        }

        IAccumulate<Func<IEasyUAClient, IUADataTypeDefinitionProvider>>? definitionProviderTarget;
        if (this.GetMandatoryService(serviceProvider, out definitionProviderTarget) == false)
        {
            return;
        }

        // An alias provider is optional, and EmptyAliasRepository stands in when the container has
        // none.
        IAliasProvider? aliasProvider = serviceProvider.GetService<IAliasProvider>();
        aliasProvider ??= EmptyAliasRepository.Instance;

        modelProviderTarget.Add((IEasyUAClient client) =>
            this.CreateServerDataTypeModelProvider(client, aliasProvider));

        dictionaryProviderTarget.Add((IEasyUAClient client) =>
            this.CreateServerDataTypeDictionaryProvider(client, aliasProvider));

        definitionProviderTarget.Add((IEasyUAClient client) =>
            this.CreateServerDataTypeDefinitionProvider(client, aliasProvider));
    }

    [NotNull]
    private IEasyUAClient CreateOperationClient([NotNull] IEasyUAClient innerClient)
    {
        // Runs only when UAOperationFactory calls its lambda, so each created operation client is
        // a request-merging wrapper around the same client.
        return innerClient.WithRequestMerging();
    }

    [NotNull]
    private UAServerDataTypeDefinitionProvider CreateServerDataTypeDefinitionProvider(
        [CanBeNull] IEasyUAClient? client,
        [NotNull] IAliasProvider aliasProvider)
    {
        // The lambda below captures client after this replacement, so the created client is
        // wrapped and not the null argument. The client is built with an empty licensing context
        // and the captured alias provider.
        if (client is null)
        {
            var provider = EasyUAClientCoreProvider.Instance;
            client = provider.ProvideObject((this.Parameters.ClientSelector, LicensingContext.Empty, aliasProvider));
        }

        return new UAServerDataTypeDefinitionProvider(
            new UAOperationFactory(() => this.CreateOperationClient(client)));
    }

    [NotNull]
    private UAServerDataTypeDictionaryProvider CreateServerDataTypeDictionaryProvider(
        [CanBeNull] IEasyUAClient? client,
        [NotNull] IAliasProvider aliasProvider)
    {
        if (client is null)
        {
            var provider = EasyUAClientCoreProvider.Instance;
            client = provider.ProvideObject((this.Parameters.ClientSelector, LicensingContext.Empty, aliasProvider));
        }

        return new UAServerDataTypeDictionaryProvider(
            new UAOperationFactory(() => this.CreateOperationClient(client)));
    }

    [NotNull]
    private UAServerDataTypeModelProvider CreateServerDataTypeModelProvider(
        [CanBeNull] IEasyUAClient? client,
        [NotNull] IAliasProvider aliasProvider)
    {
        if (client is null)
        {
            var provider = EasyUAClientCoreProvider.Instance;
            client = provider.ProvideObject((this.Parameters.ClientSelector, LicensingContext.Empty, aliasProvider));
        }

        // Only the model provider is given this plug-in's Parameters. The dictionary and
        // definition providers are built without them.
        return new UAServerDataTypeModelProvider(
            new UAOperationFactory(() => this.CreateOperationClient(client)))
        {
            Parameters = this.Parameters,
        };
    }
}
