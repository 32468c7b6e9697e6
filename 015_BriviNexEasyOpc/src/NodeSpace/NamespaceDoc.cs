namespace BriviNex.EasyOpc.NodeSpace
{
	/// <summary>
	/// Contains classes that describe OPC-enabled computers and the OPC servers they expose.
	/// </summary>
	[System.Runtime.CompilerServices.CompilerGenerated]
	internal class NamespaceDoc { }
}
