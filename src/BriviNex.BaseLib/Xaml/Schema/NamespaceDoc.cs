namespace BriviNex.BaseLib.Xaml.Schema;

#if DOCUMENTATIONONLY
/// <summary>
/// Helper classes for XAML.
/// </summary>
[System.Reflection.Obfuscation( Exclude = true, ApplyToMembers = false )]
internal class NamespaceDoc
{
}
#endif
