using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// Provides read-only access to OPC UA data type schema.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeSchema" />
    [Description("Provides read-only access to OPC UA data type schema.")]
    [ComVisible(false)]
    public interface IUAReadOnlyDataTypeSchema
    {
        // --- Methods ---

        /// <summary>
        /// Finds data type descriptions for given data type IDs.
        /// </summary>
        [Description("Finds data type descriptions for given data type IDs.")]
        [NotNull, ItemNotNull]
        ValueResult<UADataTypeDescription>[] FindDataTypeDescriptions(
            [NotNull, ItemNotNull]
            IReadOnlyList<UANodeId> dataTypeIdList,
            bool searchSupertypes
        );
    }
}
