namespace BriviNex.BaseLib.ComponentModel.DataAnnotations;

// This class serves as a target for XML doc 'namespacedoc' tag.

internal class NamespaceDoc
{
}
