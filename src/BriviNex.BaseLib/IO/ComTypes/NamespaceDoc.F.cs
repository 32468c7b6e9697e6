namespace BriviNex.BaseLib.IO.ComTypes;

/// <summary>
/// Provides COM types to be used from COM.
/// </summary>
internal class NamespaceDoc
{
    // The class is used only for the purpose of a single-class namespace.
}
