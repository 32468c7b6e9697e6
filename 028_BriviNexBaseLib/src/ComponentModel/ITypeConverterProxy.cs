namespace BriviNex.BaseLib.ComponentModel;

/// <summary>
///    An interface to access proxy type converter.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface ITypeConverterProxy
{
    /// <summary>
    ///    The type converter.
    /// </summary>
    /// <value>
    ///    The type converter.
    /// </value>
    [JetBrains.Annotations.CanBeNull]
    System.Type TypeConverter { get; }
}
