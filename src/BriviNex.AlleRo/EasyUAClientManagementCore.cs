#nullable enable

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// The core part of the EasyUAClientManagement object.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [DisplayName("AlleRo Client Management Core")]
    [Description("The core part of the EasyUAClientManagement object.")]
    public class EasyUAClientManagementCore : Widget, BaseLib.Instrumentation.ILoggingHandler
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyUAClientManagementCore()
        {
            // Subscribes to the shared log source, so every instance built this way forwards
            // engine log entries. The copy and deserialization constructors do not call this, so
            // those instances raise no LogEntry.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUAClientManagementCore([NotNull] EasyUAClientManagementCore clientManagement)
            : base(clientManagement.PassThroughNonNull(nameof(clientManagement)))
        {
        }

        /// <summary>
        /// Constructor for use in Visual Studio designer.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUAClientManagementCore([NotNull] IContainer container)
        {
            // Checked before Construct so that a null container throws before any subscription to
            // the shared log source is made.
            container.RequiresNotNull(nameof(container));

            // Subscribe first, then register with the container, so the component is fully wired
            // by the time the container sees it.
            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Constructor - used in deserialization.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyUAClientManagementCore([NotNull] SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info.PassThroughNonNull(nameof(info)), context)
        {
        }

        #endregion

        #region Cloning

        /// <summary>
        /// Returns a cloned component that has all its properties set equal to those of the original component.
        /// </summary>
        [NotNull]
        private static EasyUAClientManagementCore DeepClone()
        {
            // Not supported: ICloneable. This object is a designer component, not to be cloned.
            throw new NotSupportedException().SetErrorId("BriviNex.{FBFA592A}");
        }

        #endregion

        #region Adaptable Parameters

        /// <summary>
        /// The collection of parameters that can be dynamically adapted.
        /// </summary>
        [Category("Parameters")]
        [DisplayName("Adaptable Parameters")]
        [Description("Contains default adaptable parameters for non-isolated clients.")]

        // Specify to show all subproperties of this property. Needed for Visual Studio, for some reason.
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUAClientAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public EasyUAClientAdaptableParameters AdaptableParameters
        {
            [ThrowsNothing]
            get
            {
                // Reads through to EasyUAClientCore, so every management instance sees and changes
                // the same settings. An instance holds no copy of its own.
                return EasyUAClientCore.AdaptableParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected here because the getter is marked NotNull and callers reach the
                // value through it without checking.
                value.RequiresNotNull(nameof(value));

                // Changing this affects all non-isolated clients in the process, not only this
                // component.
                EasyUAClientCore.AdaptableParameters = value;
            }
        }

        [ThrowsNothing]
        private void ResetAdaptableParameters()
        {
            // The designer calls this by naming convention. It resets the shared object in place
            // rather than replacing it.
            AdaptableParameters.Reset();
        }

        [ThrowsNothing]
        private bool ShouldSerializeAdaptableParameters()
        {
            // The designer calls this by naming convention. Only values that differ from the
            // default are written into designer code.
            return AdaptableParameters != EasyUAClientAdaptableParameters.Default;
        }

        #endregion

        #region Shared Parameters

        /// <summary>
        /// The parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        [Category("Parameters")]
        [DisplayName("Shared Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]

        // Specify to show all subproperties of this property. Needed for Visual Studio, for some reason.
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUAClientSharedParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public EasyUAClientSharedParameters SharedParameters
        {
            [ThrowsNothing]
            get
            {
                // Like AdaptableParameters, this is a pass-through to process-wide state on
                // EasyUAClientCore.
                return EasyUAClientCore.SharedParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                value.RequiresNotNull(nameof(value));

                EasyUAClientCore.SharedParameters = value;
            }
        }

        [ThrowsNothing]
        private void ResetSharedParameters()
        {
            // Resets the shared instance in place, so the change reaches every user of the shared
            // parameters.
            SharedParameters.Reset();
        }

        [ThrowsNothing]
        private bool ShouldSerializeSharedParameters()
        {
            // Skips designer serialization while the parameters still equal the default.
            return SharedParameters != EasyUAClientSharedParameters.Default;
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Gets the service object of the specified type.
        /// </summary>
        /// <remarks>
        /// This member overrides <see cref="Widget.GetService"/>. <br/>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public override object? GetService(Type? serviceType)
        {
            // Checked up front so that no lookup below is ever handed null.
            serviceType.RequiresNotNull(nameof(serviceType));

            // Plugin management is answered first by the shared plugin manager and never reaches
            // the shared or base providers.
            if (serviceType == typeof(BaseLib.Extensibility.Internal.IPluginManagement))
            {
                return EasyUAClientCore.SharedPluginManager;
            }

            // The shared engine provider takes precedence. The base provider is asked only when
            // the shared one returns null.
            return EasyUAClientCore.SharedServiceProvider.GetService(serviceType) ??
                   base.GetService(serviceType);
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clones this object.
        /// </summary>
        /// <remarks>
        /// This member overrides <see cref="Widget.Clone"/>. <br/>
        /// </remarks>
        public override object Clone()
        {
            // Always throws NotSupportedException, because this designer component cannot be
            // cloned.
            return DeepClone();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.
        /// </summary>
        [field: NonSerialized]
        [DisplayName("Log Entry")]
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
        public event BaseLib.Instrumentation.LogEntryEventHandler? LogEntry;

        #region Implementation of events

        [ThrowsNothing]
        private void Construct()
        {
            // Handler on a static-level event. Nothing shown unsubscribes it, so the shared source
            // keeps a reference to this instance.
            EasyUAClientCore.LogEntry += EasyUAClientOnLogEntry;
        }

        [ThrowsNothing]
        private void EasyUAClientOnLogEntry([CanBeNull] object sender, [NotNull] BaseLib.Instrumentation.LogEntryEventArgs logEntryEventArgs)
        {
            // Copying the delegate to a local first means a concurrent unsubscribe cannot cause a
            // null invocation between the check and the call.
            var handler = LogEntry;
            // The sender is replaced with this component, so subscribers see the management object
            // rather than the engine as the source.
            handler?.Invoke(this, logEntryEventArgs);
        }

        #endregion

        #endregion Events
    }
}
