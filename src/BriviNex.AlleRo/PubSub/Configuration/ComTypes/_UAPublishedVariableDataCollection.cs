#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPublishedVariableDataCollection"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("DD86E744-C8F9-4074-A726-9790AC6B512B")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.HybridCollection, AllowWiderInputs = true)]
    [BriviNex.BaseLib.Annotations.Collection(typeof(UAPublishedVariableData))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("A collection of OPC-UA published variable configuration information.")]
    public interface _UAPublishedVariableDataCollection
    {
        /// <summary>
        /// Declared again so that COM clients can reach the System.Object members.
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
        /// Has both get and set, so assigning replaces the element at that position. The getter is
        /// marked never to return null.
        /// </summary>
        [BriviNex.BaseLib.Testing.InvalidValue((string)null, typeof(System.ArgumentNullException))]
        [JetBrains.Annotations.NotNull]
        UAPublishedVariableData this[int index] { [System.ComponentModel.Description("Gets or sets the element at the specified index.")] get; set; }

        /// <summary>
        /// Read-only; it changes through Add, Insert, Clear, Remove and RemoveAt.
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

        [System.ComponentModel.Description("Determines whether an element is in the collection.")]
        bool Contains([JetBrains.Annotations.NotNull] object item);

        [System.ComponentModel.Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([JetBrains.Annotations.NotNull] object item);

        /// <summary>
        /// Uses the same zero-based positions as IndexOf and RemoveAt, and the item must not be
        /// null.
        /// </summary>
        [System.ComponentModel.Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [JetBrains.Annotations.NotNull] object item);

        /// <summary>
        /// Removal here takes the item and reports the outcome as a bool, whereas RemoveAt takes a
        /// position.
        /// </summary>
        [System.ComponentModel.Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([JetBrains.Annotations.NotNull] object item);

        [System.ComponentModel.Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        /// <summary>
        /// The copy is returned as a non-null object for the caller to cast.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();
    }
#pragma warning restore 1591
}
