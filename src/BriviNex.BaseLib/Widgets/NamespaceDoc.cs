namespace BriviNex.BaseLib.Widgets;

#if DOCUMENTATIONONLY
/// <summary>
/// Helper classes regarding widgets.
/// </summary>
[System.Reflection.Obfuscation( Exclude = true, ApplyToMembers = false )]
internal class NamespaceDoc
{
}
#endif
