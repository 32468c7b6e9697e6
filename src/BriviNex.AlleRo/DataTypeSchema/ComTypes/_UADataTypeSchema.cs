using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// Provides access to OPC UA data type schema.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeSchema" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UADataTypeSchema" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UAReadOnlyDataTypeSchema" />
    [MembersFromAttribute(typeof(_UAReadOnlyDataTypeSchema))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description("Provides access to OPC UA data type schema.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("F8D9BBA1-5B21-48EB-BCCC-50A003C8F948")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UADataTypeSchema
    {
        #region _UADataTypeSchema Members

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
            // DispId 0 maps DisplayString to the COM default member, and its default text is the
            // ToString result.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Finds data type descriptions for given data type IDs.
        /// </summary>
        [Description("Finds data type descriptions for given data type IDs.")]
        [NotNull, ItemNotNull]
        object[] FindDataTypeDescriptions(
            [NotNull]
            object dataTypeIdList,
            bool searchSupertypes
        );

        #endregion
    }

#endregion
}
