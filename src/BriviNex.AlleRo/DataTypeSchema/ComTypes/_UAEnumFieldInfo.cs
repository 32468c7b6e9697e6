using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// Provides the concrete information for OPC UA enumeration data types.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UAEnumFieldInfo" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UAEnumFieldInfo" />
    [MembersFromAttribute(typeof(_Info))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description("Provides the concrete information for OPC UA enumeration data types.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("1E2DC657-40B3-41E7-BA9F-38CCF8E8611A")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UAEnumFieldInfo
    {
        #region _UAEnumFieldInfo Members

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [NotNull]
        new string ToString();
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        new bool Equals(
            [CanBeNull]
            object obj
        );
        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();
        /// <summary>
        /// Gets the <see cref="T:System.Type" /> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        [CanBeNull]
        new Type GetType();
        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <remarks>
        /// The default implementation returns the same as <see cref="ToString"/>. Override the <see cref="IDesignerDisplayStringProvider.DisplayString"/>
        /// to return more user-friendly strings.
        /// </remarks>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString
        {
            // DispId 0 makes DisplayString the COM default member, and by default it returns the
            // ToString text.
            [Description("The display string for the current object.")]
            get;
        }
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// A name for the field that is unique within the enum type info.
        /// </summary>
        [NotNull]
        string Name
        {
            // The name must be unique within its enum type info, and a duplicate makes lookup by
            // name ambiguous.
            [Description("A name for the field that is unique within the enum type info.")]
            get;
            [CanBeNull]
            set;
        }

        /// <summary>
        /// The integer representation of an enumeration. A decimal.
        /// </summary>
        [ValueLimits(long.MinValue, long.MaxValue), VBScriptCompatible(false)]
        decimal DecimalValue
        {
            // ValueLimits confines DecimalValue to the long range, so it always converts exactly
            // to Value.
            [Description("The integer representation of an enumeration. A decimal.")]
            get;
            // Assigning a decimal outside the long range throws ArgumentOutOfRangeException; for
            // example, long.MaxValue + 1 is rejected.
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
        
        /// <summary>
        /// The integer representation of an enumeration.
        /// </summary>
        [VB6Compatible(false), VBScriptCompatible(false)]
        long Value
        {
            // Value is hidden from VB6 and VBScript because neither has a 64-bit integer type;
            // those clients use DecimalValue instead where they can.
            [Description("The integer representation of an enumeration.")]
            get;
            set;
        }
        
        /// <summary>
        /// A human-readable representation of the value of the enumeration.
        /// </summary>
        [NotNull]
        string DisplayName
        {
            [Description("A human-readable representation of the value of the enumeration.")]
            get;
            // Null is allowed on assignment, but reading DisplayName never yields null.
            [CanBeNull]
            set;
        }
        
        /// <summary>
        /// A localized description of the enumeration value. This field can contain an empty string if no description is available.
        /// </summary>
        [NotNull]
        string Description
        {
            [Description(
                @"A localized description of the enumeration value. This field can contain an empty string if no " +
                @"description is available.")]
            get;
            // Null is allowed on assignment, and it reads back as a non-null string, which may be
            // empty when there is no description.
            [CanBeNull]
            set;
        }

        #endregion
    }

#endregion
}
