namespace BriviNex.EasyOpc.DataAccess.InformationModel
{
	/// <exclude />
	class NamespaceDoc
	{
	}
}
