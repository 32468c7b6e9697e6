/*
 * Declares the COM-visible collection of attribute elements, keyed by their integer attribute IDs
 * as the KeyedCollection attribute states. Lookup, membership tests and removal all go by key. Add
 * takes a plain object, and AllowWiderInputs lets COM callers pass a wider type than the element
 * type. Enumeration goes through the non-generic IEnumerator, which automation clients can
 * consume.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.ComTypes
{
    [CLSCompliant(false)]
    [Collection(typeof(AEAttributeElement))]
    [ComVisible(true)]
    [ContractClass(typeof(AEAttributeElementCollectionContract))]
    [Description("A collection of attribute elements (AEAttributeElement), keyed by their Attribute Ids.")]
    [Guid("096C7DC7-9D16-4D13-A5F3-AC4461926812")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [KeyedCollection(typeof(int), typeof(AEAttributeElement))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEAttributeElement")]
    public interface _AEAttributeElementCollection
    {
        /// <summary>
        /// Looks an element up by its attribute ID. The result is annotated NotNull, so an element
        /// that is found is never returned as null.
        /// </summary>
        [NotNull]
        AEAttributeElement this[int key]
        {
            [Description("Gets the element with the specified key.")]
            get;
        }

        int Count
        {
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        [Description("Returns an enumerator that iterates through a collection.")]
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// The item is typed object rather than AEAttributeElement, which matches AllowWiderInputs
        /// on the interface. Its key in the collection is its attribute ID.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Takes the same integer key as the indexer, so a caller can test for an ID before
        /// indexing.
        /// </summary>
        [Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains(int key);

        /// <summary>
        /// The bool result tells whether an element with that attribute ID was removed.
        /// </summary>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove(int key);
    }
}
