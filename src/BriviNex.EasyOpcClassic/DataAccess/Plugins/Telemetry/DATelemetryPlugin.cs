/*
 * Adds a segment to the IEasyDAClient arrange pipeline that wraps the client it receives in a
 * TelemeteringEasyDAClient. Activate first runs the base activation, then looks up the pipeline
 * and registers CreateTelemeteringClient with it. GetService exposes nothing of its own.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Telemetry;

namespace BriviNex.EasyOpc.DataAccess.Plugins.Telemetry
{
    /// <summary>
    /// DA plugin for telemetry.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class DATelemetryPlugin : Plugin<BaseLib.Parameters>, IServiceProvider
    {
        public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
        {
            // Argument check
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));

            // Execute the base method
            base.Activate(serviceProvider, serviceContainer);

            // Add plugin-specific stuff
            var pipeline = GetMandatoryService<IArrangePipeline<IEasyDAClient>>(serviceProvider);
            // The null-conditional call leaves the pipeline unchanged when the lookup yields null.
            // The method group is registered rather than called here, so the pipeline decides when
            // a client gets wrapped.
            pipeline?.AddSegment(CreateTelemeteringClient);
        }

        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Every requested type gets null, so the plugin offers no services through this
            // provider.
            return null;
        }

        [NotNull]
        private TelemeteringEasyDAClient CreateTelemeteringClient([NotNull] IEasyDAClient client)
        {
            // The given client is wrapped, not replaced.
            return new TelemeteringEasyDAClient(client);
        }

        // --------
        // Standard code to prevent having arguments checks in each method

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
