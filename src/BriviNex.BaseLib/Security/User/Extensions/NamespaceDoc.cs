namespace BriviNex.BaseLib.Security.User.Extensions;

/// <summary>
/// Extension methods for the user manager interfaces.
/// </summary>
internal class NamespaceDoc
{
}
