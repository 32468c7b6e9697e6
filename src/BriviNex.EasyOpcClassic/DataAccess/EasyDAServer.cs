/*
 * Wraps a DAServerComponent that holds the editable OPC-DA node tree, and connects it to a back
 * end when the component goes online. Setting ClassRegistration or MachineName, or changing a
 * property on the current registration, rebuilds ServerDescriptor from those two values. Going
 * online checks that descriptor and runs the license check. If AutoRegister is set, it registers
 * the COM class locally and remembers a copy of what it registered, then attaches a back end built
 * from the descriptor. Going offline detaches the back end and, when AutoUnregister is set,
 * unregisters the remembered copy. OnlineDesign and OnlineRuntime drive Online, depending on
 * DesignMode.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.EasyOpc.DataAccess.NodeSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable 612 // BaseLib 4.0 legacy enabled

/// <summary>
/// Designer component that exposes an editable OPC-DA address space through its DAServerComponent and
/// manages local COM registration around going online and offline.
/// </summary>
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Serializable]
[ToolboxItem(false)]
[ComVisible(false)]
[Designer("BriviNex.EasyOpc.Design.DataAccess.EasyDAServerDesigner, BriviNex.EasyOpcClassicDesign, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[DefaultProperty("Nodes")]
[Description("Creates an OPC Data Access (OPC-DA) server with specified parameters and behavior.")]
[ToolboxBitmap(typeof(EasyDAServer))]
[BriviNex.BaseLib.Annotations.Designable]
public partial class EasyDAServer : Component
{
    /// <summary>
    /// Register and Unregister accept only a null or empty machine name and throw
    /// NotSupportedException for any other, so this default is the one that allows automatic
    /// registration.
    /// </summary>
    public const string DefaultMachineName = "";
    public const bool DefaultAutoRegister = true;
    public const bool DefaultAutoUnregister = false;
    /// <summary>
    /// The _onlineRuntime field starts with this value, but only assigning OnlineRuntime moves
    /// Online, so a freshly constructed instance still has Online false.
    /// </summary>
    public const bool DefaultOnlineRuntime = true;
    public const bool DefaultOnlineDesign = false;

    /// <remarks/>
    [NotNull]
    static private readonly object Serialize = new object();

    /// <remarks/>
    [CanBeNull]
    static private EasyDAServer _sharedInstance = null;

    /// <summary>
    ///  Constructor
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public EasyDAServer()
    {
        // Both constructors share Construct, so Component and ClassRegistration are set up the
        // same way whether or not a container is supplied.
        Construct();
    }

    /// <summary>
    ///  Constructor
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public EasyDAServer([NotNull] IContainer container)
    {
        // The instance joins the container before Construct runs, so the container owns its
        // disposal even if later setup throws.
        Contract.Requires<ArgumentNullException>(container != null);
        container.Add(this);
        Construct();
    }

    /// <summary>
    ///  The default object descriptor
    /// </summary>
    [NotNull]
    public static ServerDescriptor DefaultServerDescriptor
    {
        // Built from the CLSID alone with no machine name, and a new object is returned on every
        // read.
        get { return new ServerDescriptor(DefaultClassRegistration.Clsid); }
    }

    /// <summary>
    ///  The default class registration
    /// </summary>
    [NotNull]
    public static DAClassRegistration DefaultClassRegistration
    {
        get
        {
            // A new registration is built on every call, so callers and ResetClassRegistration
            // each get an instance they can change without affecting any other.
            var result = new DAClassRegistration(
                Guid.Parse("{A9F46D39-9C07-45D0-8AB4-AD6528B58C2D}"),
                "BriviNex.OpcWizardServer.1",
                "BriviNex.OpcWizardServer");
            result.HumanReadableName = "OPC-DA Wizard Server";
            // The type library id comes from OpcWizardSettings rather than being set here.
            result.TypeLibId = OpcWizardSettings.TypeLibId;
            result.Vendor = "BriviNex";
            return result;
        }
    }

    /// <summary>
    ///  Returns a default instance of the <see cref="EasyDAServer"/> object.
    ///  Highly performant when multiple <see cref="DAServerComponent"/> objects are using the same server.
    ///  Functionally same as a new (non-shared) instance.
    /// </summary>
    [NotNull]
    [Description("A default, shared instance of the server object.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static EasyDAServer SharedInstance
    {
        get
        {
            // The lock makes the lazy creation happen once, even when several threads read
            // SharedInstance at the same time.
            lock (Serialize)
            {
                if (_sharedInstance == null)
                {
                    // The shared instance is created without a container, so nothing disposes it
                    // automatically.
                    _sharedInstance = new EasyDAServer();
                }
                return _sharedInstance;
            }
        }
    }

    /// <summary>
    ///  Indicates whether the server will register itself when going online.
    ///  </summary>
    [Description("Determines whether the server will register itself when going online.")]
    [Category("Registration")]
    [DefaultValue(DefaultAutoRegister)]
    public bool AutoRegister { get; set; }

    /// <summary>
    ///  Indicates whether the server will unregister itself when going offline.
    /// </summary>
    [Description("Determines whether the server will unregister itself when going offline.")]
    [Category("Registration")]
    [DefaultValue(DefaultAutoUnregister)]
    public bool AutoUnregister { get; set; }

    /// <summary>
    ///  The registration data applicable to the server object.
    /// </summary>
    [Description("Specifies the registration data of this OPC Data Access (OPC-DA) server.")]
    [Category("Registration")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [RefreshProperties(RefreshProperties.All)]
    [NotNull]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public DAClassRegistration ClassRegistration  // There's also a matching ResetXxx() method
    {
        get { return _classRegistration; }
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        set
        {
            // Null is rejected before the old registration is unhooked, so a failed assignment
            // leaves the current subscription intact.
            Contract.Requires<ArgumentNullException>(value != null);
            var oldValue = _classRegistration;
            // The handler is removed from the outgoing registration first, so edits made later to
            // a replaced registration no longer rebuild ServerDescriptor. If the same instance is
            // assigned again, it ends with exactly one subscription.
            if (_classRegistration != null)
            {
                _classRegistration.PropertyChanged -= ClassRegistrationOnPropertyChanged;
            }
            _classRegistration = value;
            _classRegistration.PropertyChanged += ClassRegistrationOnPropertyChanged;

            // The change callback, and with it the descriptor rebuild, runs only when the !=
            // comparison reports a different registration.
            if (_classRegistration != oldValue)
            {
                OnClassRegistrationChange(oldValue);
            }
        }
    }

    /// <summary>
    ///  The component that holds the address space of the server.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
    public DAServerComponent Component { get; private set; }

    /// <remarks/>
    [NotNull]
    [DefaultValue("")]
    [Description("The name of the computer where the server resides.")]
    [Editor("BriviNex.BaseLib.Design.ComputerNameEditor, BriviNex.BaseLibDesign, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [Category("Advanced")]
    [RefreshProperties(RefreshProperties.All)]
    [InvalidValue((string)null, typeof(ArgumentNullException))]
    public string MachineName // There's also a matching ResetXxx() method
    {
        get { return _machineName; }
        set
        {
            Contract.Requires<ArgumentNullException>(value != null);
            var oldValue = _machineName;
            _machineName = value;

            // Strings compare by value here, so assigning an equal name does not rebuild the
            // descriptor.
            if (value != oldValue)
            {
                OnMachineNameChange(oldValue);
            }
        }
    }

    /// <summary>
    ///  The OPC-DA address space nodes, starting from the root level.
    /// </summary>
    [NotNull]
    [Description("The OPC-DA address space nodes, starting from the root level.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeCollectionEditor, BriviNex.EasyOpcClassicDesign, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    public NodeCollection Nodes  // There's also a matching ResetXxx() method
    {
        // Nodes delegates to Component, so it is usable only after Construct has created the
        // component.
        get { return Component.Nodes; }
    }

    /// <summary>
    ///  Indicates whether the object is online.
    ///  </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Online
    {
        get { return _online; }
        set
        {
            var oldValue = _online;
            _online = value;
            // OnOnlineChange runs only on a real transition, so setting Online to true twice
            // registers and creates a back end only once.
            if (_online != oldValue)
            {
                OnOnlineChange(oldValue);
            }
        }
    }

    /// <remarks/>
    [Description("Indicates whether the design is made in online mode.")]
    [DefaultValue(DefaultOnlineDesign)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool OnlineDesign
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        get { return _onlineDesign; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        set
        {
            _onlineDesign = value;
            // Outside DesignMode the value is only stored and Online is left alone.
            if (DesignMode)
            {
                Online = _onlineDesign;
            }
        }
    }

    /// <summary>
    ///  Indicates whether the object is online when it is in the runtime mode.
    ///  </summary>
    [Description("Determines whether the server object is online when in runtime mode.")]
    [DefaultValue(DefaultOnlineRuntime)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool OnlineRuntime
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        get { return _onlineRuntime; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        set
        {
            _onlineRuntime = value;
            // Only outside DesignMode does this value move Online, so a designer setting it true
            // does not connect the component while designing.
            if (!DesignMode)
            {
                Online = _onlineRuntime;
            }
        }
    }

    /// <summary>
    ///  Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
    /// </summary>
    [Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
    [SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
    [Category("Informational")]
    [ReadOnly(true)]
    [ImmutableObject(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Editor("BriviNex.EasyOpc.Design.ServerDescriptorEditor2, BriviNex.EasyOpcClassicDesign, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
    [NotNull]
    public ServerDescriptor ServerDescriptor
    {
        get { return _serverDescriptor; }
        private set
        {
            var oldValue = _serverDescriptor;
            // The setter is private; UpdateServerDescriptor and ResetServerDescriptor are the only
            // writers.
            _serverDescriptor = value;
            if (_serverDescriptor != oldValue)
            {
                OnServerDescriptorChange(oldValue);
            }
        }
    }
    /// <summary>
    ///  Registers the server.
    /// </summary>
    public void Register()
    {
        // Throws when the registration is the null registration, before any registry work is
        // attempted.
        Contract.Requires<InvalidOperationException>(!ClassRegistration.IsNull);

        // Uses the current MachineName and ClassRegistration directly, bypassing the remembered
        // copy, and leaves Online and the back end unchanged.
        Register(MachineName, ClassRegistration);
    }

    /// <summary>
    ///  Unregisters the server.
    /// </summary>
    public void Unregister()
    {
        Contract.Requires<InvalidOperationException>(!ClassRegistration.IsNull);

        Unregister(MachineName, ClassRegistration);
    }


    /// <remarks/>
    protected override void Dispose(bool disposing)
    {
        // The _disposed flag makes Component disposed only once, even if Dispose is called
        // repeatedly. The owned container, by contrast, is disposed only on the disposing path.
        if (!_disposed)
        {
            Component.Dispose();
            _disposed = true;
        }
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    ///  This method gets executed when a component backend needs to be created to establish connection.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [SecuritySafeCritical]
    protected virtual IDAComponentBackEnd CreateComponentBackEnd(
        [NotNull] ServerDescriptor serverDescriptor)
    {
        Contract.Requires<ArgumentNullException>(serverDescriptor != null);
        Contract.Requires<ArgumentException>(serverDescriptor == null || !serverDescriptor.IsNull);
        // Called by OnOnlineChange each time the component goes online, so an override can supply
        // a different back end. The descriptor must be non-null and not the null descriptor.
        return new OWComponentBackEnd(serverDescriptor);
    }

    /// <remarks/>
    protected virtual void OnClassRegistrationChange([NotNull] DAClassRegistration oldValue)
    {
        Contract.Requires<ArgumentNullException>(oldValue != null);
        // Registration and machine-name changes both funnel into UpdateServerDescriptor, so
        // ServerDescriptor always pairs the current MachineName with the current
        // ClassRegistration.
        UpdateServerDescriptor();
    }

    /// <remarks/>
    protected virtual void OnMachineNameChange([NotNull] string oldValue)
    {
        Contract.Requires<ArgumentNullException>(oldValue != null);
        UpdateServerDescriptor();
    }

    /// <remarks/>
    protected virtual void OnServerDescriptorChange([NotNull] ServerDescriptor oldValue)
    {
        // Performs no work beyond the argument check; it exists as an override point that runs
        // after the new descriptor is stored.
        Contract.Requires<ArgumentNullException>(oldValue != null);
    }


    /// <remarks/>
    protected void ResetClassRegistration()
    {
        // Goes through the public setter, so the handler is moved to the fresh default and the
        // descriptor is rebuilt.
        ClassRegistration = DefaultClassRegistration;
    }

    /// <remarks/>
    protected bool ShouldSerializeClassRegistration()
    {
        // Compares against a freshly built default, so the result depends on how
        // DAClassRegistration defines !=.
        return ClassRegistration != DefaultClassRegistration;
    }

    /// <remarks/>
    protected bool ShouldSerializeNodes()
    {
        // An empty node tree is not written out by the designer.
        return Nodes.Count != 0;
    }

    /// <remarks/>
    protected void ResetServerDescriptor()
    {
        // Replaces the descriptor with the CLSID-only default. The next change to
        // ClassRegistration or MachineName overwrites it again.
        ServerDescriptor = DefaultServerDescriptor;
    }

    /// <remarks/>
    protected bool ShouldSerializeServerDescriptor()
    {
        return ServerDescriptor != DefaultServerDescriptor;
    }

    /// <summary>
    ///  This method is used internally for construction and deserialization.
    ///  </summary>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private void Construct()
    {
        // The container is created first, then the registration is set, which already fires a
        // descriptor rebuild; Component is created last because nothing before it needs the node
        // tree.
        InitializeComponent();

        AutoRegister = DefaultAutoRegister;
        AutoUnregister = DefaultAutoUnregister;
        ClassRegistration = DefaultClassRegistration;

        Component = CreateComponent();
    }

    /// <remarks/>
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    [NotNull]
    private DAServerComponent CreateComponent()
    {
        return new DAServerComponent();
    }

    /// <remarks/>
    [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
    private void OnOnlineChange(bool oldValue)
    {
        if (Online)
        {
            // The descriptor is checked before the license check or any registration, so an
            // unusable descriptor leaves the registry untouched.
            if (ServerDescriptor.IsNull)
            {
                throw new InvalidOperationException("The OPC-DA server must be specified when going online.");
            }

            // Registration and back-end creation happen only after the license check returns.
            CheckLicense();

            if (AutoRegister)
            {
                // If Register throws, neither the remembered machine nor the remembered class is
                // updated and no back end is attached, although Online has already been set to
                // true.
                Register(MachineName, ClassRegistration);
                _registeredMachine = MachineName;
                // A clone is kept so that later edits to ClassRegistration cannot change which
                // class is unregistered when going offline.
                _registeredClass = (DAClassRegistration)ClassRegistration.Clone();
            }
            // A new back end is created on every transition to online, replacing whatever
            // Component held.
            Component.ComponentBackEnd = CreateComponentBackEnd(ServerDescriptor);
            return;
        }

        // The back end is detached before any unregistration, so the component stops using the
        // server before its registration is removed.
        Component.ComponentBackEnd = null;

        // Only a class this instance registered itself is unregistered. With AutoRegister off,
        // _registeredClass stays null and this step is skipped; clearing both fields afterwards
        // prevents a second unregistration.
        if (AutoUnregister && _registeredClass != null)
        {
            Unregister(_registeredMachine, _registeredClass);
            _registeredMachine = null;
            _registeredClass = null;
        }
    }

    /// <remarks/>
    private void ClassRegistrationOnPropertyChanged([NotNull] object sender,
        [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // Any property change on the current registration, whatever its name, rebuilds the
        // descriptor.
        UpdateServerDescriptor();
    }

    private void UpdateServerDescriptor()
    {
        // A new descriptor object is built on every call; the ServerDescriptor setter decides by
        // != whether to raise OnServerDescriptorChange.
        ServerDescriptor = new ServerDescriptor(MachineName, ClassRegistration);
    }

    /// <summary>
    /// The class entry is completed through OpcWizardSettings first. The current wizard settings
    /// are then read from the registry and converted to COM server data, and only then is the class
    /// registered against that server data. Only local registration is done; any machine name other
    /// than null or empty throws NotSupportedException.
    /// </summary>
    private static void Register([NotNull] string machineName, [NotNull] DAClassRegistration classRegistration)
    {
        if (!String.IsNullOrEmpty(machineName))
            throw new NotSupportedException(
                "Machine name must be empty for registration. Remote registration is not supported.");

        // Check and complete registration of this class
        OpcWizardSettings.RegisterClass(classRegistration.Clsid);

        // Server registration
        OpcWizardSettings settings = OpcWizardSettings.ReadFromRegistry();
        // Explicit conversion from the settings to the COM server registration data.
        ComServerRegistration serverRegistration = (ComServerRegistration)settings;

        // Register class
        ComRegistrar.RegisterObject(classRegistration, serverRegistration);
    }

    /// <summary>
    /// Works in the reverse order of Register: first the COM object registration is removed, then
    /// the wizard's record of the CLSID. Like Register, it throws for any machine name other than
    /// null or empty.
    /// </summary>
    private static void Unregister([NotNull] string machineName, [NotNull] DAClassRegistration classRegistration)
    {
        if (!String.IsNullOrEmpty(machineName))
            throw new NotSupportedException(
                "Machine name must be empty for unregistration. Remote unregistration is not supported.");

        // Unregister class
        ComRegistrar.UnregisterObject(classRegistration);

        // Remove registration of this class
        OpcWizardSettings.UnregisterClass(classRegistration.Clsid);
    }

    /// <remarks/>
    private void InitializeComponent()
    {
        components = new Container();
    }

    //
    // INSTANCE
    //

    /// <remarks/>
    private bool _disposed;

    /// <remarks/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _online;

    /// <remarks/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _onlineDesign;

    /// <remarks/>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DAClassRegistration _classRegistration = new DAClassRegistration();

    /// <remarks/>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _machineName = EasyDAServer.DefaultMachineName;

    /// <remarks/>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _onlineRuntime = EasyDAServer.DefaultOnlineRuntime;

    /// <remarks/>
    [CanBeNull]
    private DAClassRegistration _registeredClass = null;

    /// <remarks/>
    [CanBeNull]
    private string _registeredMachine = null;

    /// <remarks/>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private ServerDescriptor _serverDescriptor = ServerDescriptor.Null;

    /// <remarks/>
    [CanBeNull]
    private IContainer components;


#pragma warning restore 612 // BaseLib 4.0 legacy disabled
}

} // namespace BriviNex.EasyOpc.DataAccess
