using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.EasyOpc.NodeSpace;

namespace BriviNex.EasyOpc.Internal
{
    /// <content>
    /// Look-ups shared by the simulated DA and A&amp;E clients: computer by location, server CLSID by program, and a
    /// node under a server root by node descriptor, for SimulatedEasyDAClient and
    /// SimulatedEasyAEClient; each returns an exception instead of throwing, the callers pass it to
    /// <see cref="CheckException"/> or return it.
    /// </content>
    partial class SimulatedCommonClient
    {
        /// <summary>
        /// Finds the simulated computer for a location (the dictionary key, compared case-insensitively).
        /// </summary>
        [CanBeNull]
        protected Exception GetComputer([NotNull] string location, [CanBeNull] out Computer computer)
        {
            if (location is null)
                throw new ArgumentNullException(nameof(location));
            if (ComputerDictionary.TryGetValue(location, out computer))
                return null;
            computer = ComputerDictionary
                .Where(pair => string.Equals(pair.Key, location, StringComparison.OrdinalIgnoreCase))
                .Select(pair => pair.Value)
                .FirstOrDefault();
            if (computer != null)
                return null;
            return CreateException(string.Format(CultureInfo.InvariantCulture,
                "The simulated OPC client does not know the computer (location) \"{0}\".", location), "BriviNex.{5B0E8C21}");
        }

        /// <summary>
        /// Finds the CLSID of the server given by its program: a ProgID (case-insensitive) or a CLSID string.
        /// </summary>
        [CanBeNull]
        protected static Exception GetClsid([CanBeNull] string serverProgram, [NotNull] IEnumerable<ServerElement> serverElements,
            out Guid clsid)
        {
            if (serverElements is null)
                throw new ArgumentNullException(nameof(serverElements));
            clsid = Guid.Empty;
            if (string.IsNullOrEmpty(serverProgram))
                return CreateException("The simulated OPC client needs a server program (ProgID or CLSID).", "BriviNex.{5B0E8C22}");
            foreach (ServerElement serverElement in serverElements)
            {
                if (string.Equals(serverElement.ProgId, serverProgram, StringComparison.OrdinalIgnoreCase))
                {
                    clsid = serverElement.Clsid;
                    return null;
                }
            }
            if (Guid.TryParse(serverProgram, out Guid parsedClsid) && serverElements.Any(element => element.Clsid == parsedClsid))
            {
                clsid = parsedClsid;
                return null;
            }
            return CreateException(string.Format(CultureInfo.InvariantCulture,
                "The simulated OPC client cannot find a server with program \"{0}\".", serverProgram), "BriviNex.{5B0E8C23}");
        }

        /// <summary>
        /// Finds the node under a server root: by the browse path when the descriptor has one, otherwise by the node ID
        /// (the browse names joined with ".", see <see cref="MakeNodeId"/>); an empty node ID is the root itself.
        /// </summary>
        [CanBeNull]
        protected static Exception GetNode([NotNull] Node root, [NotNull] NodeDescriptor nodeDescriptor, [CanBeNull] out Node node)
        {
            if (root is null)
                throw new ArgumentNullException(nameof(root));
            if (nodeDescriptor is null)
                throw new ArgumentNullException(nameof(nodeDescriptor));

            if (nodeDescriptor.BrowsePath is BrowsePath browsePath)
            {
                node = root;
                foreach (string browseName in browsePath.BrowseNames)
                {
                    node = node.Nodes.FirstOrDefault(child => child.Name == browseName);
                    if (node is null)
                        return CreateException(string.Format(CultureInfo.InvariantCulture,
                            "The simulated OPC client cannot find the node with browse path \"{0}\".", browsePath), "BriviNex.{5B0E8C24}");
                }
                return null;
            }

            string nodeId = nodeDescriptor.NodeId ?? "";
            node = nodeId.Length == 0 ? root : FindByNodeId(root, "", nodeId);
            if (node is null)
                return CreateException(string.Format(CultureInfo.InvariantCulture,
                    "The simulated OPC client cannot find the node with ID \"{0}\".", nodeId), "BriviNex.{5B0E8C25}");
            return null;
        }

        [CanBeNull]
        private static Node FindByNodeId([NotNull] Node parent, [NotNull] string parentId, [NotNull] string nodeId)
        {
            foreach (Node child in parent.Nodes)
            {
                string childId = parentId.Length == 0 ? child.Name : parentId + "." + child.Name;
                if (childId == nodeId)
                    return child;
                if (nodeId.StartsWith(childId + ".", StringComparison.Ordinal))
                {
                    Node found = FindByNodeId(child, childId, nodeId);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }
}
