/*
 * On activation, adds a pipeline segment that wraps each IEasyUAClient arranged through the
 * required IArrangePipeline in a TelemeteringEasyUAClient.
 */
using System.ComponentModel.Design;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Telemetry;
namespace BriviNex.EasyOpc.UA.Plugins.Telemetry;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class UATelemetryPlugin : Plugin<Parameters>, IServiceProvider
{
    public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
    {
        base.Activate(serviceProvider, serviceContainer);

        {
            IArrangePipeline<IEasyUAClient> target;
            if (this.GetMandatoryService(serviceProvider, out target) == false)
            {
                // If the pipeline service is missing, no segment is added.
                return;
            }

            target.AddSegment(CreateTelemeteringClient);
        }
    }

    /// <summary>
    /// Answers null for every service type, including a null type.
    /// </summary>
    [CanBeNull]
    public object GetService([CanBeNull] Type serviceType)
    {
        return null;
    }

    [NotNull]
    private TelemeteringEasyUAClient CreateTelemeteringClient([NotNull] IEasyUAClient client)
    {
        return new TelemeteringEasyUAClient(client);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
