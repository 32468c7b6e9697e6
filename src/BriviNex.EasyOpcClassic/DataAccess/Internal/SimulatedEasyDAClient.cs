using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComponentModel.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.NodeSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.NodeSpace;

namespace BriviNex.EasyOpc.DataAccess.Internal
{

/// <summary>
/// A simulated OPC Data Access (Classic) client component that looks and behaves like a real one, but does not perform
/// any actual communication or OPC operations.
/// </summary>
/// <remarks>
/// <para>
/// The component is useful for experimenting with it, and for demos, tests, etc.
/// </para>
/// </remarks>
[Serializable]
[ComVisible(false)]
[DisplayName("Simulated Easy OPC-DA Client")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
[Instances(typeof(SimulatedEasyDAClient))]
[ToolboxItem(false)]
public class SimulatedEasyDAClient : SimulatedCommonClient, IEasyDAClient, IServiceProvider
{
    #region Private definitions

    /// <summary>
    /// Offset given to the handle manager, so subscription handles from this client come from a
    /// range that starts at this value rather than at small integers.
    /// </summary>
    private const int HandleOffset = 709000000;

    #endregion

    #region Public static properties

    /// <summary>
    /// Gets a new instance with all properties unspecified and containing no servers.
    /// </summary>
    /// <value>An instance of this type.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static SimulatedEasyDAClient Empty
    {
        get { return new SimulatedEasyDAClient(); }
    }

    /// <summary>
    /// Gets a new instance initialized with a sample configuration containing dummy data.
    /// </summary>
    /// <value>An instance of this type.</value>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static SimulatedEasyDAClient Sample
    {
        // Builds five sample computers, each with five servers whose address space is five leaves
        // plus five branches of five leaves. Every access returns a fresh client, so changes to
        // one sample never show up in another.
        get {
            var client = new SimulatedEasyDAClient();

            string[] computerNames = { "SampleComputer1", "SampleComputer2", "SampleComputer3", "SampleComputer4", "SampleComputer5" };
            foreach (var computerName in computerNames)
            {
                Computer computer = CreateSampleComputer(computerName);
                client.ComputerDictionary.AddNew(computerName, computer);
                if (computerName == "SampleComputer1")
                {
                    // The same Computer instance is also registered under "" and "localhost", so a
                    // local-computer lookup and an explicit "SampleComputer1" lookup reach
                    // identical servers and nodes. Each name key must be distinct, so the aliases
                    // are added only once, for the first computer.
                    client.ComputerDictionary.AddNew("", computer);
                    client.ComputerDictionary.AddNew("localhost", computer);
                }
            }

            return client;
        }
    }

    #endregion

    #region Private static methods

    [NotNull]
    private static DAServerBranch CreateSampleBranch([NotNull] string name)
    {
        var result = new DAServerBranch(name);
        result.Nodes.Add(new DAServerLeaf("SampleItem1"));
        result.Nodes.Add(new DAServerLeaf("SampleItem2"));
        result.Nodes.Add(new DAServerLeaf("SampleItem3"));
        result.Nodes.Add(new DAServerLeaf("SampleItem4"));
        result.Nodes.Add(new DAServerLeaf("SampleItem5"));
        return result;
    }

    [NotNull]
    private static DAServerComponent CreateSampleServerComponent()
    {
        var result = new DAServerComponent();
        result.Nodes.Add(new DAServerLeaf("SampleItem1"));
        result.Nodes.Add(new DAServerLeaf("SampleItem2"));
        result.Nodes.Add(new DAServerLeaf("SampleItem3"));
        result.Nodes.Add(new DAServerLeaf("SampleItem4"));
        result.Nodes.Add(new DAServerLeaf("SampleItem5"));
        result.Nodes.Add(CreateSampleBranch("SampleBranch1"));
        result.Nodes.Add(CreateSampleBranch("SampleBranch2"));
        result.Nodes.Add(CreateSampleBranch("SampleBranch3"));
        result.Nodes.Add(CreateSampleBranch("SampleBranch4"));
        result.Nodes.Add(CreateSampleBranch("SampleBranch5"));
        return result;
    }

    [NotNull]
    private static Computer CreateSampleComputer(
        [NotNull, ValueDomain(typeof (UncOrDnsComputerNameValueDomain))] string location)
    {
        var result = new Computer();

        // All five servers on a computer share this one categories object.
        var serverCategories = new ServerCategories() { OpcDataAccess10 = true, OpcDataAccess20 = true, OpcDataAccess30 = true };
        var serverElements = new ServerElement[]
        {
            new ServerElement(
                location, 
                new Guid(@"{57ED2C7E-3474-47E7-B1FE-4D8C5E942613}"), 
                "Acme.SimulatedDAServer1",
                "",
                "Simulated OPC-DA Server 1",
                "Acme",
                serverCategories,
                "opcda"),
            new ServerElement(
                location,
                new Guid(@"{59897EAA-0683-474F-8C4C-F9357AB7FE42}"),
                "Acme.SimulatedDAServer2",
                "",
                "Simulated OPC-DA Server 2",
                "Acme",
                serverCategories,
                "opcda"),
            new ServerElement(
                location,
                new Guid(@"{8EE5D292-9078-49FC-A0B9-15C683F1E7BC}"),
                "Acme.SimulatedDAServer3",
                "",
                "Simulated OPC-DA Server 3",
                "Acme",
                serverCategories,
                "opcda"),
            new ServerElement(
                location,
                new Guid(@"{28F807A5-0F83-47DF-8450-7AF0F7F71EFD}"),
                "Acme.SimulatedDAServer4",
                "",
                "Simulated OPC-DA Server 4",
                "Acme",
                serverCategories,
                "opcda"),
            new ServerElement(
                location,
                new Guid(@"{BBE7FC0D-C8A2-4EC9-9E81-941E1023CA86}"),
                "Acme.SimulatedDAServer5",
                "",
                "Simulated OPC-DA Server 5",
                "Acme",
                serverCategories,
                "opcda"),
        };
        result.ServerElements.AddRange(serverElements);

        foreach (var serverElement in serverElements)
        {
            // Each server gets its own component tree keyed by its CLSID, because node lookup
            // resolves the server program to a CLSID and then looks it up in this dictionary. The
            // five CLSIDs above must therefore stay distinct.
            result.DAServerComponentDictionary.AddNew(serverElement.Clsid, CreateSampleServerComponent());
        }

        return result;
    }

    #endregion

    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly HandleManager<EasyDAItemSubscriptionArguments> _handleManager = new HandleManager<EasyDAItemSubscriptionArguments>(HandleOffset);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serialize = new object();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _pullItemChangedQueueCapacity;

    #endregion

    #region Construction and destruction

    /// <summary>
    /// Default constructor.
    /// </summary>
    public SimulatedEasyDAClient()
    {
        Construct();
    }

    /// <summary>
    /// Container-based constructor.
    /// </summary>
    /// <param name="container">Container (such as a form) to associate the component with.</param>
    /// <remarks>
    /// The constructor is useful to make the component get disposed automatically when the form that
    /// contains it is disposed. Such container-based construction is highly recommended when
    /// there is a visual designer (Form Designer in Microsoft Visual Studio) involved.
    /// </remarks>
    public SimulatedEasyDAClient([NotNull] IContainer container)
    {
        // The container is checked before Construct runs, so a null container never leaves a
        // half-built component.
        Always.RequiresNotNull(container, "container");

        Construct();
        // Added last, so the container only ever holds a fully constructed instance.
        container.Add(this);
    }

    #endregion

    #region Copy construction

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="client">An existing instance to create the new one as a copy of.</param>
    /// <remarks>
    /// Note that the new instance has the same configuration data as the one it is created from but maintains
    /// completely independent, "virgin" state.
    /// </remarks>
    public SimulatedEasyDAClient([NotNull] SimulatedEasyDAClient client)
        : base(Always.PassThroughNonNull(client, "client"))
    {
        // The base copies configuration only; subscription handles and event handlers start empty
        // in the copy.
        Construct();
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Returns true when a node is to be listed. None and any unknown filter list nothing; Flat
    /// lists leaves only, the same as Leaves.
    /// </summary>
    private static bool FilterNode(
        [NotNull] INode node, [NotNull] DABrowseParameters browseParameters)
    {
        switch (browseParameters.BrowseFilter)
        {
            case DABrowseFilter.None:
                return false;
            case DABrowseFilter.All:
                return true;
            case DABrowseFilter.Branches:
                return node.IsBranch;
            case DABrowseFilter.Leaves:
                return node.IsLeaf;
            case DABrowseFilter.Flat:
                // For simplicity, the Flat filter is as Leaves. Theoretically, it could also be Branches+Leaves.
                return node.IsLeaf;
            default:
                return false;
        }
    }

    [NotNull]
    private static string MakeItemId(
        [NotNull] BrowsePath browsePath)
    {
        return MakeNodeId(browsePath);
    }

    #endregion

    #region Overridden methods

    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    /// <returns>Newly crated copy of this instance.</returns>
    public override object Clone()
    {
        return DeepClone();
    }

    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType, "serviceType");

        // Hands out this instance as IEasyDAClient. Any other service type goes to the base class.
        if (serviceType == typeof (IEasyDAClient))
            return this;

        return base.GetService(serviceType);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the capacity of the underlying item changes queue used by the <see cref="PullMultipleItemChanges"/> method.
    /// </summary>
    /// <value>The capacity of the underlying item changes queue.</value>
    /// <remarks>
    /// Note that <see cref="PullMultipleItemChanges"/> is not supported by this simulated client (it would
    /// always fail).
    /// </remarks>
    [PropertyBehavior(true)]
    public int PullItemChangedQueueCapacity
    {
        get { return _pullItemChangedQueueCapacity; }
        set
        {
            // Zero is allowed; only negative values are rejected.
            Always.Requires((value >= 0),"value");
            _pullItemChangedQueueCapacity = value;
        }
    }

    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    /// <returns>
    /// The OPC technologies supported. This is always COM and XML. Note that
    /// support for an OPC technologies is by itself not enough to mean that runtime errors
    /// such as <see cref="System.NotSupportedException"/> will not be encountered for a particular server. For example, the client
    /// might know how to communicate using OPC DA 2.0 protocol, but a particular server may be
    /// an OPC DA 1.0a one, which does not support the full OPC DA 2.0 features.
    /// </returns>
    [DefaultValue(OpcTechnologies.Com | OpcTechnologies.Xml)]
    [Description("Gets the OPC technologies supported.")]
    [DisplayName("Supported Technologies")]
    public OpcTechnologies SupportedTechnologies
    {
        get { return OpcTechnologies.Com | OpcTechnologies.Xml; }
    }

    #endregion
    
    #region Public methods

    #region 'Get' facilities -- Garden variety usage

    #region 'By value arguments object' overloads

    #region 'GetItemSubscriptionArguments' method

    /// <summary>
    /// Gets the DA item subscription arguments that correspond to the specified handle.
    /// </summary>
    /// <param name="handle">The handle that identifies the DA item subscription.
    /// You must pass a valid handle. No validity checks are done by this method.</param>
    /// <returns>The DA item subscription arguments object.</returns>
    public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
    {
        lock (_serialize)
        {
            // Lookup is under the same lock as allocation and freeing, so it never sees the handle
            // table halfway through a change.
            return _handleManager.GetObject(handle); // The object manipulated by the user is returned so no need for cloning
        }
    }

    /// <summary>
    /// Determines whether the specified handle is a known DA item subscription handle.
    /// </summary>
    /// <param name="handle">The handle that identifies the DA item subscription to examine.</param>
    /// <returns><c>true</c> when the handle is a known DA item subscription handle; <c>false</c> otherwise.</returns>
    public bool IsKnownItemSubscriptionHandle(
        int handle)
    {
        lock (_serialize)
        {
            return _handleManager.IsKnownHandle(handle);
        }
    }

    #endregion

    #region 'DaVtq and related' methods

    /// <summary>
    /// Reads the 'DaVtq and related' data (item - value, timestamp (metainformation) and quality) for multiple OPC items.
    /// </summary>
    /// <param name="argumentsArray">The arguments that specify item(s) and conditions for the read operation.
    /// Must not be <b>null</b>.</param>
    /// <returns>An array of objects that contain information about each specified item - value, timestamp and quality.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when one or more elements from <paramref name="argumentsArray"/> are <c>null</c>.
    /// </exception>
    public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, "argumentsArray");

        int length = argumentsArray.Length;
        var resultsArray = new DAVtqResult[length];
        for (int i = 0; i < length; i++)
        {
            DAReadItemArguments arguments = argumentsArray[i];
            // Every element gets a result in the same position that keeps its State, so callers
            // can match results to inputs. An empty array gives an empty result.
            resultsArray[i] = new DAVtqResult(
                arguments.State,
                new NotImplementedException().
                    SetErrorId("BriviNex.{E52FD25B}"));
        }
        return resultsArray;
    }

    /// <summary>
    /// Returns multiple result items containing value, error and exception for property information
    /// for each OPC item and property.
    /// </summary>
    /// <param name="argumentsArray">The objects with all the input arguments for the call.
    /// Must not be <b>null</b>.</param>
    /// <returns>An array of objects that contain information - value, error and exception, for each OPC item.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when one or more elements from <paramref name="argumentsArray"/> are <c>null</c>.
    /// </exception>
    public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, "argumentsArray");

        int length = argumentsArray.Length;
        var resultsArray = new ValueResult[length];
        for (int i = 0; i < length; i++)
        {
            DAPropertyArguments arguments = argumentsArray[i];
            resultsArray[i] = new ValueResult(
                arguments.State,
                new NotImplementedException().
                    SetErrorId("BriviNex.{24735159}"),
                -1);
        }
        return resultsArray;
    }

    /// <summary>
    /// Writes the 'DaVtq and related' data (item - value, timestamp (meta-information) and quality) for multiple OPC items at once.
    /// </summary>
    /// <param name="argumentsArray">The arguments that specify item(s) and conditions for the write operation. Must not be <c>null</c>.</param>
    /// <returns>An array of objects that contain information about operation result (typically an exception) for each
    /// of the item specified in the arguments.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when one or more elements from <paramref name="argumentsArray"/> are <c>null</c>.
    /// </exception>
    public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, "argumentsArray");

        int length = argumentsArray.Length;
        var resultsArray = new OperationResult[length];
        for (int i = 0; i < length; i++)
        {
            DAItemVtqArguments arguments = argumentsArray[i];
            resultsArray[i] = new OperationResult(
                arguments.State,
                new NotImplementedException().
                    SetErrorId("BriviNex.{1123EE50}"));
        }
        return resultsArray;
    }

    /// <summary>
    /// Writes values without quality or timestamp (metainformation) for multiple OPC items at once.
    /// </summary>
    /// <param name="argumentsArray">The arguments that specify item(s) and conditions for the write operation. Must not be <c>null</c>.</param>
    /// <returns>An array of objects that contain information about operation result (typically an exception) for each
    /// of the item specified in the arguments.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when one or more elements from <paramref name="argumentsArray"/> are <c>null</c>.
    /// </exception>
    public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, "argumentsArray");

        int length = argumentsArray.Length;
        var resultsArray = new OperationResult[length];
        for (int i = 0; i < length; i++)
        {
            DAItemValueArguments arguments = argumentsArray[i];
            resultsArray[i] = new OperationResult(
                arguments.State,
                new NotImplementedException().
                    SetErrorId("BriviNex.{31244995}"));
        }
        return resultsArray;
    }

    #endregion

    #region 'Browse' facilities

    /// <summary>
    /// Returns the list of DA servers on the specified computer.
    /// </summary>
    /// <param name="location">The UNC or DNS name of a remote computer or an empty string to specify the local one.</param>
    /// <param name="technologies">A combination of DA server-providing technologies
    /// to include in the items returned.</param>
    /// <returns>A collection containing the browsing results.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when <paramref name="location"/> is <c>null</c>.
    /// </exception>
    public ServerElementCollection BrowseServers(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        Always.RequiresNotNull(location, "location");

        Computer computer;
        CheckException(GetComputer(location, out computer));
        var result = new ServerElementCollection();
        // A server is kept when its technology shares at least one flag with the request.
        // Technologies of 0 returns an empty collection.
        result.AddRange(from element in computer.ServerElements
            where (element.Technology & technologies) != 0
            select element);
        return result;
    }

    /// <summary>
    /// Returns the contents of the specified branch in the OPC server address space.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server to browse.</param>
    /// <param name="parentNodeDescriptor">The descriptor of the parent branch to browse under.</param>
    /// <param name="browseParameters">The parameters to use for the operation.</param>
    /// <returns>An object containing the detailed information returned from this operation.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when <paramref name="serverDescriptor"/> or <paramref name="parentNodeDescriptor"/> or <paramref name="browseParameters"/> is <c>null</c>.
    /// </exception>
    public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
        DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
    {
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
        Always.RequiresNotNull(browseParameters, "browseParameters");

        Node parentNode;
        CheckException(GetNode(serverDescriptor, parentNodeDescriptor, out parentNode));
        // CheckException is expected to throw here, because the cast to DAServerBranch below
        // relies on the parent being a branch.
        if (!parentNode.IsBranch)
            CheckException(CreateException(Resource1.SimulatedEasyDAClient_BrowseNodes_ParentNotABranch, "BriviNex.{7AD43763}"));

        BrowsePath parentBrowsePath = parentNodeDescriptor.BrowsePath;
        // Without a parent browse path, the child paths and item IDs below cannot be built.
        if (parentBrowsePath == null)
            CheckException(new NotImplementedException(Resource1.SimulatedEasyDAClient_BrowseNodes_NoParentBrowsePath).SetErrorId("BriviNex.{0D7F8A0C}"));

        var result = new DANodeElementCollection();

        var branch = (DAServerBranch) parentNode;
        foreach (Node node in branch.Nodes)
        {
            // Shall this item be included in the list?
            if (FilterNode(node, browseParameters))
            {
                // Yes.
                string nodeName = node.Name;
                // The item ID is derived from the full browse path. For a leaf "SampleItem1" under
                // "SampleBranch1", the path is parent + "SampleBranch1" + "SampleItem1".
                var nodeBrowsePath = new BrowsePath(parentBrowsePath, nodeName);
                string itemId = MakeItemId(nodeBrowsePath);
                bool hasChildren = false;
                if (node.IsBranch)
                    hasChildren = ((DAServerBranch)node).Nodes.Count != 0;
                DANodeElement nodeElement = new DANodeElement(
                    nodeName, nodeBrowsePath, "", itemId, node.IsBranch, node.IsLeaf, hasChildren);
                result.Add(nodeElement);
            }
        }

        return result;
    }

    /// <summary>
    /// Obtains the list of access paths.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server to use for the operation. Must not be <b>null</b>.</param>
    /// <param name="nodeDescriptor">The descriptor of the item to use for the operation. Must not be <b>null</b>.</param>
    /// <returns>The access paths.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when <paramref name="serverDescriptor"/> or <paramref name="nodeDescriptor"/> are <c>null</c>.
    /// </exception>
    public string[] BrowseAccessPaths(
        ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

        // Only the descriptor's technology is checked; the node is never looked up. Any node gets
        // the same five paths, even one that does not exist.
        CheckException(TryCheckServerDescriptor(serverDescriptor));

        return new[] { "AccessPath1", "AccessPath2", "AccessPath3", "AccessPath4", "AccessPath5" };
    }

    /// <summary>
    /// Returns property information for a particular OPC item - simulated version.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server to use for the operation. Must not be <b>null</b>.</param>
    /// <param name="nodeDescriptor">The descriptor of the item to use for the operation. Must not be <b>null</b>.</param>
    /// <returns>An array containing the detailed information - collection of property identifiers,
    /// descriptions and data types - returned from this operation.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when <paramref name="serverDescriptor"/> or <paramref name="nodeDescriptor"/> are <c>null</c>.
    /// </exception>
    public DAPropertyElementCollection BrowseProperties(
        ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
        Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

        // Like BrowseAccessPaths, this returns the same five I2 properties for any node, whether
        // or not it exists.
        CheckException(TryCheckServerDescriptor(serverDescriptor));
        var result = new DAPropertyElementCollection
        {
            new DAPropertyElement((DAPropertyId)10001L, VarTypes.I2, "Description 1", ""),
            new DAPropertyElement((DAPropertyId)10002L, VarTypes.I2, "Description 2", ""),
            new DAPropertyElement((DAPropertyId)10003L, VarTypes.I2, "Description 3", ""),
            new DAPropertyElement((DAPropertyId)10004L, VarTypes.I2, "Description 4", ""),
            new DAPropertyElement((DAPropertyId)10005L, VarTypes.I2, "Description 5", ""),
        };
        return result;
    }

    #endregion

    #region DA item subscription operations

    /// <summary>
    /// Subscribes for data change notifications on multiple OPC Data Access items.
    /// </summary>
    /// <param name="itemSubscriptionArgumentsArray">The arguments that specify item(s) and conditions for the subscription. Must not be <b>null</b>.</param>
    /// <returns>An array of handles that identify created OPC item subscriptions.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when one or more elements from <paramref name="itemSubscriptionArgumentsArray"/> are <c>null</c>.
    /// </exception>
    public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        Always.RequiresAllNotNull(itemSubscriptionArgumentsArray, "itemSubscriptionArgumentsArray");

        int length = itemSubscriptionArgumentsArray.Length;
        var handles = new int[length];
        var argumentsArray = new EasyDAItemChangedEventArgs[length];
        lock (_serialize)
        {
            int i = 0;
            foreach (var argument in itemSubscriptionArgumentsArray)
            {
                // Allocate and keep track of new handle
                int handle = _handleManager.AllocateHandle(argument); // The object manipulated by the user is stored so no need for cloning.
                handles[i] = handle;

                // Pretend item changed
                var eventArgs = new EasyDAItemChangedEventArgs(argument);
                eventArgs.Exception = new NotImplementedException("The simulated OPC \"Classic\" client does not yet support subscriptions.").
                    SetErrorId("BriviNex.{EB80B1D2}");
                argumentsArray[i] = eventArgs;
                i++;
            }
        }

        // Notify for multiple item
        var connectionEventHandler = ItemChanged;
        if (connectionEventHandler != null)
        {
            // Every element gets the shared ItemChanged event first and then its own Callback. A
            // subscription with both set is therefore notified twice.
            foreach (var eventArgs in argumentsArray)
            {
                RaiseItemChanged(connectionEventHandler, eventArgs);
            }
        }

        // Notify for individual items
        foreach (var eventArgs in argumentsArray)
        {
            EasyDAItemChangedEventHandler eventHandler = eventArgs.Arguments.Callback;
            if (eventHandler != null)
            {
                RaiseItemChanged(eventHandler, eventArgs);
            }
        }

        return handles;
    }

    /// <summary>
    /// Changes multiple OPC item subscriptions that were originally created using the <see cref="SubscribeMultipleItems"/> method and are identified by handles.
    /// </summary>
    /// <param name="argumentsArray">The objects with all the input arguments for the call.
    /// Must not be <b>null</b>.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when one or more elements from <paramref name="argumentsArray"/> are <c>null</c>.
    /// </exception>
    public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
    {
        Always.RequiresAllNotNull(argumentsArray, "argumentsArray");

        // +++ Input data checking +++
        lock (_serialize)
        {
            // Only checks the handles; nothing about a subscription is changed. It throws on the
            // first unknown handle, and the index in the message is the position in
            // argumentsArray.
            for (int i = 0; i < argumentsArray.Length; i++)
            {
                int handle = argumentsArray[i].Handle;

                // +++ Sanity checks on handle +++
                // All handles must exist.
                if (!_handleManager.IsKnownHandle(handle))
                    throw new ArgumentException(
                        String.Format(CultureInfo.CurrentCulture,
                            "Attempt to change an item subscription using an unknown handle {0} at index {1} in simulated OPC Data Access client.",
                            handle, i)).SetErrorId("BriviNex.{4ED797D4}");
            }
        }
        // --- Input data checking ---
    }

    /// <summary>
    /// Unsubscribes multiple OPC item subscriptions identified by handles.
    /// </summary>
    /// <param name="handlesToUnsubscribe">The handles to unsubscribe.</param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown when <paramref name="handlesToUnsubscribe"/> is <c>null</c>.
    /// </exception>
    public void UnsubscribeMultipleItems(
        IEnumerable<int> handlesToUnsubscribe)
    {
        Always.RequiresNotNull(handlesToUnsubscribe, "handlesToUnsubscribe");

        lock (_serialize)
        {
            // +++ Input data checking +++
            int[] handles = handlesToUnsubscribe.ToArray();
            for (int i = 0; i < handles.Length; i++)
            {
                int handle = handles[i];

                // +++ Sanity checks on handle +++
                // All handles must exist.
                if (!_handleManager.IsKnownHandle(handle))
                    throw new ArgumentException(
                        String.Format(CultureInfo.CurrentCulture,
                            "Attempt to unsubscribe an item subscription using an unknown handle {0} at index {1} in simulated OPC Data Access client.",
                            handle, i)).SetErrorId("BriviNex.{8CB9AE74}");
                // --- Sanity checks on handle ---
            }
            // --- Input data checking ---

            // ... Actual processing
            foreach (int handle in handles)
            {
                // Deallocate and forget the handle
                _handleManager.FreeHandle(handle);
            }
        }
    }

    /// <summary>
    /// Unsubscribes all OPC item subscriptions established by the <see cref="SubscribeMultipleItems"/> method.
    /// </summary>
    public void UnsubscribeAllItems()
    {
        lock (_serialize)
        {
            // Deallocate and forget all handles
            _handleManager.FreeAllHandles();
        }
    }

    #endregion

    #region Item data change subscribing facilities (using 'PullItemChanged' mechanisms)

    /// <summary>
    /// Pulls multiple changed OPC items, including the information about what exactly has changed.
    /// </summary>
    /// <param name="maximumCount">Maximum number of changed items to return in this call. Must be positive.</param>
    /// <param name="millisecondsTimeout">The maximum time this method should wait for a change to occur.</param>
    /// <returns>An array of objects containing event arguments with the detailed change information for each of the changed items.</returns>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
        [ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
    {
        // The arguments are still validated, so bad input gets ArgumentOutOfRangeException rather
        // than NotSupportedException. A valid timeout is -1 or above, per the ValueLimits
        // attribute.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, "maximumCount");
        Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), "millisecondsTimeout");

        throw new NotSupportedException().SetErrorId("BriviNex.{F7FFFF2A}");
    }

    #endregion

    #endregion

    #endregion

    #endregion

    #region Public events

    /// <summary>
    /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
    /// </summary>
    [field: NonSerialized]
    [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
    [DisplayName("Item Changed")]
    public event EasyDAItemChangedEventHandler ItemChanged;

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [field: NonSerialized]
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [DisplayName("Eventing Failure")]
    public event FailureEventHandler EventingFailure;

    #endregion

    #region Value equality members

    /// <summary>
    /// Determines whether the values of properties of this object are equal (bit-wise or type-specific) to those
    /// of another object specified by a parameter.
    /// </summary>
    /// <param name="other">The other object.</param>
    /// <returns><c>true</c> if values of property of this object are equal to those (bit-wise or type-specific) of
    /// the <paramref name="other"/>, <c>false</c> otherwise.</returns>
    protected bool ValueEquals([NotNull] SimulatedEasyDAClient other)
    {
        Always.RequiresNotNull(other, "other");

        // A reference to the same instance is equal without comparing properties.
        if (other == this)
        {
            return true;
        }
        return base.ValueEquals(other);
    }

    #endregion

    #region Private methods

    private void Construct()
    {
    }

    /// <summary>
    /// Clones this object deeply.
    /// </summary>
    /// <returns>A deep copy of this object.</returns>
    [NotNull]
    private SimulatedEasyDAClient DeepClone()
    {
        return new SimulatedEasyDAClient(this);
    }

    /// <summary>
    /// Resolves descriptor, then computer, then CLSID, then component, and stops at the first
    /// failure. On failure the out value is null and the exception is returned, not thrown.
    /// </summary>
    [CanBeNull]
    private Exception GetServerComponent([NotNull] ServerDescriptor serverDescriptor, [CanBeNull] out DAServerComponent serverComponent)
    {
        serverComponent = null;

        Exception exception = TryCheckServerDescriptor(serverDescriptor);
        if (exception != null)
            return exception;

        Computer computer;
        exception = GetComputer(serverDescriptor.Location, out computer);
        if (exception != null)
            return exception;

        Guid clsid;
        exception = GetClsid(serverDescriptor.ServerProgram, computer.ServerElements, out clsid);
        if (exception != null)
            return exception;

        if (!computer.DAServerComponentDictionary.TryGetValue(clsid, out serverComponent))
            return CreateException(Resource1.SimulatedEasyDAClient_GetComponent_ClsidNotFound, "BriviNex.{2C78A34B}");

        return null;
    }

    [CanBeNull]
    private Exception GetNode([NotNull] ServerDescriptor serverDescriptor, [NotNull] NodeDescriptor nodeDescriptor, [CanBeNull] out Node node)
    {
        Exception exception;
        DAServerComponent serverComponent;
        exception = GetServerComponent(serverDescriptor, out serverComponent);
        if (exception != null)
        {
            // The out parameter must be assigned on the early return as well.
            node = null;
            return exception;
        }

        return GetNode(serverComponent.Root, nodeDescriptor, out node);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Adapts the delegate type to EventHandler for the Raise extension. A null handler is passed
    /// as null rather than wrapped.
    /// </summary>
    private void RaiseItemChanged([CanBeNull] EasyDAItemChangedEventHandler handler, [NotNull] EasyDAItemChangedEventArgs eventArgs)
    {
        this.Raise(handler != null ? new EventHandler<EasyDAItemChangedEventArgs>(handler.Invoke) : null, eventArgs);
    }

    [CanBeNull]
    private Exception TryCheckServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
    {
        OpcTechnologies technology = serverDescriptor.Technology;
        // A descriptor is accepted when its technology shares at least one flag with Com|Xml. A
        // technology of 0 is rejected.
        if ((technology & SupportedTechnologies) == 0)
            return new NotSupportedException(
                String.Format(CultureInfo.CurrentCulture,
                    "Technology \"{0}\" is not supported by the simulated OPC Data Access client.",
                    technology)).SetErrorId("BriviNex.{6E460320}");
        return null;
    }

    #endregion
}

}
