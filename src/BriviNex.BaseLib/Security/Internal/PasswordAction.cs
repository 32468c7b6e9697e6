using System;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Security.Internal;

/// <summary>
/// Specifies an action being taken on the password.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)] // Not supported for scripting
public enum PasswordAction
{
    /// <summary>
    /// Enter a password.
    /// </summary>
    Enter,

    /// <summary>
    /// Enter a new password.
    /// </summary>
    New,

    /// <summary>
    /// Enter a potentially new password.
    /// </summary>
    OptionalNew,

    /// <summary>
    /// Set a password.
    /// </summary>
    Set,
}
