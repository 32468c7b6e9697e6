using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// Provides metadata for a field of a custom OPC UA enumeration or option set data type.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UAEnumField" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UAEnumField" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UAEnumValue" />
    [MembersFromAttribute(typeof(_UAEnumValue))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description("Provides metadata for a field of a custom OPC UA enumeration or option set data type.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("1FC3A7C6-63C5-4B44-A88D-7040A8FA9EC2")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UAEnumField
    {
        #region _UAEnumField Members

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
            // DispId 0 makes DisplayString the COM default property, and its default text is the
            // same as ToString.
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
        /// A name for the field that is unique within the enum definition.
        /// </summary>
        [NotNull]
        string Name
        {
            // The name must be unique within its enum definition; a duplicate name makes the field
            // ambiguous for lookups.
            [Description("A name for the field that is unique within the enum definition.")]
            get;
            // Null may be assigned to the name, but the getter is NotNull, so reading it back
            // never gives null.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// The integer representation of an enumeration. A decimal.
        /// </summary>
        [VBScriptCompatible(false)]
        decimal DecimalValue
        {
            // DecimalValue carries the same integer as Value for clients that cannot use 64-bit
            // integers, such as VB6; it is not available from VBScript.
            [Description("The integer representation of an enumeration. A decimal.")]
            get;
            set;
        }
        
        /// <summary>
        /// The integer representation of an enumeration. A 32-bit signed integer.
        /// </summary>
        int Int32Value
        {
            // Int32Value gives a 32-bit signed integer form for clients that cannot use long or
            // decimal, including VBScript.
            [Description("The integer representation of an enumeration. A 32-bit signed integer.")]
            get;
            set;
        }
        
        /// <summary>
        /// The integer representation of an enumeration.
        /// </summary>
        [VB6Compatible(false), VBScriptCompatible(false)]
        long Value
        {
            // Value is the 64-bit form, and it is hidden from VB6 and VBScript because they have
            // no 64-bit integer type.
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
            // Null can be assigned to DisplayName, yet the getter is NotNull, so the property
            // never reads back as null.
            [CanBeNull]
            set;
        }
        
        /// <summary>
        /// A localized description of the enumeration value.
        /// </summary>
        [NotNull]
        string Description
        {
            [Description("A localized description of the enumeration value.")]
            get;
            // Description also accepts null on assignment while never returning null when read.
            [CanBeNull]
            set;
        }
        #endregion
    }

#endregion
}
