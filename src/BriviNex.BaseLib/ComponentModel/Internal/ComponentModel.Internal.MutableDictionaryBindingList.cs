using System.Linq;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
    /// <summary>
    /// Represents a dictionary that is a mutable binding list.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class MutableDictionaryBindingList<TKey, TValue> : global::BriviNex.BaseLib.ComponentModel.Internal.DictionaryBindingList<TKey, TValue, global::BriviNex.BaseLib.ComponentModel.Internal.MutableDictionaryPair<TKey, TValue>>
    {
        /// <summary>
        /// _newKeyFunction.
        /// </summary>
        [global::JetBrains.Annotations.NotNull]
        private readonly global::System.Func<global::System.Collections.Generic.IDictionary<TKey, TValue>, TKey> _newKeyFunction;

        /// <summary>
        /// Initializes a new instance of the <see cref="MutableDictionaryBindingList{TKey, TValue}" /> class.
        /// </summary>
        /// <param name="dictionary">The dictionary to use as a backing store.</param>
        /// <param name="newKeyFunction">The function to create new keys in AddNew/OnAddingNew.</param>
        public MutableDictionaryBindingList(
        [global::BriviNex.BaseLib.Annotations.ElementsCanBeNull()] [global::JetBrains.Annotations.NotNull] global::System.Collections.Generic.IDictionary<TKey, TValue> dictionary,
        [global::JetBrains.Annotations.NotNull] global::System.Func<global::System.Collections.Generic.IDictionary<TKey, TValue>, TKey> newKeyFunction)
        : base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(dictionary), (key, dict) => new global::BriviNex.BaseLib.ComponentModel.Internal.MutableDictionaryPair<TKey, TValue>(key, dict))
        {
            // The backing dictionary is checked by the pass-through in the base call, so only the
            // key factory is left to check here.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(newKeyFunction, nameof(newKeyFunction));

            // New rows are allowed because every added row gets its key from the key function
            // instead of asking the user for one.
            this.AllowNew = true;

            this._newKeyFunction = newKeyFunction;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MutableDictionaryBindingList{TKey, TValue}" /> class.
        /// </summary>
        /// <param name="dictionary">The dictionary to use as a backing store.</param>
        /// <param name="newKey">The key to use when AddNew is invoked. In every invocation, this key will be used.</param>
        public MutableDictionaryBindingList(
        [global::BriviNex.BaseLib.Annotations.ElementsCanBeNull()] [global::JetBrains.Annotations.NotNull] global::System.Collections.Generic.IDictionary<TKey, TValue> dictionary,
        [global::JetBrains.Annotations.NotNull] TKey newKey)
        : this(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(dictionary), CreateNewKeyFunction(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(newKey)))
        {
            // The pass-through in the chained call already rejects a null key before this line
            // runs; this check restates the rule for this overload.
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(newKey, nameof(newKey));
        }

        /// <summary>
        /// Creates a value for the NewKeyFunction based on a specified new key.
        /// </summary>
        /// <param name="newKey">The new key.</param>
        [global::JetBrains.Annotations.NotNull]
        private static global::System.Func<global::System.Collections.Generic.IDictionary<TKey, TValue>, TKey> CreateNewKeyFunction([global::JetBrains.Annotations.NotNull] TKey newKey)
        {
            // Every AddNew reuses the same key, so a second add before the first row's key is
            // edited asks the dictionary for a key that is already present.
            return _ => newKey;
        }

        /// <summary>
        /// Called when [adding new].
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnAddingNew([global::JetBrains.Annotations.NotNull] global::System.ComponentModel.AddingNewEventArgs e)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

            // Handlers of the base event go first; a pair is made here only when no handler
            // supplied its own object.
            base.OnAddingNew(e);
            if (e.NewObject is null)
            {
                // The pair is built with the key from the key function and the shared dictionary,
                // through the same factory the base list uses for existing entries.
                e.NewObject = this.CreateElementFunction(this._newKeyFunction(this.Dictionary), this.Dictionary);
            }
        }

        /// <summary>
        /// Raises the <c>ListChanged</c> event.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.ListChangedEventArgs" /> instance containing the event data.</param>
        protected override void OnListChanged([global::JetBrains.Annotations.NotNull] global::System.ComponentModel.ListChangedEventArgs e)
        {
            global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(e, nameof(e));

            base.OnListChanged(e);
            // Deletion from the list is mirrored into the dictionary by key: the deleted row's key
            // is the one no remaining row holds. Positions cannot be used, because renaming a row
            // moves its entry in the dictionary order but not in the list. A deleted row whose key
            // another row still holds, or that never got an entry, removes nothing.
            if (e.ListChangedType == global::System.ComponentModel.ListChangedType.ItemDeleted)
            {
                var listedKeys = new global::System.Collections.Generic.HashSet<TKey>(this.Select(element => element.Key));
                foreach (var key1 in this.Dictionary.Keys.Where(key => !listedKeys.Contains(key)).ToList())
                {
                    this.Dictionary.Remove(key1);
                }
            }
        }
    }
}
