/*
 * Declares the COM-visible collection of subcondition elements, keyed by subcondition name strings
 * as the KeyedCollection attribute states. The indexer, Contains and Remove all take that name,
 * and each is annotated to accept null. Add takes a plain object, and AllowWiderInputs lets COM
 * callers pass a wider type than the element type. Enumeration uses the non-generic IEnumerator so
 * automation clients can iterate.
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
    [Collection(typeof(AESubconditionElement))]
    [ComVisible(true)]
    [ContractClass(typeof(AESubconditionElementCollectionContract))]
    [Description("A collection of subcondition elements (AESubconditionElement), keyed by their names.")]
    [Guid("DDAA5968-9E24-410E-8CE8-31680F1BB0FB")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [KeyedCollection(typeof(string), typeof(AESubconditionElement))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AESubconditionElement")]
    public interface _AESubconditionElementCollection
    {
        /// <summary>
        /// The key is the subcondition's Name and may be null, while the element returned is
        /// annotated NotNull.
        /// </summary>
        [NotNull]
        AESubconditionElement this[[CanBeNull] string key]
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
        /// The item is typed object rather than AESubconditionElement, which matches
        /// AllowWiderInputs. It is keyed by its Name.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        [Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Accepts a null key, like the indexer, so a caller can test a name before indexing with
        /// it.
        /// </summary>
        [Description("Determines whether the collection contains an element with the specified key.")]
        bool Contains([CanBeNull] string key);

        /// <summary>
        /// The bool result tells whether a subcondition with that name was removed.
        /// </summary>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove([CanBeNull] string key);
    }
}
