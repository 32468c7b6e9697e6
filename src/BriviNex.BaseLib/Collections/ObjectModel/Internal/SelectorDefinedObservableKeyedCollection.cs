using System;
using System.Collections.Generic;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Implementation;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.ObjectModel.Internal
{
    /// <summary>
    /// Observable keyed collection where the item key is specified by a selector function.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Description("Observable keyed collection where the item key is specified by a selector function.")]
    [Designable]
    [DisplayName("Selector Defined Observable Keyed Collection")]
    [CLSCompliant(true)]
    [ExceptionContractAnnotation]
    [ExceptionContractVerification]
    [TypeConverter(typeof(KeyedCollection2TypeConverter))]
    public class SelectorDefinedObservableKeyedCollection<TKey, TItem> : ObservableKeyedCollection<TKey, TItem>, ICloneable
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
        [Throws(typeof(ArgumentNullException))]
        public SelectorDefinedObservableKeyedCollection([NotNull] Func<TItem, TKey> selector)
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
        [Throws(typeof(ArgumentNullException))]
        public SelectorDefinedObservableKeyedCollection([NotNull] Func<TItem, TKey> selector, [NotNull] IEqualityComparer<TKey> comparer)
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
        public SelectorDefinedObservableKeyedCollection([NotNull] Func<TItem, TKey> selector, [NotNull] IEqualityComparer<TKey> comparer, [ValueLimits(-1, int.MaxValue)] int dictionaryCreationThreshold)
            : base(Always.PassThroughNonNull(comparer, nameof(comparer)), dictionaryCreationThreshold)
        {
            // Preconditions
            Always.RequiresNotNull(selector, nameof(selector));

            // The base constructor runs first, so it must not need a key before this field is
            // assigned.
            _selector = selector;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public SelectorDefinedObservableKeyedCollection([NotNull, ItemNotNull] SelectorDefinedObservableKeyedCollection<TKey, TItem> selectorKeyedCollection)
            : base(Always.PassThroughNonNull(selectorKeyedCollection, nameof(selectorKeyedCollection)).Comparer, 0)
        {
            // Both the source and its items must be non-null, since each item is keyed again on
            // insertion.
            Always.RequiresAllNotNull(selectorKeyedCollection, nameof(selectorKeyedCollection));

            // The same delegate instance is shared with the source.
            _selector = selectorKeyedCollection._selector;
            // Re-adding through AddRange makes duplicate keys throw, and as an observable
            // collection each insertion may raise change notifications.
            this.AddRange(selectorKeyedCollection.WeakCloneElements());
        }

        /// <summary>
        /// Tests equality of two instances of the collection.
        /// </summary>
        /// <remarks>
        /// Can be also used to test 'null' values.
        /// </remarks>
        [ThrowsNothing]
        [MustUseReturnValue]
        public static bool operator ==([CanBeNull, ItemNotNull] SelectorDefinedObservableKeyedCollection<TKey, TItem> left, [CanBeNull, ItemNotNull] SelectorDefinedObservableKeyedCollection<TKey, TItem> right)
        {
            // Unlike the plain variant, no item null checks are done here, so the operator matches
            // its ThrowsNothing annotation.
            return Equals(left, right);
        }

        /// <summary>
        /// Tests inequality of two instances of the collection.
        /// </summary>
        /// <remarks>
        /// Can be also used to test 'null' values.
        /// </remarks>
        [ThrowsNothing]
        [MustUseReturnValue]
        public static bool operator !=([CanBeNull, ItemNotNull] SelectorDefinedObservableKeyedCollection<TKey, TItem> left, [CanBeNull, ItemNotNull] SelectorDefinedObservableKeyedCollection<TKey, TItem> right)
        {
            return !Equals(left, right);
        }

        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so instances of a subclass and of this class never compare
            // equal.
            if (obj.GetType() != GetType())
                return false;
            return Equals((SelectorDefinedObservableKeyedCollection<TKey, TItem>)obj);
        }

        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Taken from the base so it stays consistent with the base Equals used below.
            return base.GetHashCode();
        }

        [ThrowsNothing]
        public virtual object Clone()
        {
            // Builds a new instance through the copy constructor; items are weak-cloned and the
            // selector is shared.
            return DeepClone();
        }

        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull, ItemNotNull] SelectorDefinedObservableKeyedCollection<TKey, TItem> other)
        {
            Always.RequiresAllNotNull(other, nameof(other));
            // Compares items through the base implementation; the selector is not compared.
            return base.Equals(other);
        }

        [Throws(typeof(ArgumentNullException))]
        protected override TKey GetKeyForItem(TItem item)
        {
            // A null item is rejected before the selector is called.
            Always.RequiresNotNull(item, nameof(item));
            return _selector(item);
        }

        #region Auxiliary

        [ItemNotNull, NotNull, ThrowsNothing]
        private SelectorDefinedObservableKeyedCollection<TKey, TItem> DeepClone()
        {
            return new SelectorDefinedObservableKeyedCollection<TKey, TItem>(this);
        }

        /// <summary>
        /// Empty; the only invariant is the non-null selector.
        /// </summary>
        [UsedImplicitly, ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
