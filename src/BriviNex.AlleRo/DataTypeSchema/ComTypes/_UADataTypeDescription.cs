using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// An abstract base type for all OPC UA data type descriptions, containing the data type Node ID and the definition for
    /// custom data types likes structures and enumerations.
    /// </summary>
    /// <remarks>
    /// This is the abstract base type for all data types, including ones for the builtin data types.
    /// </remarks>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeDescription" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UADataTypeDescription" />
    /// <seealso cref="BriviNex.BaseLib.ComTypes._Info" />
    [MembersFromAttribute(typeof(_Info))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description(
        @"An abstract base type for all OPC UA data type descriptions, containing the data type Node ID and the " +
        @"definition for custom data types likes structures and enumerations.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("2D2F3602-7A08-48E2-A83E-9EFE9C4A204B")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UADataTypeDescription
    {
        #region _UADataTypeDescription Members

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
            // DisplayString is the COM default member through DispId 0 and falls back to ToString;
            // callers should not rely on it being distinct from ToString.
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
            // Name is NotNull and settable, so implementations must not hand out null even after a
            // caller assigns a new name.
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
            // DataTypeId is the Node ID used to identify the data type, and it must stay non-null
            // for the lifetime of the description.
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

        #endregion
    }

#endregion
}
