/*
 * Declares one empty internal class as this namespace's only member.
 */
namespace BriviNex.BaseLib.ComponentModel.Internal.Extensions;

internal class NamespaceDoc;
