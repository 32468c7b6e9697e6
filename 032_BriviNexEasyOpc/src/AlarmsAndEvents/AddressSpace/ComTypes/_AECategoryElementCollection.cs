/*
 * Declares the COM-visible collection of category elements, keyed by their integer category IDs as
 * the KeyedCollection attribute states. Lookup, membership tests and removal all go by key. Add
 * takes a plain object, and AllowWiderInputs lets COM callers pass a wider type than the element
 * type. Enumeration uses the non-generic IEnumerator so automation clients can iterate.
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
    [Collection(typeof(AECategoryElement))]
    [ComVisible(true)]
    [ContractClass(typeof(AECategoryElementCollectionContract))]
    [Description("A collection of category elements (AECategoryElement), keyed by their Category Ids.")]
    [Guid("9C7E1ABA-3EB2-4054-AF70-B9DE0DEFC449")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [KeyedCollection(typeof(int), typeof(AECategoryElement))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AECategoryElement")]
    public interface _AECategoryElementCollection
    {
        /// <summary>
        /// Looks a category up by its ID. The result is annotated NotNull, so an element that is
        /// found is never returned as null.
        /// </summary>
        [NotNull]
        AECategoryElement this[int key]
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
        /// The item is typed object rather than AECategoryElement, which matches AllowWiderInputs
        /// on the interface. It is keyed by its category ID.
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
        /// The bool result tells whether a category with that ID was removed.
        /// </summary>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove(int key);
    }
}
