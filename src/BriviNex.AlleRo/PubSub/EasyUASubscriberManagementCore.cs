// This code is generated. Do not edit by hand.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// The core part of the EasyUASubscriberManagement object.
    /// </summary>
    [Serializable]
    [Description("The core part of the EasyUASubscriberManagement object.")]
    [System.Runtime.InteropServices.ComVisible(false)]
        [DisplayName("AlleRo Subscriber Management Core")]
    public class EasyUASubscriberManagementCore: Widget, ILoggingHandler
    {
        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyUASubscriberManagementCore()
        {
            Construct();
        }

        /// <summary>
        /// Protected copy constructor.
        /// </summary>
        /// <param name="subscriberManagement">Source object to make a copy of.</param>
        protected EasyUASubscriberManagementCore([NotNull] EasyUASubscriberManagementCore subscriberManagement):
            base(Always.PassThroughNonNull(subscriberManagement, nameof(subscriberManagement)))
        {
            // This component is a pseudo-singleton; nothing to copy here
        }

        /// <summary>
        /// Constructor with an existing container.
        /// </summary>
        /// <param name="container">Container to which the new component is added.</param>
        protected EasyUASubscriberManagementCore([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));
            Construct();
            container.Add(this);
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The data needed to serialize or deserialize an object.</param>
        /// <param name="context">Description of the source and destination of the specified serialized stream.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]        
        protected EasyUASubscriberManagementCore([NotNull] SerializationInfo info, StreamingContext context) :
            base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // This component is a pseudo-singleton; nothing to deserialize here
        }

        [NotNull]
        private static EasyUASubscriberManagementCore DeepClone()
        {
            throw (new NotSupportedException().SetErrorId("BriviNex.{E2C2FA79}"));
        }
        #endregion

        #region Fields

        /// <summary>
        /// Contains default adaptable parameters for non-isolated subscribers.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains default adaptable parameters for non-isolated subscribers.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Adaptable Parameters")]

        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASubscriberAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUASubscriberAdaptableParameters))]
        [NotNull]
        public EasyUASubscriberAdaptableParameters AdaptableParameters
        {
            get { return EasyUASubscriberCore.AdaptableParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                EasyUASubscriberCore.AdaptableParameters = value;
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
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASubscriberSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUASubscriberSharedParameters))]
        [NotNull]
        public EasyUASubscriberSharedParameters SharedParameters
        {
            get { return EasyUASubscriberCore.SharedParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                EasyUASubscriberCore.SharedParameters = value;
            }
        }
        #endregion        

        #region Implementation of IServiceProvider
        /// <summary>
        /// Retrieves an implementation of the service.
        /// </summary>
        /// <param name="serviceType">Type of service object requested</param>
        /// <returns>
        /// A service object of the type requested, or null if there is no service object of that type.
        /// </returns>
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            
            if (serviceType == typeof(IPluginManagement))
                return EasyUASubscriberCore.SharedPluginManager;
            
            return EasyUASubscriberCore.SharedServiceProvider.GetService(serviceType) ?? base.GetService(serviceType);
        }
        #endregion
        

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object Clone()
        {
            return DeepClone();
        }
        #endregion
        
        #region ILoggingHandler Members

        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA subscriber engine and the EasyUASubscriber
        /// component.
        /// </summary>
        [Description("Raised for loggable entries originating in the OPC-UA subscriber engine and the EasyUASubscriber component.")]
        [DisplayName("Log Entry")]
        [field: NonSerialized]
        public event LogEntryEventHandler? LogEntry;
        #endregion

        #region Private Methods
        private void Construct()
        {
            EasyUASubscriberCore.LogEntry += EasyUASubscriberOnLogEntry;
        }

        private void EasyUASubscriberOnLogEntry([CanBeNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        private void ResetAdaptableParameters()
        {
            AdaptableParameters.Reset();
        }

        private bool ShouldSerializeAdaptableParameters()
        {
            return AdaptableParameters != EasyUASubscriberAdaptableParameters.Default;
        }

        private void ResetSharedParameters()
        {
            ((ComponentParameters)SharedParameters).Reset();
        }

        private bool ShouldSerializeSharedParameters()
        {
            return SharedParameters != EasyUASubscriberSharedParameters.Default;
        }
        #endregion
    }
}
