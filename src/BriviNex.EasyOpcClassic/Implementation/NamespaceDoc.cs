using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.Implementation
{
	/// <summary>
	/// Marks this namespace as internal only for documentation.
	/// </summary>
	[InternalOnlyNamespace(true, true)]
	internal class NamespaceDoc
	{
	} // class NamespaceDoc
} // namespace BriviNex.EasyOpc.Implementation
