using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Xml.Utilities;

/// <summary>
/// Contains utilities of .NET XML-specific classes.
/// </summary>
[CompilerGenerated]
internal class NamespaceDoc
{
}
