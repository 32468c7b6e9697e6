using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Provides methods related to tokens and permission strings that allow or deny them.
/// </summary>
[ComVisible(false)]
public static class TokenStrings
{
    /// <summary>
    /// Evaluates the permission strings to determine if the token is allowed.
    /// </summary>
    public static bool IsTokenAllowed([NotNull] string token, [ItemNotNull] [NotNull] string[] permissions)
    {
        Always.RequiresNotNull(token, nameof(token));
        Always.RequiresAllNotNull(permissions, nameof(permissions));

        // When no rule matches, the token is allowed.
        return IsTokenAllowed(token, permissions, true);
    }

    /// <summary>
    /// Evaluates the permission strings to determine if the token is allowed.
    /// </summary>
    /// <param name="token">Token.</param>
    /// <param name="permissions">Permission strings (rules). They are evaluated in the order they are specified, and the first match decides the result.</param>
    /// <param name="default">Default, if no permission string matches.</param>
    /// <returns>
    /// True if the token is allowed, false otherwise.
    /// </returns>
    public static bool IsTokenAllowed([NotNull] string token, [ItemNotNull] [NotNull] string[] permissions, bool @default)
    {
        Always.RequiresNotNull(token, nameof(token));
        Always.RequiresAllNotNull(permissions, nameof(permissions));

        // Upper-casing both sides with the invariant culture makes matching case-insensitive.
        var upperToken = token.ToUpperInvariant();
        foreach (var permission in permissions)
        {
            // Empty rules are skipped.
            if (permission.IsEmpty())
            {
                continue;
            }

            // Convert to uppercase
            var upperPermission = permission.ToUpperInvariant();

            // Examine in detail
            switch (upperPermission[0])
            {
                // The first rule that matches decides the result. A bare "+" or "-" matches any
                // token, so "-Bad" followed by "+" denies BAD and allows everything else. Rules
                // starting with any other character are ignored.
                case '+':
                {
                    var permissionToken = upperPermission.Mid(1);
                    if (permissionToken.IsEmpty() || permissionToken == upperToken)
                    {
                        return true;
                    }
                    break;
                }
                case '-':
                {
                    var permissionToken = upperPermission.Mid(1);
                    if (permissionToken.IsEmpty() || permissionToken == upperToken)
                    {
                        return false;
                    }
                    break;
                }
            }
        }

        // Default result
        return @default;
    }
}
