using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Filtering.ComTypes
{
    #region Ancillary interface declarations

    /// <summary>
    /// Interface of <see cref="UALiteralOperand"/>.
    /// </summary>
    /// <remarks><note type="inherit">When inheriting, please document only differences from the base type.</note></remarks>
    [CLSCompliant(false), ComVisible(true), Guid("06E71EF6-10D6-4978-A8FA-89ABA53238A1"),
    InterfaceKind(ComInterfaceKind.DispatchInterface), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    MembersFrom(typeof(_UAFilterOperand))]
    [Description("An operand consisting of a literal value.")]
    public interface _UALiteralOperand
    {
        #region General methods

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>String that represents the current object.</returns>
        [NotNull, Description("Returns a string that represents the current object.")]
        // ReSharper disable once HeuristicUnreachableCode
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
        [ThrowsNothing, CanBeNull, Description("Gets the Type of the current instance.")]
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
            // DispId 0 makes this the default member for COM automation clients, and it is served
            // through object.ToString, so it yields the same text as ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The total number of content filter elements. -1 when it cannot be determined.
        /// </summary>
        int TotalElements
        {
            // Callers must handle -1, which means the element count could not be determined rather
            // than that there are none.
            [Description("The total number of content filter elements. -1 when it cannot be determined.")]
            get;
        }

        /// <summary>
        /// Specifies the type that should be used with the value.
        /// </summary>
        // ReSharper disable once UnusedMemberInSuper.Global
        [NotNull]
        System.Type ValueType
        {
            // Must never be set to null; the type chosen here governs how Value is interpreted.
            [Description("Specifies the type that should be used with the value.")]
            get;
            set;
        }

        /// <summary>
        /// The fully qualified name of the value type.
        /// </summary>
        [NotNull]
        string ValueTypeFullName
        {
            // Reads never return null even though the setter accepts null, so a null assignment
            // does not round-trip as null.
            [Description("The fully qualified name of the value type.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Specifies the type code that should be used with the value.
        /// </summary>
        TypeCode ValueTypeCode
        {
            // Setting a TypeCode outside the defined enumeration throws
            // InvalidEnumArgumentException.
            [Description("Specifies the type code that should be used with the value.")]
            get;
            [Throws(typeof(System.ComponentModel.InvalidEnumArgumentException))]
            set;
        }

        /// <summary>
        /// A literal value.
        /// </summary>
        [CanBeNull]
        // ReSharper disable once UnusedMemberInSuper.Global
        object Value
        {
            // May be null; its interpretation depends on ValueType and ValueTypeCode.
            [Description("A literal value.")]
            get;
            set;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets a literal value.
        /// </summary>
        /// <param name="value">Literal value.</param>
        [Description("Sets a literal value.")]
        void SetValue([CanBeNull] object value);

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        // ReSharper disable once UnusedMemberInSuper.Global
        [NotNull]
        object Clone();

        #endregion
    }

    #endregion
}
