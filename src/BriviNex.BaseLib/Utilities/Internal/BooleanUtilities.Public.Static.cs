using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Utilities.Internal;

#region class BooleanUtilities

/// <summary>
/// Utilities related to the <see cref="bool"/> type.
/// </summary>
[ComVisible(false)]
public static class BooleanUtilities
{
    #region Public Static Methods

    /// <summary>
    /// Returns the same thing as the specified <paramref name="func"/> could return, utilizing the fact that once
    ///    <b>false</b> is returned by the <paramref name="func"/>, we can cache it.
    /// </summary>
    public static bool CacheFalse(ref bool cache, [NotNull] Func<bool> func)
    {
        Always.RequiresNotNull(func, nameof(func));

        // A cached false is final; func is not called again.
        if (!cache)
        {
            return false;
        }

        // While the cache is true, func is called on every call until it returns false.
        if (!func())
        {
            cache = false;
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the same thing as the specified <paramref name="func"/> could return, utilizing the fact that
    ///    once <b>true</b> is returned by the <paramref name="func"/>, we can cache it.
    /// </summary>
    public static bool CacheTrue(ref bool cache, [NotNull] Func<bool> func)
    {
        Always.RequiresNotNull(func, nameof(func));

        // A cached true is final; func is not called again.
        if (cache)
        {
            return true;
        }

        // Only a true result is remembered; a false result leaves the cache false so func runs
        // next time.
        if (func())
        {
            cache = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Tries to parses the specified string <b>"0"</b> or <b>"1"</b> string, and assigns it to the output parameter <paramref name="result"/>.
    /// </summary>
    public static bool TryParse0Or1String([NotNull] string value, out bool result)
    {
        Always.RequiresNotNull(value, nameof(value));

        // Only the exact strings "0" and "1" are accepted, with no trimming or other forms.
        if (value == "0")
        {
            result = false;
            return true;
        }

        if (value == "1")
        {
            result = true;
            return true;
        }

        // On failure the output is false, the same as a parsed "0", so the return value must be
        // checked.
        result = false;
        return false;
    }

    #endregion // Public Static Methods
}

#endregion // class BooleanUtilities
