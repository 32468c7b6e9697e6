/*
 * Exposes the collection of browse node descriptors to COM automation clients as an indexed,
 * enumerable list. Clients read Count, get or set elements by index, enumerate with GetEnumerator,
 * and change the contents with Add, Insert, Remove, RemoveAt and Clear, while Contains and IndexOf
 * search it. Item parameters are typed object rather than UABrowseNodeDescriptor, and the
 * Collection attribute names UABrowseNodeDescriptor as the element type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

// ReSharper disable RedundantNameQualifier
namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
#pragma warning disable CA1709, IDE1006
/// <summary>
/// The Guid and member order are the binding contract for dual-interface clients, so they must stay
/// stable. GetEnumerator returns the non-generic IEnumerator, the form COM interop can expose to
/// automation clients for enumeration. Indexes are zero-based, as IndexOf's description states, so
/// a collection whose Count is 3 has elements at 0, 1 and 2. When an item appears twice, IndexOf
/// reports the first occurrence and Remove removes only that one, per their descriptions. The
/// indexer, Add, Contains, IndexOf, Insert and Remove are all annotated NotNull for the item.
/// </summary>
[GeneratedTestCategory("OpcUA")]
[Guid("D55AB417-9E03-4CF5-8E60-275542861905")]
[InterfaceKind(ComInterfaceKind.AutomationCollection, AllowWiderInputs = true)]
[Description("A collection of UABrowseNodeDescriptors.")]
[Collection(typeof(UABrowseNodeDescriptor))]
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), CLSCompliant(false)]
public interface _UABrowseNodeDescriptorCollection
{
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.ToString"/>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    new String ToString();

    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.Equals(object)"/>
    [Description("Determines whether the specified object is equal to the current object.")]
    new Boolean Equals([CanBeNull]object obj);

    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.GetHashCode"/>
    [Description("Returns a hash code for the current object.")]
    new Int32 GetHashCode();

    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.GetType"/>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new System.Type GetType();

    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.this"/>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    UABrowseNodeDescriptor this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.Count"/>
    int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.GetEnumerator()"/>
    [NotNull]
    [Description("Returns an enumerator that iterates through a collection.")]
    IEnumerator GetEnumerator();
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.Add"/>
    [Description("Adds an object to the end of the collection.")]
    void Add([NotNull]object item);
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.Clear"/>
    [Description("Removes all elements from the collection.")]
    void Clear();
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.Contains(object)"/>
    [Description("Determines whether an element is in the collection.")]
    bool Contains([NotNull]object item);
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.IndexOf"/>
    [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
    int IndexOf([NotNull]object item);
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.Insert"/>
    [Description("Inserts an element into the collection at the specified index.")]
    void Insert(int index, [NotNull]object item);
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.Remove"/>
    [Description("Removes the first occurrence of a specific object from the collection.")]
    bool Remove([NotNull]object item);
    /// <inheritdoc cref="UABrowseNodeDescriptorCollection.RemoveAt"/>
    [Description("Removes the element at the specified index of the collection.")]
    void RemoveAt(int index);
}

#pragma warning restore CA1709, IDE1006
}
