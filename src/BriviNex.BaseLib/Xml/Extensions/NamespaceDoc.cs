/*
 * Declares an empty internal class here, with warning 1591 suppressed around it.
 */
namespace BriviNex.BaseLib.Xml.Extensions;

#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
internal class NamespaceDoc
#pragma warning restore 1591
{
}
