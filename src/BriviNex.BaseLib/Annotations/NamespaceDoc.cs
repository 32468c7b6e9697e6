using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Annotations
{
	/// <summary>
	/// Contains types that affect documentation and tooling (such ReSharper).
	/// </summary>

	class NamespaceDoc
	{
	}

}
