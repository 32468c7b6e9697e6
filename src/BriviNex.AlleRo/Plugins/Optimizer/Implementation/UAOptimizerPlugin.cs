/*
 * Registers an optional request-merging stage in the client pipeline. On activation it looks up
 * the client pipeline arranger, and when the parameters enable request merging it adds a segment
 * that wraps each client in a request-merging client. If the pipeline service is absent,
 * activation ends after the base step with nothing added.
 */
using System.ComponentModel.Design;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
namespace BriviNex.EasyOpc.UA.Plugins.Optimizer.Implementation;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class UAOptimizerPlugin : Plugin<UAOptimizerPluginParameters>, IServiceProvider
{
    /// <summary>
    /// Adds a request-merging segment to the client pipeline only when the parameters enable it.
    /// </summary>
    public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
    {
        base.Activate(serviceProvider, serviceContainer);

        {
            IArrangePipeline<IEasyUAClient> target;
            if (this.GetMandatoryService(serviceProvider, out target) == false)
            {
                return;
            }

            // With merging disabled, clients pass through this plug-in unwrapped.
            if (this.Parameters.EnableRequestMerging)
            {
                // The method group is called once for each client passing through the pipeline,
                // wrapping that client.
                target.AddSegment(this.CreateRequestMergingClient);
            }
        }
    }

    [CanBeNull]
    public object GetService([CanBeNull] Type? serviceType)
    {
        // Answers null for every service type, including null.
        return null;
    }

    [NotNull]
    private RequestMergingEasyUAClient CreateRequestMergingClient([NotNull] IEasyUAClient client)
    {
        return new RequestMergingEasyUAClient(client);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
