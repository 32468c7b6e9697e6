////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contains runtime classes related to input/output.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
// ReSharper disable once CheckNamespace, UnusedMember.Local
namespace BriviNex.BaseLib.IO
{
	/// <summary>
	/// Placeholder type that carries the namespace documentation only.
	/// </summary>
	class NamespaceDoc
	{
	} // class NamespaceDoc
} // namespace BriviNex.BaseLib.IO
