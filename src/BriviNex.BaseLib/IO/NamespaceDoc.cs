/*
 * Namespace for the library's stream, file and directory helpers.
 */
namespace BriviNex.BaseLib.IO;

#pragma warning disable 1591
internal class NamespaceDoc
{ }
#pragma warning restore 1591
