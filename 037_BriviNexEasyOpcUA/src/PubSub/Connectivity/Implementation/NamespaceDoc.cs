/*
 * Declares an empty class tagged InternalOnlyNamespace with compliesWithNamespaceNaming set to
 * true, and suppresses warning 1587 around it.
 */
using BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.PubSub.Connectivity.Implementation
{
    #pragma warning disable 1587
    [InternalOnlyNamespace(compliesWithNamespaceNaming: true)]
    class NamespaceDoc { }
    #pragma warning restore 1587
}
