/*
 * Declares an empty internal class in the Implementation namespace, marked with
 * InternalOnlyNamespace.
 */
using BriviNex.BaseLib.Annotations;


namespace BriviNex.EasyOpc.UA.Implementation
{
    [InternalOnlyNamespace(true, true)]
    class NamespaceDoc
    {
    }
}
