using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.AddressSpace;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region Ancillary interface declarations

    /// <summary>
    /// Interface of <see cref="UASimpleAttributeOperand"/>.
    /// </summary>
    /// <remarks><note type="inherit">When inheriting, please document only differences from the base type.</note></remarks>
    [CLSCompliant(false), ComVisible(true), Guid("0191D5CB-B5F2-4954-BE0A-1E02EE7B10B2"),
    InterfaceKind(ComInterfaceKind.DispatchInterface), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    MembersFrom(typeof(_UAFilterOperand))]
    [Description(
        "An operand consisting of an attribute of a node in a type, with optional simple relative path, and no alias.")]
    public interface _UASimpleAttributeOperand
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
        [ThrowsNothing, Description("Gets the Type of the current instance.")]
        [CanBeNull]
        // ReSharper disable once HeuristicUnreachableCode
        System.Type GetType();

        #endregion

        #region Public properties

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0), ImplementedThrough(typeof(object), nameof(object.ToString)), CanBeNull]
        // ReSharper disable once UnusedMemberInSuper.Global
        string DisplayString
        {
            // DispId 0 makes this the COM default member, implemented through object.ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The total number of content filter elements. -1 when it cannot be determined.
        /// </summary>
        int TotalElements
        {
            // A result of -1 means the count could not be determined, not that the operand is
            // empty.
            [Description("The total number of content filter elements. -1 when it cannot be determined.")]
            get;
        }

        /// <summary>
        /// The simple attribute operand in form of an argument string.
        /// </summary>
        // ReSharper disable once UnusedMemberInSuper.Global
        [NotNull]
        string ArgumentString
        {
            // Read-only text form of the operand, never null.
            [Description("The simple attribute operand in form of an argument string.")]
            get;
        }

        /// <summary>
        /// Attribute Id. Identifies an attribute of a node.
        /// </summary>
        UAAttributeId AttributeId
        {
            // Selects which attribute of the node the operand reads.
            [Description("Attribute Id. Identifies an attribute of a node.")]
            get;
            set;
        }

        /// <summary>
        /// List of index ranges for individual array dimensions.
        /// </summary>
        [NotNull, ItemNotNull]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UAIndexRangeList IndexRangeList
        {
            // Holds one index range per array dimension; null is rejected with
            // ArgumentNullException, and items must not be null.
            [Description("List of index ranges for individual array dimensions.")]
            get;
            set;
        }

        /// <summary>
        /// Determines whether the simple attribute operand is null, i.e. specifies no type ID.
        /// </summary>
        bool IsNull
        {
            // True when no type ID is specified, so callers can test for the null operand without
            // comparing TypeId.
            [Description("Determines whether the simple attribute operand is null, i.e. specifies no type ID.")]
            get;
        }

        /// <summary>
        /// A simple relative path to a node.
        /// </summary>
        [NotNull, ItemNotNull]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        // ReSharper disable once UnusedMemberInSuper.Global
        UAQualifiedNameCollection QualifiedNames
        {
            // The qualified names form the relative path from the type node; an empty collection
            // refers to the type node itself, and null is rejected.
            [Description("A simple relative path to a node.")]
            get;
            set;
        }

        /// <summary>
        /// Node ID (descriptor) of a type definition.
        /// </summary>
        [NotNull]
        [BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        UANodeDescriptor TypeId
        {
            // Must never be null; assigning null throws ArgumentNullException.
            [Description("Node ID (descriptor) of a type definition.")]
            get;
            set;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Converts this simple attribute operand to an attribute field.
        /// </summary>
        /// <returns>Attribute field.</returns>
        [Description("Converts this simple attribute operand to an attribute field.")]
        [NotNull]
        // ReSharper disable once UnusedMemberInSuper.Global
        UAAttributeField ToUAAttributeField();

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        // ReSharper disable once UnusedMemberInSuper.Global
        object Clone();

        #endregion
    }

    #endregion
}
