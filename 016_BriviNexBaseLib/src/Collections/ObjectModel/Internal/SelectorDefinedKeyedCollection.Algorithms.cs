using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal;

/// <content>
/// Basic algorithms, most of them overridden from the base class.
/// </content>

public partial class SelectorDefinedKeyedCollection<TKey, TItem>
{
    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    /// <param name="selector">
    /// The function that extracts a key from an element.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="selector"/> is <see langword="null" />.</exception>
    public SelectorDefinedKeyedCollection([NotNull] Func<TItem, TKey> selector)
        : this(selector.PassThroughNonNull(nameof(selector)), EqualityComparer<TKey>.Default)
    {
    }

    /// <summary>
    /// Initializes a new instance of this class with a specified comparer.
    /// </summary>
    /// <param name="selector">
    /// The function that extracts a key from an element.
    /// </param>
    /// <param name="comparer">The equality comparer to use to determine whether keys are equal. You can specify
    /// <see langword="null" /> to use the default equality comparer, <see cref="EqualityComparer{T}.Default" />.</param>
    /// <exception cref="ArgumentNullException"><paramref name="selector"/> is <see langword="null" />.</exception>
    public SelectorDefinedKeyedCollection([NotNull] Func<TItem, TKey> selector, [NotNull] IEqualityComparer<TKey> comparer)
        : this(selector.PassThroughNonNull(nameof(selector)), comparer.PassThroughNonNull(nameof(comparer)), 0)
    {
    }

    /// <summary>
    /// Initializes a new instance of this class with a specified comparer and a dictionary creation threshold.
    /// </summary>
    /// <param name="selector">
    /// The function that extracts a key from an element.
    /// </param>
    /// <param name="comparer">The equality comparer to use to determine whether keys are equal. You can specify
    /// <see langword="null" /> to use the default equality comparer, <see cref="EqualityComparer{T}.Default" />.</param>
    /// <param name="dictionaryCreationThreshold">
    /// If the value is -1, the internal hash table of the base class is not used (the collection always operates in indexless mode);
    /// if the value is 0, it is created at the time the first item is added; any other value specifies the threshold for the hash
    /// table creation and the index in the collection reaching the count equal to this constant causes the hash table creation.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="selector"/> is <see langword="null" />.</exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <paramref name="dictionaryCreationThreshold"/> is out of range.
    /// </exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public SelectorDefinedKeyedCollection([NotNull] Func<TItem, TKey> selector, [NotNull] IEqualityComparer<TKey> comparer, [ValueLimits(-1)] int dictionaryCreationThreshold)
        : base(comparer.PassThroughNonNull(nameof(comparer)), dictionaryCreationThreshold)
    {
        // Checked again here because this constructor can be called directly, not only through the
        // chained ones.
        selector.RequiresNotNull(nameof(selector));
        _selector = selector;
    }

    /// <summary>
    /// Initializes a new instance of this class with a shallow copy of a specified selector keyed collection.
    /// </summary>
    /// <param name="selectorKeyedCollection">The keyed collection instance to copy from.</param>
    public SelectorDefinedKeyedCollection([ItemNotNull, NotNull] SelectorDefinedKeyedCollection<TKey, TItem> selectorKeyedCollection)
        : base(selectorKeyedCollection.PassThroughAllNonNull(nameof(selectorKeyedCollection)).Comparer)
    {
        // The base call has checked that the source and each of its elements are non-null, since
        // the copy derives a key from every element.

        // The selector is shared, not copied, so both collections derive keys the same way.
        _selector = selectorKeyedCollection._selector;
        // Elements are copied before being added, so a duplicate key from the copies throws during
        // construction.
        this.AddRange(selectorKeyedCollection.WeakCloneElements());
    }

    /// <summary>
    /// Compare two instances for equality.
    /// </summary>
    public static bool operator ==([ItemNotNull, CanBeNull] SelectorDefinedKeyedCollection<TKey, TItem>? left,
        [ItemNotNull, CanBeNull] SelectorDefinedKeyedCollection<TKey, TItem>? right)
    {
        // Either side may be null, but a non-null side must have no null elements.
        left.RequiresNullOrAllNotNull(nameof(left));
        right.RequiresNullOrAllNotNull(nameof(right));

        // Goes through the static object Equals, which handles nulls and then calls the virtual
        // Equals override.
        return Equals(left, right);
    }

    /// <summary>
    /// Compare two instances for equality.
    /// </summary>
    public static bool operator !=([ItemNotNull, CanBeNull] SelectorDefinedKeyedCollection<TKey, TItem>? left,
        [ItemNotNull, CanBeNull] SelectorDefinedKeyedCollection<TKey, TItem>? right)
    {
        left.RequiresNullOrAllNotNull(nameof(left));
        right.RequiresNullOrAllNotNull(nameof(right));

        return !Equals(left, right);
    }

    /// <summary>
    /// Compare with another object for equality.
    /// </summary>
    /// <param name="obj">
    /// An object to compare with this instance.
    /// </param>
    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // An exact type match is required, so a derived type never equals its base even with the
        // same elements.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        var selectorKeyedCollection = (SelectorDefinedKeyedCollection<TKey, TItem>) obj;
        return Equals(selectorKeyedCollection);
    }

    /// <summary>
    /// Calculates the hash code.
    /// </summary>
    public override int GetHashCode()
    {
        // Delegates to the base hash code, which keeps it consistent with the base equality used
        // in Equals.
        return base.GetHashCode();
    }

    /// <summary>
    /// Creates a new collection that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new instance that is a copy of this instance.
    /// </returns>
    /// <remarks>
    /// Each element would be also a copy of the original one.
    /// To achieve this, the element is required to have a copy constructor.
    /// </remarks>
    public virtual object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Compare with another instance for equality.
    /// </summary>
    protected bool Equals([ItemNotNull, NotNull] SelectorDefinedKeyedCollection<TKey, TItem> other)
    {
        // Equality is decided entirely by the base class; the selector takes no part in it.
        return base.Equals(other.PassThroughAllNonNull(nameof(other)));
    }

    /// <summary>
    /// When implemented in a derived class, extracts the key from the specified element.
    /// </summary>
    /// <returns>The key for the specified element.</returns>
    /// <remarks>
    /// This method extracts the key using the function specified when the collection was created.
    /// </remarks>
    protected override TKey GetKeyForItem(TItem item)
    {
        // A null item has no key, so it is refused before the selector runs.
        item.RequiresNotNull(nameof(item));

        return _selector(item);
    }

    /// <summary>
    /// Creates and returns a deep-copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new instance that is a copy of this instance.
    /// </returns>
    [ItemNotNull, NotNull]
    private SelectorDefinedKeyedCollection<TKey, TItem> DeepClone()
    {
        // The copy constructor copies the elements as well, which makes this a deep copy of the
        // collection.
        return new SelectorDefinedKeyedCollection<TKey, TItem>(this);
    }
}
