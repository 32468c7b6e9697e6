using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;

namespace BriviNex.EasyOpc.UA.Application.ComTypes
{


/// <summary>
/// This is a read-only dictionary where the key is an OPC UA node ID, and the value is a PKI certificate.
/// </summary>
/// <seealso cref="UANodeIdPkiCertificateReadOnlyDictionary"/>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("This is a read-only dictionary where the key is an OPC UA node ID, and the value is a PKI certificate.")]
[Dictionary(typeof(object), typeof(object))]
[Guid("072BCAC7-BE23-4FE7-AA97-FD92FA52C69D")]
[InterfaceKind(ComInterfaceKind.ReadOnlyCollection)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface _UANodeIdPkiCertificateReadOnlyDictionary // interface is generated for COM exposure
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
    _PkiCertificate this[[NotNull] object key]
    {
        // Keys are passed as object so COM clients can use them, but the annotation rules out
        // null. The result is annotated never to be null.
        [Description("Gets the element with the specified key.")]
        get;
    }

    /// <summary>
    /// Gets the number of elements actually contained in the collection.
    /// </summary>
    int Count
    {
        // Zero means the dictionary is empty; it is never negative.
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


} // namespace BriviNex.EasyOpc.UA.Application.ComTypes
