using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal
{
    /// <summary>
    /// Keyed collection where the item key is specified by a selector function.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Description("Keyed collection where the item key is specified by a selector function.")]
    [Designable]
    [DisplayName("Selector Defined Keyed Collection")]
    [CLSCompliant(true)]
    [TypeConverter(typeof(CollectionConverter))]
    public class SelectorDefinedKeyedCollection<TKey, TItem> : KeyedCollection2<TKey, TItem>, ICloneable,
        BriviNex.BaseLib.Collections.Generic.IReadOnlyKeyedCollection<TKey, TItem>
    {
        /// <summary>
        /// Serialized with the collection, so a deserialized instance keys its items the same way;
        /// the selector must then be a serializable delegate.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Func<TItem, TKey> _selector;

        /// <summary>
        /// Constructor specifying the item selector.
        /// </summary>
        /// <param name="selector">
        /// Callback function (delegate) that selects a key from a collection item.
        /// </param>
        public SelectorDefinedKeyedCollection([NotNull] Func<TItem, TKey> selector)
            : this(Always.PassThroughNonNull(selector, nameof(selector)), EqualityComparer<TKey>.Default)
        {
        }

        /// <summary>
        /// Constructor specifying the item selector and comparer.
        /// </summary>
        /// <param name="selector">
        /// Callback function (delegate) that selects a key from a collection item.
        /// </param>
        /// <param name="comparer">
        /// Implementation of the IEqualityComparer interface which is used to determine whether keys are equal.
        /// </param>
        public SelectorDefinedKeyedCollection([NotNull] Func<TItem, TKey> selector, [NotNull] IEqualityComparer<TKey> comparer)
            : this(Always.PassThroughNonNull(selector, nameof(selector)), Always.PassThroughNonNull(comparer, nameof(comparer)), 0)
        {
        }

        /// <summary>
        /// Constructor specifying the item selector, comparer, and threshold after which the dictionary is built.
        /// </summary>
        /// <param name="selector">
        /// Callback function (delegate) that selects a key from a collection item.
        /// </param>
        /// <param name="comparer">
        /// Implementation of the IEqualityComparer interface which is used to determine whether keys are equal.
        /// </param>
        /// <param name="dictionaryCreationThreshold">
        /// Number of elements when dictionary is started to be used. 
        /// Specifying 0 causes dictionary to be used from the start. -1 prevents usage of the dictionary altogether.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        public SelectorDefinedKeyedCollection([NotNull] Func<TItem, TKey> selector, [NotNull] IEqualityComparer<TKey> comparer, [ValueLimits(-1, int.MaxValue)] int dictionaryCreationThreshold)
            : base(Always.PassThroughNonNull(comparer, nameof(comparer)), dictionaryCreationThreshold)
        {
            // Note that we set the comparer in the base passing "comparer" to ensure it is non-null. Though we could also set it here.

            // Preconditions
            Always.RequiresNotNull(selector, nameof(selector));

            // The base constructor runs before this assignment, so the base must not request a key
            // during construction.
            _selector = selector;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public SelectorDefinedKeyedCollection([NotNull, ItemNotNull] SelectorDefinedKeyedCollection<TKey, TItem> selectorKeyedCollection)
            : base(Always.PassThroughNonNull(selectorKeyedCollection, nameof(selectorKeyedCollection)).Comparer)
        {
            // The source and each of its items must be non-null, because every item is passed
            // through the selector again when it is re-added.
            Always.RequiresAllNotNull(selectorKeyedCollection, nameof(selectorKeyedCollection));

            // The delegate is shared, not copied, so the copy derives keys exactly as the source
            // does.
            _selector = selectorKeyedCollection._selector;
            // Items go through AddRange, so a duplicate key among them throws here just as it
            // would on Add.
            this.AddRange(selectorKeyedCollection.WeakCloneElements());
        }

        /// <summary>
        /// Tests equality of two instances of the collection.
        /// </summary>
        /// <remarks>
        /// Can be also used to test 'null' values.
        /// </remarks>
        public static bool operator ==([CanBeNull, ItemNotNull] SelectorDefinedKeyedCollection<TKey, TItem> left, [CanBeNull, ItemNotNull] SelectorDefinedKeyedCollection<TKey, TItem> right)
        {
            // Null operands are allowed, but a non-null collection that holds a null item fails
            // this precondition.
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            // This is the static object.Equals, which handles nulls and then calls the virtual
            // Equals(object) below.
            return Equals(left, right);
        }

        /// <summary>
        /// Tests inequality of two instances of the collection.
        /// </summary>
        /// <remarks>
        /// Can be also used to test 'null' values.
        /// </remarks>
        public static bool operator !=([CanBeNull, ItemNotNull] SelectorDefinedKeyedCollection<TKey, TItem> left, [CanBeNull, ItemNotNull] SelectorDefinedKeyedCollection<TKey, TItem> right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));
            return !Equals(left, right);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact runtime type match is required, so a derived collection never equals a base
            // instance even with equal items.
            if (obj.GetType() != GetType())
                return false;
            return Equals((SelectorDefinedKeyedCollection<TKey, TItem>)obj);
        }

        public override int GetHashCode()
        {
            // Defers to the base hash; Equals also defers to the base, so the two stay consistent
            // only while the base keeps them aligned.
            return base.GetHashCode();
        }

        public virtual object Clone()
        {
            // Returns a new collection through the copy constructor, with the same selector and
            // weak-cloned items.
            return DeepClone();
        }

        protected bool Equals([NotNull, ItemNotNull] SelectorDefinedKeyedCollection<TKey, TItem> other)
        {
            Always.RequiresAllNotNull(other, nameof(other));
            return base.Equals(other);
        }

        protected override TKey GetKeyForItem(TItem item)
        {
            // A null item is rejected before the selector is called, so the selector never
            // receives null.
            Always.RequiresNotNull(item, nameof(item));
            return _selector(item);
        }

        #region Auxiliary

        [ItemNotNull, NotNull]
        private SelectorDefinedKeyedCollection<TKey, TItem> DeepClone()
        {
            return new SelectorDefinedKeyedCollection<TKey, TItem>(this);
        }

        /// <summary>
        /// Empty; the class keeps no extra invariant beyond the non-null selector.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
