/*
 * Declares an empty internal class in this namespace, with no members.
 */
namespace BriviNex.EasyOpc.UA.IO.Extensions;

#pragma warning disable CA1515 // Make 'NamespaceDoc' 'public'
internal class NamespaceDoc
#pragma warning restore CA1515 // Make 'NamespaceDoc' 'public'
{
}
