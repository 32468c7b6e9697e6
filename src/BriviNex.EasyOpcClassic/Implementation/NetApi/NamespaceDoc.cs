namespace BriviNex.EasyOpc.Implementation.NetApi
{
	internal class NamespaceDoc
	{
	} // class NamespaceDoc

} // namespace BriviNex.EasyOpc.Implementation.NetApi
