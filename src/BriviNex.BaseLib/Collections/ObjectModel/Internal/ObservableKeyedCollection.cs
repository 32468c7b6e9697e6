using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <summary>
/// Represents keyed collection that also supports item change notifications.
/// </summary>
/// <typeparam name="TKey">The type of the keys in the keyed collection.</typeparam>
/// <typeparam name="TItem">The type of the items in the keyed collection.</typeparam>

[Serializable]
[ComVisible(false)]
[ElementsNotNull]
public abstract partial class ObservableKeyedCollection<TKey, TItem>
    : KeyedCollection2<TKey, TItem>, IObservableKeyedCollection<TKey, TItem>
{
    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    protected ObservableKeyedCollection()
    {
    }

    /// <summary>
    /// Initializes a new instance of this class with a specified comparer.
    /// </summary>
    /// <param name="comparer">The comparer.</param>
    protected ObservableKeyedCollection([CanBeNull] IEqualityComparer<TKey> comparer)
        : base(comparer)
    {
    }

    /// <summary>
    /// Initializes a new instance of this class with a specified comparer and a dictionary creation threshold.
    /// </summary>
    /// <param name="comparer">The comparer.</param>
    /// <param name="dictionaryCreationThreshold">The dictionary creation threshold.</param>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="dictionaryCreationThreshold"/> is out of range.
    /// </exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    protected ObservableKeyedCollection([CanBeNull] IEqualityComparer<TKey> comparer, [ValueLimits(-1)] int dictionaryCreationThreshold)
        : base(comparer, dictionaryCreationThreshold)
    {
    }

    /// <summary>
    /// Initializes a new instance of this class with a shallow copy of a specified observable keyed collection.
    /// </summary>
    /// <param name="observableKeyedCollection">The observable keyed collection.</param>
    protected ObservableKeyedCollection([ItemNotNull, NotNull] ObservableKeyedCollection<TKey, TItem> observableKeyedCollection)
        : base(observableKeyedCollection.PassThroughAllNonNull(nameof(observableKeyedCollection)))
    {
    }
}
