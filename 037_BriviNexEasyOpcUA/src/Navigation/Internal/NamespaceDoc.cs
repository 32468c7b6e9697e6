/*
 * Declares an empty class in this namespace, suppressing warning 1587 around it.
 */
using BriviNex.BaseLib.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.UA.Navigation.Internal
{
    #pragma warning disable 1587
    class NamespaceDoc {}
    #pragma warning restore 1587
}
