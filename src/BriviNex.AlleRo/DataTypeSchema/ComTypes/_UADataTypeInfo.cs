using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// Abstract base data type for all data types used to provide the metadata for
    /// custom data types like structures and enumerations.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeInfo" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UADataTypeInfo" />
    /// <seealso cref="BriviNex.BaseLib.ComTypes._Object2" />
    [MembersFromAttribute(typeof(_Object2))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description(
        @"Abstract base data type for all data types used to provide the metadata for custom data types like structures " +
        @"and enumerations.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("52E99547-2CA9-450E-B872-34A1BC032197")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UADataTypeInfo
    {
        #region _UADataTypeInfo Members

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
            // DispId 0 makes DisplayString the COM default property; by default it returns the
            // ToString text.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// The name of the data type.
        /// </summary>
        [NotNull]
        UAQualifiedName Name
        {
            [Description("The name of the data type.")]
            get;
            set;
        }

        /// <summary>
        /// A model node descriptor of the data type ID of this data type. 
        /// </summary>
        [NotNull]
        UAModelNodeDescriptor DataTypeId
        {
            // Here the type ID is a model node descriptor, unlike the UANodeId used by data type
            // descriptions.
            [Description("A model node descriptor of the data type ID of this data type.")]
            get;
            set;
        }

        /// <summary>
        /// The current OPC UA data type info expressed as enum type info.
        /// </summary>
        [Description("The current OPC UA data type info expressed as enum type info.")]
        [CanBeNull]
        UAEnumTypeInfo AsEnumTypeInfo();

        /// <summary>
        /// The current OPC UA data type info expressed as simple type info.
        /// </summary>
        [Description("The current OPC UA data type info expressed as simple type info.")]
        [CanBeNull]
        UASimpleTypeInfo AsSimpleTypeInfo();

        /// <summary>
        /// The current OPC UA data type info expressed as structure type info.
        /// </summary>
        [Description("The current OPC UA data type info expressed as structure type info.")]
        [CanBeNull]
        UAStructureTypeInfo AsStructureTypeInfo();
        
        #endregion
    }

#endregion
}
