using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <summary>
    /// Represents a collection of OPC-UA dataset folders.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A collection of OPC-UA dataset folders.")]
    [Guid("AF4D7B01-EEFD-4553-8079-8211B679F3DA")]
    [InterfaceKind(ComInterfaceKind.InterfaceIsIInspectable, AllowWiderInputs = true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [KeyedCollection(typeof(string), typeof(UADataSetFolderData))]
    public interface _UADataSetFolderDataCollection
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull]object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// Gets the display string for the current object.
        /// </summary>
        [CanBeNull]
        [ImplementedThrough(typeof(object), nameof(Object.ToString))]
        string DisplayString
        {
            // There is no DispId 0 here, unlike the configuration interfaces, so this property is
            // not the default member.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Gets the element with the specified key.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UADataSetFolderData this[[CanBeNull]string key]
        {
            // The collection is keyed by string; a null key raises ArgumentNullException, and the
            // result is never null.
            [Description("Gets the element with the specified key.")]
            get;
        }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count
        {
            // This count is the number of elements actually stored in the collection.
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an element to the end of the collection.
        /// </summary>
        /// <param name="item">The element to add to the collection.</param>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull]object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        [Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Determines whether the collection contains an element with the specified key.
        /// </summary>
        /// <param name="item">The element to locate in the collection.</param>
        [Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains([NotNull]object item);

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
        /// </summary>
        /// <param name="item">The element to locate in the collection.</param>
        /// <returns>The zero-based index of the first occurrence of item within the entire collection. if item is found; otherwise, -1.</returns>
        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull]object item);

        /// <summary>
        /// Removes the element with the specified key from the keyed collection.
        /// </summary>
        /// <param name="key">The key of the element to remove.</param>
        [Description("Removes the element with the specified key from the keyed collection.")]
        bool Remove([CanBeNull]string key);

        /// <summary>
        /// Removes the element at the specified index of the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        /// <summary>
        /// Creates a list from a keyed collection.
        /// </summary>
        [Description("Creates a list from a keyed collection.")]
        [ElementsNotNull]
        [NotNull]
        _ElasticVector ToList();

        /// <summary>
        /// Tries to get an item from the collection using the specified key.
        /// </summary>
        /// <param name="key">The key of the element to get.</param>
        /// <param name="item">When this method returns, contains the element that has the specified key, if the item is found; otherwise, <see langword="null" />. This parameter is passed uninitialized.</param>
        /// <returns>
        /// <see langword="true" /> if the keyed collection contains an element that has the specified key; otherwise, <see langword="false" />.</returns>
        [Description("Tries to get an item from the collection using the specified key.")]
        bool TryGetValue([CanBeNull]string key, [CanBeNull, Out]out object item);

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
    }
}
