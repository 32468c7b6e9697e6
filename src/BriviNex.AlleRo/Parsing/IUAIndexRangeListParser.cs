namespace BriviNex.EasyOpc.UA.Parsing
{
#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;

#endregion

/// <summary>
/// Interface for converting a textual representation of an OPC-UA Index Range List into UAIndexRangeList objects.
/// </summary>
[ComVisible(false)]
public interface IUAIndexRangeListParser
{
    /// <summary>
    /// Converts the string representation of an index range list to equivalent index range list object. A return value indicates whether the conversion succeeded.
    /// </summary>
    /// <param name="input">
    /// The string to parse.
    /// </param>
    /// <param name="resultList">
    /// An index range list that is equivalent to the index range list contained in input.
    /// </param>
    /// <returns>
    /// null if conversion succeeded or an <see cref="IStringParsingError"/> object describing the error otherwise.
    /// </returns>   
    /// <exception cref="ArgumentNullException">
    /// input is a null reference.
    /// </exception>
    [CanBeNull]
    [Description("Converts the string representation of an index range list to equivalent index range list object. A return value indicates whether the conversion succeeded.")]
    [ExceptionContractAnnotation(true)]
    [Throws(typeof(ArgumentNullException))]
    IStringParsingError TryParse([NotNull] string input, [CanBeNull, ItemNotNull] out UAIndexRangeList? resultList);
}
}
