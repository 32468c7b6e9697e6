using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.Engine;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    /// <summary>
    /// Represents the server to be operated on and a set of properties to read or write from/to it,
    /// which can thus be treated as a "multiple key" in dictionary.
    /// </summary>
    internal
    class NetApiMultiplePropertiesKey
    {
        /// <summary>
        /// Initializes an instance.
        /// </summary>
        /// <param name="serverDescriptor">The server descriptor.</param>
        /// <param name="nodeDescriptor">The node descriptor.</param>
        /// <param name="propertyId">The property ID.</param>
        public NetApiMultiplePropertiesKey([NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor,
            [NotNull] DAPropertyId propertyId)
        {
            ServerDescriptor = serverDescriptor;
            _nodes.Add(nodeDescriptor);
            _properties.Add(propertyId);
        }

        /// <summary>
        /// Gets the server descriptor.
        /// </summary>
        [NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// Gets the node descriptors.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        public DANodeDescriptor[] Nodes
        {
            get
            {
                // Copies are returned, so callers cannot change the key's lists.
                return _nodes.ToArray();
            }
        }

        /// <summary>
        /// Gets the property ID array.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        public DAPropertyId[] Properties
        {
            get
            {
                return _properties.ToArray();
            }
        }

        // Object identity is what counts
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] Object obj)
        {
            // Equality is reference identity because the node and property lists change while keys
            // are merged; GetHashCode uses a per-instance GUID to stay consistent with that.
            if (obj == null)
                return false;
            return this == obj;
        }

        [MustUseReturnValue]
        public override Int32 GetHashCode()
        {
            return _hash.GetHashCode();
        }

        /// <summary>
        /// Checks whether the specified multiple properties key is contained in this one.
        /// </summary>
        /// <param name="multipleProperties">The multiple key to check.</param>
        /// <returns>True if <i>multipleProperties</i> is contained in this one; false otherwise.</returns>
        public bool Contains([NotNull] NetApiMultiplePropertiesKey multipleProperties)
        {
            return Contains(multipleProperties, false);
        }

        /// <summary>
        /// Creates a list of multiple keys optimizing so that internal list of nodes is as small as possible.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        public static List<NetApiMultiplePropertiesKey> MakeMultipleKeyList([NotNull] [ItemNotNull] IList<DAPropertyArguments> argumentsArray)
        {
            // Groups property arguments so that each key asks the same property set for several
            // nodes, reducing server calls.
            var keyList = new List<NetApiMultiplePropertiesKey>();
            int count;

            // Collect minimum distinct keys (which can be contained in one another)
            for (var i = 0; i < argumentsArray.Count; i++)
            {
                var key = GetSingleKey(argumentsArray[i]);

                // Do not add key if already contained in an existing multiple key.
                // Also, optimize the nodes list by adding missing properties.
                var found = false;
                foreach (var items in keyList)
                {
                    // Contains with adding enabled may grow an existing single-node key's
                    // properties, so the first matching key absorbs the new one.
                    if (items.Contains(key, true))
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                    keyList.Add(key);
            }

            // Move as many properties to initial keys as possible
            for (count = 1; count < keyList.Count; count++)
            {
                var key = keyList[count];
                for (var i = 0; i < count; i++)
                {
                    if (keyList.ElementAt(i).CanBeConcatenated(key, true))
                    {
                        keyList.RemoveAt(count);
                        count--;
                        break;
                    }
                }
            }

            return keyList;
        }

        [NotNull]
        public static NetApiMultiplePropertiesKey GetSingleKey([NotNull] DAPropertyArguments propertyArguments)
        {
            // A fresh node descriptor is made from path, item ID and browse path.
            return new NetApiMultiplePropertiesKey(propertyArguments.ServerDescriptor,
                new DANodeDescriptor(propertyArguments.NodeDescriptor.NodePath,
                    propertyArguments.NodeDescriptor.ItemId, propertyArguments.NodeDescriptor.BrowsePath),

                 propertyArguments.PropertyDescriptor.PropertyId);
        }

        [NotNull]
        public static NetApiMultiplePropertiesKey GetMultipleKey([NotNull] DAPropertyArguments propertyArguments,
            [ItemNotNull] [NotNull] List<NetApiMultiplePropertiesKey> multipleKeys)
        {
            var singleKey = GetSingleKey(propertyArguments);
            foreach (var key in multipleKeys)
            {
                // Matching is by server, nodes and properties, never by identity, so the same
                // argument finds the key it was grouped into.
                if (key.Contains(singleKey))
                    return key;
            }

            return singleKey;
        }

        // ------------------------------------------------------------------
        // Internal members

        private bool Contains([NotNull] NetApiMultiplePropertiesKey multipleProperties, bool addKeyIfPossible)
        {
            // Servers are compared with the != operator, so this depends on how ServerDescriptor
            // defines it.
            if (ServerDescriptor != multipleProperties.ServerDescriptor)
                return false;

            if (multipleProperties.Nodes.Any(nodeDescriptor => !_nodes.Contains(nodeDescriptor)))
            {
                return false;
            }

            for (var i = 0; i < multipleProperties.Properties.Length; i++)
            {
                var property = multipleProperties.Properties[i];
                if (!_properties.Contains(property))
                {
                    if (!addKeyIfPossible)
                        return false;
                    // Properties are added only to single-node keys, since adding to a multi-node
                    // key would request them for every node.
                    if (_nodes.Count != 1)
                        return false;
                    // Add missing properties to get last chance to concatenate them with another key
                    _properties.Add(property);
                }
            }

            return true;
        }

        private bool CanBeConcatenated([NotNull] NetApiMultiplePropertiesKey multipleProperties, bool concat)
        {
            if (ServerDescriptor != multipleProperties.ServerDescriptor)
                return false;

            // The property lists must hold the same IDs with the same counts in any order; e.g.
            // {A,B} and {B,A} match, {A,A} and {A,B} do not.
            if (_properties.Count != multipleProperties.Properties.Length)
                return false;

            var thisProperties = new List<DAPropertyId>(_properties);
            foreach (var property in multipleProperties.Properties)
            {
                var index = thisProperties.FindIndex(p => Equals(p, property));
                if (index < 0)
                    return false;

                thisProperties.RemoveAt(index);
            }

            if (thisProperties.Count != 0)
                return false;

            // Concatenate!
            if (concat)
            {
                // Only nodes are merged, and duplicates are skipped, so the property set stays
                // unchanged.
                foreach (var nodeDescriptor in multipleProperties.Nodes)
                {
                    if (!_nodes.Contains(nodeDescriptor))
                        _nodes.Add(nodeDescriptor);
                }
            }

            return true;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [ItemNotNull]
        [NotNull]
        private readonly List<DANodeDescriptor> _nodes = new List<DANodeDescriptor>();
        [ItemNotNull]
        [NotNull]
        private readonly List<DAPropertyId> _properties = new List<DAPropertyId>();
        private readonly Guid _hash = Guid.NewGuid();
    }
}
