/*
 * Declares the COM-visible collection interface for a dictionary of dataset field data, keyed by
 * the dataset field Id. Keys and values are typed object so that COM callers can use them without
 * generics, and the Dictionary attribute records object for both types. The indexer, however,
 * returns UADataSetFieldData. Reading and writing follow the usual dictionary pattern of Add,
 * Remove, ContainsKey and TryGetValue.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
    #region _UAGuidDataSetFieldDataDictionary interface

    /// <summary>
    /// InterfaceKind.Collection marks this interface as a collection rather than a default
    /// interface. The Guid fixes its interface ID for COM clients.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("0BBD9BA4-2711-4BD7-B08A-1C15C092D3DA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Collection)]
    [Dictionary(typeof(object), typeof(object))]
    [Description("A dictionary of OPC UA dataset field data objects, keyed by the dataset field Id (a GUID).")]
    public interface _UAGuidDataSetFieldDataDictionary
    {
        #region Methods (Object)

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
        new System.Type GetType();

        #endregion

        #region Methods (indexer)

        /// <summary>
        /// The key is passed as object rather than Guid. Both the key and the returned element are
        /// annotated non-null.
        /// </summary>
        [NotNull]
        UADataSetFieldData this[[NotNull] object key]
        {
            [Description("Gets or sets the element with the specified key.")]
            get;
            set;
        }

        #endregion

        #region Methods (Dictionary, Read-Write)

        int Count
        {
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        /// <summary>
        /// Returns a non-generic IEnumerator, so every item reaches the caller untyped.
        /// </summary>
        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Add takes the item as object, even though the indexer works in UADataSetFieldData.
        /// </summary>
        [Description("Adds an element with the provided key and value to the dictionary.")]
        void Add([NotNull] object key, [NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        [Description("Determines whether the dictionary contains an element with the specified key.")]
        bool ContainsKey([NotNull] object key);

        [Description("Removes the element with the specified key from the collection.")]
        bool Remove([NotNull] object key);

        /// <summary>
        /// The out value is annotated as possibly null, so test the returned bool before using it.
        /// </summary>
        [Description("Gets the value associated with the specified key.")]
        bool TryGetValue([NotNull] object key, [CanBeNull] out object value);

        [Description("Determines whether the dictionary contains a specific value.")]
        bool ContainsValue([CanBeNull] object value);

        #endregion // Dictionary (Read-Write)
    }

    #endregion // _UAGuidDataSetFieldDataDictionary interface
}
