namespace BriviNex.BaseLib.Parsing
{
	/// <summary>
	/// Parser management and grammar interpretation.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
