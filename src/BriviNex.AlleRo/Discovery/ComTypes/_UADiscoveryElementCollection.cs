/*
 * Declares the COM-visible, vtable-only list contract for discovery results, whose
 * UADiscoveryElement items are declared as keyed by string. It mixes positional access (indexer,
 * Insert, RemoveAt) with search and removal by value. It also converts the results to a plain list
 * or to an endpoint descriptor collection. Item parameters are typed object, in line with
 * AllowWiderInputs on the interface kind, so COM clients may pass any variant.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Discovery.ComTypes
{
    /// <summary>
    /// Because the interface is vtable-only, the member order is the binary layout that COM clients
    /// depend on. Keep the order and the Guid stable.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A collection of application elements (typically servers).")]
    [Guid("77CE0F30-375B-4F26-A772-DB53BDEE0C60")]
    [InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [KeyedCollection(typeof(string), typeof(UADiscoveryElement))]
    public interface _UADiscoveryElementCollection
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The annotations declare null invalid for the indexer, paired with ArgumentNullException,
        /// and the getter is declared never to return null.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UADiscoveryElement this[int index]
        {
            [Description("Gets or sets the element at the specified index.")]
            get;
            set;
        }

        int Count
        {
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Add appends at the end. Insert and RemoveAt shift later elements, so an index read
        /// before such a change can point at a different element afterwards.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        [Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] object item);

        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull] object item);

        [Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [NotNull] object item);

        /// <summary>
        /// Remove reports whether an element was removed. Only the first matching occurrence goes,
        /// so an element present twice is still present once afterwards.
        /// </summary>
        [Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([NotNull] object item);

        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        /// <summary>
        /// ToList returns a non-null list whose elements are declared non-null.
        /// </summary>
        [Description("Creates a list from a keyed collection.")]
        [ElementsNotNull]
        [NotNull]
        _ElasticVector ToList();

        /// <summary>
        /// The result and each descriptor in it are declared non-null.
        /// </summary>
        [Description("Converts OPC UA discovery element collection to an OPC UA endpoint descriptor collection.")]
        [ItemNotNull]
        [NotNull]
        UAEndpointDescriptorCollection ToUAEndpointDescriptorCollection();
    }
}
