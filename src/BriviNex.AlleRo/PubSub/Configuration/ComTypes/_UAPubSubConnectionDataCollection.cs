/*
 * Declares the COM collection interface for PubSub connections, keyed by string and holding
 * UAPubSubConnectionData items. Besides the object members, it offers a key-based indexer, Count,
 * enumeration, Add, Clear, Contains, IndexOf, key-based Remove, index-based RemoveAt, conversion
 * to a list, TryGetValue and Clone. Item parameters and the TryGetValue output are typed as
 * object, while keys are strings. The configuration data interface returns this type from its
 * read-only Connections property.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// The KeyedCollection attribute declares string keys and UAPubSubConnectionData elements. The
    /// interface kind is Collection with AllowWiderInputs set, which matches the object-typed item
    /// parameters below.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [System.ComponentModel.Description("A collection of OPC-UA PubSub connections.")]
    [Guid("795F2CA1-CBE3-4BA7-BA12-889A012847DE")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [KeyedCollection(typeof(string), typeof(UAPubSubConnectionData))]
    public interface _UAPubSubConnectionDataCollection
    {
        // Base members.

        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [NotNull]
        string ToString();

        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [ThrowsNothing, CanBeNull]
        Type GetType();

        /// <summary>
        /// This DisplayString is declared as implemented through object.ToString.
        /// </summary>
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            [System.ComponentModel.Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// A null key is recorded as an invalid value that raises ArgumentNullException. For any
        /// other key, the getter is annotated to return a non-null element.
        /// </summary>
        [BaseLib.Testing.InvalidValue((string)null, typeof(System.ArgumentNullException))]
        [NotNull]
        UAPubSubConnectionData this[[CanBeNull] string key]
        {
            [System.ComponentModel.Description("Gets the element with the specified key.")]
            get;
        }

        /// <summary>
        /// Count gives the number of elements in the collection.
        /// </summary>
        int Count
        {
            [System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        [System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Add takes a non-null object and appends it at the end of the collection.
        /// </summary>
        [System.ComponentModel.Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [System.ComponentModel.Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Contains and IndexOf both take a non-null object rather than a string key. IndexOf
        /// returns a zero-based position.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains([NotNull] object item);

        [System.ComponentModel.Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull] object item);

        /// <summary>
        /// Remove works by key and returns a bool, while RemoveAt works by position and returns
        /// nothing.
        /// </summary>
        [System.ComponentModel.Description("Removes the element with the specified key from the keyed collection.")]
        bool Remove([CanBeNull] string key);

        [System.ComponentModel.Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        /// <summary>
        /// ToList returns an _ElasticVector that is annotated, together with its elements, as
        /// non-null.
        /// </summary>
        [System.ComponentModel.Description("Creates a list from a keyed collection.")]
        [ElementsNotNull, NotNull]
        _ElasticVector ToList();

        /// <summary>
        /// TryGetValue returns a bool and passes the found item through an out parameter typed as a
        /// nullable object. Both the key and the result are annotated as possibly null.
        /// </summary>
        [System.ComponentModel.Description("Tries to get an item from the collection using the specified key.")]
        bool TryGetValue([CanBeNull] string key, [CanBeNull] out object? item);

        #region Clone

        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        #endregion
    }
}
