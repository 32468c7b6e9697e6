using System.CodeDom.Compiler;
using System.Resources;


namespace BriviNex.BaseLib.LiveBinding;

#pragma warning disable 1591

/// <summary>
///   Contains classes and interfaces to support live binding, which is component of
///   the Data Functionality features of BaseLib.
/// </summary>
class NamespaceDoc
{
}
