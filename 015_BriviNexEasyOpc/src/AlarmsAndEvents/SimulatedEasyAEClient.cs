namespace BriviNex.EasyOpc.AlarmsAndEvents
{
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.BaseLib.Identification;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

// Resources
using SR = BriviNex.EasyOpc.Resource1;

/// <summary>
/// Client object providing simulation of an OPC server, in place of
/// <see cref="EasyAEClient"/>.
/// </summary>
[System.ComponentModel.ToolboxItem(false)] // we never want this in the toolbox
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[InheritTesters(false)]
[InstancesAttribute(typeof(SimulatedEasyAEClient))]
[Designable]
// ReSharper disable PossiblyImpureMethodCallOnReadonlyVariable
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SerializableAttribute]
// "Microsoft Windows CE 5.0" platforms do not offer serialization, but we need this class to be constructible,
// so we temporarily override "CA2229 Implement serialization constructors" for it.
[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
[ComVisible(false)]
public class SimulatedEasyAEClient: SimulatedCommonClient,
    IEasyAEClient,
    IServiceProvider
{
    #region Constants

    // HandleOffset is set so it is easier to distinguish handles from this class and handles from the "DaAePlugin"
    // so that if (heaven forbid) somebody would call DaAePlugin with an AE handle, and it ends up in the simulation
    // code, it would not work anyway.
    private const int HandleOffset = -792720296;

    #endregion

    #region Fields

    [NotNull]
    private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager;

    [NotNull]
    private readonly object _serialize;

    #endregion

    #region Construction and Destruction

    /// <summary>
    /// Constructor.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    private void Construct()
    {
    }

    #endregion

    #region Private Overridables

    [NotNull]
    private static IEnumerable<Int32Range> DefaultHandleRanges
    {
        get
        {
            Contract.Ensures(Contract.Result<IEnumerable<BriviNex.BaseLib.Int32Range>>() != null);
            // An empty sequence here means the client claims no handle ranges.
            return Enumerable.Empty<Int32Range>();
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the handle ranges allocated by this client.
    /// </summary>
    [Description("Infrastructure. Gets the handle ranges allocated by this client.")]
    [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
    public IEnumerable<Int32Range> HandleRanges
    {
        get
        {
            Contract.Ensures(Contract.Result<IEnumerable<Int32Range>>() != null);
            return DefaultHandleRanges;
        }
    }

    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    [DefaultValue(OpcTechnologies.AlarmsAndEvents)]
    [Description("Gets the OPC technologies supported.")]
    public OpcTechnologies SupportedTechnologies
    {
        get { return OpcTechnologies.AlarmsAndEvents; }
    }

    /// <summary>
    /// Determines whether the <see cref="HandleRanges"/> property should be serialized.
    /// </summary>
    /// <returns>True if the handle ranges differ from the defaults; false otherwise.</returns>
    protected bool ShouldSerializeHandleRanges()
    {
        // HandleRanges always returns the default sequence, so this comparison is always false and
        // the property is never serialized.
        return !HandleRanges.SequenceEqual(DefaultHandleRanges);
    }

    #endregion

    #region Private Static Helper Methods

    /// <summary>
    /// Creates a sample condition element collection.
    /// </summary>
    /// <returns></returns>
    [NotNull]
    private static AEConditionElementCollection CreateSampleConditionElements()
    {
        Contract.Ensures(Contract.Result<AEConditionElementCollection>() != null);
        // All five conditions share this one subcondition array, so each condition lists the same
        // five subconditions.
        string[] subconditions = { "SimulatedSubcondition1", "SimulatedSubcondition2", "SimulatedSubcondition3", "SimulatedSubcondition4", "SimulatedSubcondition5" };
        var conditionElements = new BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEConditionElementCollection();
        conditionElements.Add(new AEConditionElement("SimulatedCondition1", subconditions));
        conditionElements.Add(new AEConditionElement("SimulatedCondition2", subconditions));
        conditionElements.Add(new AEConditionElement("SimulatedCondition3", subconditions));
        conditionElements.Add(new AEConditionElement("SimulatedCondition4", subconditions));
        conditionElements.Add(new AEConditionElement("SimulatedCondition5", subconditions));
        return conditionElements;
    }

    /// <summary>
    /// Filters a node according to AE browse parameters.
    /// </summary>
    /// <param name="node">Node to check.</param>
    /// <param name="browseParameters">Browsing parameters.</param>
    /// <returns>True if the <paramref name="node" /> should be included, false otherwise.</returns>
    private static bool FilterNode([NotNull] INode node, [NotNull] AEBrowseParameters browseParameters)
    {
        Contract.Requires<ArgumentNullException>(node != null, "node");
        Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");

        var filter = browseParameters.BrowseFilter;
        // The filter value alone decides inclusion; None and any unrecognised value exclude every
        // node, so a browse with such a filter returns an empty collection.
        switch (filter)
        {
            case AEBrowseFilter.None:
                return false;
            case AEBrowseFilter.All:
                return true;
            case AEBrowseFilter.Areas:
                // Areas are the branch nodes and sources the leaf nodes of the sample tree; All
                // returns both kinds.
                return node.IsBranch;
            case AEBrowseFilter.Sources:
                return node.IsLeaf;
            default:
                return false;
        }
    }

    /// <summary>
    /// Constructs an item ID for a node with the specified browse path.
    /// </summary>
    /// <param name="browsePath">Browse path.</param>
    /// <returns>The item ID.</returns>
    [NotNull]
    private static string MakeItemId([NotNull] BrowsePath browsePath)
    {
        Contract.Requires<ArgumentNullException>(browsePath != null, "browsePath");
        Contract.Ensures(Contract.Result<string>() != null);
        // The item ID is the node ID built from the browse path, so two nodes with the same path
        // always get the same item ID.
        var result = MakeNodeId(browsePath);
        return result;
    }

    #endregion

    #region "Internal Empty"

    /// <summary>
    /// Gets an empty-constructed instance with no additional information.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public static SimulatedEasyAEClient Empty
    {
        get
        {
            Contract.Ensures(Contract.Result<SimulatedEasyAEClient>() != null);
            // A new instance is returned on every read, so two reads of Empty are distinct objects
            // that may still compare equal through the base equality.
            var client = new SimulatedEasyAEClient();
            return client;
        }
    }

    #endregion

    #region Internal Sample

    /// <summary>
    /// Gets a sample-valued instance.
    /// </summary>
    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    public static SimulatedEasyAEClient Sample
    {
        get
        {
            Contract.Ensures(Contract.Result<SimulatedEasyAEClient>() != null);
            // Sample is also rebuilt on each read; changes made to one returned client do not
            // affect the next.
            var client = new SimulatedEasyAEClient();

            // Five computers are created, each with five servers, and each server with five
            // sources and five areas of five sources.
            foreach (var location in new[] { "SampleComputer1", "SampleComputer2", "SampleComputer3", "SampleComputer4", "SampleComputer5" })
            {
                Contract.Assert(location != null);
                var computer = CreateSampleComputer(location);

                // The first sample computer is also registered under the empty string and
                // "localhost", so local-computer lookups resolve to the same instance rather than
                // a separate copy; all three keys share one Computer object.
                client.ComputerDictionary.AddNew(location, computer);
                if (location == "SampleComputer1")
                {
                    // Empty location denotes the local computer in BrowseServers, so this key lets
                    // a caller pass String.Empty and still find sample servers.
                    client.ComputerDictionary.AddNew(String.Empty, computer);
                    client.ComputerDictionary.AddNew("localhost", computer);
                }
            }

            return client;
        }
    }

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private static AEServerArea CreateSampleArea([NotNull] string name)
    {
        Contract.Requires<ArgumentNullException>(name != null, "name");
        Contract.Ensures(Contract.Result<AEServerArea>() != null);

        var area = new AEServerArea(name);
        area.Nodes.Add(new AEServerSource("SampleSource1"));
        area.Nodes.Add(new AEServerSource("SampleSource2"));
        area.Nodes.Add(new AEServerSource("SampleSource3"));
        area.Nodes.Add(new AEServerSource("SampleSource4"));
        area.Nodes.Add(new AEServerSource("SampleSource5"));
        return area;
    }

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private static AEComponent CreateSampleComponent()
    {
        Contract.Ensures(Contract.Result<AEComponent>() != null);
        var component = new AEComponent();
        component.Nodes.Add(new AEServerSource("SampleSource1"));
        component.Nodes.Add(new AEServerSource("SampleSource2"));
        component.Nodes.Add(new AEServerSource("SampleSource3"));
        component.Nodes.Add(new AEServerSource("SampleSource4"));
        component.Nodes.Add(new AEServerSource("SampleSource5"));
        component.Nodes.Add(CreateSampleArea("SampleArea1"));
        component.Nodes.Add(CreateSampleArea("SampleArea2"));
        component.Nodes.Add(CreateSampleArea("SampleArea3"));
        component.Nodes.Add(CreateSampleArea("SampleArea4"));
        component.Nodes.Add(CreateSampleArea("SampleArea5"));
        return component;
    }

    [NotNull]
    [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
    private static Computer CreateSampleComputer([NotNull] string location)
    {
        Contract.Requires<ArgumentNullException>(location != null, "location");
        Contract.Ensures(Contract.Result<Computer>() != null);

        // ReSharper disable AssignNullToNotNullAttribute
        var computer = new Computer();
        // Only the A&E 1.0 category is set, so every sample server reports the same capabilities
        // regardless of which server is picked.
        var categories = new ServerCategories { OpcAlarmsAndEvents10 = true, };
        ServerElement[] serverElements =
        {
            new ServerElement(location, new Guid("{738E3DFA-8BE9-4B21-A71F-CC3C71EFC60B}"), "Acme.SimulatedAEServer1", "", "Simulated OPC-A&E Server 1", "Acme", categories, "opcae"),
            new ServerElement(location, new Guid("{CE03000A-A834-481F-800D-DFF3FCF99030}"), "Acme.SimulatedAEServer2", "", "Simulated OPC-A&E Server 2", "Acme", categories, "opcae"),
            new ServerElement(location, new Guid("{1331B0C6-71AC-4DDC-92D7-385001C6FA17}"), "Acme.SimulatedAEServer3", "", "Simulated OPC-A&E Server 3", "Acme", categories, "opcae"),
            new ServerElement(location, new Guid("{65F7E29D-E03D-4669-9177-0F781C1EAA96}"), "Acme.SimulatedAEServer4", "", "Simulated OPC-A&E Server 4", "Acme", categories, "opcae"),
            new ServerElement(location, new Guid("{C9E91FE9-4932-4FEC-8D9B-D7FC9F8C92CA}"), "Acme.SimulatedAEServer5", "", "Simulated OPC-A&E Server 5", "Acme", categories, "opcae")
        };

        computer.ServerElements.AddRange(serverElements);

        foreach (var serverElement in serverElements)
        {
            Contract.Assume(serverElement != null);
            // Each server's CLSID keys its own freshly built component, so the five servers on a
            // computer do not share one node tree; adding to one area never shows up under another
            // server.
            computer.AEComponentDictionary.AddNew(serverElement.Clsid, CreateSampleComponent());
        }
        // ReSharper restore AssignNullToNotNullAttribute

        return computer;
    }

    #endregion

    #region IEasyAEClient Members

    /// <summary>
    /// Gets a value indicating wheter the specified <paramref name="handle" /> is in the known event subscription handle range.
    /// </summary>
    /// <param name="handle">The handle.</param>
    /// <returns>True, if the specified <paramref name="handle" /> is in the known event subscription handle range; false otherwise.</returns>
    public bool IsKnownEventSubscriptionHandle(int handle)
    {
        // Handle checks are serialized on the shared lock object so they see a consistent handle
        // manager state when called from several threads.
        lock (_serialize)
        {
            var result = _handleManager.IsKnownHandle(handle);
            return result;
        }
    }

    /// <summary>
    /// Gets the condition state information on the specified condition.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server.</param>
    /// <param name="sourceDescriptor">The descriptor of the source of the condition.</param>
    /// <param name="conditionName">Name of the condition.</param>
    /// <param name="attributes">The attributes to get the condition state information on.</param>
    /// <returns>The condition state information. The <see cref="AEConditionState.Names" /> collection holds the subcondition
    /// name for each enabled/disabled subcondition item.</returns>
    public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, long[] attributes)
    {
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
        Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
        Contract.Requires<ArgumentNullException>(attributes != null, "attributes");
        throw new NotImplementedException();
    }

    /// <summary>
    /// Acknowledges a condition.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server.</param>
    /// <param name="sourceDescriptor">The descriptor of the source of the condition.</param>
    /// <param name="conditionName">Name of the condition.</param>
    /// <param name="activeTime">Timestamp of when the condition became active, in UTC.</param>
    /// <param name="cookie">Event cookie assigned by the server in the notification event that was delivered to the client when the condition changed to the LOW state.</param>
    /// <param name="acknowledgerId">User identification of the person acknowledging the condition.</param>
    /// <param name="comment">Comment entered by the operator to put in the event log.</param>
    public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor, string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(sourceDescriptor != null, "sourceDescriptor");
        Contract.Requires<ArgumentNullException>(conditionName != null, "conditionName");
        Contract.Requires<ArgumentException>(activeTime.Kind == DateTimeKind.Utc, "The arguments activeTime must be in UTC.");
        Contract.Requires<ArgumentNullException>(acknowledgerId != null, "acknowledgerId");
        Contract.Requires<ArgumentNullException>(comment != null, "comment");
        throw new NotImplementedException();
    }

    /// <summary>
    /// Gets the list of available OPC servers at the specified location that match specified criteria.
    /// </summary>
    /// <param name="location">The location, which is the network name of a computer, or a machine name that can be resolved
    /// to a network name, or the empty string for local computer.</param>
    /// <param name="technologies">The OPC technologies to view.</param>
    /// <returns>The array of entries corresponding to available OPC servers.</returns>
    public ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        Contract.Requires<ArgumentNullException>(location != null, "location");
        Contract.Ensures(Contract.Result<ServerElementCollection>() != null);
        Contract.Ensures(Contract.ForAll(Contract.Result<ServerElementCollection>(), element => element != null));

        Computer computer;
        // GetComputer reports an unknown location as an exception object rather than throwing, and
        // CheckException turns it into a throw, so computer is only used after a successful
        // lookup.
        CheckException(GetComputer(location, out computer));
        Contract.Assume(computer != null);

        // Matching OPC technology
        var result = new ServerElementCollection();
        // Keeps a server when any of its technology flags overlaps the requested set; with
        // technologies of zero nothing overlaps and the result is an empty collection, not an
        // error.
        result.AddRange(computer.ServerElements.Where(element => (element.Technology & technologies) != 0));
        return result;
    }

    /// <summary>
    /// Browses child nodes of the address space of the specified OPC-A&E server.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server.</param>
    /// <param name="parentNodeDescriptor">Node descriptor of the node whose child nodes will be retrieved.
    /// Specify the default (empty) value for area space level. The highest qualified level is determined
    /// by parent/child connectivity.
    /// </param>
    /// <param name="browseParameters">Browse parameters.</param>
    /// <returns>The collection holding the child nodes of the node.</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor, AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
    {
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(parentNodeDescriptor != null, "parentNodeDescriptor");
        Contract.Requires<ArgumentNullException>(browseParameters != null, "browseParameters");
        Contract.Ensures(Contract.Result<BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AENodeElementCollection>() != null);

        Node parentNode;
        CheckException(GetNode(serverDescriptor, parentNodeDescriptor, out parentNode));

        Contract.Assert(parentNode != null);
        // Only areas may be browsed into; a source node has no children, and the cast on the loop
        // below relies on this check having thrown for non-branches.
        if (!parentNode.IsBranch)
        {
            CheckException(CreateException(SR.SimulatedEasyAEClient_BrowseNodes_ParentNotAnArea));
        }

        var parentBrowsePath = parentNodeDescriptor.BrowsePath;
        // A descriptor without a browse path cannot be extended into child paths, so the browse
        // stops here instead of producing elements with incomplete paths.
        if (parentBrowsePath == null)
        {
            CheckException(new NotImplementedException(SR.SimulatedEasyAEClient_BrowseNodes_NoParentBrowsePath));
        }

        var result = new AENodeElementCollection();
        // The cast holds only because branch nodes in the sample tree are AEServerArea instances;
        // the component root is an AEComponent, so it must also derive from AEServerArea for a
        // root-level browse to work.
        foreach (var node in ((AEServerArea)parentNode).Nodes)
        {
            Contract.Assert(node != null);

            if (FilterNode(node, browseParameters))
            {
                var name = node.Name;
                // Each child path is the parent path plus the node name, for example a parent path
                // of SampleArea1 and the node SampleSource2 give the path SampleArea1 then
                // SampleSource2.
                var browsePath = new BrowsePath(parentBrowsePath, name);
                var itemId = MakeItemId(browsePath);

                var hasChildren = false;
                // Sources are leaves and never have children; for an area the flag is true only
                // when its node list is non-empty, so an empty area is reported as a branch
                // without children.
                if (node.IsBranch)
                {
                    hasChildren = ((AEServerArea) node).Nodes.Count != 0;
                }

                var element = new AENodeElement(name, browsePath, itemId, node.IsBranch, node.IsLeaf, hasChildren);
                result.Add(element);
            }
        }

        return result;
    }

    /// <summary>
    /// Queries table of known event categories.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server.</param>
    /// <param name="eventTypes">Event types to query. If the server is 2.05a conformant, this must specify one of the event types. If the server is 2.0 conformant, the value is ignored.</param>
    /// <returns>The collection of <see cref="AECategoryElement" /> items.</returns>
    /// <exception cref="BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ResultException">Result from calling the <c>IOPCEventServer::QueryEventCategories</c> method does not indicate success.</exception>
    /// <exception cref="BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComException">COM exception has occurred.</exception>
    /// <exception cref="SystemException">Remote .NET exception has occurred.</exception>
    /// <exception cref="BriviNex.EasyOpc.UnavailableException">The server is not available or community component is not installed.</exception>
    public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(eventTypes != null, "eventTypes");
        Contract.Ensures(Contract.Result<AECategoryElementCollection>() != null);

        // A new condition collection is built on every call, and all five categories below share
        // it and the attribute collection; the output does not depend on the server or event types
        // passed in.
        var conditionElements = CreateSampleConditionElements();

        var attributeElements = new AEAttributeElementCollection();
        // Attribute IDs run 1 to 5 and are all typed as two-byte integers, so a caller can rely on
        // fixed IDs when matching attributes to categories.
        attributeElements.Add(new AEAttributeElement(1, VarTypes.I2, "Simulated Attribute 1"));
        attributeElements.Add(new AEAttributeElement(2, VarTypes.I2, "Simulated Attribute 2"));
        attributeElements.Add(new AEAttributeElement(3, VarTypes.I2, "Simulated Attribute 3"));
        attributeElements.Add(new AEAttributeElement(4, VarTypes.I2, "Simulated Attribute 4"));
        attributeElements.Add(new AEAttributeElement(5, VarTypes.I2, "Simulated Attribute 5"));

        var result = new AECategoryElementCollection();
        result.Add(new AECategoryElement(1, "Simulated Category 1", conditionElements, attributeElements));
        result.Add(new AECategoryElement(2, "Simulated Category 2", conditionElements, attributeElements));
        result.Add(new AECategoryElement(3, "Simulated Category 3", conditionElements, attributeElements));
        result.Add(new AECategoryElement(4, "Simulated Category 4", conditionElements, attributeElements));
        result.Add(new AECategoryElement(5, "Simulated Category 5", conditionElements, attributeElements));

        return result;
    }

    /// <summary>
    /// Gets the list of source conditions available on the specified source node.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server.</param>
    /// <param name="sourceNodeDescriptor">Descriptor of the source node.</param>
    /// <returns>Array of <see cref="AEConditionElement" />.</returns>
    /// <exception cref="BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ResultException">Result from calling the <c>IOPCEventAreaBrowser::GetQualifiedSourceName</c>, <c>IOPCEventAreaBrowser::ChangeBrowsePosition</c> or <c>IOPCEventServer::QueryConditionNames</c> method does not indicate success.</exception>
    /// <exception cref="BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComException">COM exception has occurred.</exception>
    /// <exception cref="SystemException">Remote .NET exception has occurred.</exception>
    /// <exception cref="BriviNex.EasyOpc.UnavailableException">The server is not available or community component is not installed.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(sourceNodeDescriptor != null, "sourceNodeDescriptor");
        // The first part of this condition is always true after the null check above, so it
        // effectively requires a qualified name on the source.
        Contract.Requires((sourceNodeDescriptor == null) || (sourceNodeDescriptor.QualifiedName != null));
        Contract.Ensures(Contract.Result<AEConditionElementCollection>() != null);

        // Every source returns the same five conditions; the descriptor is only checked for null
        // and a qualified name, not looked up.
        var conditionElements = CreateSampleConditionElements();

        return conditionElements;
    }

    /// <summary>
    /// Invokes the server's <c>Subscribe</c> method which will create an event subscription and a new subscription group.
    /// </summary>
    /// <param name="serverDescriptor">The descriptor of the server.</param>
    /// <param name="subscriptionParameters">Subscription parameters.</param>
    /// <param name="refreshWhenActive">Specifies whether the subscription refreshed after activation.</param>
    /// <param name="callback">Callback to be called after receiving the first subscription event.</param>
    /// <param name="state">State object to be passed to the callback.</param>
    /// <returns>Event subscription handle.</returns>
    public int SubscribeEvents(ServerDescriptor serverDescriptor, AESubscriptionParameters subscriptionParameters, bool refreshWhenActive, EasyAENotificationEventHandler callback, object state)
    {
        Contract.Requires<ArgumentNullException>(serverDescriptor != null, "serverDescriptor");
        Contract.Requires<ArgumentNullException>(subscriptionParameters != null, "subscriptionParameters");
        throw new NotImplementedException();
    }

    /// <summary>
    /// Changes event subscription by invoking the server's <c>ChangeState</c> and <c>SetFilter</c> methods
    /// in a manner best suitable for the particular server.
    /// </summary>
    /// <param name="handle">Event subscription handle.</param>
    /// <param name="notificationRate">Notification rate in seconds. If it is not possible
    /// to use the exact value specified, next larger available is chosen.
    /// If it is impossible to have notification rate this large, the largest possible one is used.</param>
    /// <param name="filter">Event filter to set.</param>
    /// <param name="active">Specifies if the subscription should be active.</param>
    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        // The notification rate is validated before the call fails as not implemented, so an
        // invalid rate is reported as out of range instead.
        Contract.Requires<ArgumentOutOfRangeException>(AEUtilities.IsValidNotificationRate(notificationRate), "notificationRate");
        Contract.Requires<ArgumentNullException>(filter != null, "filter");
        throw new NotImplementedException();
    }

    /// <summary>
    /// Invokes the server's <c>Refresh</c> method.
    /// </summary>
    /// <param name="handle">Event subscription handle.</param>
    public void RefreshEventSubscription(int handle)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Invokes the server's <c>Unsubscribe</c> method.
    /// </summary>
    /// <param name="handle">Event subscription handle.</param>
    public void UnsubscribeEvents(int handle)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Unsubscribes from all active event notification subscriptions.
    /// </summary>
    public void UnsubscribeAllEvents()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Pulls a notification; returns the first notification present in the notification queue, or returns
    /// null if the notification queue is empty.
    /// </summary>
    /// <param name="millisecondsTimeout">The total time, in milliseconds, within which the operation should finish, or
    /// <see cref="Timeout.Infinite" /> to wait indefinitely.</param>
    /// <returns>The notification.</returns>
    public EasyAENotificationEventArgs PullNotification(int millisecondsTimeout)
    {
        // The timeout is validated first, so an invalid timeout surfaces as an argument error
        // instead of the not-supported error.
        Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
        throw new NotSupportedException();
    }

    /// <summary>
    /// Pulls all notifications stored in the notification queue, in the order that they were delivered.
    /// </summary>
    /// <param name="millisecondsTimeout">The total time, in milliseconds, within which the operation should finish, or
    /// <see cref="Timeout.Infinite" /> to wait indefinitely.</param>
    /// <returns>Array of notifications.</returns>
    public EasyAENotificationEventArgs[] PullMultipleNotifications(int millisecondsTimeout)
    {
        // As with single pulls, timeout validation runs before the not-supported error.
        Contract.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
        throw new NotSupportedException();
    }

    // ReSharper disable EventNeverSubscribedTo.Global

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [field: NonSerialized]
    public event FailureEventHandler EventingFailure;

    /// <summary>
    /// Raised for every OPC event subscribed to by the SubscribeEvents method.
    /// This method can be called whether this is a refresh or standard
    /// event notification.
    /// </summary>
    [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeEvents")]
    [field: NonSerialized]
    public event EasyAENotificationEventHandler Notification;

    // ReSharper restore EventNeverSubscribedTo.Global

    #endregion

    #region Internal IServiceProvider FacilitiesMembers

    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">An object that specifies the type of service object to get.</param>
    /// <returns>A service object of type <paramref name="serviceType" />.-or- null if there is no service object of type <paramref name="serviceType" />.</returns>
    [CanBeNull]
    object IServiceProvider.GetService([NotNull] Type serviceType)
    {
        NoContract.RequiresNotNull(serviceType, "serviceType");
        // Requests for IEasyAEClient return this instance; any other service type falls back to
        // the base provider, which may return null.
        if (serviceType == typeof(IEasyAEClient)) return this;
        return base.GetService(serviceType);
    }

    #endregion

    #region Equality Support

    /// <summary>
    /// Determines whether the specified values are equal.
    /// </summary>
    /// <param name="left">The left object.</param>
    /// <param name="right">The right object.</param>
    public static bool operator ==([CanBeNull] SimulatedEasyAEClient left, [CanBeNull] SimulatedEasyAEClient right)
    {
        // Delegates to the static Object.Equals, which handles nulls on either side before
        // reaching the overridden equality.
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified values are not equal.
    /// </summary>
    /// <param name="left">The left object.</param>
    /// <param name="right">The right object.</param>
    public static bool operator !=([CanBeNull] SimulatedEasyAEClient left, [CanBeNull] SimulatedEasyAEClient right)
    {
        // Defined as the exact negation of the equality operator so the two operators can never
        // disagree.
        return !Equals(left, right);
    }

    /// <summary>
    /// Returns whether the two values are equal.
    /// </summary>
    /// <param name="other">The other value.</param>
    /// <returns>
    /// True if the values are equal; false otherwise.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
    protected bool Equals([NotNull] SimulatedEasyAEClient other)
    {
        Contract.Requires<ArgumentNullException>(other != null, "other");

        // Use the base class.
        return base.Equals(other);
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
    /// </summary>
    /// <param name="obj">The object to check.</param>
    /// <returns>True if the specified object is equal to this instance; otherwise, false.</returns>
    protected override bool Equals2(object obj)
    {
        // Null and objects of a different runtime type are never equal, so a derived client does
        // not equal a base-type instance even with equal state.
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        // The cast is safe because the type check above guarantees obj has exactly this runtime
        // type.
        return Equals((SimulatedEasyAEClient)obj);
    }

    #endregion

    #region Invariants

    [ContractInvariantMethod]
    private void ObjectInvariant()
    {
        // Both fields must be assigned in every constructor, since the handle check locks on one
        // and calls the other.
        Contract.Invariant(_handleManager != null);
        Contract.Invariant(_serialize != null);
    }

    #endregion
}
}
