namespace BriviNex.EasyOpc.DataAccess.Forms
{
	/// <exclude/>
	internal class NamespaceDoc
	{
	}
}
