/*
 * Empty internal class that only carries an attribute for the NetSdk namespace; it has no members
 * or logic.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk
{
#region Public types

[PublicAPI]
internal class NamespaceDoc
{
}

#endregion
}
