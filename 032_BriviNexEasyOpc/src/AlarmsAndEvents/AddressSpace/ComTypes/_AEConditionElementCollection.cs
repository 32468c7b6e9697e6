/*
 * Declares the COM-visible collection of condition elements, keyed by condition name strings as
 * the KeyedCollection attribute states. The indexer, Contains and Remove all take that name, and
 * each is annotated to accept null as the key. Add takes a plain object, and AllowWiderInputs lets
 * COM callers pass a wider type than the element type. Enumeration uses the non-generic
 * IEnumerator so automation clients can iterate.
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
    [Collection(typeof(AEConditionElement))]
    [ComVisible(true)]
    [ContractClass(typeof(AEConditionElementCollectionContract))]
    [Description("A collection of condition elements (AEConditionElement), keyed by their names.")]
    [Guid("83680EF6-F273-4243-8508-1C9C819ED180")]
    [InterfaceKind(ComInterfaceKind.Collection, AllowWiderInputs = true)]
    [KeyedCollection(typeof(string), typeof(AEConditionElement))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_AEConditionElement")]
    public interface _AEConditionElementCollection
    {
        /// <summary>
        /// The key is the condition name and may be null, yet the element returned is still
        /// annotated NotNull.
        /// </summary>
        [NotNull]
        AEConditionElement this[[CanBeNull] string key]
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
        /// The item is typed object rather than AEConditionElement, which matches AllowWiderInputs.
        /// It is keyed by its Name.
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
        /// The bool result tells whether a condition with that name was removed. A null name is
        /// allowed as input.
        /// </summary>
        [Description("Removes the element with the specified key from the collection.")]
        bool Remove([CanBeNull] string key);
    }
}
