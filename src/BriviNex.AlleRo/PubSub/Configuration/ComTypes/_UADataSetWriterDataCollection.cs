/*
 * Declares a vtable-only COM interface for a keyed collection whose KeyedCollection attribute
 * pairs string keys with UADataSetWriterData elements. Lookup goes by key, through a read-only
 * indexer or TryGetValue. Add, Contains and IndexOf take object items, Remove takes a key and
 * RemoveAt a position. ToList returns the elements as an _ElasticVector, and Clone returns a copy
 * typed as object.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    #region Interface _UADataSetWriterDataCollection

    /// <summary>
    /// A collection of OPC-UA dataset writers.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [System.ComponentModel.Description("A collection of OPC-UA dataset writers.")]
    [Guid("E043D88F-49AF-45AB-B9D1-B67F27BC775B")]
    [InterfaceKind(ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [KeyedCollection(typeof(string), typeof(UADataSetWriterData))]
    public interface _UADataSetWriterDataCollection
    {
        #region Standard methods - for COM visibility

        // Methods that do not need specific language mapping

        [NotNull, System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// The comparand may be null per the CanBeNull annotation.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Must agree with Equals: objects that are equal must return the same hash code.
        /// </summary>
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Annotated CanBeNull and ThrowsNothing, so callers should expect null rather than an
        /// exception.
        /// </summary>
        [CanBeNull, System.ComponentModel.Description("Gets the Type of the current instance."), ThrowsNothing]
        Type GetType();

        // Properties
        // Don't automatically remap "DisplayString" to "ToString()" because of
        // specifics of Visual Basic porting, see https://github.com/dotnet/docs/issues/37586
        [CanBeNull]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        #endregion

        #region Standard properties and methods

        /// <summary>
        /// Get-only, so through this interface an element is replaced by Remove followed by Add.
        /// The key may be null per CanBeNull, while InvalidValue ties null to
        /// ArgumentNullException.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UADataSetWriterData this[[CanBeNull] string key] { [System.ComponentModel.Description("Gets the element with the specified key.")] get; }

        /// <summary>
        /// Element count; IndexOf and RemoveAt work with zero-based positions within it.
        /// </summary>
        int Count { [System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")] get; }

        // Specific-language capability methods

        [NotNull]
        [System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Takes only the item, with no separate key argument, and this interface offers no Insert.
        /// </summary>
        [System.ComponentModel.Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        /// <summary>
        /// Empties the collection, so afterwards Count is 0 and every key lookup misses.
        /// </summary>
        [System.ComponentModel.Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Takes an object argument, while Remove and TryGetValue take a string key.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains([NotNull] object item);

        /// <summary>
        /// Returns the zero-based position of the first match only.
        /// </summary>
        [System.ComponentModel.Description(
            "Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection."
        )]
        int IndexOf([NotNull] object item);

        /// <summary>
        /// Removes by string key rather than by item; the bool reaches COM as VARIANT_BOOL, with -1
        /// for true and 0 for false.
        /// </summary>
        [System.ComponentModel.Description("Removes the element with the specified key from the keyed collection.")]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Remove([CanBeNull] string key);

        // Specific-language capability methods

        [System.ComponentModel.Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        /// <summary>
        /// ElementsNotNull and NotNull promise a non-null list with no null entries, typed as the
        /// _ElasticVector COM interface.
        /// </summary>
        [ElementsNotNull, NotNull, System.ComponentModel.Description("Creates a list from a keyed collection.")]
        _ElasticVector ToList();

        // Specific-language capability methods

        [System.ComponentModel.Description("Tries to get an item from the collection using the specified key.")]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool TryGetValue([CanBeNull] string key, [CanBeNull] out object item);

        #endregion

        #region Special methods and properties
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member - no technical support
        // Special methods
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
#pragma warning restore 1591
        #endregion
    }
    #endregion
}
