/*
 * Simulates an OPC Data Access client by answering from an in-memory model. The Sample property
 * builds that model: named computers, each listing five simulated server elements and, keyed by
 * CLSID, a node tree that BrowseServers and BrowseNodes reach through base-class lookups such as
 * GetComputer and GetNode. Reads, writes and property reads never return a value; each one gives
 * back a failure result per argument with a NotImplementedException and error code -1.
 * Subscriptions allocate handles from a handle manager under the _serialize lock, then send a
 * failure notification through the ItemChanged event and through each item's own callback. Later
 * change and unsubscribe calls check those handles against the same manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Widgets;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
    // ReSharper disable DeclarationOrder
    // ReSharper disable InconsistentNaming

    /// <summary>
    /// Manages OPC Data Access operations. The sample implementation version.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    // NOTE: The "using BriviNex.BaseLib.Annotations;" directive is required for the [Designable] attribute below.
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InheritTesters(false)]
    [Instances(typeof(SimulatedEasyDAClient))]
    [ToolboxItem(false)]
    public class SimulatedEasyDAClient : SimulatedCommonClient, IEasyDAClient, IServiceProvider
    {
        /// <summary>
        /// First handle value of the range this client reports for item subscriptions.
        /// DefaultHandleRanges builds the full span from it.
        /// </summary>
        private const int HandleOffset = -792720296;

        /// <summary>
        /// Hands out integer subscription handles and remembers the subscription arguments for each
        /// one. Every use in this class happens inside lock (_serialize). IsKnownHandle and
        /// FreeHandle let later calls recognise and release the handles returned by
        /// SubscribeMultipleItems.
        /// </summary>
        [NotNull]
        readonly HandleManager<EasyDAItemSubscriptionArguments> _handleManager;

        // delegate handlers
        [NonSerialized]
        private EasyDAItemChangedEventHandler itemChangedDelegateHandlers;
        /// <summary>
        /// This field and the ItemChanged field above hold the combined subscribers of the two
        /// public events. They are NonSerialized, so a client restored from serialized data starts
        /// with no subscribers. Only the compare-and-swap loops in the event accessors update them.
        /// </summary>
        [NonSerialized]
        private FailureEventHandler eventingFailureDelegateHandlers;

        /// <summary>
        /// Lock object to serialize access when non-transacted and the component is in non-collected state.
        /// </summary>
        [NotNull]
        private readonly object _serialize;

        /// <summary>
        /// Gets the empty instance.
        /// </summary>
        /// <value>
        /// The empty instance.
        /// </value>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static SimulatedEasyDAClient Empty
        {
            // Builds a new client on every access, with none of the sample computers added.
            // Callers get independent instances, not a shared one.
            get
            {
                Contract.Ensures(Contract.Result<SimulatedEasyDAClient>() != null);

                return new SimulatedEasyDAClient();
            }
        }

        /// <summary>
        /// Gets the instance with some sample content.
        /// </summary>
        /// <value>
        /// The instance with some sample content.
        /// </value>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public static SimulatedEasyDAClient Sample
        {
            // Builds a new, fully populated client on every access, so changes made to one Sample
            // instance never show up in another.
            get
            {
                Contract.Ensures(Contract.Result<SimulatedEasyDAClient>() != null);

                var result = new SimulatedEasyDAClient();

                var sampleLocations = new[]
                {
                    "SampleComputer1",
                    "SampleComputer2",
                    "SampleComputer3",
                    "SampleComputer4",
                    "SampleComputer5"
                };

                foreach (var location in sampleLocations)
                {
                    Contract.Assert(location != null);

                    var sampleComputer = CreateSampleComputer(location);
                    result.ComputerDictionary.AddNew(location, sampleComputer);
                    // SampleComputer1 also stands for the local machine. The same Computer object
                    // is also registered under the empty location and under "localhost". Those
                    // three keys therefore lead to one shared object, which gives seven dictionary
                    // entries for five computers.
                    if (location == "SampleComputer1")
                    {
                        result.ComputerDictionary.AddNew("", sampleComputer);
                        result.ComputerDictionary.AddNew("localhost", sampleComputer);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Creates and returns a sample DA server branch.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static DAServerBranch CreateSampleBranch([NotNull] string name)
        {
            Contract.Requires<ArgumentNullException>(name != null, "name");
            Contract.Ensures(Contract.Result<DAServerBranch>() != null);

            // The branch holds five leaves and no sub-branches, so browsing into it stops one
            // level down. BrowseNodes reports hasChildren true for it because its Nodes count is
            // five.
            var sampleBranch = new DAServerBranch(name);
            sampleBranch.Nodes.Add(new DAServerLeaf("SampleItem1"));
            sampleBranch.Nodes.Add(new DAServerLeaf("SampleItem2"));
            sampleBranch.Nodes.Add(new DAServerLeaf("SampleItem3"));
            sampleBranch.Nodes.Add(new DAServerLeaf("SampleItem4"));
            sampleBranch.Nodes.Add(new DAServerLeaf("SampleItem5"));
            return sampleBranch;
        }

        /// <summary>
        /// Creates and returns a sample DA component.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static DAComponent CreateSampleComponent()
        {
            Contract.Ensures(Contract.Result<DAComponent>() != null);

            // This component is the root of one server's address space. It holds five leaves
            // directly, plus five branches of five leaves each, so each server exposes 30 leaves
            // and 5 branches. Each call builds a fresh tree, so servers never share nodes.
            var sampleComponent = new DAComponent();
            sampleComponent.Nodes.Add(new DAServerLeaf("SampleItem1"));
            sampleComponent.Nodes.Add(new DAServerLeaf("SampleItem2"));
            sampleComponent.Nodes.Add(new DAServerLeaf("SampleItem3"));
            sampleComponent.Nodes.Add(new DAServerLeaf("SampleItem4"));
            sampleComponent.Nodes.Add(new DAServerLeaf("SampleItem5"));
            sampleComponent.Nodes.Add(CreateSampleBranch("SampleBranch1"));
            sampleComponent.Nodes.Add(CreateSampleBranch("SampleBranch2"));
            sampleComponent.Nodes.Add(CreateSampleBranch("SampleBranch3"));
            sampleComponent.Nodes.Add(CreateSampleBranch("SampleBranch4"));
            sampleComponent.Nodes.Add(CreateSampleBranch("SampleBranch5"));
            return sampleComponent;
        }

        /// <summary>
        /// Creates and returns a sample computer object.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static Computer CreateSampleComputer([NotNull] string location)
        {
            Contract.Requires<ArgumentNullException>(location != null, "location");
            Contract.Ensures(Contract.Result<Computer>() != null);

            var result = new Computer();

            // All five sample servers of this computer share this one categories object, which
            // declares DA 1.0, 2.0 and 3.0.
            var serverCategories = new ServerCategories { OpcDataAccess10 = true, OpcDataAccess20 = true, OpcDataAccess30 = true};
            var serverElements = new[]
            {
                new ServerElement(location, new Guid("{57ED2C7E-3474-47E7-B1FE-4D8C5E942613}"), "Acme.SimulatedDAServer1", "", "Simulated OPC-DA Server 1", "Acme", serverCategories, "opcda"),
                new ServerElement(location, new Guid("{59897EAA-0683-474F-8C4C-F9357AB7FE42}"), "Acme.SimulatedDAServer2", "", "Simulated OPC-DA Server 2", "Acme", serverCategories, "opcda"),
                new ServerElement(location, new Guid("{8EE5D292-9078-49FC-A0B9-15C683F1E7BC}"), "Acme.SimulatedDAServer3", "", "Simulated OPC-DA Server 3", "Acme", serverCategories, "opcda"),
                new ServerElement(location, new Guid("{28F807A5-0F83-47DF-8450-7AF0F7F71EFD}"), "Acme.SimulatedDAServer4", "", "Simulated OPC-DA Server 4", "Acme", serverCategories, "opcda"),
                new ServerElement(location, new Guid("{BBE7FC0D-C8A2-4EC9-9E81-941E1023CA86}"), "Acme.SimulatedDAServer5", "", "Simulated OPC-DA Server 5", "Acme", serverCategories, "opcda"),
            };
            // Every ServerElement carries the computer's location and a fixed CLSID. Only the
            // CLSID, ProgID and description differ between the five.
            result.ServerElements.AddRange(serverElements);

            foreach (var serverElement in serverElements)
            {
                Contract.Assume(serverElement != null);

                // Each server gets its own node tree, keyed by its CLSID. This dictionary is where
                // the server's address space lives for browsing.
                result.DAComponentDictionary.AddNew(serverElement.Clsid, CreateSampleComponent());
            }

            return result;
        }

        /// <summary>
        /// Delegates to object.Equals. The same reference, or two nulls, gives true. Exactly one
        /// null gives false. Otherwise the virtual Equals(object) of left decides.
        /// </summary>
        public static bool operator ==([CanBeNull] SimulatedEasyDAClient left, [CanBeNull] SimulatedEasyDAClient right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=([CanBeNull] SimulatedEasyDAClient left, [CanBeNull] SimulatedEasyDAClient right)
        {
            return !object.Equals(left, right);
        }

        /// <summary>
        /// Returns one range that starts at HandleOffset and spans int.MaxValue/8 values.
        /// 2147483647/8 truncates to 268435455, so the upper bound is -792720296 + 268435455 =
        /// -524284841, and the addition cannot overflow. A new array is built on every access.
        /// </summary>
        [NotNull]
        private static IEnumerable<Int32Range> DefaultHandleRanges
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<Int32Range>>() != null);

                return
                    new[]
                    {
                        Int32Range.Create(HandleOffset, HandleOffset + int.MaxValue/8),
                    };
            }
        }

        /// <summary>
        /// Decides whether a child node appears in a BrowseNodes result. None hides every node, All
        /// keeps every node, OnlyBranches keeps branches, and OnlyItems and OnlyLeaves both keep
        /// leaves. Any filter value outside these cases hides the node. For a sample branch of five
        /// leaves, OnlyBranches therefore yields an empty result.
        /// </summary>
        private static bool FilterNode([NotNull] INode node, [NotNull] DABrowseParameters browseParameters)
        {
            Contract.Requires<ArgumentNullException>(node != null, "node");
            Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");

            // filter the node
            switch (browseParameters.BrowseFilter)
            {
                case DABrowseFilter.None:
                    return false;
                case DABrowseFilter.All:
                    return true;
                case DABrowseFilter.OnlyBranches:
                    return node.IsBranch;
                case DABrowseFilter.OnlyItems:
                case DABrowseFilter.OnlyLeaves:
                    return node.IsLeaf;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Item IDs are exactly the node IDs that MakeNodeId builds from the browse path. An item
        /// found by browsing therefore carries an ID derived from its full path of names.
        /// </summary>
        [NotNull]
        private static string MakeItemId([NotNull] BrowsePath browsePath)
        {
            Contract.Requires<ArgumentNullException>(browsePath != null, "browsePath");
            Contract.Ensures(Contract.Result<string>() != null);

            return MakeNodeId(browsePath);
        }

        /// <summary>
        /// Returns this instance when asked for IEasyDAClient and hands every other service type to
        /// the base class. A container asking for the DA client interface thus finds this
        /// simulation.
        /// </summary>
        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, "serviceType");

            if (serviceType == typeof(IEasyDAClient))
                return this;
            else
                return base.GetService(serviceType);
        }

        /// <summary>
        /// Infrastructure. Gets the handle ranges allocated by this client.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
        public IEnumerable<Int32Range> HandleRanges
        {
            // Returns a fresh copy of the single default range on every call; nothing in this
            // class changes it.
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<Int32Range>>() != null);

                return DefaultHandleRanges;
            }
        }

        /// <summary>
        /// Gets the OPC technologies supported.
        /// </summary>
        [Description("Gets the OPC technologies supported.")]
        [DefaultValue(OpcTechnologies.OpcDataAccess1 | OpcTechnologies.OpcDataAccess2)]
        public OpcTechnologies SupportedTechnologies
        {
            // Only DA 1 and DA 2 are claimed. CheckServerDescriptor rejects any descriptor whose
            // Technology has neither flag, even though the sample server categories also list DA
            // 3.0.
            get { return OpcTechnologies.OpcDataAccess1 | OpcTechnologies.OpcDataAccess2; }
        }

        /// <summary>
        /// Reads under the _serialize lock, so the answer stays consistent with concurrent
        /// subscribe and unsubscribe calls. A handle counts as known from the moment
        /// SubscribeMultipleItems allocates it until UnsubscribeMultipleItems frees it.
        /// </summary>
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            bool result;
            lock (_serialize)
            {
                result = _handleManager.IsKnownHandle(handle);
            }
            return result;
        }

        /// <summary>
        /// No value is ever read. Each argument gets one DAVtqResult at the same index, holding the
        /// argument's State, a NotImplementedException and error code -1. Callers can still match
        /// results to requests by position or by State. An empty input array gives an empty result.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<DAVtqResult[]>() != null);
            Contract.Ensures((Contract.Result<DAVtqResult[]>() == null) || (Contract.Result<DAVtqResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<DAVtqResult[]>(), result => result != null));

            // prepare the result
            int argumentsLength = argumentsArray.Length;
            var resultArray = new DAVtqResult[argumentsLength];
            for (int i = 0; i < argumentsLength; i++)
            {
                var arguments = argumentsArray[i];
                Contract.Assume(arguments != null);

                resultArray[i] = new DAVtqResult(arguments.State, new NotImplementedException(), -1);
            }

            return resultArray;
        }

        /// <summary>
        /// Same pattern as ReadMultipleItems, but it produces ValueResult entries: one failed
        /// result per argument, in input order, each carrying the caller's State.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<ValueResult[]>() != null);
            Contract.Ensures((Contract.Result<ValueResult[]>() == null) || (Contract.Result<ValueResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<ValueResult[]>(), result => result != null));

            // prepare the result
            int argumentsLength = argumentsArray.Length;
            var resultArray = new ValueResult[argumentsLength];
            for (int i = 0; i < argumentsLength; i++)
            {
                var arguments = argumentsArray[i];
                Contract.Assume(arguments != null);

                resultArray[i] = new ValueResult(arguments.State, new NotImplementedException(), -1);
            }

            return resultArray;
        }

        /// <summary>
        /// Property values are never fetched. Each DAPropertyArguments gets a failed ValueResult at
        /// the matching index, with NotImplementedException and code -1.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<ValueResult[]>() != null);
            Contract.Ensures((Contract.Result<ValueResult[]>() == null) || (Contract.Result<ValueResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<ValueResult[]>(), result => result != null));

            // prepare the result
            int argumentsLength = argumentsArray.Length;
            var resultArray = new ValueResult[argumentsLength];
            for (int i = 0; i < argumentsLength; i++)
            {
                var arguments = argumentsArray[i];
                Contract.Assume(arguments != null);

                resultArray[i] = new ValueResult(arguments.State, new NotImplementedException(), -1);
            }

            return resultArray;
        }

        /// <summary>
        /// Nothing is written. Every argument produces a failed OperationResult with its State, a
        /// NotImplementedException and error code -1, in the same order as the input.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<OperationResult[]>() != null);
            Contract.Ensures((Contract.Result<OperationResult[]>() == null) || (Contract.Result<OperationResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<OperationResult[]>(), result => result != null));

            // prepare the result
            int argumentsLength = argumentsArray.Length;
            var resultArray = new OperationResult[argumentsLength];
            for (int i = 0; i < argumentsLength; i++)
            {
                var arguments = argumentsArray[i];
                Contract.Assume(arguments != null);

                resultArray[i] = new OperationResult(arguments.State, new NotImplementedException(), -1);
            }

            return resultArray;
        }

        /// <summary>
        /// Gives the same per-argument failure as WriteMultipleItems, for value-only writes. The
        /// result length always equals the input length.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");
            Contract.Ensures(Contract.Result<OperationResult[]>() != null);
            Contract.Ensures((Contract.Result<OperationResult[]>() == null) || (Contract.Result<OperationResult[]>().Length == argumentsArray.Length));
            Contract.Ensures(Contract.ForAll(Contract.Result<OperationResult[]>(), result => result != null));

            // prepare the result
            int argumentsLength = argumentsArray.Length;
            var resultArray = new OperationResult[argumentsLength];
            for (int i = 0; i < argumentsLength; i++)
            {
                var arguments = argumentsArray[i];
                Contract.Assume(arguments != null);

                resultArray[i] = new OperationResult(arguments.State, new NotImplementedException(), -1);
            }

            return resultArray;
        }

        /// <summary>
        /// Finds the computer for the location through GetComputer, and CheckException handles a
        /// failed lookup. It then keeps only the server elements whose Technology shares at least
        /// one flag with the requested technologies. A request with no flags set matches nothing,
        /// because every AND result is zero.
        /// </summary>
        public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
        {
            Contract.Requires<ArgumentNullException>(location != null, "location");
            Contract.Ensures(Contract.Result<ServerElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<ServerElementCollection>(), element => element != null));

            Computer computer;
            CheckException(GetComputer(location, out computer));
            Contract.Assume(computer != null);

            var result = new ServerElementCollection();
            result.AddRange(computer.ServerElements.Where(element => (element.Technology & technologies) != 0));

            return result;
        }

        /// <summary>
        /// Resolves the parent node in the server's tree and hands a failure to CheckException when
        /// the node is not a branch or has no browse path. It then lists the parent's direct
        /// children that pass FilterNode, in the branch's own order. Each child's browse path is
        /// the parent path extended by the child's name, its item ID comes from that path, and its
        /// access path is empty.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public DANodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor, DABrowseParameters browseParameters)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
            Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");
            Contract.Ensures(Contract.Result<DANodeElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DANodeElementCollection>(), element => element != null));

            // get the node
            Node parentNode;
            CheckException(GetNode(serverDescriptor, parentNodeDescriptor, out parentNode));
            Contract.Assert(parentNode != null);

            // check node type
            if (!parentNode.IsBranch)
                CheckException(CreateException(Resource1.SimulatedEasyDAClient_BrowseNodes_ParentNotABranch));

            // check node path
            var parentBrowsePath = parentNodeDescriptor.BrowsePath;
            // Every child path is built from the parent's BrowsePath, so without one no child path
            // or item ID could be formed.
            if (parentBrowsePath == null)
                CheckException(new NotImplementedException(Resource1.SimulatedEasyDAClient_BrowseNodes_NoParentBrowsePath));

            // branch the node
            var daServerBranch = (DAServerBranch)parentNode;

            // enumerate nodes
            var result = new DANodeElementCollection();
            foreach (var node in daServerBranch.Nodes)
            {
                Contract.Assert(node != null);

                // filter the node
                if (FilterNode(node, browseParameters))
                {
                    // iterate
                    string name = node.Name;

                    var browsePath = new BrowsePath(parentBrowsePath, name);
                    string itemId = MakeItemId(browsePath);
                    bool hasChildren = false;
                    // Leaves always report hasChildren false. A branch reports true only when its
                    // Nodes collection is non-empty.
                    if (node.IsBranch)
                        hasChildren = ((DAServerBranch)node).Nodes.Count != 0;
                    var element = new DANodeElement(
                        name, browsePath, "", itemId, node.IsBranch, node.IsLeaf, hasChildren);

                    result.Add(element);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks only the server descriptor; the node descriptor is not consulted. Every node of
        /// an accepted server therefore gets the same five fixed access path names.
        /// </summary>
        public string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Ensures(Contract.Result<string[]>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<string[]>(), element => element != null));

            CheckException(CheckServerDescriptor(serverDescriptor));

            var result = new[] { "AccessPath1", "AccessPath2", "AccessPath3", "AccessPath4", "AccessPath5" };

            return result;
        }

        /// <summary>
        /// Runs the same server check as BrowseAccessPaths, then returns five fixed property
        /// elements whatever node is named. They have IDs 10001 to 10005, each typed VarTypes.I2,
        /// with a numbered description and an empty final string.
        /// </summary>
        public DAPropertyElementCollection BrowseProperties(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
            Contract.Requires<ArgumentNullException>(nodeDescriptor != null, "nodeDescriptor");
            Contract.Ensures(Contract.Result<DAPropertyElementCollection>() != null);
            Contract.Ensures(Contract.ForAll(Contract.Result<DAPropertyElementCollection>(), element => element != null));

            CheckException(CheckServerDescriptor(serverDescriptor));

            var result = new DAPropertyElementCollection();
            result.Add(new DAPropertyElement((DAPropertyId)10001, VarTypes.I2, @"Description 1", @""));
            result.Add(new DAPropertyElement((DAPropertyId)10002, VarTypes.I2, @"Description 2", @""));
            result.Add(new DAPropertyElement((DAPropertyId)10003, VarTypes.I2, @"Description 3", @""));
            result.Add(new DAPropertyElement((DAPropertyId)10004, VarTypes.I2, @"Description 4", @""));
            result.Add(new DAPropertyElement((DAPropertyId)10005, VarTypes.I2, @"Description 5", @""));

            return result;
        }

        /// <summary>
        /// Allocates one handle per argument under the _serialize lock and returns them in input
        /// order, so handleArray[i] belongs to itemSubscriptionArgumentsArray[i]. Each subscription
        /// at once produces one notification that carries a NotImplementedException and error code
        /// -1 instead of a value. Notifications go first to the ItemChanged subscribers for all
        /// items, then to each item's own Callback. Both happen after the lock is released, so
        /// handlers run without holding _serialize.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            Contract.Requires<ArgumentNullException>(itemSubscriptionArgumentsArray != null, "itemSubscriptionArgumentsArray");
            Contract.Requires<ArgumentException>((itemSubscriptionArgumentsArray == null) || Contract.ForAll(itemSubscriptionArgumentsArray, elem => elem != null), "Null element in itemSubscriptionArgumentsArray.");
            Contract.Ensures((Contract.Result<int[]>() == null) || (Contract.Result<int[]>().Length == itemSubscriptionArgumentsArray.Length));
            Contract.Ensures(Contract.Result<int[]>() != null);

            var handleArray = new int[itemSubscriptionArgumentsArray.Length];
            var eventArgsArray = new EasyDAItemChangedEventArgs[itemSubscriptionArgumentsArray.Length];

            lock (_serialize)
            {
                // allocate handles
                int i = 0;

                foreach (var arguments in itemSubscriptionArgumentsArray)
                {
                    Contract.Assume(arguments != null);

                    // allocate a handle
                    int handle = _handleManager.AllocateHandle(arguments);
                    handleArray[i] = handle;

                    // fill the result record
                    var eventArgs = new EasyDAItemChangedEventArgs(arguments);
                    eventArgs.Exception = new NotImplementedException(@"The simulated OPC ""Classic"" client does not yet support subscriptions.");
                    eventArgs.ErrorCode = -1;
                    eventArgsArray[i] = eventArgs;
                    i++;
                }
            }

            // call the callbacks
            {
                // The field is read once into a local. A handler removed on another thread during
                // this loop cannot make the invocation see null, but it may still receive these
                // notifications.
                var localEventHandlers = itemChangedDelegateHandlers;
                if (localEventHandlers != null)
                    foreach (var eventArgs in eventArgsArray)
                    {
                        Contract.Assert(eventArgs != null);

                        RaiseItemChanged(localEventHandlers, eventArgs);
                    }
            }

            foreach (var eventArgs in eventArgsArray)
            {
                Contract.Assert(eventArgs != null);

                // call item-specific callback
                var localEventHandlers = eventArgs.Arguments.Callback;
                // Items without their own Callback get only the ItemChanged notification above;
                // items with one get both.
                if (localEventHandlers != null)
                    RaiseItemChanged(localEventHandlers, eventArgs);
            }

            return handleArray;
        }

        /// <summary>
        /// Only checks the handles. Under the lock, the first handle the handle manager does not
        /// know throws an ArgumentException that names the handle and its index. Known handles are
        /// left untouched, and no subscription state changes.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
        {
            Contract.Requires<ArgumentNullException>(argumentsArray != null, "argumentsArray");
            Contract.Requires<ArgumentException>((argumentsArray == null) || Contract.ForAll(argumentsArray, elem => elem != null), "Null element in argumentsArray.");

            lock (_serialize)
            {
                // Verify the handles - see whether they point to existing subscribed items
                for (int i = 0; i < argumentsArray.Length; i++)
                {
                    Contract.Assert(argumentsArray[i] != null);

                    int handle = argumentsArray[i].Handle;
                    if (!_handleManager.IsKnownHandle(handle))
                    {
                        // The validation procedures implemented in actual OPC servers are not this strict.
                        throw new ArgumentException(
                            string.Format(CultureInfo.CurrentCulture, @"Attempt to change an item subscription using an unknown handle {0} at index {1} in simulated OPC Data Access client.",
                                          handle, i));
                    }
                }
            }
        }

        /// <summary>
        /// Copies the handles into an array once, then checks every one before freeing any. An
        /// unknown handle anywhere throws ArgumentException and leaves all handles allocated. For
        /// example, with handles {h1, h2, 999}, where 999 was never returned, the exception names
        /// index 2 and h1 and h2 stay known.
        /// </summary>
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            Contract.Requires<ArgumentNullException>(handlesToUnsubscribe != null, "handlesToUnsubscribe");

            lock (_serialize)
            {
                int[] handlesArray = handlesToUnsubscribe.ToArray();

                // Verify the handles - see whether they point to existing subscribed items
                for (int i = 0; i < handlesArray.Length; i++)
                {
                    int handle = handlesArray[i];
                    if (!_handleManager.IsKnownHandle(handle))
                    {
                        // The validation procedures implemented in actual OPC servers are not this strict.
                        throw new ArgumentException(
                            string.Format(CultureInfo.CurrentCulture, @"Attempt to unsubscribe an item subscription using an unknown handle {0} at index {1} in simulated OPC Data Access client.",
                                          handle, i));
                    }
                }

                // Free the used handles - once they are verified
                foreach (int handle in handlesArray)
                    Contract.Assume(_handleManager.FreeHandle(handle));
            }
        }

        public void UnsubscribeAllItems()
        {
        }

        /// <summary>
        /// Checks the timeout through TimeoutUtilities, then always throws NotSupportedException.
        /// This client delivers notifications only through the event and per-item callbacks.
        /// </summary>
        public EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout)
        {
            Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            throw new NotSupportedException();
        }

        /// <summary>
        /// Like PullItemChanged, it rejects invalid timeouts first and then throws
        /// NotSupportedException in every case.
        /// </summary>
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int millisecondsTimeout)
        {
            Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

            throw new NotSupportedException();
        }

        /// <summary>
        /// Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        public event EasyDAItemChangedEventHandler ItemChanged
        {
            // Updates the field without a lock. The loop reads the current delegate, builds the
            // combined one, and stores it only if the field still holds what was read. If another
            // thread changed the field meanwhile, CompareExchange returns that newer value and the
            // loop retries, so no concurrent subscription is lost.
            add
            {
                EasyDAItemChangedEventHandler initialValue;
                EasyDAItemChangedEventHandler lastValue;
                do
                {
                    initialValue = itemChangedDelegateHandlers;
                    lastValue = (EasyDAItemChangedEventHandler)Delegate.Combine(initialValue, value);
                } while (Interlocked.CompareExchange<EasyDAItemChangedEventHandler>(ref itemChangedDelegateHandlers, lastValue, initialValue) != initialValue);
            }
            // Uses the same retry loop with Delegate.Remove. Removing a handler that was never
            // added leaves the delegate unchanged, and removing the last one sets the field to
            // null.
            remove
            {
                EasyDAItemChangedEventHandler initialValue;
                EasyDAItemChangedEventHandler lastValue;
                do
                {
                    initialValue = itemChangedDelegateHandlers;
                    lastValue = (EasyDAItemChangedEventHandler)Delegate.Remove(initialValue, value);
                } while (Interlocked.CompareExchange<EasyDAItemChangedEventHandler>(ref itemChangedDelegateHandlers, lastValue, initialValue) != initialValue);
            }
        }

        /// <summary>
        /// Raised when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        public event FailureEventHandler EventingFailure
        {
            // Uses the same compare-and-swap retry loop as ItemChanged, so concurrent adds to
            // EventingFailure are not lost.
            add
            {
                FailureEventHandler initialValue;
                FailureEventHandler lastValue;
                do
                {
                    initialValue = eventingFailureDelegateHandlers;
                    lastValue = (FailureEventHandler)Delegate.Combine(initialValue, value);
                } while (Interlocked.CompareExchange<FailureEventHandler>(ref eventingFailureDelegateHandlers, lastValue, initialValue) != initialValue);
            }
            remove
            {
                FailureEventHandler initialValue;
                FailureEventHandler lastValue;
                do
                {
                    initialValue = eventingFailureDelegateHandlers;
                    lastValue = (FailureEventHandler)Delegate.Remove(initialValue, value);
                } while (Interlocked.CompareExchange<FailureEventHandler>(ref eventingFailureDelegateHandlers, lastValue, initialValue) != initialValue);
            }
        }

        /// <summary>
        /// Adds no fields of its own to the comparison; equality is whatever the base class
        /// compares.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] SimulatedEasyDAClient other)
        {
            Contract.Requires<ArgumentNullException>(other != null, "other");
            return base.Equals(other);
        }

        /// <summary>
        /// Rejects null, accepts the same reference, and requires the exact same runtime type. A
        /// SimulatedEasyDAClient therefore never equals an instance of a derived class, even when
        /// the base data matches.
        /// </summary>
        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((SimulatedEasyDAClient)obj);
        }

        /// <summary>
        /// Follows the designer pattern of ShouldSerialize plus the property name. It returns true
        /// only when HandleRanges differs, element by element, from the default range, so the
        /// property is written only when it is not at its default.
        /// </summary>
        protected bool ShouldSerializeHandleRanges()
        {
            return !HandleRanges.SequenceEqual(DefaultHandleRanges);
        }

        /// <summary>
        /// Returns the problem as an exception object instead of throwing it, and returns null when
        /// the descriptor is acceptable; callers pass the result to CheckException. A null
        /// descriptor fails first. Otherwise the technology must share a flag with
        /// SupportedTechnologies: a descriptor whose only flag lies outside DA1|DA2 gives zero when
        /// ANDed and yields NotSupportedException.
        /// </summary>
        [CanBeNull]
        private Exception CheckServerDescriptor([NotNull] ServerDescriptor serverDescriptor)
        {
            Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");

            // check for null descriptor
            if (serverDescriptor.IsNull)
                return new ArgumentException("Server descriptor is a null descriptor.");

            {
                // check whether we support the requested server descriptor
                var technology = serverDescriptor.Technology;
                if ((technology & SupportedTechnologies) == 0)
                    return new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                        @"Technology ""{0}"" is not supported by the simulated OPC Data Access client.", technology));
            }

            // no problems
            return null;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void Construct()
        {
        }

        /// <summary>
        /// Adapts the event-specific delegate to the generic handler type that the base Raise
        /// takes, by passing its Invoke method. A null handler is passed on as null, never
        /// dereferenced.
        /// </summary>
        private void RaiseItemChanged([CanBeNull] EasyDAItemChangedEventHandler handler, [NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            Contract.Requires<ArgumentNullException>(eventArgs != null, "eventArgs");

            Raise(handler == null ? (NotifyingWidget.Handler<EasyDAItemChangedEventArgs>)null : handler.Invoke,
                  eventArgs);
        }

        /// <summary>
        /// Code Contracts invariants: the handle manager and the lock object must never be null,
        /// because every subscription and handle method relies on both.
        /// </summary>
        [ContractInvariantMethod]
        protected override void ObjectInvariant()
        {
            base.ObjectInvariant();
            Contract.Invariant(_handleManager != null);
            Contract.Invariant(_serialize != null);
        }
    }
}
