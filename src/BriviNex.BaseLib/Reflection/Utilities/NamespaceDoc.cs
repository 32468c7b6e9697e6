/*
 * Declares an empty class with no members, fields or behavior.
 */
namespace BriviNex.BaseLib.Reflection.Utilities;

/// <summary>
/// No access modifier is given, so the class is internal.
/// </summary>
class NamespaceDoc
{
}
