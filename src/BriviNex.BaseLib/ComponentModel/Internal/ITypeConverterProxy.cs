using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Provides a means to pass a proxied type converter.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public interface ITypeConverterProxy
{
    /// <summary>
    /// Exposes a type converter. This type converter will be used instead of a standard type converter.
    /// </summary>
    [CanBeNull]
    Type TypeConverter
    {
        // This is a converter Type, not an instance; null means the standard converter applies.
        get;
    }
}

}
