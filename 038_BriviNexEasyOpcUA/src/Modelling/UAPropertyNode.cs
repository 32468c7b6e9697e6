namespace BriviNex.EasyOpc.UA.Modelling
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Base class generically representing OPC-UA PropertyNode
	/// in .NET, as specified in OPC-UA specification (part 3).
	/// </summary>
	[ComVisible(false)]
	[UATypeDefinitionId("nsu=http://opcfoundation.org/UA/;i=68")]
	public class UAPropertyNode<TValue, TAttribute> : UABaseVariable<TValue, TAttribute>
	{
	}
}
