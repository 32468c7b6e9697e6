/*
 * Runs once before the type is first used. It sets the initial parameters to the defaults, loads
 * the static data from storage, and binds the configuration section onto the initial objects. It
 * then copies those objects into the static data and hooks the static handlers. Binding must come
 * before the copies on the next lines and before any instance runs Construct, or configured values
 * would not reach the static or instance parameters.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.Implementations.Native.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    partial class EasyAEClientCore
    {
        [SuppressMessage("ReSharper", "RedundantNameQualifier")]
        static EasyAEClientCore()
        {
            InitialAdaptableParameters = EasyAEAdaptableParameters.Default;
            InitialInstanceParameters = EasyAEInstanceParameters.Default;
            InitialIsolatedParameters = EasyAEAdaptableParameters.Default;
            InitialSharedParameters = EasyAESharedParameters.Default;
            _staticData = StaticStorage.Value<EasyAEClientStaticData>();

            // Initial parameters from configuration.
            var section = StaticHost.GetConfiguration().GetSectionNonNull("BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient");
            section.SafeBind(nameof(AdaptableParameters), InitialAdaptableParameters);
            section.SafeBind(nameof(SharedParameters), InitialSharedParameters);
            section.SafeBind(nameof(InstanceParameters), InitialInstanceParameters);
            section.SafeBind(nameof(IsolatedParameters), InitialIsolatedParameters);

            // The static data gets copies, so later changes through the static properties leave
            // the Initial objects untouched.
            _staticData.AdaptableParameters = new EasyAEAdaptableParameters(InitialAdaptableParameters);
            _staticData.SharedParameters = new EasyAESharedParameters(InitialSharedParameters);

            SharedLazyPluginManager = new Lazy<PluginManager>(CreateSharedPluginManager);

            HookStaticEventHandlers();

            // Pushes the static parameters to the native backend class at type initialization,
            // before any client exists.
            NativeEasyAEClient.AdaptableParameters = AdaptableParameters;
            NativeEasyAEClient.SharedParameters = SharedParameters;
        }
    }
}
