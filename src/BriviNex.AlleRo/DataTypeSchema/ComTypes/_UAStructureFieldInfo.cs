using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
// ReSharper disable once RedundantUsingDirective
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
    /// <summary>
    /// A COM-visible interface corresponding to class <see cref="UAStructureFieldInfo"/>.
    /// </summary>
    /// <exclude/>
    [ComVisible(true), Description("Provides the metadata for a field of a custom structure data type.")]
    [Guid("A40C030B-5364-4289-98E8-B508D940C190")]
    [InterfaceKind(ComInterfaceKind.ClassInterface)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [CLSCompliant(false)]
    [MembersFrom(typeof(BaseLib.ComTypes._Object2))]
    public interface _UAStructureFieldInfo
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to the current <see cref="Object" />.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="Object" /> is equal to the current
        /// <see cref="Object" />; otherwise, <c>false</c>.
        /// </returns>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current <see cref="Object" />.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="Object" />, suitable
        /// for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>Gets the <see cref="Type" /> of the current instance.</summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        new Type GetType();

        /// <summary>
        /// The display string for the current <see cref="Object" />.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            // DisplayString has DispId 0, which makes it the default member for COM callers; its
            // value comes from ToString, as the ImplementedThrough attribute states.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Specifies the maximum supported length of each dimension.
        /// </summary>
        [ItemNotNull][NotNull]
        [SuppressMessage("Reliability", "INF001:Interface property with setter and [NotNull] attribute, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        [VB6Compatible(false)]
        object[] ArrayDimensions
        {
            // The getter returns an array of object rather than a typed array so that COM and
            // scripting callers can receive it; the attribute marks it as not usable from VB6.
            [Description("Specifies the maximum supported length of each dimension.")]
            [SuppressMessage("Microsoft.Usage", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Required for us.")]
            get;
            // This setter does not check for null; the null check is done on the RPC side, so a
            // null value passed here is not rejected by the interface itself.
            set;
        }
        /// <summary>
        /// The data type info for the field.
        /// </summary>
        [SuppressMessage("Reliability", "INF001:Interface property with setter and [NotNull] attribute, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        [NotNull]
        UADataTypeInfo DataTypeInfo
        {
            [Description("The data type info for the field.")]
            get;
            // Although declared NotNull, a null set here is not checked by the implementation; the
            // RPC layer is relied on to reject it.
            set;
        }
        /// <summary>
        /// Specifies the maximum supported length for String or ByteString data types. A decimal.
        /// </summary>
        [ValueLimits(0, UInt32.MaxValue)]
        [VBScriptCompatible(false)]
        decimal DecimalMaximumStringLength
        {
            // The decimal view covers the full unsigned 32-bit range, 0 to 4294967295, which an
            // Int32 cannot hold; it is hidden from VBScript.
            [Description("Specifies the maximum supported length for String or ByteString data types. A decimal.")]
            get;
            // Values outside 0 to UInt32.MaxValue throw ArgumentOutOfRangeException, so a negative
            // or fractional-overflowing value such as 4294967296 is rejected.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }

        /// <summary>
        /// A localized description of the field.
        /// </summary>
        [SuppressMessage("Reliability", "INF001:Interface property with setter and [NotNull] attribute, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        [NotNull]
        string Description
        {
            [Description("A localized description of the field.")]
            get;
            // A null argument is accepted by the setter, while the getter is still declared to
            // never return null.
            [param: CanBeNull]
            set;
        }
        /// <summary>
        /// Specifies the maximum supported length for String or ByteString data types. A 32-bit signed integer.
        /// </summary>
        [ValueLimits(0, Int32.MaxValue)]
        int Int32MaximumStringLength
        {
            // This view is limited to 0 to Int32.MaxValue, so a length above 2147483647 set
            // through another view cannot be represented here.
            [Description("Specifies the maximum supported length for String or ByteString data types. A 32-bit signed integer.")]
            get;
            // Negative values throw ArgumentOutOfRangeException.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
        /// <summary>
        /// The field indicates if a data type field in a structure is optional.
        /// </summary>
        bool IsOptional
        {
            [Description("The field indicates if a data type field in a structure is optional.")]
            get;
            set;
        }
        /// <summary>
        /// Specifies the maximum supported length for String or ByteString data types.
        /// </summary>
        [VBScriptCompatible(false)]
        [ValueLimits(0, UInt32.MaxValue)]
        [VB6Compatible(false)]
        long MaximumStringLength
        {
            // The long view spans the same 0 to UInt32.MaxValue range as the decimal view and is
            // hidden from VBScript and VB6, which lack a 64-bit integer.
            [Description("Specifies the maximum supported length for String or ByteString data types.")]
            get;
            // Values below 0 or above 4294967295 throw ArgumentOutOfRangeException.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
        /// <summary>
        /// A name for the field that is unique within the structure type info.
        /// </summary>
        [NotNull]
        [SuppressMessage("Reliability", "INF001:Interface property with setter and [NotNull] attribute, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        string Name
        {
            [Description("A name for the field that is unique within the structure type info.")]
            get;
            // Null is accepted by the setter; the name must stay unique among the fields of the
            // owning structure.
            [param: CanBeNull]
            set;
        }
        /// <summary>
        /// The value rank for the field.
        /// </summary>
        int ValueRank
        {
            [Description("The value rank for the field.")]
            [Pure]
            get;
            // The getter is marked Pure, so reading the value rank has no side effects.
            set;
        }
        /// <summary>
        /// Specifies the maximum supported length of each dimension.
        /// </summary>
        [Description("Specifies the maximum supported length of each dimension.")]
        [SuppressMessage("Reliability", "INF001:Interface property with setter and [NotNull] attribute, but implementing property does not check for null", Justification = "RPC API interface, checked in OPCEX_named. Not practical to duplicate the check here.")]
        [VBScriptCompatible(false)]
        void SetDecimalArrayDimensions([NotNull] ref decimal[] value);
    }
}
