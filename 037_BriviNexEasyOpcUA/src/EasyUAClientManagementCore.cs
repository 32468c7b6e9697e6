using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

using BriviNex.EasyOpc.UA.Engine;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>The core part of the EasyUAClientManagement object.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [Serializable]
    [DisplayName("AlleRo Client Management Core")]
    [Description("The core part of the EasyUAClientManagement object.")]
    public class EasyUAClientManagementCore : Widget, ILoggingHandler
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientManagementCore" /> class.
        /// </summary>
        [ThrowsNothing]
        public EasyUAClientManagementCore()
        {
            // Hooks this instance up to forward engine log entries; without it, LogEntry would
            // never be raised.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientManagementCore" /> class.
        /// </summary>
        /// <param name="clientManagement">The "parent" client management.</param>
        /// <exception cref="System.ArgumentNullException">clientManagement</exception>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUAClientManagementCore([NotNull] EasyUAClientManagementCore clientManagement)
            : base(Always.PassThroughNonNull(clientManagement, nameof(clientManagement)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientManagementCore" /> class.
        /// </summary>
        /// <param name="container">An <see cref="System.ComponentModel.IContainer" />
        /// to which the new object will add itself.</param>
        /// <exception cref="System.ArgumentNullException">container</exception>
        [Throws(typeof(ArgumentNullException))]
        protected EasyUAClientManagementCore([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, nameof(container));

            // Construct runs before the instance is added to the container, so forwarding is
            // already in place once the container owns it.
            Construct();

            // Automatic cleanup
            container.Add(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAClientManagementCore" /> class.
        /// </summary>
        /// <param name="info">The serialization info to use.</param>
        /// <param name="context">The serialization context to use.</param>
        /// <exception cref="System.ArgumentNullException">info</exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">
        /// The class name is null or <see cref="System.Exception.HResult"/> is zero (0).
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyUAClientManagementCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(info: Always.PassThroughNonNull(info, nameof(info)), context: context)
        {
        }

        #endregion

        #region Cloning

        /// <summary>
        /// Deep-clones this instance.
        /// </summary>
        /// <returns>
        /// A new instance that is a deep copy of this instance.
        /// </returns>
        [NotNull]
        private static EasyUAClientManagementCore DeepClone()
        {
            // Cloning is not supported for this type, so every clone request ends here with a
            // NotSupportedException carrying a fixed error id.
            throw new NotSupportedException().SetErrorId("BriviNex.{FBFA592A}");
        }

        #endregion

        #region Explicit declarations to fine-tune automation

        /// <summary>Contains default adaptable parameters for non-isolated clients.</summary>
        /// <remarks>These parameters can change dynamically when the defaults are changed.</remarks>
        [DisplayName("Adaptable Parameters")]
        [Category("Parameters")]
        [Description("Contains default adaptable parameters for non-isolated clients.")]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(value: (string)null, exceptionType: typeof(ArgumentNullException)), NotNull, ValidValues(typeof(EasyUAClientAdaptableParameters))]
        public EasyUAClientAdaptableParameters AdaptableParameters
        {
            [ThrowsNothing]
            get
            {
                // The value is read from and written to EasyUAClientCore, so every management
                // instance sees and changes the same defaults.
                return EasyUAClientCore.AdaptableParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Replaces the defaults shared by all non-isolated clients, not just a setting on
                // this instance.
                EasyUAClientCore.AdaptableParameters = value;
            }
        }

        /// <summary>Contains parameters that influence the behavior of the component on the shared (global) level.</summary>
        /// <remarks>These parameters can change dynamically when the defaults are changed.</remarks>
        [DisplayName("Shared Parameters")]
        [Category("Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(value: (string)null, exceptionType: typeof(ArgumentNullException)), NotNull, ValidValues(typeof(EasyUAClientSharedParameters))]
        public EasyUAClientSharedParameters SharedParameters
        {
            [ThrowsNothing]
            get
            {
                return EasyUAClientCore.SharedParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // Replaces the parameters shared across the whole process, not just a setting on
                // this instance.
                EasyUAClientCore.SharedParameters = value;
            }
        }

        /// <summary>Returns an object that implements the specified service.</summary>
        /// <param name="serviceType">The service to look for.</param>
        /// <returns>The Service, or null if not found.</returns>
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Services registered with the shared client provider take precedence; the base
            // component is consulted only when the shared provider returns null for this type.
            return EasyUAClientCore.SharedServiceProvider.GetService(serviceType)
                ?? base.GetService(serviceType);
        }
        #endregion

        #region Cloneable support

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Clone always throws, because DeepClone never returns a copy.
            return EasyUAClientManagementCore.DeepClone();
        }
        #endregion

        #region ILoggingHandler Members

        /// <summary>Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.</summary>
        [Description("Raised for loggable entries originating in the OPC-UA client engine and the EasyUAClient component.")]
        [DisplayName("Log Entry")]
        [field: NonSerialized]
        public event LogEntryEventHandler LogEntry;

        #endregion

        #region Private methods and properties

        /// <summary>
        /// Subscribes to a static event, so the engine keeps a reference to this instance for as
        /// long as the handler stays attached.
        /// </summary>
        [ThrowsNothing]
        private void Construct()
        {
            // Propagate the event
            EasyUAClientCore.LogEntry += EasyUAClientOnLogEntry;
        }

        /// <summary>
        /// The sender is replaced with this instance, so subscribers see the management component
        /// as the source rather than the engine.
        /// </summary>
        [ThrowsNothing]
        private void EasyUAClientOnLogEntry([CanBeNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // Propagate the event
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        [ThrowsNothing]
        private void ResetAdaptableParameters()
        {
            // Resets the shared defaults in place, so every client using them is affected, not
            // only this component.
            AdaptableParameters.Reset();
        }

        [ThrowsNothing]
        private bool ShouldSerializeAdaptableParameters()
        {
            // Designer serialization writes the value only when it is not the same object as
            // Default; the != here is whatever equality the parameters type defines.
            return AdaptableParameters != EasyUAClientAdaptableParameters.Default;
        }

        [ThrowsNothing]
        private void ResetSharedParameters()
        {
            // Resets the process-wide parameters in place, so every client using them is affected,
            // not only this component.
            SharedParameters.Reset();
        }

        [ThrowsNothing]
        private bool ShouldSerializeSharedParameters()
        {
            // Designer serialization writes the value only when it is not the same object as
            // Default; the != here is whatever equality the parameters type defines.
            return SharedParameters != EasyUAClientSharedParameters.Default;
        }

        #endregion
    }
}
