using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace;

#pragma warning disable 618  // 'ContractUtils.EnsuresNotNullResult<T>'

namespace BriviNex.EasyOpc.UA.Graphs
{
    /// <summary>
    /// A generic collection of <see cref="UATreePosition"/>, keyed on their node descriptor.
    /// </summary>
    // NoContract: p.0.a
    internal class UATreePositionCollection : KeyedCollection<UANodeId, UATreePosition>
    {
        /// <summary>
        /// Returns all keys in this dictionary.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [XmlIgnore]
        public ICollection<UANodeId> Keys
        {
            // This is null until the base collection creates its lookup dictionary, so callers
            // must handle a null result.
            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            get { return Dictionary?.Keys; }
        }

        /// <summary>
        /// When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="item">The element from which to extract the key.</param>
        /// <returns>
        /// The key for the specified element.
        /// </returns>
        [NotNull]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override UANodeId GetKeyForItem([NotNull] UATreePosition item)
        {
            // Positions are keyed by their own descriptor, so two positions for the same node id
            // cannot both be in one collection.
            ContractUtils.EnsuresNotNullResult<UANodeId>();
            // NoContract: p.60.a
            return item.Descriptor;
        }
    }
}
