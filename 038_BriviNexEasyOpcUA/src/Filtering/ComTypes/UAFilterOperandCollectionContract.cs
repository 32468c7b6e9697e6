namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region Using Directives
    // ReSharper disable RedundantUsingDirective
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using System.Collections;
    using System.Collections.Generic;
    // ReSharper restore RedundantUsingDirective
    #endregion

    /// <summary>
    /// A strongly-typed collection of UAFilterOperand objects that can be individually accessed by index.
    /// Contract class for the _UAFilterOperandCollection interface.
    /// </summary>
    [System.Diagnostics.Contracts.ContractClassForAttribute(typeof(_UAFilterOperandCollection))]
    internal abstract class UAFilterOperandCollectionContract : _UAFilterOperandCollection
    {
        #region _UAFilterOperandCollection Members
        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        public abstract UAFilterOperand this[int index] { get; set; }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        public abstract int Count { get; }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        public abstract IEnumerator GetEnumerator();

        /// <summary>
        /// Removes all objects from the collection.
        /// </summary>
        public abstract void Clear();

        /// <summary>
        /// Removes the element at the specified index of the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        public abstract void RemoveAt(int index);

        #region System.Collections.IList Members

        /// <summary>
        /// Adds an object to the end of the <see cref="UAFilterOperandCollection"/>.
        /// </summary>
        /// <param name="item">
        /// The <see cref="UAFilterOperand"/> to be added to the end of the <see cref="UAFilterOperandCollection"/>.
        /// It must be of the specific type specified by the implementing class. Must not be a null reference.
        /// </param>
        public void Add(object item)
        {
            // A null operand is rejected before it can enter the collection, so enumerating it
            // never yields null.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
        }

        /// <summary>
        /// Determines whether the <see cref="UAFilterOperandCollection"/> contains a specific element.
        /// </summary>
        /// <param name="item">
        /// The <see cref="UAFilterOperand"/> to locate in the <see cref="UAFilterOperandCollection"/>.
        /// </param>
        /// <returns>
        /// True if the <see cref="UAFilterOperand"/> is found in the <see cref="UAFilterOperandCollection"/>; otherwise, false. 
        /// </returns>
        /// <remarks>
        /// The search is performed via reference mechanism.
        /// </remarks>
        public bool Contains(object item)
        {
            // The lookup compares by reference, and null is refused rather than answered with
            // false.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            return default(bool);
        }

        /// <summary>
        /// Determines the index of a specific element in the <see cref="UAFilterOperandCollection"/>.
        /// </summary>
        /// <param name="item">
        /// The <see cref="UAFilterOperand"/> to locate in the <see cref="UAFilterOperandCollection"/>.
        /// </param>
        /// <returns>
        /// The index of the element found in the <see cref="UAFilterOperandCollection"/>.
        /// If element is not found, the return value is -1. 
        /// </returns>
        /// <remarks>
        /// The search is performed via reference mechanism.
        /// </remarks>
        public int IndexOf(object item)
        {
            // Null is refused rather than answered with -1, so -1 only ever means a non-null
            // operand that is not present.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            return default(int);
        }

        /// <summary>
        /// Inserts an element into the <see cref="UAFilterOperandCollection"/> at the specified index.
        /// </summary>
        /// <param name="index">
        /// The zero-based index at which <paramref name="item"/> should be inserted.
        /// </param>
        /// <param name="item">
        /// The <see cref="UAFilterOperand"/> to insert. It must be of the specific type specified by the implementing class.
        /// Must not be a null reference.
        /// </param>
        public void Insert(int index, object item)
        {
            // The same null rule as Add; the contract places no bounds on the index, so range
            // checks rest with the implementing class.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="UAFilterOperandCollection"/>.
        /// </summary>
        /// <param name="item">
        /// The <see cref="UAFilterOperand"/> to remove from the <see cref="UAFilterOperandCollection"/>.
        /// </param>
        /// <returns>
        /// True if the first occurrence of <paramref name="item"/> was successfully removed from the collection; 
        /// otherwise, false.
        /// </returns>
        /// <remarks>
        /// The search is performed via reference mechanism.
        /// </remarks>
        public bool Remove(object item)
        {
            // Null is refused rather than answered with false, matching Contains and IndexOf.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(item, "item");
            return default(bool);
        }

        #endregion

        #endregion
    }
}
