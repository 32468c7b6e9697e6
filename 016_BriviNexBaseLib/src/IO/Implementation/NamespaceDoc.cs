using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.IO.Implementation
{
	/// <summary>
	/// Empty class in the BriviNex.BaseLib.IO.Implementation namespace; it declares no members.
	/// </summary>
	class NamespaceDoc
	{
	}
}
