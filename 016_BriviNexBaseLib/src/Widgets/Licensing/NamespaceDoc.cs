namespace BriviNex.BaseLib.Widgets.Licensing
{
	/// <summary>
	/// Contains classes related to licensing.
	/// </summary>
	class NamespaceDoc
	{
	}
}
