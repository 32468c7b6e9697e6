using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// OPC-UA Base Data Variable.
    /// </summary>
    [ComVisible(false)]
    [DisplayName(@"OPC-UA Base Data Variable")]
    [UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=63")]
    public class UABaseDataVariable<TValue, TAttribute> : UABaseVariable<TValue, TAttribute>
    {
    }
}
