/*
 * Empty class that only carries the InternalOnlyNamespace attribute for this namespace.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.DataTypes
{
    [InternalOnlyNamespace(false, true)]
    class NamespaceDoc
    {
    }
}
