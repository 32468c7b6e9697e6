namespace BriviNex.BaseLib.IO.Extensions
{
	/// <summary>
	/// Empty class in the BriviNex.BaseLib.IO.Extensions namespace; it declares no members.
	/// </summary>
	class NamespaceDoc
	{
	}
}
