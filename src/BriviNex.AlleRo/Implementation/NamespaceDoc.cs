/*
 * Empty internal class that only carries attributes for the Implementation namespace; it has no
 * members or logic.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Implementation
{
#region Public types

[PublicAPI]
[InternalOnlyNamespace(true, true)]
internal class NamespaceDoc
{
}

#endregion
}
