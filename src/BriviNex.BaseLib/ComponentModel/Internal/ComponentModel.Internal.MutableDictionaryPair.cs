using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Internal
{
    /// <summary>
    /// Represents a key-value pair consisting of the key of type TKey and the value of type TValue.
    /// The clas is mutable in the sense that the key can be changed and the corresponding entry in the dictionary changes as well.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class MutableDictionaryPair<TKey, TValue> : global::BriviNex.BaseLib.ComponentModel.Internal.DictionaryPair<TKey, TValue>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MutableDictionaryPair&lt;TKey, TValue&gt;" /> class.
        /// </summary>
        /// <param name="key">The key of the key/value pair.</param>
        /// <param name="dictionary">The dictionary where the pair is stored/represented.</param>
        public MutableDictionaryPair([global::JetBrains.Annotations.NotNull] TKey key, [global::BriviNex.BaseLib.Annotations.ElementsCanBeNull()] [global::JetBrains.Annotations.NotNull] global::System.Collections.Generic.IDictionary<TKey, TValue> dictionary)
        : base(global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(key), global::BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(dictionary))
        {
        }

        /// <summary>
        /// Gets or sets the key of the key/value pair.
        /// </summary>
        [global::BriviNex.BaseLib.Testing.InvalidValue(null, typeof(global::System.ArgumentNullException))]
        [global::JetBrains.Annotations.NotNull]
        public new TKey Key
        {
            get
            {
                return base.Key;
            }
            set
            {
                global::BriviNex.BaseLib.Diagnostics.Always.RequiresNotNull(value, nameof(value));

                // If the old key is absent, TryGetValue leaves the default value, and the new
                // entry is created with that default.
                this.Dictionary.TryGetValue(this.Key, out var itemValue);
                // The new key is added before the old one is removed, so renaming to a key that
                // already exists fails here while the old entry is still in place.
                this.Dictionary.AddNew(value, itemValue);
                // The old entry is removed only after the new one exists, and the stored key
                // changes last, so Key still names the old entry during the removal.
                this.Dictionary.Remove(this.Key);
                base.Key = value;
            }
        }
    }
}
