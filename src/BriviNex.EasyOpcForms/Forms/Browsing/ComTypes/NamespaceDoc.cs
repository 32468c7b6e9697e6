namespace BriviNex.EasyOpc.Forms.Browsing.ComTypes
{
	/// <exclude/>
	internal class NamespaceDoc
	{
	}
}
