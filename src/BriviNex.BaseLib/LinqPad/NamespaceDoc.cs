using System.CodeDom.Compiler;
using System.Resources;


namespace BriviNex.BaseLib.LinqPad;

#pragma warning disable 1591

/// <summary>
///   Contains classes to support dumping (custom formatting) of objects in
///   <see href="http://www.LinqPad.net">LINQPad</see>.
/// </summary>
class NamespaceDoc
{
}
