namespace BriviNex.BaseLib.VisualStudio
{
	/// <summary>
	/// Contains classes that support programming with Microsoft Visual Studio,
	/// mainly from within its extension or add-in.
	/// </summary>
	class NamespaceDoc
	{
	}
}
