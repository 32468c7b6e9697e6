#region Using Directives


#endregion

namespace BriviNex.BaseLib.Security.User;

/// <summary>
/// Support for different ways of keeping user credentials in a user store, and managing them.
/// </summary>
internal class NamespaceDoc
{
}
