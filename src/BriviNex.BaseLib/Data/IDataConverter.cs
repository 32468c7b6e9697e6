using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Data
{
/// <summary>
/// Provides object conversion members.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public interface IDataConverter
{
    /// <summary>
    /// Converts a data object of one type to a data object of another type.
    /// </summary>
    /// <param name="value">
    /// The value produced by the data source. Can be <see langword="null" />.
    /// </param>
    /// <param name="parameter">
    /// The converter parameter to use. Can be <see langword="null" />.
    /// <para>
    /// This parameter is specific to a particular converter implementation; the type is implementation defined.
    /// </para>
    /// </param>
    /// <param name="culture">
    /// The culture information for the converter. Cannot be <see langword="null" />.
    /// </param>
    /// <returns>
    /// A converted value. <see langword="null" /> if the conversion cannot be performed.
    /// </returns>
    [CanBeNull]
    object Convert([CanBeNull] object value, [CanBeNull] object parameter, [NotNull] CultureInfo culture);

    /// <summary>
    /// Converts a data object back to a data object of the original type.
    /// </summary>
    /// <param name="value">
    /// The value to be converted. Cannot be <see langword="null" />.
    /// </param>
    /// <param name="parameter">
    /// The converter parameter to use. Can be <see langword="null" />.
    /// </param>
    /// <param name="culture">
    /// The culture information for the converter. Cannot be <see langword="null" />.
    /// </param>
    /// <returns>
    /// A converted value. <see langword="null" /> if the conversion cannot be performed.
    /// </returns>
    [CanBeNull]
    object ConvertBack([CanBeNull] object value, [CanBeNull] object parameter, [NotNull] CultureInfo culture);
}

}
