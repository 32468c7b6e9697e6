// Namespace-level documentation.

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.Application.Internal
{
	/// <summary>
	/// It has no members and is internal, so it adds nothing public.
	/// </summary>
	internal class NamespaceDoc
	{
	}
}
