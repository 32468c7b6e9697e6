using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Internal
{

/// <summary>
/// Wraps a nongeneric dictionary.
/// </summary>
/// <remarks>
/// <para>
/// This class can be used to wrap a normal <b>IDictionary</b>, e.g.
/// <see cref="System.Collections.Hashtable">Hashtable</see>.
/// </para>
/// <para>
/// <see cref="System.Collections.Specialized.HybridDictionary">HybridDictionary</see>
/// and <see cref="System.Collections.Specialized.ListDictionary">ListDictionary</see>
/// are the dictionaries you should prefer instead of this class, when you want a fixed size dictionary.
/// That is, if the only reason you wish to use <b>Hashtable</b> is the fact that it's fixed size, you should
/// pick one of the aforementioned classes instead.
/// </para>
/// </remarks>
[Guid("1371F0C0-4D70-4C57-B69D-2819A4802324")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof (_Dictionary))]
[System.Runtime.InteropServices.ComVisible(true)]
[Description("Wraps a nongeneric dictionary.")]
public class DictionaryWrapper : IDictionary, _Dictionary
{
    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DictionaryWrapper" /> class.
    /// </summary>
    public DictionaryWrapper([NotNull, ItemCanBeNull] IDictionary dictionary)
    {
        // The wrapper holds a reference to the given dictionary rather than a copy, so later
        // changes made through either side are seen by both.
        Always.RequiresNotNull(dictionary, nameof(dictionary));

        // Every member below forwards to this instance, so read-only and fixed-size behaviour is
        // whatever the wrapped dictionary enforces.
        _dictionary = dictionary;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Determines whether the dictionary contains a specific key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>
    /// true if the <see cref="DictionaryWrapper"/> object contains an element with the specified key; otherwise, false.
    /// </returns>
    public bool Contains(object key)
    {
        // Null keys are rejected here before the call reaches the wrapped dictionary, so every
        // wrapped type fails the same way on a null key.
        Always.RequiresNotNull(key, nameof(key));

        return _dictionary.Contains(key);
    }

    /// <summary>
    /// Adds the specified key and value to the dictionary.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <param name="value">The value.</param>
    public void Add(object key, object value)
    {
        // Duplicate keys are not checked here; the wrapped dictionary decides whether Add throws
        // on them.
        Always.RequiresNotNull(key, nameof(key));

        _dictionary.Add(key, value);
    }

    /// <summary>
    /// Removes all items from the dictionary.
    /// </summary>
    public void Clear()
    {
        _dictionary.Clear();
    }

    /// <summary>
    /// Returns an enumerator for this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="IDictionaryEnumerator"/> object that can be used to iterate through this collection.
    /// </returns>
    public IDictionaryEnumerator GetEnumerator()
    {
        return _dictionary.GetEnumerator();
    }

    /// <summary>
    /// Removes the entry with the specified key from the dictionary.
    /// </summary>
    /// <param name="key">The key.</param>
    public void Remove(object key)
    {
        Always.RequiresNotNull(key, nameof(key));

        // Removing a key that is absent is passed through unchanged, so the wrapped dictionary
        // decides the outcome.
        _dictionary.Remove(key);
    }

    /// <summary>
    /// Gets or sets the item with the specified key.
    /// </summary>
    /// <returns>
    /// The element with the specified key.
    /// </returns>
    public object this[object key]
    {
        get
        {
            Always.RequiresNotNull(key, nameof(key));

            // A missing key yields whatever the wrapped dictionary returns, for example null from
            // a Hashtable.
            return _dictionary[key];
        }
        set
        {
            Always.RequiresNotNull(key, nameof(key));

            _dictionary[key] = value;
        }
    }

    /// <summary>
    /// Gets an <b>ICollection</b> object containing all keys.
    /// </summary>
    public ICollection Keys
    {
        get { return _dictionary.Keys; }
    }

    /// <summary>
    /// Gets an <b>ICollection</b> object containing all values.
    /// </summary>
    public ICollection Values
    {
        get { return _dictionary.Values; }
    }

    /// <summary>
    /// Gets a value indicating whether the dictionary is read-only.
    /// </summary>
    /// <returns>true if the <see cref="DictionaryWrapper"/> is
    /// read-only; otherwise, false.</returns>
    public bool IsReadOnly
    {
        get { return _dictionary.IsReadOnly; }
    }

    /// <summary>
    /// Gets a value indicating whether the dictionary has a fixed size.
    /// </summary>
    /// <returns>true if the <see cref="DictionaryWrapper"/> has a fixed size; otherwise, false.</returns>
    public bool IsFixedSize
    {
        get { return _dictionary.IsFixedSize; }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return _dictionary.GetEnumerator();
    }

    /// <summary>
    /// Copies the elements of the <see cref="ICollection"></see> to an <see cref="Array"></see>,
    /// starting at a particular <see cref="Array"></see> index.
    /// </summary>
    /// <param name="array">
    /// The one-dimensional <b>Array</b> that is the destination of the elements
    /// copied from <b>ICollection</b>. The <b>Array</b> must have zero-based indexing.
    /// </param>
    /// <param name="index">The zero-based index in array at which copying begins.</param>
    public void CopyTo([ItemCanBeNull] Array array, int index)
    {
        // The index must point inside the array, so copying an empty dictionary into an empty
        // array still fails this check.
        Always.RequiresNotNull(array, nameof(array));
        Always.Requires<ArgumentOutOfRangeException>(0 <= index && index < array.Length, nameof(index));
        // There must be room for every entry from the index on: with a length of 10 and an index
        // of 7, at most 3 entries fit.
        Always.Requires(array.Length - index >= Count);

        _dictionary.CopyTo(array, index);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the number of elements contained in the dictionary.
    /// </summary>
    /// <returns>
    /// The number of elements contained in the <see cref="ICollection"></see>.
    /// </returns>
    public int Count
    {
        get { return _dictionary.Count; }
    }

    /// <summary>
    /// Gets an object that can be used to synchronize access to the dictionary.
    /// </summary>
    /// <returns>An object that can be used to synchronize access to the dictionary.</returns>
    public object SyncRoot
    {
        get { return _dictionary.SyncRoot; }
    }

    /// <summary>
    /// Gets a value indicating whether access to the dictionary is synchronized
    /// (thread-safe).
    /// </summary>
    /// <returns>
    /// true if access to the dictionary is synchronized (thread-safe);
    /// otherwise, false.
    /// </returns>
    public bool IsSynchronized
    {
        get { return _dictionary.IsSynchronized; }
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Hidden from the debugger so that the wrapper's own members are what a debugger view shows.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemCanBeNull]
    private readonly IDictionary _dictionary;

    #endregion

    #region _Dictionary Members

    /// <summary>
    /// CopyTo implementation for COM Automation Interop
    /// </summary>
    public void CopyTo(object anArray, int index)
    {
        // COM clients pass the array as a plain object; it is cast to object[], so any other array
        // type fails at the cast.
        Always.RequiresNotNull(anArray, nameof(anArray));
        Always.Requires<ArgumentOutOfRangeException>(0 <= index && index < ((object[]) anArray).Length, nameof(index));
        Always.Requires(((object[]) anArray).Length - index >= Count);

        // The same bounds rules as the Array overload apply, checked against the object[] length.
        _dictionary.CopyTo((Array) (object[]) anArray, index);
    }

    /// <summary>
    /// GetType implementation for COM Automation Interop
    /// </summary>
    Type _Dictionary.GetType()
    {
        // Explicit so the COM interface exposes the runtime type of this instance without hiding
        // object.GetType.
        return GetType();
    }

    #endregion
}

}
