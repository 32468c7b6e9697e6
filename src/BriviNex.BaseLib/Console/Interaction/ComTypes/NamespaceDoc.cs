namespace BriviNex.BaseLib.Console.Interaction.ComTypes;

/// <summary>
/// Contains COM-related types for interacting with the user through the console.
/// </summary>
internal class NamespaceDoc
{
}
