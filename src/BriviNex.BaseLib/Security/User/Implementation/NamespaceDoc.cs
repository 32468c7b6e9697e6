namespace BriviNex.BaseLib.Security.User.Implementation;

/// <summary>
/// Internal implementation of user managers and their persistence.
/// </summary>
internal class NamespaceDoc
{
}
