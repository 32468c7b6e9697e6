/*
 * An empty internal class that is never instantiated; it exists only to carry the
 * InternalOnlyNamespace attribute and a code-analysis suppression for this namespace.
 */
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation
{
    [InternalOnlyNamespace(true, true)]
    [SuppressMessage("Microsoft.Design", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Only for documentation purposes, no instances are ever needed.")]
    internal class NamespaceDoc
    {
    }
}
