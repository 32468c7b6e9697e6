using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    /// <summary>
    /// A collection of content filter operands.
    /// </summary>
    [CLSCompliant(false), ComVisible(true)]
    [Description("A collection of content filter operands.")]
    [Guid("A95C464A-D2E7-4C2A-B018-49B110A31A47")]
    [ContractClass(typeof(UAFilterOperandCollectionContract))]
    [InterfaceKind(ComInterfaceKind.Default, AllowWiderInputs = true)]
    [Collection(typeof(UAFilterOperand))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _UAFilterOperandCollection
    {
        #region Public properties

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        UAFilterOperand this[int index] { [Description("Gets or sets the element at the specified index.")] get; set; }
        
        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        int Count { [Description("Gets the number of elements actually contained in the collection.")] get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An object that can be used to iterate through the collection.
        ///   </returns>
        [Description("Returns an enumerator that iterates through a collection.")]
        [return: NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        [Description("Adds an object to the end of the collection.")]
        // ReSharper disable once InconsistentNaming
        void Add([NotNull] Object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        [Description("Removes all elements from the collection.")]
        void Clear();

        /// <summary>
        /// Determines whether an element is in the collection.
        /// </summary>
        [Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] Object item);

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
        /// </summary>
        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        int IndexOf([NotNull] Object item);
        
        /// <summary>
        /// Inserts an element into the collection at the specified index.
        /// </summary>
        [Description("Inserts an element into the collection at the specified index.")]
        void Insert(int index, [NotNull] Object item);

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        [Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([NotNull] Object item);

        /// <summary>
        /// Removes the element at the specified index of the collection.
        /// </summary>
        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        #endregion
        
    }
}
