using System;
using System.ComponentModel.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Telemetry;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Telemetry;

/// <summary>
/// EasyOPC AE telemetry plugin.
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.Runtime.InteropServices.ComVisible(false)]
public sealed class AETelemetryPlugin : Plugin<Parameters>, IServiceProvider
{
    /// <summary>
    /// Activates the plugin, preparing its services in the service container.
    /// </summary>
    public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
    {
        // Checked before base.Activate runs, so a null argument fails before any base activation.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));

        base.Activate(serviceProvider, serviceContainer);

        // Getting services and parameters
        var clientPipeline = GetMandatoryService<IArrangePipeline<IEasyAEClient>>(serviceProvider);
        // With no pipeline, no segment is added and clients run without this telemetry.
        if (clientPipeline is null)
            return;

        // Now, prepare elements
        clientPipeline.AddSegment(CreateTelemeteringClient);
    }

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    [CanBeNull]
    public object? GetService([CanBeNull] Type? serviceType)
    {
        // This plugin offers no services of its own; every request yields null.
        return null;
    }

    /// <summary>
    /// Creates a TelemeteringEasyAEClient instance that wraps the specified client.
    /// </summary>
    [NotNull]
    private TelemeteringEasyAEClient CreateTelemeteringClient([NotNull] IEasyAEClient client)
    {
        // Each call makes a new wrapper around the client it is given.
        return new TelemeteringEasyAEClient(client);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
