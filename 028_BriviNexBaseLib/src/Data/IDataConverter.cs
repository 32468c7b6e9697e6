namespace BriviNex.BaseLib.Data;

/// <summary>
///    Converts a value.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(IDataConverterContract))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IDataConverter
{
    /// <summary>
    ///    Converts a value.
    /// </summary>
    /// <param name="value">
    ///    The source data being passed to the <i>converter</i>.
    /// </param>
    /// <param name="parameter">
    ///    The converter parameter to use.
    /// </param>
    /// <param name="culture">
    ///    The culture to use in the converter.
    /// </param>
    /// <returns>
    ///    A converted value. If the method returns null, the valid null value
    ///    is used.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    object Convert([JetBrains.Annotations.CanBeNull] object value, [JetBrains.Annotations.CanBeNull] object parameter, [JetBrains.Annotations.NotNull] System.Globalization.CultureInfo culture);

    /// <summary>
    ///    Converts a value back. This converts a value that was converted using <see cref="Convert"/> back, to an
    ///    object that would produce this value when converted using <i>Convert</i>.
    ///    This is the reverse operation of <i>Convert</i>.
    /// </summary>
    /// <param name="value">
    ///    The target data being passed to the <i>converter</i>.
    /// </param>
    /// <param name="parameter">
    ///    The converter parameter to use.
    /// </param>
    /// <param name="culture">
    ///    The culture to use in the converter.
    /// </param>
    /// <returns>
    ///    A converted value. If the method returns null, the valid null value
    ///    is used.
    /// </returns>
    [JetBrains.Annotations.CanBeNull]
    object ConvertBack([JetBrains.Annotations.CanBeNull] object value, [JetBrains.Annotations.CanBeNull] object parameter, [JetBrains.Annotations.NotNull] System.Globalization.CultureInfo culture);
}
