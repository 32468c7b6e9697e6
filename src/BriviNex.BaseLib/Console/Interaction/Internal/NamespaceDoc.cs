namespace BriviNex.BaseLib.Console.Interaction.Internal;

/// <summary>
/// Contains internal types for interacting with the user through the console.
/// </summary>
internal class NamespaceDoc
{
}
