/*
 * Holds no code; the empty class only carries the InternalOnlyNamespace attribute.
 */
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Security.Implementation
{
	[InternalOnlyNamespace(true, true)]
	class NamespaceDoc
	{
	}
}
