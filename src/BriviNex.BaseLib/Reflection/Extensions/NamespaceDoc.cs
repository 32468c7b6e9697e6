/*
 * Declares one empty internal class in the reflection extensions namespace.
 */
namespace BriviNex.BaseLib.Reflection.Extensions;

/// <summary>
/// Declared with no body, so the class has no members.
/// </summary>
internal class NamespaceDoc;
