/*
 * Simulates an OPC Alarms and Events client entirely in memory, with no server connection.
 * Computers are looked up by location in the inherited ComputerDictionary. Each computer carries
 * server elements and, keyed by each server's CLSID, a tree of areas and sources. Browsing
 * resolves a server descriptor to a computer, then a CLSID, then a component and node, and lists
 * the children that pass the browse filter. Category and condition queries return fixed sample
 * collections. Subscription arguments live in a handle manager that is only touched under a
 * private lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.NodeSpace;
using BriviNex.EasyOpc.OperationModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Threading.Utilities;

#pragma warning disable 1591 // disable warning "CS1591: Missing XML comment for publicly visible type or member ..."

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    /// <summary>
    /// The class builds on SimulatedCommonClient, which supplies the computer dictionary, the
    /// location and CLSID lookups, and the exception helpers used below. The Sample property fills
    /// that dictionary, while Empty leaves it as constructed.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InheritTesters(false)]
    [Instances(typeof(SimulatedEasyAEClient))]
    [Serializable]
    [ComVisible(false)]
    [DisplayName("Simulated Easy OPC-A&E Client")]
    [ToolboxItem(false)]
    public class SimulatedEasyAEClient : SimulatedCommonClient, IEasyAEClient, IServiceProvider, IValueEquatable
    {
        //
        // Constants
        //

        private const int HandleOffset = 256 * 1000 * 1000;


        //
        // Instance fields
        //

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _pullNotificationQueueCapacity;
        /// <summary>
        /// The handle manager maps subscription handles to their arguments and is constructed with
        /// HandleOffset (256 * 1000 * 1000 = 256,000,000); it is read or cleared only while holding
        /// _serialize.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly HandleManager<EasyAEEventsSubscriptionArguments> _handleManager =
            new HandleManager<EasyAEEventsSubscriptionArguments>(HandleOffset);
        /// <summary>
        /// This private lock object is shared by every member that touches _handleManager, so a
        /// lookup and a clear-all never run at the same time on different threads.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        #region Construction

        /// <summary>
        ///     Does nothing, but the protected constructor initializes events to their default (null) value,
        ///     mainly to allow serialization.
        /// </summary>
        public SimulatedEasyAEClient()
        {
            Construct();
        }

        /// <summary>
        ///     Constructor with a container whose lifetime the component will be associated with.
        /// </summary>
        /// <param name="container">
        ///     Container.
        /// </param>
        public SimulatedEasyAEClient([NotNull] IContainer container)
        {
            // The null check runs before Construct and container.Add, so a rejected call leaves
            // nothing registered in any container.
            Always.RequiresNotNull(container, nameof(container));

            Construct();
            // Registration happens after Construct, so the container only ever receives a fully
            // constructed instance and disposes it together with its other components.
            container.Add(this);
        }

        /// <summary>
        ///     Clone constructor.
        /// </summary>
        /// <param name="client">
        ///     An instance of object of this type, to be used as a source to clone (copy) the property values from.
        /// </param>
        public SimulatedEasyAEClient([NotNull] SimulatedEasyAEClient client)
            : base(Always.PassThroughNonNull(client, nameof(client)))
        {
            Construct();
        }

        #endregion


        //
        // Class methods
        //

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static SimulatedEasyAEClient Sample
        {
            // Each read of Sample builds a brand new client, so a caller can change the returned
            // dictionary without affecting later reads.
            get
            {
                var result = new SimulatedEasyAEClient();
                foreach (var location in new[] { "SampleComputer1", "SampleComputer2",
                    "SampleComputer3", "SampleComputer4", "SampleComputer5" })
                {
                    // Every location gets its own Computer with five server elements and five
                    // separate component trees.
                    var computer = CreateSampleComputer(location);
                    result.ComputerDictionary.AddNew(location, computer);
                    // Treat "SampleComputer1" in a special way - also add "" (local) and "localhost" entries.
                    if (location == "SampleComputer1")
                    {
                        // The same Computer object is also stored under "" and "localhost", so
                        // seven keys map to five computers, and a change made through any of
                        // SampleComputer1's three keys is seen through the other two.
                        result.ComputerDictionary.AddNew("", computer);
                        result.ComputerDictionary.AddNew("localhost", computer);
                    }
                }
                return result;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static SimulatedEasyAEClient Empty
        {
            get
            {
                // Like Sample, this returns a new instance on every read, but with no computers
                // added, so any location lookup on it finds nothing.
                return new SimulatedEasyAEClient();
            }
        }

        [ItemNotNull]
        [NotNull]
        private static AEConditionElementCollection CreateSampleConditionElements()
        {
            // One subcondition array is shared by all five conditions, so each condition lists the
            // same five subcondition names.
            var subconditionNames = new[] { "SimulatedSubcondition1", "SimulatedSubcondition2",
              "SimulatedSubcondition3", "SimulatedSubcondition4", "SimulatedSubcondition5" };
            return new AEConditionElementCollection()
            {
                new AEConditionElement("SimulatedCondition1", subconditionNames),
                new AEConditionElement("SimulatedCondition2", subconditionNames),
                new AEConditionElement("SimulatedCondition3", subconditionNames),
                new AEConditionElement("SimulatedCondition4", subconditionNames),
                new AEConditionElement("SimulatedCondition5", subconditionNames),
            };
        }

        [NotNull]
        private static AEServerArea CreateSampleArea([NotNull] string name)
        {
            // A sample area holds five leaf sources and no sub-areas, so the tree below an area is
            // exactly one level deep.
            var result = new AEServerArea(name);
            result.Nodes.Add(new AEServerSource("SampleSource1"));
            result.Nodes.Add(new AEServerSource("SampleSource2"));
            result.Nodes.Add(new AEServerSource("SampleSource3"));
            result.Nodes.Add(new AEServerSource("SampleSource4"));
            result.Nodes.Add(new AEServerSource("SampleSource5"));
            return result;
        }

        [NotNull]
        private static AEServerComponent CreateSampleServerComponent()
        {
            // The root holds five sources and five areas, each area holding five more sources,
            // giving 30 sources in all; names such as "SampleSource1" repeat under different
            // parents, so names are unique only within one parent.
            var root = new AEServerComponent()
            {
                Nodes =
                {
                    new AEServerSource("SampleSource1"),
                    new AEServerSource("SampleSource2"),
                    new AEServerSource("SampleSource3"),
                    new AEServerSource("SampleSource4"),
                    new AEServerSource("SampleSource5"),
                    CreateSampleArea("SampleArea1"),
                    CreateSampleArea("SampleArea2"),
                    CreateSampleArea("SampleArea3"),
                    CreateSampleArea("SampleArea4"),
                    CreateSampleArea("SampleArea5"),
                },
            };
            // A new tree is returned on every call, so no two servers share node objects.
            return root;
        }

        [NotNull]
        private static Computer CreateSampleComputer([ValueDomain(typeof(UncOrDnsComputerNameValueDomain)), NotNull] string location)
        {
            var result = new Computer();
            // Only the OPC A&E 1.0 category flag is set, and one instance is shared by all five
            // server elements of this computer.
            var serverCategories = new ServerCategories() { OpcAlarmsAndEvents10 = true };
            var serverElements = new [] {
                new ServerElement(location, new Guid("{738E3DFA-8BE9-4B21-A71F-CC3C71EFC60B}"), "Acme.SimulatedAEServer1", "", "Simulated OPC-A&E Server 1", "Acme", serverCategories, "opcae"),
                new ServerElement(location, new Guid("{CE03000A-A834-481F-800D-DFF3FCF99030}"), "Acme.SimulatedAEServer2", "", "Simulated OPC-A&E Server 2", "Acme", serverCategories, "opcae"),
                new ServerElement(location, new Guid("{1331B0C6-71AC-4DDC-92D7-385001C6FA17}"), "Acme.SimulatedAEServer3", "", "Simulated OPC-A&E Server 3", "Acme", serverCategories, "opcae"),
                new ServerElement(location, new Guid("{65F7E29D-E03D-4669-9177-0F781C1EAA96}"), "Acme.SimulatedAEServer4", "", "Simulated OPC-A&E Server 4", "Acme", serverCategories, "opcae"),
                new ServerElement(location, new Guid("{C9E91FE9-4932-4FEC-8D9B-D7FC9F8C92CA}"), "Acme.SimulatedAEServer5", "", "Simulated OPC-A&E Server 5", "Acme", serverCategories, "opcae"),
            };
            // The server elements are added first; GetComponent later searches this list to turn a
            // server program into a CLSID.
            result.ServerElements.AddRange(serverElements);
            foreach (var serverElement in serverElements)
            {
                // Components are keyed by the same Clsid values as the server elements above,
                // which is what lets GetComponent find the tree for a resolved CLSID.
                result.AEServerComponentDictionary.AddNew(serverElement.Clsid, CreateSampleServerComponent());
            }
            return result;
        }

        private static bool FilterNode([NotNull] INode node, [NotNull] AEBrowseParameters browseParameters)
        {
            // The filter decides per node: All accepts everything, Branch accepts only nodes whose
            // IsBranch is true (the areas), and Leaf accepts only IsLeaf nodes (the sources). None
            // and any value outside the listed cases reject every node, so BrowseNodes then
            // returns an empty collection.
            var filter = browseParameters.BrowseFilter;
            switch (filter)
            {
                case AEBrowseFilter.None:
                    return false;

                case AEBrowseFilter.All:
                    return true;

                case AEBrowseFilter.Branch:
                    return node.IsBranch;

                case AEBrowseFilter.Leaf:
                    return node.IsLeaf;

                default:
                    return false;
            }
        }

        [NotNull]
        private static string MakeItemId([NotNull] BrowsePath browsePath)
        {
            // Item IDs are produced by the same routine as node IDs, so a node browsed here gets
            // an item ID equal to its node ID for the same browse path.
            return MakeNodeId(browsePath);
        }

        #region IServiceProvider Members

        [CanBeNull]
        object IServiceProvider.GetService([NotNull] Type serviceType)
        {
            // Only an exact request for IEasyAEClient is answered with this instance; every other
            // service type, including the class's other interfaces, is passed to the base
            // provider.
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            if (serviceType == typeof(IEasyAEClient))
            {
                return this;
            }

            // Fall through.
            return base.GetService(serviceType);
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            // The copy is made through the clone constructor, which hands this instance to the
            // base clone constructor; Construct then runs on the new object as it does in the
            // other constructors.
            return DeepClone();
        }

        #endregion


        //
        // Instance properties
        //

        [PropertyBehavior(true)]
        public int PullNotificationQueueCapacity
        {
            get
            {
                return _pullNotificationQueueCapacity;
            }
            set
            {
                // Zero is accepted and negative values are rejected before the field changes, so a
                // failed set leaves the previous capacity in place.
                Always.Requires(value >= 0, nameof(value));

                _pullNotificationQueueCapacity = value;
            }
        }

        #region IEasyAEClient implementation

        [DefaultValue(OpcTechnologies.OpcAlarmsAndEvents)]
        [Description("Gets the OPC technologies supported.")]
        [DisplayName("Supported Technologies")]
        public OpcTechnologies SupportedTechnologies
        {
            get
            {
                // The returned constant matches the DefaultValue attribute, so designers treat the
                // property as being at its default and do not serialize it.
                return OpcTechnologies.OpcAlarmsAndEvents;
            }
        }

        #endregion


        //
        // Instance methods
        //

        #region IEasyAEClient implementation

        public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
        {
            lock (_serialize)
            {
                // The lookup runs under _serialize so it cannot interleave with
                // UnsubscribeAllEvents clearing the manager.
                return _handleManager.GetObject(handle);
            }
        }

        public bool IsKnownEventsSubscriptionHandle(int handle)
        {
            lock (_serialize)
            {
                // Takes the same lock as the argument lookup, so a handle cannot be cleared
                // between the check and its answer.
                return _handleManager.IsKnownHandle(handle);
            }
        }

        public AEConditionState GetConditionState(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, long[] attributes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            Always.RequiresNotNull(attributes, nameof(attributes));

            throw new NotImplementedException().SetErrorId("BriviNex.{DFA229FC}");
        }

        /// <exception cref="ArgumentNullException"> <paramref name="serverDescriptor"/> is <c>null</c>. </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="sourceDescriptor"/> is <c>null</c>. </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="conditionName"/> is <c>null</c>. </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="cookie"/> is not in an interval [0, 4 294 967 295].
        /// </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="acknowledgerId"/> is <c>null</c>. </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="comment"/> is <c>null</c>. </exception>
        /// <exception cref="OpcException">
        /// An error occurred while performing this OPC operation on a server.
        /// </exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(OpcException))]
        public void AcknowledgeCondition(ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
            string conditionName, DateTime activeTime, [ValueLimits(0L, 0xffffffffL)] long cookie,
            string acknowledgerId, string comment)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceDescriptor, nameof(sourceDescriptor));
            Always.RequiresNotNull(conditionName, nameof(conditionName));
            // Only the Kind flag is checked: a Local or Unspecified DateTime is rejected even when
            // it names the same instant as a valid UTC value.
            Always.Requires(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
            // Cookie range checking goes through the shared AE utility, which by the attribute
            // above covers 0 to 0xffffffff, the full unsigned 32-bit range held in a long.
            AEUtilities.ValidateCookie(cookie, nameof(cookie));
            Always.RequiresNotNull(acknowledgerId, nameof(acknowledgerId));
            Always.RequiresNotNull(comment, nameof(comment));

            throw new NotImplementedException().SetErrorId("BriviNex.{28A88371}");
        }

        /// <exception cref="ArgumentNullException"> <paramref name="location"/> is <c>null</c>. </exception>
        /// <exception cref="OpcException">
        /// An error occurred while performing this OPC operation on a server.
        /// </exception>
        public ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location,
            OpcTechnologies technologies)
        {
            Always.RequiresNotNull(location, nameof(location));
            // An unknown location comes back from GetComputer as an exception object, which is
            // handed to CheckException before computer is used.
            CheckException(GetComputer(location, out Computer computer));
            var result = new ServerElementCollection();
            // An element is kept when its Technology flags share at least one bit with the
            // requested flags. Passing OpcTechnologies with no bits set therefore selects nothing.
            // The result is a new collection in the computer's order, so changing it does not
            // alter the computer's list.
            result.AddRange(computer.ServerElements.Where(
                element => (element.Technology & technologies) != 0));
            return result;
        }

        /// <exception cref="ArgumentNullException"> <paramref name="serverDescriptor"/> is <c>null</c>. </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="parentNodeDescriptor"/> is <c>null</c>. </exception>
        /// <exception cref="ArgumentNullException"> <paramref name="browseParameters"/> is <c>null</c>. </exception>
        /// <exception cref="OpcException">
        /// An error occurred while performing this OPC operation on a server.
        /// </exception>
        public AENodeElementCollection BrowseNodes(ServerDescriptor serverDescriptor,
            AENodeDescriptor parentNodeDescriptor, AEBrowseParameters browseParameters)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(parentNodeDescriptor, nameof(parentNodeDescriptor));
            Always.RequiresNotNull(browseParameters, nameof(browseParameters));

            // Resolution runs location, then server program to CLSID, then component, then node
            // within that component's root; the first step that fails supplies the exception.
            CheckException(GetNode(serverDescriptor, parentNodeDescriptor, out Node parentNode));
            // The casts to AEServerArea below depend on this check, because only branch nodes are
            // treated as areas.
            if (!parentNode.IsBranch)
            {
                CheckException(CreateException("When browsing nodes in a simulated OPC-A&E client, the parent node is not an area.",
                    "BriviNex.{09181EC8}"));
            }
            var parentBrowsePath = parentNodeDescriptor.BrowsePath;
            // Child browse paths are built by extending the parent's path, so a parent that was
            // resolved some other way has no path to extend.
            if (parentBrowsePath == null)
            {
                CheckException(new NotImplementedException(
                    "The simulated OPC-A&E client does not support browsing nodes without a given parent browse path.")
                        .SetErrorId("BriviNex.{9EB33A19}"));
            }
            var result = new AENodeElementCollection();
            // Children are visited in their stored order, and the filter is applied to each one
            // individually.
            foreach (Node item in ((AEServerArea)parentNode).Nodes)
            {
                if (FilterNode(item, browseParameters))
                {
                    string itemName = item.Name;
                    // For example, browsing SampleArea2 with the Leaf filter yields five elements
                    // whose paths are SampleArea2's path extended by "SampleSource1" through
                    // "SampleSource5".
                    var browsePath = new BrowsePath(parentBrowsePath, itemName);
                    string itemId = MakeItemId(browsePath);
                    bool hasChildren = false;
                    if (item.IsBranch)
                    {
                        // HasChildren is true only for an area with at least one node; sources
                        // always report false, and sample areas always report true because each
                        // holds five sources.
                        hasChildren = ((AEServerArea)item).Nodes.Count > 0;
                    }
                    var element = new AENodeElement(itemName, browsePath, itemId, item.IsBranch,
                        item.IsLeaf, hasChildren);
                    result.Add(element);
                }
            }
            return result;
        }

        public AECategoryElementCollection QueryEventCategories(ServerDescriptor serverDescriptor,
            AEEventType eventTypes)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(eventTypes, nameof(eventTypes));

            // All five categories share this one condition collection and the attribute collection
            // below, so a change made through one category's elements is visible in all of them.
            var subconditionElements = CreateSampleConditionElements();

            var attributeElements = new AEAttributeElementCollection()
            {
                new AEAttributeElement(1, VarTypes.I2, "Simulated Attribute 1"),
                new AEAttributeElement(2, VarTypes.I2, "Simulated Attribute 2"),
                new AEAttributeElement(3, VarTypes.I2, "Simulated Attribute 3"),
                new AEAttributeElement(4, VarTypes.I2, "Simulated Attribute 4"),
                new AEAttributeElement(5, VarTypes.I2, "Simulated Attribute 5"),
            };


            // The same five categories, with IDs 1 to 5, are returned whatever server or event
            // types are passed; the server descriptor is only null-checked and never looked up.
            var result = new AECategoryElementCollection()
            {
                new AECategoryElement(1, "Simulated Category 1", subconditionElements, attributeElements),
                new AECategoryElement(2, "Simulated Category 2", subconditionElements, attributeElements),
                new AECategoryElement(3, "Simulated Category 3", subconditionElements, attributeElements),
                new AECategoryElement(4, "Simulated Category 4", subconditionElements, attributeElements),
                new AECategoryElement(5, "Simulated Category 5", subconditionElements, attributeElements),
            };
            return result;
        }

        public AEConditionElementCollection QuerySourceConditions(ServerDescriptor serverDescriptor,
            AENodeDescriptor sourceNodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
            Always.RequiresNotNull(sourceNodeDescriptor, nameof(sourceNodeDescriptor));
            // The qualified name must be present, yet the returned conditions do not depend on it:
            // every source gets the same five conditions, each with five subconditions, in a new
            // collection per call.
            Always.Requires(sourceNodeDescriptor.QualifiedName != null, "sourceNodeDescriptor.QualifiedName");

            return CreateSampleConditionElements();
        }

        public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
        {
            Always.RequiresNotNull(arguments, nameof(arguments));

            throw new NotImplementedException().SetErrorId("BriviNex.{50624414}");
        }

        public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
        {
            AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
            Always.RequiresNotNull(filter, nameof(filter));

            throw new NotImplementedException().SetErrorId("BriviNex.{F55AAC73}");
        }

        public void RefreshEventSubscription(int handle)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{D6645ADE}");
        }

        public void UnsubscribeEvents(int handle)
        {
            throw new NotImplementedException().SetErrorId("BriviNex.{F68B182E}");
        }

        public void UnsubscribeAllEvents()
        {
            // The clear-all runs under the same lock as the lookups, so a concurrent call to
            // GetEventsSubscriptionArguments or IsKnownEventsSubscriptionHandle sees the manager
            // either before or after the clear.
            lock (_serialize)
            {
                _handleManager.FreeAllHandles();
            }
        }

        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="maximumCount"/> is out of the allowed interval.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="millisecondsTimeout"/> is out of the allowed interval.
        /// </exception>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public EasyAENotificationEventArgs[] PullMultipleNotifications(
            [ValueLimits(1, Int32.MaxValue)] int maximumCount,
            [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout)
        {
            // Arguments are validated before the operation is refused, so an out-of-range count or
            // timeout raises ArgumentOutOfRangeException rather than NotSupportedException.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, nameof(maximumCount));
            // The timeout rule is delegated to TimeoutUtilities; the attribute above gives the
            // range as -1 up to Int32.MaxValue.
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), nameof(millisecondsTimeout));

            throw new NotSupportedException().SetErrorId("BriviNex.{8542B813}");
        }

        /// <summary>
        ///     Occurs when a failure in the eventing infrastructure occurs.
        /// </summary>
        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DisplayName("Eventing Failure")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;

        /// <summary>
        ///     Occurs for every OPC event subscribed to by the SubscribeEvents method.
        ///     This method can be called whether this is a refresh or standard event notification.
        /// </summary>
        [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
        [DisplayName("Notification")]
        [field: NonSerialized]
        public event EasyAENotificationEventHandler Notification;

        #endregion

        #region IValueEquatable Members

        public bool ValueEquals(object other)
        {
            // A null argument is never equal to this instance, and the reference check makes any
            // instance equal to itself without any further comparison.
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // The runtime types must match exactly, so an instance of a derived class is never
            // value-equal to a plain SimulatedEasyAEClient, even with identical base state.
            if (other.GetType() != this.GetType())
                return false;
            return ValueEquals((SimulatedEasyAEClient)other);
        }

        #endregion

        #region ObjectSupport members

        protected bool ValueEquals([NotNull] SimulatedEasyAEClient other)
        {
            Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(other, this))
                return true;

            // Apart from the reference shortcut, equality is decided entirely by the base class
            // comparison.
            return base.ValueEquals(other);
        }
        #endregion

        #region Construction

        private void Construct()
        {
        }

        [NotNull]
        private SimulatedEasyAEClient DeepClone()
        {
            return new SimulatedEasyAEClient(this);
        }
        #endregion

        [CanBeNull]
        private Exception GetComponent([NotNull] ServerDescriptor serverDescriptor,
            [CanBeNull] out AEServerComponent serverComponent)
        {
            // The out parameter is cleared first, so every early return below leaves it null, as
            // C# requires it to be assigned on all paths.
            serverComponent = null;
            // Location.
            Exception exception = GetComputer(serverDescriptor.Location, out var computer);
            if (exception != null)
                return exception;
            // Server.
            exception = GetClsid(serverDescriptor.ServerProgram, computer.ServerElements, out Guid clsid);
            if (exception != null)
                return exception;
            // TryGetValue leaves serverComponent null on a miss, which keeps the null-on-failure
            // rule for this last step as well.
            if (!computer.AEServerComponentDictionary.TryGetValue(clsid, out serverComponent))
            {
                return CreateException("The simulated OPC-A&E client cannot find a server component with given CLSID.", "BriviNex.{D4233ED9}");
            }
            return null;
        }

        [CanBeNull]
        private Exception GetNode([NotNull] ServerDescriptor serverDescriptor,
            [NotNull] NodeDescriptor nodeDescriptor, [CanBeNull] out Node node)
        {
            // Server component
            Exception exception = GetComponent(serverDescriptor, out var serverComponent);
            if (exception != null)
            {
                node = null;
                return exception;
            }
            // Once the component is found, node resolution continues from its Root through the
            // inherited overload, and that overload's result and node are returned unchanged.
            return GetNode(serverComponent.Root, nodeDescriptor, out node);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

    }
}
