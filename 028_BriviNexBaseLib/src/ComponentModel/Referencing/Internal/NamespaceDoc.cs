/*
 * Declares an empty internal class, with missing-comment warning 1591 silenced.
 */
namespace BriviNex.BaseLib.ComponentModel.Referencing.Internal
{
    #pragma warning disable 1591
    internal class NamespaceDoc {}
    #pragma warning restore 1591
}
