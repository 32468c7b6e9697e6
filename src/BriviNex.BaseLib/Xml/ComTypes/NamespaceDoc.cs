namespace BriviNex.BaseLib.Xml.ComTypes;

#if DOCUMENTATIONONLY
/// <summary>
/// COM interfaces.
/// </summary>
[System.Reflection.Obfuscation( Exclude = true, ApplyToMembers = false )]
internal class NamespaceDoc
{
}
#endif
