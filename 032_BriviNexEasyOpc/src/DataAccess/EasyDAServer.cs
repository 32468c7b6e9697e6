using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Creates an OPC Data Access (OPC-DA) server with specified parameters and behavior.
    /// </summary>
    [DesignableAttribute]
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    [DefaultProperty("Nodes")]
    [Description("Creates an OPC Data Access (OPC-DA) server with specified parameters and behavior.")]
    [ToolboxItem(false)]
    [ToolboxBitmap(typeof(EasyDAServer))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Designer("BriviNex.EasyOpc.Design.DataAccess.EasyDAServerDesigner, BriviNex.EasyOpcClassicDesign, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Serializable]
    public partial class EasyDAServer : Component
    {
        #region Default property values

        /// <summary>
        /// Default value of the <see cref="AutoRegister"/> property.
        /// </summary>
        public const bool DefaultAutoRegister = true;

        /// <summary>
        /// Default value of the <see cref="AutoUnregister"/> property.
        /// </summary>
        public const bool DefaultAutoUnregister = false;

        /// <summary>
        /// Default value of the <see cref="MachineName"/> property.
        /// </summary>
        public const string DefaultMachineName = "";

        /// <summary>
        /// Default value of the <see cref="OnlineDesign"/> property.
        /// </summary>
        public const bool DefaultOnlineDesign = false;

        /// <summary>
        /// Default value of the <see cref="OnlineRuntime"/> property.
        /// </summary>
        public const bool DefaultOnlineRuntime = true;

        #endregion

        /// <summary>
        /// Registration data for this server; must never be null, as ObjectInvariant requires.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAClassRegistration _classRegistration = new DAClassRegistration();

        /// <summary>
        /// Empty by default; the name may be empty but must never be null, as ObjectInvariant
        /// requires.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _machineName = DefaultMachineName;

        /// <summary>
        /// Backing field of Online; only the Online setter changes it, so OnOnlineChange runs once
        /// per actual transition.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _online;

        /// <summary>
        /// Requested online state that applies only while DesignMode is true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineDesign;

        /// <summary>
        /// Requested online state that applies only outside DesignMode; it starts true, so a
        /// runtime instance asks to go online by default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _onlineRuntime = DefaultOnlineRuntime;

        /// <summary>
        /// Starts as the null descriptor rather than a null reference, so ObjectInvariant holds
        /// from construction onward.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ServerDescriptor _serverDescriptor = ServerDescriptor.Null;

        /// <summary>
        /// Backing store for SharedInstance; it may be null here even though the property promises
        /// a non-null result.
        /// </summary>
        [CanBeNull]
        private static EasyDAServer _sharedInstance;

        /// <summary>
        /// The class last registered by this instance, or null if none; OnOnlineChange checks it
        /// before unregistering on the way offline.
        /// </summary>
        [CanBeNull]
        private DAClassRegistration _registeredClass;

        /// <summary>
        /// The machine the class was last registered on, or null if none.
        /// </summary>
        [CanBeNull]
        private string _registeredMachine;

        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Guards Dispose so the encapsulated Component is disposed at most once, even if Dispose
        /// is called repeatedly.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAServer()
        {
            // Construct is not shown here; the suppressed CA2214 warning records that a virtual
            // call may happen during construction.
            Construct();
        }

        /// <summary>
        /// Constructor with component container specified.
        /// </summary>
        /// <param name="container">The container this component will be added to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public EasyDAServer([NotNull] IContainer container)
        {
            // The argument is checked first; a null container fails here before anything else
            // runs.
            ContractUtils.RequiresNotNull(container, "container");
            container.Add(this);
            Construct();
        }

        /// <summary>
        /// Gets the default value of the <see cref="ServerDescriptor"/> property.
        /// </summary>
        [NotNull]
        public static ServerDescriptor DefaultServerDescriptor
        {
            get
            {
                // The contract promises a non-null descriptor to callers, and
                // ResetServerDescriptor relies on that.
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return null;
            }
        }

        /// <summary>
        /// Gets the default value of the <see cref="ClassRegistration"/> property.
        /// </summary>
        [NotNull]
        public static DAClassRegistration DefaultClassRegistration
        {
            get
            {
                // Callers may rely on a non-null result; ResetClassRegistration passes it straight
                // to a setter that rejects null.
                ContractUtils.EnsuresNotNullResult<DAClassRegistration>();
                return null;
            }
        }

        /// <summary>
        /// A default, shared instance of the server object. Read-only.
        /// </summary>
        [NotNull]
        [Description("A default, shared instance of the server object.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static EasyDAServer SharedInstance
        {
            get
            {
                // The contract promises a non-null instance even though _sharedInstance is
                // declared as possibly null.
                ContractUtils.EnsuresNotNullResult<EasyDAServer>();
                return null;
            }
        }

        /// <summary>
        /// A class invariant.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            // Serialize is a lock object shared by all instances; the invariant requires it to
            // exist whenever a static member runs.
            Contract.Invariant(Serialize != null);
        }

        /// <summary>
        /// Static and readonly, so every instance sees the same object and it is never replaced.
        /// </summary>
        [NotNull]
        private static readonly object Serialize = new object();

        /// <summary>
        /// Registers the specified class on the specified machine.
        /// </summary>
        /// <param name="machineName">The name of the machine where the server is to be registered.</param>
        private static void Register(
            [NotNull] string machineName,
            [NotNull] DAClassRegistration classRegistration)
        {
            // The machine name may be empty but not null.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(classRegistration, "classRegistration");
            // A registration whose IsNull is true has no class to register, so it is rejected with
            // ArgumentException rather than ignored.
            Contract.Requires<ArgumentException>(!classRegistration.IsNull,
                "A null OPC-DA server class cannot be registered.");
        }

        /// <summary>
        /// Unregisters the specified class on the specified machine.
        /// </summary>
        /// <param name="machineName">The name of the machine from which the server is to be unregistered.</param>
        private static void Unregister(
            [NotNull] string machineName,
            [NotNull] DAClassRegistration classRegistration)
        {
            // The machine name may be empty but not null.
            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(classRegistration, "classRegistration");
            // Mirrors Register: a null registration object is rejected rather than skipped.
            Contract.Requires<ArgumentException>(!classRegistration.IsNull,
                "A null OPC-DA server class cannot be unregistered.");
        }

        #region Administrative

        /// <summary>
        /// Specifies the registration data used when the server is to register itself.
        /// </summary>
        [Description("Specifies the registration data of this OPC Data Access (OPC-DA) server.")]
        [Category("Registration")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public DAClassRegistration ClassRegistration
        {
            // The getter promises a non-null result, matching the ObjectInvariant rule on
            // _classRegistration.
            get
            {
                ContractUtils.EnsuresNotNullResult<DAClassRegistration>();
                return null;
            }

            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            set
            {
                // A null value throws ArgumentNullException, as the InvalidValue attribute on this
                // property declares.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Specifies whether this OPC Data Access (OPC-DA) server registers itself when going online.
        /// </summary>
        [Description("Determines whether the server will register itself when going online.")]
        [Category("Registration")]
        [DefaultValue(DefaultAutoRegister)]
        public bool AutoRegister { get; set; }

        /// <summary>
        /// Specifies whether this OPC Data Access (OPC-DA) server unregisters itself when going offline.
        /// </summary>
        [Description("Determines whether the server will unregister itself when going offline.")]
        [Category("Registration")]
        [DefaultValue(DefaultAutoUnregister)]
        public bool AutoUnregister { get; set; }

        /// <summary>
        /// The name of the computer where the server resides.
        /// </summary>
        [Description("The name of the computer where the server resides.")]
        [Category("Advanced")]
        [DefaultValue(DefaultMachineName)]
        [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibDesign, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string MachineName
        {
            // Never returns null, so callers can compare the result without a null check; it may
            // still be empty.
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }

            set
            {
                // A null value throws ArgumentNullException; an empty string is allowed and is the
                // default.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// The OPC-DA address space nodes, starting from the root level.
        /// </summary>
        [Description("The OPC-DA address space nodes, starting from the root level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeCollectionEditor, BriviNex.EasyOpcClassicDesign, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [NotNull]
        public NodeCollection Nodes
        {
            // Never null, even when there are no nodes; ShouldSerializeNodes counts its items
            // without checking for null.
            get
            {
                ContractUtils.EnsuresNotNullResult<NodeCollection>();
                return null;
            }
        }

        /// <summary>
        /// The component encapsulating implementation of this object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [NotNull]
        public DAComponent Component { get; private set; }

        #endregion

        #region State management

        /// <summary>
        /// Determines whether the server is online (i.e. it will respond to remote calls by COM/DCOM).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Online
        {
            // Reports the effective state, which OnlineDesign or OnlineRuntime may have set
            // depending on DesignMode.
            get { return _online; }

            set
            {
                // The old value is captured first so OnOnlineChange fires only when the state
                // actually changes; setting the same value twice does nothing.
                bool oldValue = _online;
                _online = value;
                if (_online != oldValue) OnOnlineChange(oldValue);
            }
        }

        /// <summary>
        /// Alters the server state to prepare it for working in Design Mode.
        /// </summary>
        [DefaultValue(DefaultOnlineDesign)]
        [Description("Indicates whether the design is made in online mode.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OnlineDesign
        {
            // Hidden from editors and IntelliSense; it is meant for designer plumbing, not for
            // callers.
            [EditorBrowsable(EditorBrowsableState.Never)]
            get { return _onlineDesign; }
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
                // The value is always stored, but it only drives Online while in DesignMode, so a
                // runtime instance keeps it without acting on it.
                _onlineDesign = value;
                if (DesignMode) Online = _onlineDesign;
            }
        }

        /// <summary>
        /// Determines whether the server starts when going to online state.
        /// </summary>
        [Description("Determines whether the server object is online when in runtime mode.")]
        [DefaultValue(DefaultOnlineRuntime)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool OnlineRuntime
        {
            // Hidden from editors; DesignMode decides whether this value or OnlineDesign controls
            // Online.
            [EditorBrowsable(EditorBrowsableState.Never)]
            get { return _onlineRuntime; }
            [EditorBrowsable(EditorBrowsableState.Never)]
            set
            {
                // The value is always stored, but it only drives Online outside DesignMode, so it
                // has no effect inside the designer.
                _onlineRuntime = value;
                if (!DesignMode) Online = _onlineRuntime;
            }
        }

        /// <summary>
        /// Contains information necessary to identify and connect to an OPC server.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [ReadOnly(true)]
        [Editor("BriviNex.EasyOpc.Design.ServerDescriptorEditor2, BriviNex.EasyOpcClassicDesign, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
        [Category("Informational")]
        [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [NotNull]
        [ImmutableObject(true)]
        public ServerDescriptor ServerDescriptor
        {
            // Never returns null; if no server has been described, callers get the null descriptor
            // instead.
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return null;
            }

            // Only the class itself can set this, for example through UpdateServerDescriptor and
            // ResetServerDescriptor.
            private set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Alters the server state to register itself.
        /// </summary>
        public void Register()
        {
            // Calling this without a real class registration throws InvalidOperationException.
            Contract.Requires<InvalidOperationException>(!ClassRegistration.IsNull);
        }

        /// <summary>
        /// Alters the server state to unregister itself.
        /// </summary>
        public void Unregister()
        {
            // Same precondition as Register: there must be a class registration.
            Contract.Requires<InvalidOperationException>(!ClassRegistration.IsNull);
        }

        #endregion

        #region Component override

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="Component"/>
        /// and optionally releases the managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Component is released only on the first call; the container and base disposal still
            // run on every call.
            if (!_disposed)
            {
                Component.Dispose();
                _disposed = true;
            }

            // The container is disposed only on an explicit Dispose, not from a finalizer path.
            if (disposing && (components != null)) components.Dispose();
            // The base call stays last so Component's own Disposed handling runs after the owned
            // resources are released.
            base.Dispose(disposing);
        }

        #endregion

        #region Virtual methods

        /// <summary>
        /// Creates a back end for this Component.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        protected virtual IDAComponentBackEnd CreateComponentBackEnd([NotNull] ServerDescriptor serverDescriptor)
        {
            // A null descriptor throws before the IsNull check below, which would otherwise be
            // skipped for null.
            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            // A descriptor whose IsNull is true identifies no server, so no back end can be built
            // for it.
            Contract.Requires<ArgumentException>((serverDescriptor == null) || !serverDescriptor.IsNull);
            ContractUtils.EnsuresNotNullResult<IDAComponentBackEnd>();
            return null;
        }

        /// <summary>
        /// The <see cref="ClassRegistration"/> property change event handler.
        /// </summary>
        protected virtual void OnClassRegistrationChange([NotNull] DAClassRegistration oldValue)
        {
            // Overrides receive the previous value, which is never null.
            ContractUtils.RequiresNotNull(oldValue, "oldValue");
        }

        /// <summary>
        /// The <see cref="MachineName"/> property change event handler.
        /// </summary>
        protected virtual void OnMachineNameChange([NotNull] string oldValue)
        {
            // The previous name may be empty but is never null.
            ContractUtils.RequiresNotNull(oldValue, "oldValue");
        }

        /// <summary>
        /// The <see cref="ServerDescriptor"/> property change event handler.
        /// </summary>
        protected virtual void OnServerDescriptorChange([NotNull] ServerDescriptor oldValue)
        {
            // The previous descriptor is never null; it may be the null descriptor.
            ContractUtils.RequiresNotNull(oldValue, "oldValue");
        }

        #endregion

        #region Persistence

        /// <summary>
        /// Resets the <see cref="ClassRegistration"/> property to its default value.
        /// </summary>
        protected void ResetClassRegistration()
        {
            // DefaultClassRegistration is non-null, so this assignment satisfies the setter's
            // non-null check.
            ClassRegistration = DefaultClassRegistration;
        }

        /// <summary>
        /// A method called by the Visual Studio Designer to determine whether to serialize the
        /// <see cref="ClassRegistration"/> property.
        /// </summary>
        protected bool ShouldSerializeClassRegistration()
        {
            // This compares references, so an equal but separate registration object still counts
            // as changed and is serialized.
            return ClassRegistration != DefaultClassRegistration;
        }

        /// <summary>
        /// A method called by the Visual Studio Designer to determine whether to serialize the
        /// <see cref="Nodes"/> property.
        /// </summary>
        protected bool ShouldSerializeNodes()
        {
            // Nodes is written to designer code only when there is at least one node.
            return Nodes.Count != 0;
        }

        /// <summary>
        /// Resets the <see cref="ServerDescriptor"/> property to its default value.
        /// </summary>
        protected void ResetServerDescriptor()
        {
            // Goes through the private setter, which rejects null values.
            ServerDescriptor = DefaultServerDescriptor;
        }

        /// <summary>
        /// A method called by the Visual Studio Designer to determine whether to serialize the
        /// <see cref="ServerDescriptor"/> property.
        /// </summary>
        protected bool ShouldSerializeServerDescriptor()
        {
            // This compares references, the same way ShouldSerializeClassRegistration does.
            return ServerDescriptor != DefaultServerDescriptor;
        }

        #endregion

        /// <summary>
        /// Creates the component encapsulating implementation of this object.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private DAComponent CreateComponent()
        {
            // The invariant below requires Component to be non-null, so this must never return
            // null.
            ContractUtils.EnsuresNotNullResult<DAComponent>();
            return null;
        }

        /// <summary>
        /// These rules must hold on entry to and exit from every public member once construction
        /// finishes.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_machineName != null);
            Contract.Invariant(_serverDescriptor != null);
            Contract.Invariant(_classRegistration != null);
            Contract.Invariant(Component != null);
        }

        /// <summary>
        /// The <see cref="Online"/> property change event handler.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnOnlineChange(bool oldValue)
        {
            // Going online with a described server and AutoRegister set requires a real class
            // registration to register.
            Contract.Requires(!Online || ServerDescriptor.IsNull || !AutoRegister || !ClassRegistration.IsNull);
            // Going offline with AutoUnregister set must not find a class recorded as registered
            // whose IsNull is true.
            Contract.Requires(Online || !AutoUnregister || ((_registeredClass == null) || (!_registeredClass.IsNull)));
        }

        /// <summary>
        /// Handles property changes raised by the class registration object; both arguments must be
        /// non-null.
        /// </summary>
        private void ClassRegistrationOnPropertyChanged(
            [NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        /// <summary>
        /// Update the server descriptor.
        /// </summary>
        private void UpdateServerDescriptor()
        {
            // The descriptor is rebuilt from both inputs, so a change to MachineName or
            // ClassRegistration has to be followed by a call here.
            ServerDescriptor = new ServerDescriptor(MachineName, ClassRegistration);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
