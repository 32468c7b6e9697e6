using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Utilities;

/// <summary>
/// Utilities for easier work with <see cref="UACodeBits" />.
/// </summary>
[ComVisible(false)]
public static class UACodeBitsUtilities
{
    /// <summary>
    /// Finds the codeBits specified by the symbolic name string.
    /// </summary>
    /// <param name="symbolName">
    /// The name specified as a string. Example: "BadNodeIdUnknown".
    /// </param>
    /// <param name="codeBits">
    /// Reference to a variable that receives the codeBits denoted by <paramref name="symbolName"/>,
    /// if the method reports success. No valid value is assigned to the variable otherwise.
    /// </param>
    /// <returns>
    /// <b>true</b> if successful; the variable referenced by <paramref name="codeBits"/> then contains
    /// the <see cref="UACodeBits"/> value denoted by <paramref name="symbolName"/>.
    /// <b>false</b> if there is no <see cref="UACodeBits"/> value denoted by <paramref name="symbolName"/>.
    /// </returns>
    public static bool FindCodeBits([NotNull] string symbolName, out UACodeBits codeBits)
    {
        // A null name throws here instead of silently returning false.
        Always.RequiresNotNull(symbolName, nameof(symbolName));

        // Set "not found" defaults
        codeBits = UACodeBits.Good;

        // Search
        FieldInfo[] fieldInformations = typeof(UACodeBits).GetFields(BindingFlags.Public | BindingFlags.Static);
        // The name match is exact and case-sensitive, so "badnodeidunknown" finds nothing; an
        // empty string never matches a field name.
        foreach (FieldInfo fieldInfo in fieldInformations.Where(fieldInfo => fieldInfo.Name == symbolName))
        {
            // The target argument is ignored for static fields, so passing the type object is
            // harmless.
            object value = fieldInfo.GetValue(typeof(UACodeBits));
            if (value != null)
            {
                // Unboxing requires the field to be declared as UACodeBits; any public static
                // field of another type with this name would throw here.
                codeBits = (UACodeBits)value;
                return true;
            }
        }

        // Unknown symbol name
        return false;
    }

    /// <summary>
    /// Indicates if the specified codeBits symbolic name exists.
    /// </summary>
    /// <param name="symbolName">
    /// The name specified as a string. Example: "BadNodeIdUnknown".
    /// </param>
    /// <returns><b>true</b> if a codeBits denoted by <paramref name="symbolName"/> exists.</returns>
    public static bool SymbolNameExists([NotNull] string symbolName)
    {
        // Checked here as well so the reported parameter name belongs to this method.
        Always.RequiresNotNull(symbolName, nameof(symbolName));

        return FindCodeBits(symbolName, out _);
    }
}
