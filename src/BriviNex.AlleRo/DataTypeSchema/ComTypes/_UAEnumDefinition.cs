using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// Provides metadata for a custom OPC UA enumeration or option set data type.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UAEnumDefinition" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UAEnumDefinition" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UADataTypeDefinition" />
    [MembersFromAttribute(typeof(_UADataTypeDefinition))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description("Provides metadata for a custom OPC UA enumeration or option set data type.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("CAC978FF-365B-4D9F-BE01-C4E887A3E505")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UAEnumDefinition
    {
        #region _UAEnumDefinition Members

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
            // DisplayString is DispId 0, the COM default value, and by default matches ToString.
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
        /// The collection of fields that make up the data type.
        /// </summary>
        [NotNull, ItemNotNull]
        ICollection Fields
        {
            // Fields is read-only as a property; the collection is changed through Add, and it
            // never contains null items.
            [Description("The collection of fields that make up the data type.")]
            get;
        }

        /// <summary>
        /// Adds an enum field to the end of the fields.
        /// </summary>
        [Description("Adds an enum field to the end of the fields.")]
        void Add(
            [NotNull]
            object enumField
        );
        #endregion
    }

#endregion
}
