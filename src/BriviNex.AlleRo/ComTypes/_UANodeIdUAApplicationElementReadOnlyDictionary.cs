/*
 * Declares the COM-visible read-only dictionary interface that maps OPC UA node IDs to application
 * elements, exposing lookup, count and enumeration but no mutators. The Dictionary attribute
 * records both key and value as object, so COM callers pass keys untyped while the indexer returns
 * UAApplicationElement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Runtime;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Navigation;

// ReSharper disable PartialTypeWithSinglePart
#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("This is a read-only dictionary where the key is an OPC UA node ID, and the value is a an OPC UA application element.")]
    [Dictionary(typeof(object), typeof(object))]
    [Guid("ED1E8655-709D-4630-9617-E51EF097C384")]
    [InterfaceKind(ComInterfaceKind.ReadOnlyDictionary)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _UANodeIdUAApplicationElementReadOnlyDictionary
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The key is typed object, and the result is annotated NotNull. TryGetValue is the lookup
        /// that reports a missing key through its bool result.
        /// </summary>
        [NotNull]
        UAApplicationElement this[[NotNull] object key]
        {
            [Description("Gets the element with the specified key.")]
            get;
        }

        int Count
        {
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        /// <summary>
        /// The non-generic IEnumerator is what .NET COM interop exposes to clients as an
        /// IEnumVARIANT enumeration.
        /// </summary>
        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        [Description("Determines whether the dictionary contains an element with the specified key.")]
        bool ContainsKey([NotNull] object key);

        /// <summary>
        /// The out value is typed object and CanBeNull; it carries the element only when the method
        /// returns true.
        /// </summary>
        [Description("Gets the value associated with the specified key.")]
        bool TryGetValue([NotNull] object key, [CanBeNull] out object value);

        [Description("Determines whether the dictionary contains a specific value.")]
        bool ContainsValue([CanBeNull] object value);
    }
}
