using System;
using System.Collections.Generic;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Collections.Generic.Debug
{
/// <summary>
/// Exposes the keys and values of a dictionary for debugger purposes.
/// </summary>
/// <typeparam name="TKey">
/// The type of the keys in the dictionary.
/// </typeparam>
/// <typeparam name="TValue">
/// The type of the values in the dictionary.
/// </typeparam>
/// <remarks>
/// <para>Based on MSDN sample.</para>
/// </remarks>
internal class DictionaryDebugView<TKey, TValue>
{
#region Private Fields

    /// <summary>
    /// The dictionary is referenced rather than copied, so the view always shows its current
    /// contents.
    /// </summary>
    [ElementsCanBeNull]
    [NotNull]
    private readonly IDictionary<TKey, TValue> _dictionary;
#endregion

#region Construction

    /// <summary>
    /// Initializes an instance of this type.
    /// </summary>
    /// <param name="dictionary">
    /// The dictionary to expose the keys and values of.
    /// </param>
    public DictionaryDebugView([ElementsCanBeNull] [NotNull] IDictionary<TKey, TValue> dictionary)
    {
        _dictionary = dictionary;
    }

#endregion

#region Public Properties

    /// <summary>
    /// The key-value pairs of the dictionary.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
    [NotNull]
    public KeyValuePair<TKey, TValue>[] Items
    {
        get
        {
            // The array is sized from Count at the moment of reading; a dictionary changing at the
            // same time can make CopyTo fail.
            KeyValuePair<TKey, TValue>[] result = new KeyValuePair<TKey, TValue>[_dictionary.Count];
            // CopyTo keeps the dictionary's own enumeration order.
            _dictionary.CopyTo(result, 0);
            return result;
        }
    }
#endregion

    /// <summary>
    /// Object invariant method; it currently checks no conditions.
    /// </summary>
    [UsedImplicitly]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "Class method only.")]
    private void ObjectInvariant()
    {
    }
}
}
