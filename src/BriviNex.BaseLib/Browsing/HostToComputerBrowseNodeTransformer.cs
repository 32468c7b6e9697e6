/*
 * Converts between HostBrowseNode and ComputerBrowseNode in both directions, for objects and for
 * types, and leaves any other object or type unchanged. The forward direction turns host nodes
 * into computer nodes, and the back direction turns them back. The two Does* methods tell a caller
 * in advance which inputs each direction will change, using the same type tests as the transforms.
 */
using System.Diagnostics.CodeAnalysis;

using JetBrains.Annotations;

using BriviNex.BaseLib.Data;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary />
    internal class HostToComputerBrowseNodeTransformer : IObjectTransformer
    {
        public bool DoesTransformBackObjectTo([NotNull] object obj)
        {
            // Only computer nodes are changed by TransformBackObject.
            return obj is ComputerBrowseNode;
        }

        public bool DoesTransformObjectTo([NotNull] object obj)
        {
            // Only host nodes are changed by TransformObject.
            return obj is HostBrowseNode;
        }

        /// <summary />
        [NotNull]
        public object TransformBackObject([NotNull] object browseNode)
        {
            var computerBrowseNode = browseNode as ComputerBrowseNode;
            if (computerBrowseNode == null)
                return browseNode;

            // Going through FromComputerBrowseNode means any-computer and local nodes come back as
            // Any and Local, and other names come back lower-cased.
            return HostBrowseNode.FromComputerBrowseNode(computerBrowseNode);
        }


        /// <summary />
        [NotNull]
        public object TransformObject([NotNull] object browseNode)
        {
            var hostBrowseNode = browseNode as HostBrowseNode;
            if (hostBrowseNode == null)
                return browseNode;

            // Non-host objects were returned unchanged above, so only host nodes reach this
            // conversion.
            return ComputerBrowseNode.FromHostBrowseNode(hostBrowseNode);
        }


        /// <summary />
        [NotNull]
        public System.Type TransformBackType([NotNull] System.Type type)
        {
            // This is exact type equality, so a type derived from ComputerBrowseNode is returned
            // unchanged, while TransformBackObject's as-cast accepts derived instances.
            if (type == typeof(ComputerBrowseNode))
                return typeof(HostBrowseNode);
            return type;
        }


        /// <summary />
        [NotNull]
        public System.Type TransformType([NotNull] System.Type type)
        {
            if (type == typeof(HostBrowseNode))
                return typeof(ComputerBrowseNode);
            return type;
        }
    }
}
