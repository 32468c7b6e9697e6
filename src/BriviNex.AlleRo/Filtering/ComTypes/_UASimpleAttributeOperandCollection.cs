using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region Ancillary interface declarations

    /// <summary>
    /// Interface of <see cref="UASimpleAttributeOperandCollection"/>.
    /// </summary>
    /// <remarks><note type="inherit">When inheriting, please document only differences from the base type.</note></remarks>
    [CLSCompliant(false), ComVisible(true), Guid("62A9E7AA-6107-482F-A884-122564599088"),
    BaseLib.Annotations.CollectionAttribute(typeof(UASimpleAttributeOperand)),
    BaseLib.Annotations.InterfaceKind(BaseLib.Annotations.ComInterfaceKind.DualInterfaceWithUnrelatedDottedSupport, AllowWiderInputs = true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Description("A collection of simple attribute operands.")]
    public interface _UASimpleAttributeOperandCollection
    {
        #region General methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>String that represents the current object.</returns>
        [NotNull]
        // ReSharper disable once HeuristicUnreachableCode
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"></see> to compare with the current object.</param>
        /// <returns>true if the specified <see cref="T:System.Object"></see> is equal to the current object; otherwise, false.</returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        /// <returns>Hash code for the current object.</returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the <see cref="T:System.Type"></see> of the current instance.
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [BaseLib.Annotations.ThrowsNothing]
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        // ReSharper disable once HeuristicUnreachableCode
        System.Type GetType();

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get or set. </param>
        [NotNull]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        // ReSharper disable once UnusedMemberInSuper.Global
        UASimpleAttributeOperand this[int index]
        {
            // Null values are rejected with ArgumentNullException; the getter never yields null.
            [Description("Gets or sets the element at the specified index.")]
            get;
            // Elements must be UASimpleAttributeOperand instances, while Add, Insert and the
            // lookup methods take plain object parameters.
            set;
        }

        /// <summary>
        /// Gets the number of elements actually contained in the collection.
        /// </summary>
        /// <value>The number of elements actually contained in the collection.</value>
        int Count
        {
            // Valid indexes run from zero to Count minus one, so an empty collection accepts none.
            [Description("Gets the number of elements actually contained in the collection.")]
            get;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.</returns>
        [Description("Returns an enumerator that iterates through a collection.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        [NotNull]
        IEnumerator GetEnumerator();

        /// <summary>
        /// Adds an object to the end of the collection.
        /// </summary>
        /// <param name="item">The object to add to the collection.</param>
        [Description("Adds an object to the end of the collection.")]
        void Add([NotNull] object item);

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        [Description("Removes all elements from the collection.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        void Clear();

        /// <summary>
        /// Determines whether an element is in the collection.
        /// </summary>
        /// <param name="item">The object to locate in the collection.</param>
        [Description("Determines whether an element is in the collection.")]
        bool Contains([NotNull] object item);

        /// <summary>
        /// Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.
        /// </summary>
        /// <param name="item">The object to locate in the collection.</param>
        [Description("Searches for the specified object and returns the zero-based index of the first occurrence within the entire collection.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        int IndexOf([NotNull] object item);

        /// <summary>
        /// Inserts an element into the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert in the collection.</param>
        [Description("Inserts an element into the collection at the specified index.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        void Insert(int index, [NotNull] object item);

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="item">The object to remove from the collection.</param>
        [Description("Removes the first occurrence of a specific object from the collection.")]
        bool Remove([NotNull] object item);

        /// <summary>
        /// Removes the element at the specified index of the collection.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        // ReSharper disable once UnusedMemberInSuper.Global
        [Description("Removes the element at the specified index of the collection.")]
        void RemoveAt(int index);

        #endregion
    }

    #endregion
}
