using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Optimization.Implementation;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Optimizer.Internal
{
    /// <summary>
    /// OPC Alarms and Events Optimizer Plug-in object.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AEOptimizerPlugin : Plugin<AEOptimizerPluginParameters>, IServiceProvider
    {
        /// <summary>
        /// Called when the plug-in is activated. It serves as a replacement for plug-in constructor.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider to look services up in.
        /// </param>
        /// <param name="serviceContainer">
        /// The service container to add services into.
        /// </param>

        public override void Activate(IServiceProvider serviceProvider, System.ComponentModel.Design.IServiceContainer serviceContainer)
        {
            // Both arguments are checked before base activation, so a null one fails before any
            // state changes.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(serviceContainer, nameof(serviceContainer));

            // Call ancestor
            base.Activate(serviceProvider, serviceContainer);
            // Perform custom action
            IArrangePipeline<IEasyAEClient> arrangePipeline = base.GetMandatoryService<IArrangePipeline<IEasyAEClient>>(serviceProvider);
            // Guards against a null pipeline; if there is none the plug-in adds nothing and
            // activation still succeeds.
            if (arrangePipeline is null)
                return;
            // The setting is read once at activation, so changing it afterward does not add or
            // remove the segment.
            if (base.Parameters.EnableServerDatabase)
                arrangePipeline.AddSegment(CreateServerDatabaseClient);
        }

        /// <summary>
        /// Retrieves a type of service denoted by the specified <paramref name="serviceType"/>.
        /// </summary>
        /// <param name="serviceType">
        /// The type of service to retrieve.
        /// </param>
        /// <returns>
        /// A service of the specified type, or <see langword="null"/> if such service is not available.
        /// </returns>

        [CanBeNull]
        // ReSharper disable once UnusedParameter.Global
        public object GetService([CanBeNull] Type serviceType)
        {
            // No services are offered by this plug-in; every request, null included, returns null.
            return null;
        }

        /// <summary>
        /// Used as a pipeline segment: it wraps the next client so descriptor changes happen before
        /// calls reach the inner client.
        /// </summary>
        [NotNull]
        // ReSharper disable once InconsistentNaming
        private ServerDatabaseEasyAEClient CreateServerDatabaseClient([NotNull] IEasyAEClient client)
        {
            // Builds a new wrapper each time the pipeline calls the segment.
            return new ServerDatabaseEasyAEClient(client);
        }

        #region Object Validation

        /// <summary>
        /// Ensures that the object invariant is met.
        /// </summary>

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
