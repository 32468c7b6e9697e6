/*
 * Empty placeholder type that carries an attribute marking this namespace.
 */
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.NodeSpace.Implementation
{
    [InternalOnlyNamespace(true, true)]
    // ReSharper disable once UnusedType.Global
    internal class NamespaceDoc
    {
    }
}
