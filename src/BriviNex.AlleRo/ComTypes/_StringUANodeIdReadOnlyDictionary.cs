using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.ComTypes
{


/// <summary>
/// This is a read-only dictionary where the key is a string, and the value is a an OPC UA node ID.
/// </summary>
/// <seealso cref="StringUANodeIdReadOnlyDictionary"/>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("This is a read-only dictionary where the key is a string, and the value is a an OPC UA node ID.")]
[Dictionary(typeof(object), typeof(object))]
[Guid("5F478C83-7438-4815-8EB0-5CFD4E704F37")]
[InterfaceKind(ComInterfaceKind.ReadOnlyCollection)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _StringUANodeIdReadOnlyDictionary // interface is generated for COM exposure
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// Gets the element with the specified key.
    /// </summary>
    [NotNull]
    UANodeId this[[NotNull] object key]
    {
        // Keys are passed as object so COM clients can use them, but null is not allowed. The
        // result is annotated never to be null.
        [Description("Gets the element with the specified key.")]
        get;
    }

    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    int Count
    {
        // Zero means the dictionary is empty.
        [Description("Gets the number of elements actually contained in the collection.")]
        get;
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="IEnumerator"/> object that can be used to iterate through the collection.
    /// </returns>
    /// <seealso cref="IEnumerable.GetEnumerator"/>
    [NotNull]
    [Description("Returns an enumerator that iterates through a collection.")]
    IEnumerator GetEnumerator();

    /// <summary>
    /// Determines whether the dictionary contains an element with the specified key.
    /// </summary>
    [Description("Determines whether the dictionary contains an element with the specified key.")]
    bool ContainsKey([NotNull] object key);

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    [Description("Gets the value associated with the specified key.")]
    bool TryGetValue([NotNull] object key, [CanBeNull] out object value);

    /// <summary>
    /// Determines whether the dictionary contains a specific value.
    /// </summary>
    [Description("Determines whether the dictionary contains a specific value.")]
    bool ContainsValue([CanBeNull] object value);

}


} // namespace BriviNex.EasyOpc.UA.ComTypes
