using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.DataAccess.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    #region Facade

    /// <summary>
    /// Allows static management and configuration of the <see cref="EasyAEClient"/> object.
    /// </summary>
    [Description("Allows static management and configuration of the EasyAEClient object.")]
    [DisplayName("Easy OPC-A&E Client Management")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_EasyAEClientManagement))]
    [ComSourceInterfaces(typeof(DEasyAEClientManagementEvents))]
    [Guid("E6D21611-6B20-4A3C-84C5-194A3C36D155")]
    [ComVisible(true)]
    [CLSCompliant(true)]
    [Serializable]
    [Designable]
    [ToolboxBitmap(typeof(EasyAEClientManagement))]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyAEClientManagement : Widget, _EasyAEClientManagement, ILoggingHandler
    {
        #region Construction

        /// <summary>
        /// Default constructor; initializes a new instance of the <c>EasyAEClientManagement</c> class.
        /// </summary>
        public EasyAEClientManagement()
        {

            // Construct with inline code
            Construct();
        }

        /// <summary>
        /// A constructor that performs a deep copy of its argument.
        /// </summary>
        /// <param name="clientManagement">An instance of <see cref="EasyAEClientManagement"/> to be cloned.</param>
        /// <seealso cref="EasyAEClientManagement.DeepClone"/>
        public EasyAEClientManagement([NotNull] EasyAEClientManagement clientManagement)
            : base(Always.PassThroughNonNull(clientManagement, "clientManagement"))
        {
            Construct();
        }

        /// <summary>
        /// Easy constructor for use by IDE design feature; initializes a new instance of the <c>EasyAEClientManagement</c>
        /// class with the specfied container.
        /// </summary>
        /// <param name="container">
        /// An optional container through which the instance will expose itself outside.
        /// </param>
        public EasyAEClientManagement([NotNull] IContainer container)
        {
            // The container is checked before Construct runs, so a null container leaves no log
            // subscription on the static client.
            Always.RequiresNotNull(container, "container");

            // Construct through inline code
            Construct();

            // Register the component with the container
            container.Add(this);
        }

        #endregion

        #region Adaptable Parameters

        /// <summary>
        /// Contains default adaptable parameters for non-isolated clients.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains default adaptable parameters for non-isolated clients.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Adaptable Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(allowXRef: true)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        public EasyAEAdaptableParameters AdaptableParameters
        {
            // Reads and writes go straight to the static EasyAEClient members, so every instance
            // of this component views and edits the same process-wide adaptable parameters.
            get { return EasyAEClient.AdaptableParameters; }
            set
            {
                // A null value is rejected here before it can reach the static client; this
                // matches the InvalidValue attribute, which expects ArgumentNullException for
                // null.
                Always.RequiresNotNull(value, "value");
                EasyAEClient.AdaptableParameters = value;
            }
        }

        private void ResetAdaptableParameters()
        {
            // Resets the shared object in place rather than assigning a new one, so any holder of
            // the current reference sees the reset values.
            AdaptableParameters.Reset();
        }

        // ReSharper disable UnusedMember.Local
        private bool ShouldSerializeAdaptableParameters()
        // ReSharper restore UnusedMember.Local
        {
            // The designer serializes the property only when it is not the Default object, so a
            // value that differs from Default is written out.
            return AdaptableParameters != EasyAEAdaptableParameters.Default;
        }

        #endregion

        #region Shared Instance

        /// <summary>
        /// A default, shared instance of the client object.
        /// </summary>
        [Category("Utility")]
        [Description("A default, shared instance of the client object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Shared Instance")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(allowXRef: false)]
        public EasyAEClient SharedInstance
        {
            // This property is effectively read-only: the getter exposes the static shared client,
            // and the setter only validates its argument.
            get { return EasyAEClient.SharedInstance; }
            set
            {
                Always.RequiresNotNull(value, "value");
                // Assigning the same shared instance is accepted as a no-op, which lets designer
                // deserialization write the value back without failing; any other instance throws
                // ArgumentException.
                Always.Requires<ArgumentException>(value == EasyAEClient.SharedInstance,
                    "Changing the value of EasyAEClient shared instance is not supported.");
            }
        }

        private void ResetSharedInstance()
        {
            // Resets the shared client itself, so this also affects every other user of
            // EasyAEClient.SharedInstance in the process.
            SharedInstance.Reset();
        }

        // ReSharper disable UnusedMember.Local
        private bool ShouldSerializeSharedInstance()
        // ReSharper restore UnusedMember.Local
        {
            // A temporary default client is built only to compare values against, and the using
            // block disposes it even if ValueEquals throws. This means each serialization check
            // constructs and disposes a full client.
            using (EasyAEClient defaultInstance = new EasyAEClient())
                return (!SharedInstance.ValueEquals(defaultInstance));
        }

        #endregion

        #region Shared Parameters

        /// <summary>
        /// Contains parameters that influence the behavior of the component on the shared (global) level.
        /// </summary>
        [Category("Parameters")]
        [Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Shared Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(allowXRef: true)]
        [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyAESharedParameters))]
        public EasyAESharedParameters SharedParameters
        {
            // Like AdaptableParameters, this forwards to static state, so changes made through one
            // component instance are seen by all of them.
            get { return EasyAEClient.SharedParameters; }
            set
            {
                // Null is rejected before it can reach the static client, matching the
                // InvalidValue attribute for ArgumentNullException.
                Always.RequiresNotNull(value, "value");
                EasyAEClient.SharedParameters = value;
            }
        }

        private void ResetSharedParameters()
        {
            SharedParameters.Reset();
        }

        // ReSharper disable UnusedMember.Local
        private bool ShouldSerializeSharedParameters()
        // ReSharper restore UnusedMember.Local
        {
            // Serialized only when the current object is not the Default object.
            return SharedParameters != EasyAESharedParameters.Default;
        }

        #endregion

        #region Cloning

        /// <summary>
        /// Supports cloning, which creates a new instance of a class with the same value as an existing
        /// instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        /// <seealso cref="DeepClone"/>
        public override object Clone()
        {
            // Clone delegates to DeepClone, which always throws NotSupportedException, so Clone
            // never returns a copy.
            return DeepClone();
        }
        #endregion

        #region Event Implementation

        /// <summary>
        /// Raised for loggable entries originating in the OPC-A&amp;E client engine and the EasyAEClient
        /// component.
        /// </summary>
        [Description("Raised for loggable entries originating in the OPC-A&E client engine and the EasyAEClient component.")]
        [DisplayName("Log Entry")]
        [field: NonSerialized]
        public event LogEntryEventHandler LogEntry;

        #endregion

        #region _EasyAEClientManagement Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyAEClientManagement.DisplayString
        {
            get
            {
                return this.ToString();
            }
        }

        object _EasyAEClientManagement.GetServiceByName(string serviceTypeName)
        {
            // COM callers may pass null; it is turned into an empty string before the name lookup.
            return this.GetServiceByName(serviceTypeName ?? "");
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _EasyAEClientManagement.CustomReference
        {
            [ThrowsNothing]
            get
            {
                return CustomReference;
            }
            [ThrowsNothing]
            set
            {
                // A null value from COM is stored as an empty string, so the getter never hands
                // back null through this interface.
                CustomReference = value ?? "";
            }
        }

        #endregion

        #region _Object Members

        /// <summary>
        /// Gets the COM-visible type of the object.
        /// </summary>
        /// <returns>A <see cref="Type"/> instance representing the (strong) type.</returns>
        /// <remarks>
        /// Although a common type can be defined by the .NET class, the COM type is a different one.
        /// </remarks>
        Type _EasyAEClientManagement.GetType()
        {
            // Calls base.GetType so COM clients receive the actual runtime .NET type through the
            // explicit interface member.
            return base.GetType();
        }
        #endregion


        #region Implementation

        /// <summary>
        /// Object construction through inline code.
        /// </summary>
        private void Construct()
        {
            // Set up logging
            EasyAEClient.LogEntry += EasyAEClientOnLogEntry;
            ((IComponent)this).Disposed += (sender, args) => EasyAEClient.LogEntry -= EasyAEClientOnLogEntry;
        }

        /// <summary>
        /// Relays entries from the static EasyAEClient.LogEntry event, replacing the sender with
        /// this component while passing the original event arguments unchanged. Construct
        /// subscribes this handler and removes it again when the component is disposed.
        /// </summary>
        private void EasyAEClientOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // The null check skips raising the event when nobody has subscribed. Because LogEntry
            // is NonSerialized, a deserialized instance starts with no subscribers.
            if (LogEntry != null)
                LogEntry(this, logEntryEventArgs);
        }

        [NotNull]
        private EasyAEClientManagement DeepClone()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Marked UsedImplicitly because it is found by reflection rather than called directly; it
        /// adds no checks of its own.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }

    #endregion
}
