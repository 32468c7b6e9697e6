namespace BriviNex.BaseLib.Internal.Extensions;

// Empty file that hooks the "Example templates.txt" atuomatic content onto the namespace level.
internal class NamespaceDoc {}
