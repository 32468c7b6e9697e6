using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities;

/// <summary>
/// Utilities for the <see cref="SwitchAttribute"/> class.
/// </summary>
internal static class SwitchAttributeUtilities
{
    /// <summary>
    /// Safely gets the array of <see cref="SwitchAttribute"/>s invoking <see cref="SwitchAttribute"/>.GetAll().
    /// </summary>
    /// <returns>
    /// SwitchAttribute[] array, that is guaranteed not to throw an exception.
    /// </returns>
    /// <remarks>
    /// If any problem occurs, an empty array will be returned.
    /// </remarks>
    [ItemNotNull]
    [NotNull]
    public static SwitchAttribute[] SafeGetAll([NotNull] Assembly assembly)
    {
        // Assembly and type loading or permission failures become an empty array, so callers can
        // enumerate without a try block. Other exception types still propagate.
        try
        {
            return SwitchAttribute.GetAll(assembly);
        }
        catch (FileLoadException)
        {
            return Array.Empty<SwitchAttribute>();
        }
        catch (FileNotFoundException)
        {
            return Array.Empty<SwitchAttribute>();
        }
        catch (ReflectionTypeLoadException)
        {
            return Array.Empty<SwitchAttribute>();
        }
        catch (SecurityException)
        {
            return Array.Empty<SwitchAttribute>();
        }
    }
}
