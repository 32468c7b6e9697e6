using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ObjectSpace
{
#region Types

/// <summary>
/// Holds namespace-level documentation only and has no members.
/// </summary>
internal class /* Do not make me static! */ NamespaceDoc
{
}

#endregion

}
