// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Collections.Specialized
{
	/// <summary>
	/// A <b>class</b> used by documentation tools to include namespace documentation. Not to be used directly.
	/// </summary>
	/// <include file='../Include.xml' path='Namespaces/Namespace[@name="BriviNex.BaseLib.Collections.Specialized"]/Docs/*' />
	class NamespaceDoc
	{
	}
}
