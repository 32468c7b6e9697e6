namespace BriviNex.BaseLib.Collections.ObjectModel.Implementation;

/// <summary>
/// The <see cref="BriviNex.BaseLib.Collections.ObjectModel.Implementation"/> namespace contains implementation
/// helpers for the object model collections.
/// </summary>
class NamespaceDoc
{
}
