using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <summary>
/// Represents a keyed collection where the item key is specified by a selector function.
/// </summary>
/// <typeparam name="TKey">The type of the keys in the keyed collection.</typeparam>
/// <typeparam name="TItem">The type of the items in the keyed collection.</typeparam>

[Serializable]
[ComVisible(false)]
[CLSCompliant(true)]
[TypeConverter(typeof(CollectionConverter))]
[Designable]
[Description("Keyed collection where the item key is specified by a selector function.")]
[DisplayName("Selector Defined Keyed Collection")]
public partial class SelectorDefinedKeyedCollection<TKey, TItem>
    : KeyedCollection2<TKey, TItem>, ICloneable
    where TItem : notnull
{
    /// <summary>
    /// A function that extracts a key from an element.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Func<TItem, TKey> _selector;

    /// <summary>
    /// This method is here just to stop VS complaining about XMLDOC that is, by default, added to the Class-level
    /// invariant method.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
