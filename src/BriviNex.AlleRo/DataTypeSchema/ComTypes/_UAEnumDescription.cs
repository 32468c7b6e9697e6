using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// Provides concrete data type description for OPC UA enumeration and option set data types.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UAEnumDescription" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UAEnumDescription" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UADataTypeDescription" />
    [MembersFromAttribute(typeof(_UADataTypeDescription))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description(
        @"Provides concrete data type description for OPC UA enumeration and option set data types.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("239D6A62-5CB7-483C-A9D9-03BBA45A782E")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UAEnumDescription
    {
        #region _UAEnumDescription Members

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
            // DispId 0 makes DisplayString the COM default member, and by default it gives the
            // ToString result.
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
        /// A unique name for the data type.
        /// </summary>
        [NotNull]
        UAQualifiedName Name
        {
            [Description("A unique name for the data type.")]
            get;
            set;
        }

        /// <summary>
        /// The Node ID of the data type.
        /// </summary>
        [NotNull]
        UANodeId DataTypeId
        {
            [Description("The Node ID of the data type.")]
            get;
            set;
        }

        /// <summary>
        /// Converts the data type description to a data type info.
        /// </summary>
        [Description("Converts the data type description to a data type info.")]
        [NotNull]
        ValueResult ToUADataTypeInfoResult(
            [NotNull]
            object readOnlyDataTypeSchema,
            bool requireBaseDataTypes
        );

        /// <summary>
        /// The definition of the enumeration data type.
        /// </summary>
        [NotNull]
        UAEnumDefinition EnumDefinition
        {
            // EnumDefinition holds the fields of the enumeration and must never be null.
            [Description("The definition of the enumeration data type.")]
            get;
            set;
        }
        
        /// <summary>
        /// Indicates if the data type is an enumeration or an option set.
        /// </summary>
        UABuiltInType BuiltInType
        {
            // BuiltInType tells an enumeration apart from an option set, so it must agree with how
            // the enum definition is meant to be used.
            [Description("Indicates if the data type is an enumeration or an option set.")]
            get;
            set;
        }
        
        #endregion
    }

#endregion
}
