/*
 * Presents OPC servers as browse nodes. Under a computer node, the servers of the chosen families
 * become leaves, and a server node can also be created by hand from a URL string. The constructor
 * fixes the families and the functions that supply DA and AE clients. BrowseLeaves goes through
 * BrowseNodes, which asks each enabled family's client to list servers on the computer's machine
 * name, wraps each element in a ServerBrowseNode, and collects OPC browse failures as exceptions
 * rather than throwing them. The generated Resource1 class supplies the message strings, and three
 * empty NamespaceDoc classes close the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Win32;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.Browsing
{
    #region Class ServerBrowseable

    /// <summary>
    /// <para style="brief">Browses a server accessible via OPC, according to the specified OPC specifications.</para>
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.Browsing">Browsing namespace documentation</seealso>
    /// <threadsafety instance="false"/>
    /// <remarks>
    /// <para>For a background on OPC browsing, see "OPC Browsing"
    /// (OPC .NET documentation).</para>
    /// <para><b>Examples</b></para>
    /// <para>See "ServerBrowseable class"
    /// in OPC .NET documentation.</para>
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public partial class ServerBrowseable : IBrowseable
    {
        #region Construction

        /// <summary>
        /// The two Requires mirror the object invariant: a client function is needed only for a
        /// family whose bit is set in serverFamilies. For example, with only OpcDataAccess set,
        /// getAEClientFunction may be null, and BrowseNodes then never reaches the AE browse that
        /// would call it.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "ae")]
        public ServerBrowseable(ServerFamilies serverFamilies,
            [CanBeNull] Func<IEasyDAClient> getDAClientFunction,
            [CanBeNull] Func<IEasyAEClient> getAEClientFunction)
        {
            System.Diagnostics.Contracts.Contract.Requires((serverFamilies & ServerFamilies.OpcDataAccess) == 0 || getDAClientFunction != null);
            System.Diagnostics.Contracts.Contract.Requires((serverFamilies & ServerFamilies.OpcAlarmsAndEvents) == 0 || getAEClientFunction != null);
            ServerFamilies = serverFamilies;
            GetDAClientFunction = getDAClientFunction;
            GetAEClientFunction = getAEClientFunction;
        }

        #endregion // Construction

        #region Invariants

        /// <summary>
        /// Checked by the contract rewriter after public methods run. The setters are private, and
        /// the constructor both checks and sets these values, so the invariant holds from
        /// construction on.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            System.Diagnostics.Contracts.Contract.Invariant((ServerFamilies & ServerFamilies.OpcDataAccess) == 0 || GetDAClientFunction != null);
            System.Diagnostics.Contracts.Contract.Invariant((ServerFamilies & ServerFamilies.OpcAlarmsAndEvents) == 0 ||
                               GetAEClientFunction != null);
        }

        #endregion // Invariants

        #region Fields

        /// <summary>
        /// Backing fields for the three properties below. In this file they are written only
        /// through the private setters, from the constructor.
        /// </summary>
        private Func<IEasyDAClient> _getDAClientFunction;
        private Func<IEasyAEClient> _getAEClientFunction;
        private ServerFamilies _serverFamilies;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Invoked once for each DA browse in BrowseDAServers. It may be null only when
        /// ServerFamilies lacks the OpcDataAccess bit.
        /// </summary>
        [CanBeNull]
        public Func<IEasyDAClient> GetDAClientFunction
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return _getDAClientFunction; } private set { _getDAClientFunction = value; }
        }

        /// <summary>
        /// Invoked once for each AE browse in BrowseAEServers. It may be null only when
        /// ServerFamilies lacks the OpcAlarmsAndEvents bit.
        /// </summary>
        [CanBeNull]
        public Func<IEasyAEClient> GetAEClientFunction
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return _getAEClientFunction; } private set { _getAEClientFunction = value; }
        }

        /// <summary>
        /// A bit set. BrowseNodes tests the OpcDataAccess and OpcAlarmsAndEvents bits separately,
        /// so both families are browsed in one call when both are set. A value of None makes
        /// BrowseNodes report a BrowseException instead of returning an empty result without
        /// explanation.
        /// </summary>
        public ServerFamilies ServerFamilies
        {
            [System.Diagnostics.Contracts.Pure]
            [Pure]
            get { return _serverFamilies; } private set { _serverFamilies = value; }
        }


        #endregion // Properties

        #region IBrowseable Members

        /// <summary>
        /// Servers are never branches here, so branch browsing returns two empty sequences whatever
        /// the parent or filter.
        /// </summary>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches,
            out IEnumerable<Exception> exceptions)
        {
            branches = Enumerable.Empty<object>();
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// The node filter is ignored. BrowseNodes lists every server of the configured families
        /// under the parent.
        /// </summary>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves,
            out IEnumerable<Exception> exceptions)
        {
            BrowseNodes(parentNode, out leaves, out exceptions);
        }
        /// <summary>
        /// Builds a ServerBrowseNode from name, read as a server URL string. Asking for any other
        /// type throws ArgumentException. Problems with the input are instead returned through
        /// exception, with node set to null.
        /// </summary>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            if (type == typeof(ServerBrowseNode))
            {
                // parentNode may be any object. When it is not a ComputerBrowseNode this is null,
                // and the machine name check below is skipped.
                var parentNetworkNode = parentNode as ComputerBrowseNode;
                {
                    string serverUrlString = name;
                    // An empty name is reported through exception rather than thrown, and no node
                    // is made.
                    if (serverUrlString.IsEmpty())
                    {
                        node = null;
                        exception = new BrowseException(Resource1.ServerBrowseable_ServerClassOrUrlCannotBeEmpty);
                        return;
                    }
                    // Instantiate ServerDescriptor
                    var serverDescriptor = new ServerDescriptor(serverUrlString);
                    // Verify that machine name is acceptable
                    if (parentNetworkNode != null && !parentNetworkNode.IsAny)
                    {
                        // This is the machine name the descriptor derives from the URL. On
                        // mismatch, the message shows it, the URL and the parent's machine name,
                        // in that order.
                        string machineName = serverDescriptor.MachineName;
                        if (!parentNetworkNode.MachineNameMatch(machineName))
                        {
                            node = null;
                            exception = new BrowseException(string.Format(CultureInfo.CurrentCulture,
                                Resource1.ServerBrowseable_CreateNode_ServerUrlComputerNameMismatch, machineName,
                                serverUrlString, parentNetworkNode.MachineName));
                            return;
                        }
                    }
                    // A node created by hand gets a fresh Guid as its uniquifier and no server
                    // element. Browsed nodes in BrowseNodes get Guid.Empty and their element
                    // instead, and MatchNode compares uniquifiers as well as descriptors.
                    node = new ServerBrowseNode(serverDescriptor, null, Guid.NewGuid());
                    exception = null;
                    return;
                }
            }
            else
            {
                // A type other than ServerBrowseNode is rejected by throwing, not through the
                // exception output used for bad names.
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture,
                        "Node of type '{0}' cannot be created by this OPC server browseable.", type), "type");
            }
        }

        /// <summary>
        /// Determines whether the node belongs to this browseable (it is one of its branches or leaves).
        /// </summary>
        public bool IsMyNode(object parentNode, object node)
        {
            // IsBranch always returns false, so this reduces to IsLeaf: any ServerBrowseNode
            // counts as this browseable's node, whatever the parent.
            return IsLeaf(parentNode, node) || IsBranch(parentNode, node);
        }

        /// <summary>
        /// Nodes are not added to this browseable, so there is nothing to do.
        /// </summary>
        public void NodeAdded(object parentNode, object node)
        {
        }

        /// <summary>
        /// No branch type is addable under any parent, consistent with BrowseBranches returning
        /// nothing.
        /// </summary>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Only a computer node accepts a server node added by hand, which CreateNode then builds.
        /// Any other parent gets an empty list.
        /// </summary>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            var result = new List<Type>();
            if (parentNode is ComputerBrowseNode)
            {
                result.Add(typeof(ServerBrowseNode));
            }
            return result;
        }

        /// <summary>
        /// Answers without contacting any server. parentHasLeaves is true for every parent,
        /// including ones for which BrowseNodes later returns no leaves.
        /// </summary>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves,
            out IEnumerable<Exception> exceptions)
        {
            parentHasBranches = false;
            parentHasLeaves = true;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Each BrowseNodes call builds fresh lists and keeps nothing, so there is nothing here to
        /// invalidate.
        /// </summary>
        public void InvalidateCache(object parentNode)
        {
        }

        /// <summary>
        /// Servers are always leaves, never branches, under any parent.
        /// </summary>
        public bool IsBranch(object parentNode, object node)
        {
            return false;
        }

        public bool IsLeaf(object parentNode, object node)
        {
            return node is ServerBrowseNode;
        }

        /// <summary>
        /// Only server nodes can be selected, the same test IsLeaf applies.
        /// </summary>
        public bool IsSelectable(object parentNode, object node)
        {
            return node is ServerBrowseNode;
        }

        /// <summary>
        /// Two server nodes match when their descriptors compare equal under ServerDescriptor's ==
        /// operator and GuidUtilities.Match accepts both uniquifiers. A pair in which either side
        /// is not a ServerBrowseNode, including null, never matches.
        /// </summary>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            var serverNodeA = nodeA as ServerBrowseNode;
            var serverNodeB = nodeB as ServerBrowseNode;
            if (serverNodeA != null &&
                serverNodeB != null)
            {
                bool match = serverNodeA.ServerDescriptor == serverNodeB.ServerDescriptor;
                // Both parts are always evaluated, since &= does not short-circuit. The result is
                // false if either part is false.
                match &= GuidUtilities.Match(serverNodeA.Uniquifier, serverNodeB.Uniquifier);
                return match;
            }
            else
            {
                return false;
            }
        }

        #endregion // IBrowseable Members

        #region Private Methods

        /// <summary>
        /// Lists AE servers at location through the AE client. Only OpcException is caught and
        /// wrapped in a BrowseException, so other exceptions reach the caller. On failure the
        /// collection stays null and the list holds one exception; on success the list stays null.
        /// </summary>
        private void BrowseAEServers(
            [NotNull] string location,
            [CanBeNull] out ServerElementCollection serverElementCollection,
            [CanBeNull] out List<Exception> exceptionList)
        {
            ContractUtils.RequiresNotNull(location, "location");
            serverElementCollection = null;
            exceptionList = null;
            try
            {
                // AE browsing always passes OpcTechnologies.All, while BrowseDAServers takes the
                // technologies from its caller.
                serverElementCollection = GetAEClientFunction().BrowseServers(location, OpcTechnologies.All);
            }
            catch (OpcException exception)
            {
                exceptionList = new List<Exception> { new BrowseException(Resource1.ProblemBrowsingOpcAEServers, exception) };
            }
        }

        /// <summary>
        /// Lists DA servers at location for the given technologies. As in the AE version, only
        /// OpcException becomes a one-item exception list, and a failure leaves the collection
        /// null.
        /// </summary>
        private void BrowseDAServers(
            [NotNull] string location,
            OpcTechnologies technologies,
            [CanBeNull] out ServerElementCollection serverElementCollection,
            [CanBeNull] out List<Exception> exceptionList)
        {
            ContractUtils.RequiresNotNull(location, "location");
            serverElementCollection = null;
            exceptionList = null;
            try
            {
                serverElementCollection = GetDAClientFunction().BrowseServers(location, technologies);
            }
            catch (OpcException exception)
            {
                exceptionList = new List<Exception> { new BrowseException(Resource1.ProblemBrowsingOpcDAServers, exception) };
            }
        }

        /// <summary>
        /// Browses the OPC servers of the requested families on the computer of the parent node; the servers are
        /// leaves. A parent that is not a specific computer has none.
        /// </summary>
        private void BrowseNodes([CanBeNull] object parentNode, [NotNull] out IEnumerable<object> leaves,
            [NotNull] out IEnumerable<Exception> exceptions)
        {
            // The out sequences are bound to these lists first, so every early return below still
            // hands back non-null, possibly empty, results.
            var leafList = new List<object>();
            var exceptionList = new List<Exception>();
            leaves = leafList;
            exceptions = exceptionList;

            // A parent that is not a computer, or a computer node standing for any machine, yields
            // no leaves and no error.
            if (!(parentNode is ComputerBrowseNode computerNode) || computerNode.IsAny)
                return;
            // With no family selected, one BrowseException is reported instead of an empty result.
            if (ServerFamilies == ServerFamilies.None)
            {
                exceptionList.Add(new BrowseException(Resource1.NoOpcServerFamily));
                return;
            }

            // The machine name serves both as the browse location and as the location stored in
            // each ServerDescriptor.
            string location = computerNode.MachineName;
            if ((ServerFamilies & ServerFamilies.OpcDataAccess) != 0)
            {
                // DA is browsed first, so DA servers come before AE servers in the leaves. An
                // OpcException in the DA browse does not stop the AE browse.
                BrowseDAServers(location, OpcTechnologies.All, out ServerElementCollection daServers, out List<Exception> daExceptions);
                // Browsed nodes carry their ServerElement and use Guid.Empty as their uniquifier.
                if (daServers != null)
                    leafList.AddRange(daServers.Select(element => (object)new ServerBrowseNode(new ServerDescriptor(location, element), element, Guid.Empty)));
                if (daExceptions != null)
                    exceptionList.AddRange(daExceptions);
            }
            // Same steps as for DA, run only when the AE bit is set, which by the invariant
            // guarantees an AE client function.
            if ((ServerFamilies & ServerFamilies.OpcAlarmsAndEvents) != 0)
            {
                BrowseAEServers(location, out ServerElementCollection aeServers, out List<Exception> aeExceptions);
                if (aeServers != null)
                    leafList.AddRange(aeServers.Select(element => (object)new ServerBrowseNode(new ServerDescriptor(location, element), element, Guid.Empty)));
                if (aeExceptions != null)
                    exceptionList.AddRange(aeExceptions);
            }
        }

        #endregion // Private Methods
    }

    #endregion // Class ServerBrowseable
}

namespace BriviNex.EasyOpc.Browsing
{
    #region Class Resource1

    /// <summary>
    /// Strongly typed access to string resources found by this class's type. Each string property
    /// looks its value up on every read, using the Culture override; a null Culture makes
    /// ResourceManager use the current UI culture.
    /// </summary>
    [
        System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"),
        System.Diagnostics.DebuggerNonUserCodeAttribute()
    ]
    internal class Resource1
    {
        /// <summary>
        /// Created on the first ResourceManager read. The null check takes no lock, so concurrent
        /// first reads may each create a manager before one is kept.
        /// </summary>
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null until set through Culture, and null makes GetString fall back to the current UI
        /// culture.
        /// </summary>
        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource1()
        {
        }

        [
            System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)
        ]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    // The type-based constructor locates the resources by Resource1's full name in
                    // its own assembly.
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager(typeof(Resource1));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [
            System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)
        ]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Returns the message BrowseNodes reports when ServerFamilies is None.
        /// </summary>
        internal static string NoOpcServerFamily
        {
            get
            {
                return ResourceManager.GetString("NoOpcServerFamily", resourceCulture);
            }
        }

        internal static string ProblemBrowsingOpcAEServers
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcAEServers", resourceCulture);
            }
        }

        internal static string ProblemBrowsingOpcDAServers
        {
            get
            {
                return ResourceManager.GetString("ProblemBrowsingOpcDAServers", resourceCulture);
            }
        }

        internal static string ServerBrowseable_CreateNode_ServerUrlComputerNameMismatch
        {
            get
            {
                return ResourceManager.GetString("ServerBrowseable_CreateNode_ServerUrlComputerNameMismatch", resourceCulture);
            }
        }

        internal static string ServerBrowseable_ServerClassOrUrlCannotBeEmpty
        {
            get
            {
                return ResourceManager.GetString("ServerBrowseable_ServerClassOrUrlCannotBeEmpty", resourceCulture);
            }
        }
    }

    #endregion // Class Resource1
}

namespace BriviNex.EasyOpc.ComTypes
{
    #region Class NamespaceDoc

    /// <summary>
    /// Declares no members. The same empty pattern follows for the two namespaces below.
    /// </summary>
    internal class NamespaceDoc
    {
    }

    #endregion // Class NamespaceDoc
}

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    #region Class NamespaceDoc

    internal class NamespaceDoc
    {
    }

    #endregion // Class NamespaceDoc
}

namespace BriviNex.EasyOpc.Browsing
{
    #region Class NamespaceDoc

    internal class NamespaceDoc
    {
    }

    #endregion // Class NamespaceDoc
}
