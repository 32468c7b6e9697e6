using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.LiveMapping
{
	/// <exclude />
	class NamespaceDoc
	{
		/// <exclude />
		public NamespaceDoc()
		{

		}
	}
}
