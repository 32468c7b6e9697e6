////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contains extension methods for licensing classes and interfaces.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////
// ReSharper disable once CheckNamespace, UnusedMember.Local
namespace BriviNex.BaseLib.Licensing.Extensions
{
	/// <summary>
	/// Placeholder type that carries the namespace documentation only.
	/// </summary>
	class NamespaceDoc
	{
	} // class NamespaceDoc
} // namespace BriviNex.BaseLib.Licensing.Extensions
