using System;
using System.ComponentModel.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Telemetry;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Telemetry;

namespace BriviNex.EasyOpc.UA.Plugins.Telemetry
{
    /// <summary>
    /// <see cref="IPlugin"/> for OPC UA telemetry diagnostics.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    /// <remarks>
    /// <para>Implements the <see cref="IPlugin"/> interface.</para>
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    // ReSharper disable once RedundantExtendsListEntry
    internal sealed class UATelemetryPlugin : Plugin<Parameters>, IServiceProvider
    {
        /// -------------------------------------------------------------------------
        /// <summary>
        /// Initializes the instance of this plugin object.
        /// </summary>
        /// <param name="serviceProvider">The service provider facilitating communication between the plugin API and the plugin object.</param>
        /// <param name="serviceContainer"></param>
        /// <remarks>Implements the <see cref="IPlugin.Activate"/> method.</remarks>
        /// -------------------------------------------------------------------------
        public override void Activate([NotNull] IServiceProvider serviceProvider,
            [NotNull] IServiceContainer serviceContainer)
        {
            // The base activation must run before the pipeline lookup, which depends on state it
            // sets up.
            base.Activate(serviceProvider, serviceContainer);

            // Register the telemetry segment

            var pipeline = GetMandatoryService<IArrangePipeline<IEasyUAClient>>(serviceProvider);
            // Without the client arrangement pipeline there is nowhere to add the wrapper, so
            // activation stops and clients stay unwrapped.
            if (pipeline == null)
            {
                return;
            }

            // Each client passing through the pipeline is replaced by a telemetry wrapper around
            // it; the method group is captured once, at activation.
            pipeline.AddSegment(CreateTelemeteringClient);
        }


        /////////////////////////////////////////////////////////////////////////////
        /// <summary>Returns an object that provides custom support for a service.</summary>
        /// <param name="serviceType">The object type for the requested service.</param>
        /// <returns>If the service is available, an object that plugs in the custom service; otherwise, null.</returns>
        /// <remarks>Implements the <see cref="IServiceProvider.GetService"/> method.</remarks>
        [CanBeNull]
        public object GetService([CanBeNull] Type serviceType)
        {
            // This plugin offers no services of its own; every request, including a null type,
            // gets null.
            return null;
        }


        #region Implementation

        /////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Pipeline for wrapping the OPC UA client object into a telemetry object.
        /// </summary>
        [NotNull]
        private TelemeteringEasyUAClient CreateTelemeteringClient([NotNull] IEasyUAClient client)
        {
            // The wrapper takes the incoming client as its inner client, so every call still
            // reaches the original object.
            return new TelemeteringEasyUAClient(client);
        }

        /// <summary>
        /// Kept for invariant checking by tooling; the plugin has no state to verify.
        /// </summary>
        [UsedImplicitly]
        // ReSharper disable UnusedMember.Local
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
