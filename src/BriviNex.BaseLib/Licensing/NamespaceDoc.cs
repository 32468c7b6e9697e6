////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contains classes related to licensing.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
// ReSharper disable once CheckNamespace, UnusedMember.Local
namespace BriviNex.BaseLib.Licensing
{
	/// <summary>
	/// Placeholder type that carries the namespace documentation only.
	/// </summary>
	class NamespaceDoc
	{
	} // class NamespaceDoc
} // namespace BriviNex.BaseLib.Licensing
