/*
 * Exposes the static, process-wide configuration of EasyUASubscriber as an instance component that
 * can be placed in a designer and reached through COM. Each property reads and writes the matching
 * static member of EasyUASubscriber. Changing them through any instance therefore changes the
 * settings for every subscriber and every other management instance. Instances built by the
 * default or container constructor subscribe to the static EasyUASubscriber.LogEntry event and
 * re-raise each entry as their own LogEntry event. Service lookups go to the subscriber's shared
 * service provider first and fall back to the widget's own services.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.PubSub.ComTypes;
using BriviNex.EasyOpc.UA.PubSub.Engine;

namespace BriviNex.EasyOpc.UA.PubSub
{
    #region CLSCompliant, COM class interface, GUID

    /// <summary>
    /// Component that contains static management and configuration of the <see cref="EasyUASubscriber"/> object.
    /// </summary>
    [CLSCompliant(true),
     ComDefaultInterface(typeof(_EasyUASubscriberManagement)),
     ComSourceInterfaces(typeof(DEasyUASubscriberManagementEvents)),
     ComVisible(true),
     ClassInterface(ClassInterfaceType.None)]
    #endregion
    [ToolboxBitmap(typeof(EasyUASubscriberManagement)), Description("Allows static management and configuration of the EasyUASubscriber object."),
     DisplayName("AlleRo Subscriber Management")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [System.Runtime.InteropServices.Guid("D272C305-B47E-4B3D-ACD8-CD21635756E4")]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    public sealed class EasyUASubscriberManagement : Widget, _EasyUASubscriberManagement, ILoggingHandler
    {
        // --------------------------------------------------------------------
        #region Constructor(s)
        // --------------------------------------------------------------------

        public EasyUASubscriberManagement()
        {
            // Hooks the static log event, so this instance forwards log entries from then on.
            Construct();
        }

        /// <summary>
        /// Copies through the base Widget constructor after rejecting a null source. Unlike the
        /// other constructors, this one does not call Construct, so the copy does not forward
        /// EasyUASubscriber log entries.
        /// </summary>
        public EasyUASubscriberManagement([NotNull] EasyUASubscriberManagement subscriberManagement)
            : base(Always.PassThroughNonNull(subscriberManagement, nameof(subscriberManagement)))
        {
        }

        public EasyUASubscriberManagement([NotNull] IContainer container)
        {
            // The null check comes before Construct, so a null container throws before any static
            // event subscription is made.
            Always.RequiresNotNull(container, nameof(container));

            Construct();

            // The container is joined only after construction is complete, so it receives a fully
            // set-up component.
            container.Add(this);
        }

        #endregion

        // === Cloning and serialization =====================================

        #region Cloning and serialization

        [NotNull]
        private static EasyUASubscriberManagement DeepClone()
        {
            // Clone returns through here, so cloning this component always ends in
            // NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion

        #region Private section

        /// <summary>
        /// Subscribes to a static event, so the subscription lasts for as long as the handler stays
        /// attached, independent of any container.
        /// </summary>
        private void Construct()
        {
            EasyUASubscriber.LogEntry += EasyUASubscriberOnLogEntry;
        }

        private void EasyUASubscriberOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // The same event arguments are passed on, but the sender becomes this management
            // instance instead of the original source.
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        // -----------------------------------------------------------------------------
        #region Property resetting/serializing logic
        // -----------------------------------------------------------------------------

        #region AdaptableParameters

        private void ResetAdaptableParameters()
        {
            // Resets the shared static parameters object in place, which affects every subscriber
            // using it.
            AdaptableParameters.Reset();
        }

        private bool ShouldSerializeAdaptableParameters()
        {
            // The value is written only when it differs, by the != operator, from the Default
            // parameters instance.
            return AdaptableParameters != EasyUASubscriberAdaptableParameters.Default;
        }

        #endregion

        #region SharedInstance

        private void ResetSharedInstance()
        {
            SharedInstance.Reset();
        }

        private bool ShouldSerializeSharedInstance()
        {
            // A freshly constructed subscriber serves as the baseline of default values, and the
            // using block disposes it once the comparison is done.
            using (var easyUASubscriber = new EasyUASubscriber())
            {
                // Serialization is needed only when the shared instance no longer value-equals
                // that default subscriber.
                return !SharedInstance.ValueEquals(easyUASubscriber);
            }
        }

        #endregion

        #region SharedParameters

        private void ResetSharedParameters()
        {
            // Resets the shared parameters in place rather than assigning a new object.
            SharedParameters.Reset();
        }

        private bool ShouldSerializeSharedParameters()
        {
            // Written only when different, by the != operator, from the Default shared parameters.
            return SharedParameters != EasyUASubscriberSharedParameters.Default;
        }

        #endregion

        #endregion

        #endregion

        // === Properties ====================================================

        #region Properties

        /// <summary>
        /// Contains default adaptable parameters for non-isolated subscribers.
        /// </summary>
        [Category("Parameters"), Description("Contains default adaptable parameters for non-isolated subscribers."),
        DisplayName("Adaptable Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUASubscriberAdaptableParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASubscriberAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public EasyUASubscriberAdaptableParameters AdaptableParameters
        {
            // Reads straight from the static member, so every management instance sees the same
            // value.
            get => EasyUASubscriber.AdaptableParameters;
            set
            {
                // A null value is rejected before the static member is touched, so the global
                // setting keeps its old value.
                Always.RequiresNotNull(value, nameof(value));
                EasyUASubscriber.AdaptableParameters = value;
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        [Category("Parameters"), Description("Contains parameters that influence the behavior of the component on the shared (global) level."),
        DisplayName("Shared Parameters")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues(typeof(EasyUASubscriberSharedParameters))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUASubscriberSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        public EasyUASubscriberSharedParameters SharedParameters
        {
            // Same static pass-through as AdaptableParameters, but for the shared-level
            // parameters.
            get => EasyUASubscriber.SharedParameters;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                EasyUASubscriber.SharedParameters = value;
            }
        }

        /// <summary>
        /// A default, shared instance of the subscriber object.
        /// </summary>
        [Category("Utility"), Description("A default, shared instance of the subscriber object."),
        DisplayName("Shared Instance")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyUASubscriber SharedInstance
        {
            // Always returns the single static shared subscriber, not a per-instance object.
            get => EasyUASubscriber.SharedInstance;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // The setter never assigns anything. Passing the current shared instance does
                // nothing, and any other subscriber throws ArgumentException, so designer
                // round-trips work while real replacement is refused.
                Always.Requires<ArgumentException>(value == EasyUASubscriber.SharedInstance, "Changing the value of EasyUASubscriber shared instance is not supported.");
            }
        }

        #endregion

        #region Methods

        #region From Widget

        /// <summary>
        /// Checks the argument first, then asks the subscriber's shared provider, and falls back to
        /// the base Widget only when that provider returns null.
        /// </summary>
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            return (EasyUASubscriber.SharedServiceProvider.GetService(serviceType)
                    ?? base.GetService(serviceType));
        }

        #endregion

        #region From ICloneable

        /// <summary>
        /// Gives the ICloneable entry point, which always throws through DeepClone.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        #endregion

        #endregion

        #region Events

        // --------------------------------------------------------------------
        /// <summary>
        /// Raised for loggable entries originating in the OPC-UA subscriber engine and the <see cref="EasyUASubscriber"/> component.
        /// </summary>
        // --------------------------------------------------------------------
        [Description("Raised for loggable entries originating in the OPC-UA subscriber engine and the EasyUASubscriber component."), DisplayName("Log Entry")]
        [field: NonSerialized]
        public event LogEntryEventHandler LogEntry;

        #endregion

        #region _EasyUASubscriberManagement Members

        /// <summary>
        /// Hidden from the debugger so the COM-facing string does not duplicate ToString in watch
        /// windows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUASubscriberManagement.DisplayString => ToString();

        object _EasyUASubscriberManagement.GetServiceByName(string serviceTypeName)
        {
            // COM callers may pass null, which is turned into an empty string before the lookup by
            // name.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyUASubscriberManagement.CustomReference
        {
            // Marked as not throwing, so the getter can be called from COM without raising an
            // exception.
            [ThrowsNothing]
            get => CustomReference;
            [ThrowsNothing]
            set => CustomReference = value ?? "";
        }

        /// <summary>
        /// Gives COM clients the runtime type through the interface, using the base implementation.
        /// </summary>
        Type _EasyUASubscriberManagement.GetType()
        {
            return base.GetType();
        }

        #endregion
    }
}
