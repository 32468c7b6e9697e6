/*
 * Exposes the instance configuration (instance parameters, isolation flag, isolated parameters)
 * and the lazily created helpers, and assembles the client pipeline. Each setter stores the value
 * locally. It forwards the value through the inner client's settings service only if the inner
 * client already exists; otherwise CreateInnerClient2 copies the values into the effective clients
 * when it builds them. The Reset and ShouldSerialize method pairs follow the name pattern that
 * System.ComponentModel designers look up by reflection. CreatePipeline wraps a client with the
 * registered segments, and CreatePluginManager builds the per-instance plug-in manager.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// The core part of the EasyAEClient object.
    /// </summary>
    partial class EasyAEClientCore
    {
        /// <summary>
        /// The first access builds the whole client chain through CreateInnerClient; every public
        /// operation forwards here.
        /// </summary>
        [Browsable(false), Description("Inner client to which the functionality is forwarded."),
         EditorBrowsable(EditorBrowsableState.Never), InvalidValue(null, typeof(ArgumentNullException)),
         NotNull]
        private IEasyAEClient InnerClient
        {
            [ThrowsNothing]
            get { return _lazyInnerClient.Value; }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        /// <exception cref="ArgumentNullException">property value is <see langword="null"/>.</exception>
        [Description("Contains parameters that influence the behavior of just this instance of the component."),
         DisplayName("Instance Parameters"), InvalidValue(null, typeof(ArgumentNullException)),
         PropertyBehavior(hasDeclarativeDefault: true),
         ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"), ValidValues(typeof (EasyAEInstanceParameters)),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyAEInstanceParameters InstanceParameters
        {
            [ThrowsNothing]
            get { return _instanceParameters; }
            // The IsValueCreated check stops a setting change from creating the inner client,
            // which reading ClientSettings would otherwise do. The null check covers an inner
            // client that offers no settings service.
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Contract
                Always.RequiresNotNull(value, nameof(value));
                // Set the value.
                _instanceParameters = value;
                // Reset this supporting component
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                    ClientSettings.InstanceParameters = _instanceParameters;
            }
        }

        /// <summary>
        /// Specifies that you wish that the EasyAEClient object instance works with an "isolated" connection to the OPC server, i.e. one that is not shared with other instances.
        /// </summary>
        [Description("Specifies that you wish that the EasyAEClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances."),
         DisplayName("Isolated"), PropertyBehavior(hasDeclarativeDefault: true),
         ValidValue(false), ValidValue(true)]
        public bool Isolated
        {
            [ThrowsNothing]
            get { return _isolated; }
            // Same forwarding rule as InstanceParameters: the value reaches the backends
            // immediately only when the inner client already exists.
            [ThrowsNothing]
            set
            {
                // Set the value.
                _isolated = value;
                // Reset this supporting component
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                    ClientSettings.Isolated = _isolated;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        /// <exception cref="ArgumentNullException">property value is <see langword="null"/>.</exception>
        [Description("Contains parameters that influence the behavior of the component when it is isolated."),
         DisplayName("Isolated Parameters"), InvalidValue(null, typeof(ArgumentNullException)),
         PropertyBehavior(hasDeclarativeDefault: true),
         ValidValues(typeof (EasyAEAdaptableParameters)),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyAEAdaptableParameters IsolatedParameters
        {
            [ThrowsNothing]
            get { return _isolatedParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Contract
                Always.RequiresNotNull(value, nameof(value));
                // Set the value.
                _isolatedParameters = value;
                // Reset this supporting component
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                    ClientSettings.IsolatedParameters = _isolatedParameters;
            }
        }

        /// <summary>
        /// A read creates the inner client if needed. The value is null when the inner client does
        /// not provide IEasyAEClientSettings.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        [ThrowsNothing]
        private IEasyAEClientSettings ClientSettings => _lazyClientSettings.Value;

        [ThrowsNothing]
        private void ResetIsolated()
        {
            Isolated = false;
        }

        /// <summary>
        /// Serialized only when true, because false is the value that ResetIsolated restores.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeIsolated()
        {
            return Isolated;
        }

        [ThrowsNothing]
        private void ResetInstanceParameters()
        {
            InstanceParameters = EasyAEInstanceParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeInstanceParameters()
        {
            // The != operator of the parameter type decides whether an equal copy of Default still
            // counts as the default.
            return InstanceParameters != EasyAEInstanceParameters.Default;
        }

        [ThrowsNothing]
        private void ResetIsolatedParameters()
        {
            IsolatedParameters = EasyAEAdaptableParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeIsolatedParameters()
        {
            return IsolatedParameters != EasyAEAdaptableParameters.Default;
        }

        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        [Description("Provides dictionary of license data fields and their values."),
         DisplayName("License Info"),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public StringObjectDictionary LicenseInfo
        {
            // The provider comes from the inner client, so reading this creates the inner client;
            // with no provider, a new empty dictionary is returned.
            [ThrowsNothing]
            get { return ClientLicenseInfoProvider?.Order().LicenseInfo ?? new StringObjectDictionary(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never), CanBeNull]
        [ThrowsNothing]
        private ILicenseInfoProvider ClientLicenseInfoProvider => _lazyClientLicenseInfoProvider.Value;

        /// <summary>
        /// Created on first use by CreatePluginManager; CreateInnerClient activates its plug-ins.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private PluginManager PluginManager
        {
            [ThrowsNothing]
            get { return _lazyPluginManager.Value; }
        }

        /// <summary>
        /// With segments A, B and C added in that order, the result is C(B(A(client))), so the last
        /// segment added is the outermost. In CreateInnerClient this puts error enhancing
        /// innermost, then plug-in segments, browse path resolution, licensing and enqueuing;
        /// NotifyingEasyAEClient then wraps the whole chain.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        private IEasyAEClient CreatePipeline([NotNull] IEasyAEClient client)
        {
            // Pipeline segments are stored to the list in the order they are added.
            foreach (var createSegmentFunction in _arrangePipeline)
            {
                // Each successive segment wraps the client produced so far.
                client = createSegmentFunction(client);
            }
            // With an empty pipeline, the client passed in is returned unchanged.
            return client;
        }

        [NotNull]
        [ThrowsNothing]
        private PluginManager CreatePluginManager()
        {
            // Setups and configuration come from the instance parameters current when
            // PluginManager is first read; the InstanceParameters setter does not rebuild an
            // existing manager.
            PluginManager pluginManager = new PluginManager(SharedPluginResolveService);
            pluginManager.PluginSetups = _instanceParameters.PluginSetups;
            pluginManager.ConfigurationService.ConfigurationParts = _instanceParameters.PluginConfigurations;
            return pluginManager;
        }
    }
}
