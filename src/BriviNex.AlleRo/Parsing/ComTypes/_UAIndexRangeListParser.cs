namespace BriviNex.EasyOpc.UA.Parsing.ComTypes
{
#region Using Directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.ComTypes;

#endregion

/// <summary>
/// A parser for OPC-UA index range lists.
/// </summary>
[Description("A parser for OPC-UA index range lists.")]
[Guid("2D049F8D-01D9-4D55-8311-1F9E4F5389CA")]
[ComVisible(true)]
[InterfaceKind(ComInterfaceKind.InterfaceIsIUnknown)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Object2))]
[CLSCompliant(false)]
public interface _UAIndexRangeListParser
{
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    string ToString();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    [ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString
    {
        // DisplayString has DispId 0, so it is the default member of the parser seen by COM
        // clients.
        [Description("The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Parses a string containing a index range list, and returns a corresponding index range list object.
    /// </summary>
    /// <param name="formattedText">
    /// The string to parse.
    /// </param>
    /// <returns>
    /// A resulting index range list object.
    /// </returns>
    /// <exception cref="BriviNex.EasyOpc.UA.Parsing.UAIndexRangeListFormatException">
    /// The string format is not correct.
    /// </exception>
    [Description("Parses a string containing a index range list, and returns a corresponding index range list object.")]
    [NotNull]
    [ItemNotNull]
    [Throws(typeof(UAIndexRangeListFormatException))]
    UAIndexRangeList Parse([CanBeNull] string formattedText);

    /// <summary>
    /// Converts the string representation of a index range list to equivalent index range list object.
    /// A return value indicates whether the conversion succeeded.
    /// </summary>
    /// <param name="s">
    /// The string to convert.
    /// </param>
    /// <param name="indexRangeList">
    /// Out parameter set to the <see cref="UAIndexRangeList"/> object corresponding to the contents of s. Set to null if the conversion failed.
    /// </param>
    /// <returns>
    /// An error object corresponding to the occured error or null when the conversion succeeded.
    /// </returns>
    [Description("Converts the string representation of a index range list to equivalent index range list object. A return value indicates whether the conversion succeeded.")]
    [CanBeNull]
    _StringParsingError TryParse(
        [CanBeNull] string s,
        [CanBeNull, Out] out object indexRangeList
    );
}
}
