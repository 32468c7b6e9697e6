// Core part of EasyDAClientManagement, like EasyAEClientManagementCore for OPC A&E.
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.Implementation;
using BriviNex.EasyOpc.DataAccess.Engine;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// The core part of the EasyDAClientManagement object.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("The core part of the EasyDAClientManagement object.")]
    [DisplayName("Easy OPC-DA Client Management Core")]
    public class EasyDAClientManagementCore: Widget, ILoggingHandler
    {
        #region Construction and destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyDAClientManagementCore()
        {
            // Subscribes this instance to engine log entries; the serialization constructor skips
            // this, so only instances built here, by the copy constructor or by the container
            // constructor raise LogEntry.
            Construct();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">The <paramref name="clientManagement"/> parameter is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        protected EasyDAClientManagementCore([NotNull] EasyDAClientManagementCore clientManagement)
          : base(Always.PassThroughNonNull(clientManagement, nameof(clientManagement)))
        {
            Construct();
        }

        /// <summary>
        /// Container constructor.
        /// </summary>
        /// <param name="container">An <see cref="T:System.ComponentModel.IContainer" /> that represents the container for the <see cref="EasyDAClientManagementCore" />.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="container"/> parameter is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        protected EasyDAClientManagementCore([NotNull] IContainer container)
        {
            // Checked before Construct so a null container leaves no subscription on the static
            // core event behind.
            Always.RequiresNotNull(container, nameof(container));

            // Subscribing before joining the container means the instance already forwards log
            // entries when container.Add makes it visible to the container.
            Construct();

            container.Add(this);
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="info" /> parameter is <see langword="null" />.</exception>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is <see langword="null" /> or <see cref="P:System.Exception.HResult" /> is zero (0).</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyDAClientManagementCore([NotNull] SerializationInfo info, StreamingContext context)
          : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        #endregion

        #region Partial interface: public

        #region Public properties

        /// <summary>
        /// Contains default adaptable parameters for non-isolated clients.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains default adaptable parameters for non-isolated clients.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Adaptable Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(autoDefaultInstanceAllowed: true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        public EasyDAAdaptableParameters AdaptableParameters
        {
            // The parameters live in the static EasyDAClientCore, so every management instance
            // reads and writes the same shared object.
            [ThrowsNothing]
            get
            {
                // Forwards the value to the core and returns the value from it, for uniformity.
                return EasyDAClientCore.AdaptableParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected here, before it reaches the core, so the shared property never
                // holds null.
                Always.RequiresNotNull(value, nameof(value));
                // NOTE: Forwards the value to the core.
                EasyDAClientCore.AdaptableParameters = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Shared Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(autoDefaultInstanceAllowed: true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDASharedParameters))]
        public EasyDASharedParameters SharedParameters
        {
            // As with AdaptableParameters, this reads process-wide state from EasyDAClientCore
            // rather than anything stored on the instance.
            [ThrowsNothing]
            get
            {
                // Forwards the value to the core and returns the value from it, for uniformity.
                return EasyDAClientCore.SharedParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // A null check first keeps a null from replacing the shared parameters that every
                // client reads.
                Always.RequiresNotNull(value, nameof(value));
                // NOTE: Forwards the value to the core.
                EasyDAClientCore.SharedParameters = value;
            }
        }


        /// <summary>
        /// Service provider endpoint descriptor.
        /// </summary>
        [Description("Service provider endpoint descriptor.")]
        [DisplayName("Service Provider Endpoint Descriptor")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public EndpointDescriptor ServiceProviderEndpointDescriptor
        {
            [ThrowsNothing]
            get { return EasyDAClientCore.ServiceProviderEndpointDescriptor; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // NOTE: Forwards the value to the core.
                EasyDAClientCore.ServiceProviderEndpointDescriptor = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns an object that provides custom support to the <see cref="T:System.ComponentModel.TypeDescriptor" />.
        /// </summary>
        /// <param name="serviceType">The service to query for.</param>
        /// <returns>
        /// An <see cref="T:System.Object" /> representing the requested service if successful, otherwise.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            // Checked first, because both the plugin comparison and the service provider lookup
            // below depend on a real type.
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Plugin management is answered by the shared plugin manager directly and never
            // reaches the shared service provider.
            if (serviceType == typeof(BaseLib.Extensibility.Internal.IPluginManagement))
            {
                return EasyDAClientCore.SharedPluginManager;
            }

            // The shared provider is asked first; the Widget base is consulted only when it
            // returns null.
            return EasyDAClientCore.SharedServiceProvider.GetService(serviceType)
                ?? base.GetService(serviceType);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [ThrowsNothing]
        public override object Clone()
        {
            // DeepClone makes the copy through the copy constructor.
            return DeepClone();
        }

        #endregion

        #endregion

        #region Partial interface: ILoggingHandler

        /// <summary>
        /// Occurs on specified logging level of an event
        /// </summary>
        [Description("Raised for loggable entries originating in the OPC-DA client engine and the EasyDAClient component.")]
        [DisplayName("Log Entry")]
        [field: NonSerialized]
        public event LogEntryEventHandler LogEntry;

        #endregion

        #region Construction

        /// <summary>
        /// Constructs a new instance of the <see cref="EasyDAClientManagementCore" />.
        /// </summary>
        [ThrowsNothing]
        private void Construct()
        {
            // The handler is attached to a static event and detached again when the component is
            // disposed.
            EasyDAClientCore.LogEntry += EasyAEClientOnLogEntry;
            Disposed += (sender, args) => EasyDAClientCore.LogEntry -= EasyAEClientOnLogEntry;
        }

        #endregion

        #region EasyDAClientCore event handlers

        /// <summary>
        /// Handles logging of an event.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="logEntryEventArgs">A <see cref="LogEntryEventArgs" /> instance containing the log entry event parameters.</param>
        [ThrowsNothing]
        private void EasyAEClientOnLogEntry([CanBeNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // Re-raised with this instance as sender, so subscribers see the management object
            // rather than the core as the source.
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        #endregion

        #region ICloneable support

        /// <summary>
        /// Creates a deep clone.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasyDAClientManagementCore DeepClone()
        {
            return new EasyDAClientManagementCore(this);
        }

        #endregion

        #region Object invariant

        /// <summary>
        /// Defines object invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Designer backing

        /// <summary>
        /// Designer reset hook, found by name through the Reset&lt;Property&gt; convention; it
        /// resets the shared object in place instead of replacing it.
        /// </summary>
        [ThrowsNothing]
        private void ResetAdaptableParameters()
        {
            AdaptableParameters.Reset();
        }

        /// <summary>
        /// Designer serialization hook; only parameters that differ from
        /// EasyDAAdaptableParameters.Default are written out.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeAdaptableParameters()
        {
            return AdaptableParameters != EasyDAAdaptableParameters.Default;
        }

        /// <summary>
        /// The cast picks the Reset defined on ComponentParameters, which the shared parameters are
        /// reset through.
        /// </summary>
        [ThrowsNothing]
        private void ResetSharedParameters()
        {
            ((ComponentParameters)SharedParameters).Reset();
        }

        /// <summary>
        /// Designer serialization hook; shared parameters equal to EasyDASharedParameters.Default
        /// are not written out.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeSharedParameters()
        {
            return SharedParameters != EasyDASharedParameters.Default;
        }

        [ThrowsNothing]
        private void ResetServiceProviderEndpointDescriptor()
        {
            ServiceProviderEndpointDescriptor = EasyDAClientStaticData.DefaultServiceProviderEndpointDescriptor;
        }

        [ThrowsNothing]
        private bool ShouldSerializeServiceProviderEndpointDescriptor()
        {
            return ServiceProviderEndpointDescriptor != EasyDAClientStaticData.DefaultServiceProviderEndpointDescriptor;
        }

        #endregion
    }
}
