using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Collections.ComTypes
{
    #region _Dictionary

    /// <summary>
    /// Represents a nongeneric collection of key/value pairs.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("EFF596DE-A3D9-4FBC-9BE3-5AD7B735236B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Dictionary(typeof(object), typeof(object))]
    [InterfaceKind(ComInterfaceKind.Dictionary)]
    [Description("Represents a nongeneric collection of key/value pairs.")] // OK
    public interface _Dictionary
    {
        // Only properties and methods of the object should be present here!
        //! This interface contains items that C# considers an implementation of IDictionary and ICollection.
        //! C# is very smart, so these interfaces will be automatically considered implemented, so do not
        //! add these interfaces explicitly to _Dictionary.

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// Keys must be non-null, but a lookup may return null, either for a stored null value or
        /// for a missing key, so null alone does not tell the caller which case occurred.
        /// </summary>
        [CanBeNull]
        object this[[NotNull] object key]
        {
            // The description attribute sits on the getter because COM type-library tooling reads
            // accessor attributes; the setter shares the same member entry.
            [Description("Gets or sets the element with the specified key.")]
            get;
            // The setter takes the same non-null key rule as Add, but may overwrite an existing
            // entry rather than failing on a duplicate.
            set;
        }

        /// <summary>
        /// Count, IsFixedSize, IsReadOnly and IsSynchronized mirror the IDictionary and ICollection
        /// members so that C# treats implementers as implementing those interfaces without listing
        /// them.
        /// </summary>
        int Count { [Description("Gets the number of elements contained in the collection.")] get; }

        bool IsFixedSize { [Description("Gets a value indicating whether the dictionary object has a fixed size.")] get; }

        bool IsReadOnly { [Description("Gets a value indicating whether the dictionary object is read-only.")] get; }

        /// <summary>
        /// A true value here does not make compound operations atomic; COM callers still need to
        /// lock on SyncRoot across several calls.
        /// </summary>
        bool IsSynchronized
        {
            [Description("Gets a value indicating whether access to the collection is synchronized (thread safe).")]
            get;
        }

        /// <summary>
        /// Keys never contains null items, matching the non-null key rule on the indexer, Add and
        /// Remove.
        /// </summary>
        [NotNull, ItemNotNull]
        ICollection Keys { [Description("Gets a collection object containing the keys of the dictionary object.")] get; }

        /// <summary>
        /// SyncRoot is non-null, so callers can always lock on it without checking.
        /// </summary>
        [NotNull]
        object SyncRoot { [Description("Gets an object that can be used to synchronize access to the collection.")] get; }

        /// <summary>
        /// Values may contain null items because Add and the indexer accept null values.
        /// </summary>
        [NotNull, ItemCanBeNull]
        ICollection Values { [Description("Gets a collection object containing the values in the dictionary object.")] get; }

        /// <summary>
        /// Add takes a nullable item but a non-null key; the added entry is visible through Keys
        /// and Values afterwards.
        /// </summary>
        [Description("Adds an element with the provided key and value to the dictionary object.")] // OK
        void Add([NotNull] object key, [CanBeNull] object item);

        /// <summary>
        /// Clear empties both Keys and Values, so any snapshot taken from them before the call no
        /// longer reflects the contents.
        /// </summary>
        [Description("Removes all elements from the dictionary object.")] // OK
        void Clear();

        /// <summary>
        /// The target is typed as object rather than Array so the member marshals to COM; index is
        /// the starting position in that target.
        /// </summary>
        [Description("Copies the elements of the collection to an array, starting at a particular array index.")] // OK
        void CopyTo([NotNull] object anArray, int index);

        /// <summary>
        /// The enumerator yields DictionaryEntry pairs; changing the dictionary while enumerating
        /// follows the implementing collection's rules.
        /// </summary>
        [NotNull]
        [Description("Returns a dictionary enumerator object for the dictionary object.")] // OK
        IDictionaryEnumerator GetEnumerator();

        /// <summary>
        /// Remove takes a non-null key, in line with the indexer and Add.
        /// </summary>
        [Description("Removes the element with the specified key from the dictionary object.")] // OK
        void Remove([NotNull] object key);
    }

    #endregion

    #region _DictionaryEntry2

    /// <summary>
    /// A <c>DictionaryEntry2</c> holds a key and a value from a dictionary, for COM consumption.
    /// </summary>
    [ComVisible(true)]
    [Guid("1589C232-48C5-49C5-A96F-9E345E677D13")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(BaseLib.ComTypes._Object2))]
    [Description("A DictionaryEntry2 holds a key and a value from a dictionary, for COM consumption.")] // OK
    public interface _DictionaryEntry2
    {
        /// <summary>
        /// ToString, Equals, GetHashCode and GetType repeat the System.Object members so that COM
        /// clients can reach them through this interface.
        /// </summary>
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
        /// DispId 0 makes DisplayString the default member for late-bound COM callers; it is routed
        /// to ToString.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Gets or sets the key in the key/value pair.
        /// </summary>
        /// <returns>
        /// A key in the key/value pair.
        /// </returns>
        [CanBeNull]
        object Key
        {
            // The key is nullable here even though _Dictionary rejects null keys, so an entry with
            // a null key cannot be added back to that dictionary.
            [Description("Gets or sets the key in the key/value pair.")]
            get;
            // SetKey is the method form of this setter, for COM clients that cannot assign
            // properties.
            set;
        }

        /// <summary>
        /// Gets or sets the value in the key/value pair.
        /// </summary>
        /// <returns>
        /// A value in the key/value pair.
        /// </returns>
        [CanBeNull]
        object Value
        {
            // The value may be null, matching the nullable values that _Dictionary accepts.
            [Description("Gets or sets the value in the key/value pair.")]
            get;
            // SetValue is the method form of this setter, for the same COM clients.
            set;
        }

        /// <summary>
        /// Sets the key in the key/value pair.
        /// </summary>
        [Description("Sets the key in the key/value pair.")] // OK
        void SetKey([CanBeNull] object key);

        /// <summary>
        /// Sets the value in the key/value pair.
        /// </summary>
        [Description("Sets the value in the key/value pair.")] // OK
        void SetValue([CanBeNull] object value);
    }

    #endregion
}
