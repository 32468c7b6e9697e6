using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /// <summary>
    /// Provides access to OPC UA data type schema.
    /// </summary>
    [Description("Provides access to OPC UA data type schema.")]
    [ComVisible(false)]
    public interface IUADataTypeSchema : IUAReadOnlyDataTypeSchema
    {
    }
}
