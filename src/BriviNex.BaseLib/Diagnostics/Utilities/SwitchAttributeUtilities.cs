using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Diagnostics.Utilities;

/// <summary>
/// Provides utilities for the <see cref="SwitchAttribute"/> attribute.
/// </summary>
/// <preliminary/>
[ComVisible(false)]
public static class SwitchAttributeUtilities
{
    /// <summary>
    /// Gets (safelly, wrapping the call to <see cref="SwitchAttribute.GetAll(Assembly)"/> into a try-catch block)
    /// an array of <see cref="SwitchAttribute"/> class instances that were specified in a specified assembly.
    /// </summary>
    /// <param name="assembly">
    /// The <see cref="Assembly"/> to retrieve attributes from.
    /// </param>
    /// <returns>
    /// An array of instances of the <see cref="SwitchAttribute"/> class.
    /// </returns>
    [ItemNotNull]
    [NotNull]
    public static SwitchAttribute[] SafeGetAll([NotNull] Assembly assembly)
    {
        // Validated outside the try block so a null argument raises an exception rather than
        // producing an empty array.
        Always.RequiresNotNull(assembly, nameof(assembly));

        // Load and security failures while scanning the assembly give an empty array; other
        // exceptions still propagate.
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
