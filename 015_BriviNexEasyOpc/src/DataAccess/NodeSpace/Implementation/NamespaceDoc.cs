/*
 * Empty class carrying a namespace-level attribute that flags this namespace as internal-only.
 */
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation
{
	[InternalOnlyNamespace(true, true)]
	class NamespaceDoc
	{}
}
