namespace BriviNex.BaseLib.ComponentModel.Design.Extensions;

// This class serves as a target for XML doc 'namespacedoc' tag.

internal class NamespaceDoc
{
}
