namespace BriviNex.BaseLib.ValueDomains
{
	/// <summary>
	/// A namespace for classes related to value domains.
	/// </summary>
	class NamespaceDoc
	{
	}
}
