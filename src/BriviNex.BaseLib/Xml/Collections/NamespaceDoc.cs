using System.Xml;

namespace BriviNex.BaseLib.Xml.Collections;

#if DOCUMENTATIONONLY
/// <summary>
/// Classes that operate on XML qualified names.
/// </summary>
[System.Reflection.Obfuscation( Exclude = true, ApplyToMembers = false )]
internal class NamespaceDoc
{
}
#endif
