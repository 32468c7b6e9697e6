using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>Provides core functionality
    /// for managing OPC-UA server applications using the <b>OPC-UA Server</b> component.</summary>
    [Serializable]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    [global::System.ComponentModel.Description("The core part of the EasyUAServerManagement object.")]
    [global::System.ComponentModel.DisplayName("AlleRo Server Management Core")]
    [ExceptionContractAnnotation(true)]
    public class EasyUAServerManagementCore : BriviNex.BaseLib.Widgets.Widget, ILoggingHandler
    {
        [ThrowsNothing]
        public EasyUAServerManagementCore()
        {
            Construct();
        }

        /// <summary>
        /// This constructor does not call Construct, so an instance made this way does not forward
        /// log entries.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUAServerManagementCore([NotNull] EasyUAServerManagementCore serverManagement)
            : base(Always.PassThroughNonNull(serverManagement, nameof(serverManagement)))
        {
        }

        [Throws(typeof(ArgumentNullException))]
        protected EasyUAServerManagementCore(
            [NotNull] global::System.ComponentModel.IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));
            // Construct runs before the component joins the container, so the log subscription
            // exists once the container owns it.
            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Deserialized instances also skip Construct and forward no log entries; the LogEntry
        /// field is not serialized.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyUAServerManagementCore(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Returns a clone of this component where sub-components are not cloned.
        /// </summary>
        /// <remarks>
        /// This implementation does not support cloning.
        /// </remarks>
        [NotNull]
        [ThrowsNothing]
        private static EasyUAServerManagementCore DeepClone()
        {
            // Clone and DeepClone always throw NotSupportedException.
            throw new NotSupportedException().SetErrorId("BriviNex.{FBFA592A}");
        }

        /// <summary>Gets or sets value of shared (global) parameters.</summary>
        /// <value>
        /// A <b>EasyUAServerSharedParameters</b> object that specifies the behavior across all
        /// instances of the <see cref="EasyUAServerCore"/> class (i.e. on the level
        /// of an application process). To manipulate individual properties, use it
        /// as a container by typing ".", you will get a list of properties.
        /// For more complete information, see <see cref="BriviNex.EasyOpc.UA.Engine.EasyUAServerSharedParameters"/> class.
        /// </value>
        [global::System.ComponentModel.Category("Parameters")]
        [global::System.ComponentModel.Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        [global::System.ComponentModel.DisplayName("Shared Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAServerSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAServerSharedParameters))]
        public EasyUAServerSharedParameters SharedParameters
        {
            [ThrowsNothing]
            get => EasyUAServerCore.SharedParameters;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // The value is stored on EasyUAServerCore, so it replaces the settings for every
                // server and every management component in the process, not just this instance.
                EasyUAServerCore.SharedParameters = value;
            }
        }

        #region Overrides

        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Check whether the requested type is present in the "shared global configuration" service container.
            // These specific services should have preference even over locally configured services.
            if (serviceType == typeof(BriviNex.BaseLib.Extensibility.Internal.IPluginManagement))
            {
                // Plugin management always comes from the process-wide plugin manager, even if a
                // local container registers its own.
                return EasyUAServerCore.SharedPluginManager;
            }
            // Shared services take precedence over local ones; the component-level container is
            // only consulted when the shared provider returns null.
            return EasyUAServerCore.SharedServiceProvider.GetService(serviceType)
                // If the requested service was not found above, get if from the local, component-level service container.
                ?? base.GetService(serviceType);
        }

        /// <summary>
        /// Returns a clone of this component where sub-components are not cloned.
        /// </summary>
        /// <remarks>
        /// This implementation does not support cloning.
        /// </remarks>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #region Events

        /// <summary>Raised when a <see cref="BriviNex.BaseLib.Instrumentation.LogEntryEventArgs">log entry</see> is emitted.</summary>
        [field: global::System.NonSerialized]
        [global::System.ComponentModel.Description("Raised for loggable entries originating in the OPC-UA Server engine and the EasyUAServer component.")]
        [global::System.ComponentModel.DisplayName("Log Entry")]
        public event LogEntryEventHandler? LogEntry;

        #endregion

        /// <summary>
        /// The handler is attached to a static event, so the static event holds a reference to this
        /// component and keeps it reachable after it is no longer otherwise used.
        /// </summary>
        [ThrowsNothing]
        private void Construct()
        {
            // Propagate events
            EasyUAServerCore.LogEntry += EasyUAServerOnLogEntry;
        }

        [ThrowsNothing]
        private void EasyUAServerOnLogEntry(
            [CanBeNull] object sender,
            [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // The sender is replaced by this component, so subscribers cannot tell which server
            // raised the entry.
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        [ThrowsNothing]
        private void ResetSharedParameters()
        {
            // Reset acts on the shared object, so it also changes the settings seen by every other
            // server in the process.
            SharedParameters.Reset();
        }

        [ThrowsNothing]
        private bool ShouldSerializeSharedParameters()
        {
            // The designer writes the shared parameters only when they differ from the default
            // object.
            return SharedParameters != EasyUAServerSharedParameters.Default;
        }
    }
}
