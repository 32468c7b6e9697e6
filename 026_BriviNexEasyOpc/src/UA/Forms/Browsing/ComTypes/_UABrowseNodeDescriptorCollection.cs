/*
 * Declares the COM-visible, dispatch-only contract of a list of UABrowseNodeDescriptor items for
 * late-bound clients. The indexer is typed to the element type, while Add, Contains, IndexOf,
 * Insert and Remove take object, so scripting clients can pass items without a typed cast. Indices
 * count from zero. Searches and removal act on the first matching entry, so duplicates are found
 * and removed one at a time.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    ///   Interface of <c>UABrowseNodeDescriptors</c> object set, supporting late binding.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("A collection of UABrowseNodeDescriptors.")]
    [InterfaceKind(ComInterfaceKind.DispatchOnly, AllowWiderInputs = true)]
    [Collection(typeof(UABrowseNodeDescriptor))]
    [ContractClass(typeof(_UABrowseNodeDescriptorCollectionContract))]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_UABrowseNodeDescriptors")]
    [GeneratedTestCategory("OpcUA")]
    [Guid("D55AB417-9E03-4CF5-8E60-275542861905")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UABrowseNodeDescriptorCollection
    {
        /// <summary>
        /// Marked as rejecting null with ArgumentNullException; the index counts from zero, as
        /// IndexOf returns it.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        UABrowseNodeDescriptor this[int index] { [Description("Gets or sets the element at the specified index.")] get; [Description("Gets or sets the element at the specified index.")] set; }

        /// <summary>
        /// Valid indices for the indexer and RemoveAt run from 0 to Count minus 1, so an empty
        /// collection has none.
        /// </summary>
        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

        /// <summary>
        /// Non-generic, so items come back as object, which late-bound clients can iterate.
        /// </summary>
        [NotNull]
        [Description("Returns an enumerator that iterates through a collection.")]
        System.Collections.IEnumerator GetEnumerator();

        /// <summary>
        /// Appends at the end, so the new item's index equals Count before the call; with Count 3,
        /// the item lands at index 3.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        /// <summary>
        /// Afterwards Count is 0 and no index is valid.
        /// </summary>
        [Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Takes object; the annotation requires a non-null item.
        /// </summary>
        [Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] object item);

        /// <summary>
        /// With equal items at indices 1 and 4, this returns 1.
        /// </summary>
        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull] object item);

        /// <summary>
        /// The item at that index and all later ones move up by one; inserting X at 0 into [A, B]
        /// gives [X, A, B].
        /// </summary>
        [Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [NotNull] object item);

        /// <summary>
        /// Only the first match is removed; a second equal item stays in the collection.
        /// </summary>
        [Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([NotNull] object item);

        /// <summary>
        /// Later items move down by one, so each of their indices drops by one.
        /// </summary>
        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);
    }
}
