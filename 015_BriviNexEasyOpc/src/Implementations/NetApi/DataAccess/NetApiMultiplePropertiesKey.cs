using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    /// <summary>
    /// This class is a key for searching the <see cref="DABrowseChildrenAndPropertyValuesMultipleArguments"/>.
    /// It also provides methods for creation of it.
    /// </summary>
    internal class NetApiMultiplePropertiesKey
    {
        /// <summary>
        /// Holds one node at construction; more are appended only by the concatenation step, and
        /// only when the property sets match exactly.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private readonly List<DANodeDescriptor> _nodes = new List<DANodeDescriptor>();

        /// <summary>
        /// Grows beyond the first property only while the key still has exactly one node, so every
        /// node in the key shares the same property list.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        private readonly List<DAPropertyId> _properties = new List<DAPropertyId>();

        /// <summary>
        /// Gives each instance its own hash to match the reference equality in Equals; two keys
        /// with equal contents are still distinct dictionary keys.
        /// </summary>
        private readonly Guid _hash = Guid.NewGuid();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serverDescriptor">Server descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="propertyId">Property id.</param>
        public NetApiMultiplePropertiesKey(
            [JetBrains.Annotations.NotNull] ServerDescriptor serverDescriptor,
            [JetBrains.Annotations.NotNull] DANodeDescriptor nodeDescriptor,
            [JetBrains.Annotations.NotNull] DAPropertyId propertyId)
        {
            this.ServerDescriptor = serverDescriptor;
            this._nodes.Add(nodeDescriptor);
            this._properties.Add(propertyId);
        }

        /// <summary>
        /// Server descriptor.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public ServerDescriptor ServerDescriptor { get; private set; }

        /// <summary>
        /// Node descriptors.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public DANodeDescriptor[] Nodes
        {
            // Returns a copy, so callers cannot grow the key; changes go only through the private
            // merge methods.
            get { return this._nodes.ToArray(); }
        }

        /// <summary>
        /// Properties.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public DAPropertyId[] Properties
        {
            get { return this._properties.ToArray(); }
        }

        /// <summary>
        /// Test for equality with given object based on reference.
        /// </summary>
        /// <param name="obj">Object to test against.</param>
        public override bool Equals([JetBrains.Annotations.CanBeNull] object obj)
        {
            if (obj == null)
                return false;

            // Equality is by identity only, so a key built from the same arguments never matches
            // an existing one through Equals or a dictionary lookup.
            return ReferenceEquals(this, obj);
        }

        /// <summary>
        /// Returns the hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return this._hash.GetHashCode();
        }

        /// <summary>
        /// Tests if given key is contained in this key. Nodes in given key are only compared with the nodes
        /// in this key. Properties are compared in similar way.
        /// </summary>
        public bool Contains([JetBrains.Annotations.NotNull] NetApiMultiplePropertiesKey multipleProperties)
        {
            // Read-only check: unlike the merging overload, this never adds properties to this
            // key.
            return Contains(multipleProperties, false);
        }

        /// <summary>
        /// Makes a complete list of multiple keys from the specified property arguments by merging single keys.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static List<NetApiMultiplePropertiesKey> MakeMultipleKeyList(
            [JetBrains.Annotations.NotNull] IList<DAPropertyArguments> argumentsArray)
        {
            var multipleKeyList = new List<NetApiMultiplePropertiesKey>();
            for (var i = 0; i < argumentsArray.Count; i++)
            {
                // First pass: each argument either joins an existing single-node key with its
                // property or starts a new key. For example, (A,p1),(A,p2),(B,p1) gives keys
                // A:{p1,p2} and B:{p1}.
                var key = GetSingleKey(argumentsArray[i]);

                var used = false;
                foreach (var multipleKey in multipleKeyList)
                {
                    // This call may add the property to multipleKey, so the loop must stop at the
                    // first key that accepts it.
                    if (multipleKey.Contains(key, true))
                    {
                        used = true;
                        break;
                    }
                }
                if (!used)
                    multipleKeyList.Add(key);
            }

            int lastIndex;
            // Second pass: a later key whose property set equals that of an earlier key is folded
            // into it as an extra node and removed. Starting at 1 leaves the first key as the
            // base.
            for (lastIndex = 1; lastIndex < multipleKeyList.Count; lastIndex++)
            {
                var testedArgsKey = multipleKeyList[lastIndex];
                for (var i = 0; i < lastIndex; i++)
                {
                    if (multipleKeyList.ElementAt(i).CanBeConcatenated(testedArgsKey, true))
                    {
                        // Stepping the index back after removal keeps the element that moved into
                        // this slot from being skipped.
                        multipleKeyList.RemoveAt(lastIndex);
                        lastIndex--;
                        break;
                    }
                }
            }

            return multipleKeyList;
        }

        /// <summary>
        /// Gets a single key from specified property arguments .
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static NetApiMultiplePropertiesKey GetSingleKey(
            [JetBrains.Annotations.NotNull] DAPropertyArguments propertyArguments)
        {
            // Copies the node descriptor from its parts, so the key does not share the caller's
            // descriptor instance.
            return new NetApiMultiplePropertiesKey(
                propertyArguments.ServerDescriptor,
                new DANodeDescriptor(
                    propertyArguments.NodeDescriptor.NodePath,
                    propertyArguments.NodeDescriptor.ItemId,
                    propertyArguments.NodeDescriptor.BrowsePath),
                propertyArguments.PropertyDescriptor.PropertyId);
        }

        /// <summary>
        /// Gets a key for specified property arguments from the multiple key list,
        /// from which the property arguments can be calculated. If no such key is found,
        /// the specified property arguments are converted to a key.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        public static NetApiMultiplePropertiesKey GetMultipleKey(
            [JetBrains.Annotations.NotNull] DAPropertyArguments propertyArguments,
            [JetBrains.Annotations.NotNull] List<NetApiMultiplePropertiesKey> multipleKeys)
        {
            var propertyArgumentsKey = GetSingleKey(propertyArguments);
            foreach (var multipleKey in multipleKeys)
            {
                // Returns the first combined key covering this argument; if none covers it, a
                // fresh single key is returned, which is not equal to any listed key.
                if (multipleKey.Contains(propertyArgumentsKey))
                    return multipleKey;
            }
            return propertyArgumentsKey;
        }

        private bool Contains([JetBrains.Annotations.NotNull] NetApiMultiplePropertiesKey multipleProperties, bool addKeyIfPossible)
        {
            // Compared with the != operator, so whatever equality ServerDescriptor defines for
            // that operator decides whether keys can combine.
            if (this.ServerDescriptor != multipleProperties.ServerDescriptor)
                return false;

            // Every node of the other key must already be present; nodes are never added here.
            if (multipleProperties.Nodes.Any(nodeDescriptor => !this._nodes.Contains(nodeDescriptor)))
                return false;

            for (var i = 0; i < multipleProperties.Properties.Length; i++)
            {
                var property = multipleProperties.Properties[i];
                if (!this._properties.Contains(property))
                {
                    if (!addKeyIfPossible)
                        return false;

                    // Adding a property is allowed only for a single-node key, because adding it
                    // to a multi-node key would request it for nodes that never asked for it.
                    if (this._nodes.Count != 1)
                        return false;

                    // Mutates this key in place; properties checked earlier in the loop stay added
                    // even if a later check returns false.
                    this._properties.Add(property);
                }
            }

            return true;
        }

        private bool CanBeConcatenated([JetBrains.Annotations.NotNull] NetApiMultiplePropertiesKey multipleProperties, bool concat)
        {
            if (this.ServerDescriptor != multipleProperties.ServerDescriptor)
                return false;
            // Counts are compared first, then matching removes one entry per hit, so duplicates
            // must pair up: {p1,p1} does not match {p1,p2}.
            if (this._properties.Count != multipleProperties.Properties.Length)
                return false;

            var propertyList = new List<DAPropertyId>(this._properties);
            foreach (var property in multipleProperties.Properties)
            {
                var index = propertyList.FindIndex(p => Object.Equals(p, property));
                if (index < 0)
                    return false;
                propertyList.RemoveAt(index);
            }

            if (propertyList.Count != 0)
                return false;

            // With concat false this is a pure test; with true, the other key's nodes are merged
            // in without duplicates.
            if (concat)
            {
                foreach (var nodeDescriptor in multipleProperties.Nodes)
                {
                    if (!this._nodes.Contains(nodeDescriptor))
                        this._nodes.Add(nodeDescriptor);
                }
            }

            return true;
        }

        /// <summary>
        /// Object invariant.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
