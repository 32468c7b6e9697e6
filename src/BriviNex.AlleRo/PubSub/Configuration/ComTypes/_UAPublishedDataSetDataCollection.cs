/*
 * Declares the COM-visible contract for a collection of published datasets keyed by string, as the
 * KeyedCollection attribute states with string keys and UAPublishedDataSetData values. Lookup and
 * removal by key go through the indexer, Remove and TryGetValue. Add, Contains and IndexOf take
 * the item itself. AllowWiderInputs is set, which matches those item parameters being typed object
 * instead of the element type. Position also matters, since IndexOf and RemoveAt work with
 * zero-based indexes, and ToList gives the elements back as a _ElasticVector.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
#pragma warning disable 1591

    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPublishedDataSetDataCollection"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("AA28B62B-A8E5-4974-852C-F533DA8DD8DF")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.KeyedCollection, AllowWiderInputs = true)]
    [BriviNex.BaseLib.Annotations.KeyedCollection(typeof(string), typeof(BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedDataSetData))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("A collection of OPC-UA published datasets.")]
    public interface _UAPublishedDataSetDataCollection
    {
        /// <summary>
        /// Declared again so that COM clients can reach the System.Object members through this
        /// interface.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        System.Type GetType();

        /// <summary>
        /// Unlike the element interfaces, DisplayString has no DispId here, so it is not marked as
        /// the default member of the collection.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The key is annotated as able to receive null, but the InvalidValue attribute pairs a
        /// null key with ArgumentNullException. Callers must therefore pass a real key, and a
        /// non-null result is promised.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue((string)null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        BriviNex.EasyOpc.UA.PubSub.Configuration.UAPublishedDataSetData this[[JetBrains.Annotations.CanBeNull] string key] { [System.ComponentModel.Description("Gets the element with the specified key.")] get; }

        /// <summary>
        /// Read-only; it changes only through the Add, Clear, Remove and RemoveAt members this
        /// interface declares.
        /// </summary>
        int Count { [System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")] get; }

        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Typed object because wider inputs are allowed; the argument must not be null.
        /// </summary>
        [System.ComponentModel.Description("Adds an object to the end of the collection.")]
        void Add([JetBrains.Annotations.NotNull] object item);

        [System.ComponentModel.Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Takes the item, not a key, although its description speaks of a key; use TryGetValue to
        /// test by key.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains([JetBrains.Annotations.NotNull] object item);

        /// <summary>
        /// Position-based, and it works with RemoveAt, which takes the zero-based index this
        /// returns.
        /// </summary>
        [System.ComponentModel.Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([JetBrains.Annotations.NotNull] object item);

        /// <summary>
        /// Removal works by string key, unlike Add and Contains, which take the item.
        /// </summary>
        [System.ComponentModel.Description("Removes the element with the specified key from the keyed collection.")]
        bool Remove([JetBrains.Annotations.CanBeNull] string key);

        [System.ComponentModel.Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        /// <summary>
        /// Each element of the returned vector is marked non-null.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ElementsNotNull]
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a list from a keyed collection.")]
        BriviNex.BaseLib.Collections.ComTypes._ElasticVector ToList();

        /// <summary>
        /// The out value is typed object and may be null, so read it only after checking the bool
        /// result.
        /// </summary>
        [System.ComponentModel.Description("Tries to get an item from the collection using the specified key.")]
        bool TryGetValue([JetBrains.Annotations.CanBeNull] string key, [JetBrains.Annotations.CanBeNull] out object item);

        /// <summary>
        /// Returns object, so COM callers cast the copy back to the collection interface.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();
    }
#pragma warning restore 1591
}
