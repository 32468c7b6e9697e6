namespace BriviNex.BaseLib.Internal
{
	/// <summary>
	/// Documentation only.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
