using System.Reflection;

namespace BriviNex.EasyOpc.UA.Extensions;

/// <summary>
/// Provides extension methods for <see cref="T:BriviNex.EasyOpc.UA.UACodeBits"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[BriviNex.BaseLib.Annotations.ExceptionContractAnnotation(true)]
[BriviNex.BaseLib.Annotations.ExceptionContractVerification(true)]
public static class UACodeBitsExtension
{
    /// <summary>
    /// Gets the name of the symbol.
    /// </summary>
    /// <param name="codeBits">The code bits.</param>
    /// <param name="symbolName">Name of the symbol.</param>
    /// <returns></returns>
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    public static bool FindSymbolName(this UACodeBits codeBits, [JetBrains.Annotations.CanBeNull] out string symbolName)
    {
        // Stays null whenever false is returned, so callers must test the result before using the
        // name.
        symbolName = null;

        var type = typeof(UACodeBits);
        // Only public static fields are searched; if two fields share a value, the first in
        // reflection order wins.
        FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public);
        foreach (FieldInfo field in fields)
        {
            // Static fields ignore the instance argument, so passing the type object here has no
            // effect.
            var constantValue = field.GetValue(type);
            if (constantValue != null)
            {
                // A static field of another type would make this cast throw.
                if ((UACodeBits) constantValue == codeBits)
                {
                    symbolName = field.Name;
                    return true;
                }
            }
        } // foreach

        return false;
    } // FindSymbolName

    /// <summary>
    /// Makes the string.
    /// </summary>
    /// <param name="codeBits">The code bits.</param>
    /// <returns></returns>
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    [JetBrains.Annotations.NotNull]
    public static string MakeString(this UACodeBits codeBits)
    {
        // Known values come back as the field name, such as the symbol itself, with no prefix or
        // hex.
        if (codeBits.FindSymbolName(out string symbolName))
        {
            return symbolName;
        } // if

        System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentCulture;

        // Unnamed values print as at least four upper-case hex digits, for example 0x002A for 42
        // and 0x12345 for 74565.
        return string.Format(cultureInfo, "0x{0:X4}", (uint) codeBits);
    } // MakeString
} // UACodeBitsExtension
