using System.CodeDom.Compiler;
using System.Resources;


namespace BriviNex.BaseLib.LiveMapping.Extensions;

#pragma warning disable 1591

/// <summary>
///   Contains methods to work with the Live Mapping API through extension methods.
/// </summary>
class NamespaceDoc
{
}
