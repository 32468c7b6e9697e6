using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.UA.InformationModel;

/// <summary>
/// OPC-UA Base Data Variable.
/// Corresponds to the &quot;BaseDataVariable&quot; standard type definition.
/// </summary>
[ComVisible(false)]
[DisplayName("OPC-UA Base Data Variable")]
[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=63")]
public class UABaseDataVariable<TValue, TAttribute> : UABaseVariable<TValue, TAttribute>
{
}
