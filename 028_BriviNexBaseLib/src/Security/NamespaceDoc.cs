/*
 * Declares an empty internal class in the Security namespace, with no members or behaviour.
 */
namespace BriviNex.BaseLib.Security
{
	#region Namespace-Specific Types

	internal class NamespaceDoc
	{
	}

	#endregion
}
