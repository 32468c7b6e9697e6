/*
 * Defines the COM-visible, IUnknown-based contract for a dictionary keyed by int, whose annotation
 * names EasyUAMonitoredItemArguments as the value type. Through it, COM clients add, look up,
 * enumerate and remove monitored item arguments. Only the indexer is typed. Add, TryGetValue and
 * ContainsValue pass values as object, so checking a value's type falls to the implementing class
 * at run time. Member order and the Guid fix the binary layout that compiled clients rely on.
 */
using System;
using System.Collections;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    /// <summary>
    /// COM wrapper for the <see cref="EasyUAMonitoredItemArgumentsDictionary"/> class.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Description("A dictionary of OPC-UA monitored item argument objects, keyed by monitored item handle.")]
    [System.Runtime.InteropServices.Guid("C5A59EF9-A3FD-4153-9BA0-F8C73875FE3D")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.Dictionary(typeof(int), typeof(BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments))]
    public interface _EasyUAMonitoredItemArgumentsDictionary
    {
        /// <summary>
        /// The object members are declared again so COM clients can call them through this
        /// interface.
        /// </summary>
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        [JetBrains.Annotations.NotNull]
        string ToString();
        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);
        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        System.Type GetType();

        /// <summary>
        /// The indexer is typed and declared non-null. Where a key may be absent, check with
        /// ContainsKey or use TryGetValue first rather than depend on what the indexer does for a
        /// missing key.
        /// </summary>
        [System.ComponentModel.Description("Gets or sets the element with the specified key.")]
        [JetBrains.Annotations.NotNull]
        BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments this[int key] { get; set; }
        [System.ComponentModel.Description("Gets the number of elements actually contained in the collection.")]
        int Count { get; }
        /// <summary>
        /// The enumerator is the non-generic IEnumerator, so COM callers receive each entry as an
        /// untyped object.
        /// </summary>
        [System.ComponentModel.Description("Returns an enumerator that iterates through a collection.")]
        [JetBrains.Annotations.NotNull]
        IEnumerator GetEnumerator();
        /// <summary>
        /// The item is typed as object and annotated non-null. Passing null is declared to raise
        /// ArgumentNullException.
        /// </summary>
        [System.ComponentModel.Description("Adds an element with the provided key and value to the dictionary.")]
        [BriviNex.BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
        void Add(int key, [JetBrains.Annotations.NotNull] object item);
        [System.ComponentModel.Description("Removes all elements from the collection.")]
        void Clear();
        [System.ComponentModel.Description("Determines whether the dictionary contains an element with the specified key.")]
        bool ContainsKey(int key);
        [System.ComponentModel.Description("Removes the element with the specified key from the collection.")]
        bool Remove(int key);
        /// <summary>
        /// The value comes back as a nullable object. Test the bool result before using it, and
        /// cast the value to the arguments type.
        /// </summary>
        [System.ComponentModel.Description("Gets the value associated with the specified key.")]
        bool TryGetValue(int key, [JetBrains.Annotations.CanBeNull] out object value);
        /// <summary>
        /// This is annotated as able to throw InvalidCastException. Passing an object that is not
        /// of the value type may therefore throw rather than return false.
        /// </summary>
        [System.ComponentModel.Description("Determines whether the dictionary contains a specific value.")]
        [BriviNex.BaseLib.Annotations.Throws(typeof(InvalidCastException))]
        bool ContainsValue([JetBrains.Annotations.CanBeNull] object value);
    }
}
