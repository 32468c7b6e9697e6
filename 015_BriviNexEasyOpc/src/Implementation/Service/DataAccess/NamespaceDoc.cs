namespace BriviNex.EasyOpc.Implementation.Service.DataAccess
{
	/// <summary>
	/// Holds documentation for this namespace; it has no members.
	/// </summary>
	internal class NamespaceDoc
	{
	} // class NamespaceDoc

} // namespace BriviNex.EasyOpc.Implementation.Service.DataAccess
