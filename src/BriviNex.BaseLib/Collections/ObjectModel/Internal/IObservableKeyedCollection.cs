using System.Collections.Specialized;
using BriviNex.BaseLib.Collections.Generic;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <summary>
/// A keyed collection that notifies about changes of its items.
/// </summary>
/// <typeparam name="TKey">The type of keys in the collection.</typeparam>
/// <typeparam name="TItem">The type of items in the collection.</typeparam>
[ComVisible(false)]
public interface IObservableKeyedCollection<in TKey, TItem> : IKeyedCollection<TKey, TItem>, INotifyCollectionChanged
{
}
