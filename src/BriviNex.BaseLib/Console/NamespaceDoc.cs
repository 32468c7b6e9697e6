namespace BriviNex.BaseLib.Console;

/// <summary>
/// Contains console-related classes and methods.
/// </summary>
class NamespaceDoc
{
}
