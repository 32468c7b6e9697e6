using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Abstraction of an object whose state can be serialized to a list of strings.
/// </summary>
[ComVisible(false)]
public interface IStringListSerializable
{
    #region Methods

    /// <summary>
    /// Initializes the object by reading the list of strings representing its serialized state.
    /// </summary>
    /// <param name="stringList">List of strings representing the serialized state.</param>
    [Throws(typeof(ArgumentException))] // Probably not ever thrown by code implementing this method
    [Throws(typeof(ArgumentNullException))] // Argument is null
    [Throws(typeof(FormatException))] // Deserialization problem
    [Throws(typeof(OverflowException))] // Deserialization problem
    [Throws(typeof(SerializationException))] // Deserialization problem
    void ReadStringList([NotNull, ItemNotNull] IList<string> stringList);

    /// <summary>
    /// Serializes the object to a list of strings.
    /// </summary>
    /// <param name="stringList">List of strings.</param>
    /// <param name="isLast">True if this is the last write operation.</param>
    [Throws(typeof(ArgumentException))] // Probably not ever thrown by code implementing this method
    [Throws(typeof(ArgumentNullException))] // Argument is null
    [Throws(typeof(FormatException))] // Serialization problem
    [Throws(typeof(OverflowException))] // Serialization problem
    [Throws(typeof(SerializationException))] // Serialization problem
    void WriteStringList([NotNull, ItemNotNull] IList<string> stringList, bool isLast);

    #endregion
}
