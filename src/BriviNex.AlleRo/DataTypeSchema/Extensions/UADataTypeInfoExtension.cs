using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="UADataTypeInfo"/>.
    /// </summary>
    /// <exclude/>
    [ComVisible(false)]
    public static class UADataTypeInfoExtension
    {
        /// <summary>
        /// Gets the current OPC UA data type info instance as <see cref="UAStructureTypeInfo"/>
        /// (if it actually is an instance of that type), or <c>null</c>.
        /// </summary>
        /// <param name="dataTypeInfo">The OPC UA data type info instance.</param>
        /// <returns>The current OPC UA data type info expressed as structure type info.</returns>
        [Description("The current OPC UA data type info expressed as structure type info.")]
        [CanBeNull]
        public static UAStructureTypeInfo AsStructureTypeInfo([NotNull] this UADataTypeInfo dataTypeInfo)
        {
            // The null argument is rejected first, so a null return always means "not this
            // subtype", never "no input".
            return Always.PassThroughNonNull(dataTypeInfo, nameof(dataTypeInfo)) as UAStructureTypeInfo;
        }

        /// <summary>
        /// Gets the current OPC UA data type info instance as <see cref="UAEnumTypeInfo"/>
        /// (if it actually is an instance of that type), or <c>null</c>.
        /// </summary>
        /// <param name="dataTypeInfo">The OPC UA data type info instance.</param>
        /// <returns>The current OPC UA data type info expressed as enum type info.</returns>
        [Description("The current OPC UA data type info expressed as enum type info.")]
        [CanBeNull]
        public static UAEnumTypeInfo AsEnumTypeInfo([NotNull] this UADataTypeInfo dataTypeInfo)
        {
            // Same contract as AsStructureTypeInfo: it throws on null input and returns null on a
            // type mismatch.
            return Always.PassThroughNonNull(dataTypeInfo, nameof(dataTypeInfo)) as UAEnumTypeInfo;
        }

        /// <summary>
        /// Gets the current OPC UA data type info instance as <see cref="UASimpleTypeInfo"/>
        /// (if it actually is an instance of that type), or <c>null</c>.
        /// </summary>
        /// <param name="dataTypeInfo">The OPC UA data type info instance.</param>
        /// <returns>The current OPC UA data type info expressed as simple type info.</returns>
        [Description("The current OPC UA data type info expressed as simple type info.")]
        [CanBeNull]
        public static UASimpleTypeInfo AsSimpleTypeInfo([NotNull] this UADataTypeInfo dataTypeInfo)
        {
            // Same contract: it throws on null input and returns null when the instance is not a
            // simple type info.
            return Always.PassThroughNonNull(dataTypeInfo, nameof(dataTypeInfo)) as UASimpleTypeInfo;
        }
    }
}
