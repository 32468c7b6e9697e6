using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.Extensions
{
#pragma warning disable 1591 // missing XML comment

    /// <summary>
    /// Provides extension methods for the <see cref="UADataTypeInfo"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class UADataTypeInfoExtension
    {
        /// <summary>
        /// Gets the current OPC UA data type info expressed as enum type info.
        /// </summary>
        [CanBeNull]
        [Description("The current OPC UA data type info expressed as enum type info.")]
        public static UAEnumTypeInfo AsEnumTypeInfo([NotNull] this UADataTypeInfo dataTypeInfo)
        {
            // The null check runs before the cast, so a null argument throws while a non-enum info
            // yields null instead.
            return Always.PassThroughNonNull(dataTypeInfo, nameof(dataTypeInfo)) as UAEnumTypeInfo;
        }

        /// <summary>
        /// Gets the current OPC UA data type info expressed as simple type info.
        /// </summary>
        [CanBeNull]
        [Description("The current OPC UA data type info expressed as simple type info.")]
        public static UASimpleTypeInfo AsSimpleTypeInfo([NotNull] this UADataTypeInfo dataTypeInfo)
        {
            // Same pattern as the enum case: null argument throws, an info of another kind returns
            // null.
            return Always.PassThroughNonNull(dataTypeInfo, nameof(dataTypeInfo)) as UASimpleTypeInfo;
        }

        /// <summary>
        /// Gets the current OPC UA data type info expressed as structure type info.
        /// </summary>
        [CanBeNull]
        [Description("The current OPC UA data type info expressed as structure type info.")]
        public static UAStructureTypeInfo AsStructureTypeInfo([NotNull] this UADataTypeInfo dataTypeInfo)
        {
            // Returns null when the info is not structure type info; callers must test the result
            // before use.
            return Always.PassThroughNonNull(dataTypeInfo, nameof(dataTypeInfo)) as UAStructureTypeInfo;
        }
    }
}
