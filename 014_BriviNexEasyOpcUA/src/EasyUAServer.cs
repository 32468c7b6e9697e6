using System.ComponentModel;
using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Internal;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Server;

namespace BriviNex.EasyOpc.UA;

/// <summary>
/// EasyUAServer component.
/// </summary>
public class EasyUAServer : Widget, IEasyUAServer
{
    #region Public (static) properties
    /// <summary>
    /// A default, shared instance of the server object.
    /// </summary>
    [Description("A default, shared instance of the server object.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [NotNull]
    public static EasyUAServer SharedInstance
    {
        // The shared instance is created lazily on first access, and only one is ever created for
        // the process.
        get
        {
            // The lock makes concurrent first calls create a single instance instead of each
            // building its own server component.
            lock (Serialize)
            {
                if (_sharedInstance is null)
                {
                    _sharedInstance = new EasyUAServer();
                }
            }

            // Read outside the lock; once assigned, the field is never reset here, so callers
            // always get the same object.
            return _sharedInstance;
        }
    }
    #endregion

    #region Private fields - implementation objects
    [NotNull]
    private UAServerComponent _serverComponent;
    [CanBeNull]
    private static EasyUAServer _sharedInstance;
    #endregion

    #region Private fields - others
    [NotNull]
    private static readonly object Serialize = new object();
    private bool _disposed;
    #endregion

    #region Construction and destruction
    /// <summary>
    /// Class constructor.
    /// </summary>
    public EasyUAServer()
    {
        // The server component and its back end are created before any other constructor work, so
        // Nodes, Start and Stop are usable right after construction.
        Construct();
    }

    /// <summary>
    /// Constructor with configuration.
    /// </summary>
    /// <param name="configuration">Configuration.</param>
    [CLSCompliant(false)]
    public EasyUAServer([NotNull] IConfiguration configuration)
    {
        Always.RequiresNotNull(configuration, nameof(configuration));

        Construct();

        // The section lookup result is discarded; only the lookup itself is performed.
        configuration.GetSectionNonNull(typeof(EasyUAServer).FullName ?? "");
    }

    /// <summary>
    /// Constructor with a container, for support of the <see cref="T:System.ComponentModel.Design.IDesigner"/> architecture.
    /// </summary>
    /// <param name="container">The container, for support of the <see cref="T:System.ComponentModel.Design.IDesigner"/> architecture.</param>
    public EasyUAServer([NotNull] IContainer container)
    {
        Always.RequiresNotNull(container, nameof(container));

        // The component is added to the container before Construct runs, so the container holds it
        // even if construction later throws.
        container.Add(this);
        Construct();
    }
    #endregion

    #region Disposal
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }


    /// <summary>
    /// Releases the unmanaged resources used by the object and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">Whether to release both managed and unmanaged resources (<see langword="true" />) or just unmanaged resources (<see langword="false" />).</param>
    protected override void Dispose(bool disposing)
    {
        // The flag keeps repeated Dispose calls from repeating the disposed transition.
        if (!_disposed)
        {
            _disposed = true;
            if (disposing)
            {
                // Disposing the component also disposes the back end it owns.
                _serverComponent.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Public properties
    /// <summary>
    /// The nodes of the OPC-UA address space, starting from the root level.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public BriviNex.BaseLib.NodeSpace.NodeCollection Nodes
    {
        get => Root.Nodes;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Starts the OPC-UA server.
    /// This method ensures that the server is in <see cref="ServerState.Established">Established</see> state,
    /// which means it will be reading OPC-UA variable data from the external data sources,
    /// serving OPC-UA clients and updating OPC-UA variable data from client writes.
    /// </summary>
    public void Start()
    {
        // Start and Stop forward to the back end installed by CreateServerComponent, which is
        // never null here.
        ComponentBackEnd.Start();
    }

    /// <summary>
    /// Stops the OPC-UA server.
    /// This method ensures that the server is in <see cref="ServerState.Disabled">Disabled</see> state,
    /// which means it won't serve OPC-UA clients any more.
    /// </summary>
    public void Stop()
    {
        ComponentBackEnd.Stop();
    }
    #endregion

    #region Private properties
    [NotNull]
    private IUAComponentBackEnd ComponentBackEnd => _serverComponent.ComponentBackEnd;

    [NotNull]
    private UAServerRoot Root => _serverComponent.Root;

    #endregion

    #region Private methods
    private void Construct()
    {
        // Every constructor routes through this method, so each server owns a separate component
        // and back end.
        _serverComponent = CreateServerComponent();
    }

    [NotNull]
    private IUAComponentBackEnd CreateComponentBackEnd()
    {
        return new NetSdkUAServerComponentBackEnd();
    }

    [NotNull]
    private UAServerComponent CreateServerComponent()
    {
        // Assigning ComponentBackEnd through the property also attaches the back end's root to the
        // component's root node.
        return new UAServerComponent { ComponentBackEnd = CreateComponentBackEnd() };
    }
    #endregion

    #region Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
