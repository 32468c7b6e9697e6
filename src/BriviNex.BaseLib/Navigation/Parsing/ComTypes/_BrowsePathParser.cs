using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.BaseLib.Navigation.Parsing.ComTypes;

#nullable disable

/// <summary>
/// BriviNex.BaseLib.Navigation.Parsing.BrowsePathParser -- COM Interface _BrowsePathParser
/// </summary>

#region COM GUIDs
[Guid("5887D9FC-816A-4DB5-BD30-807651217EBE")]
#endregion
[ComVisible(true)]
[CLSCompliant(false)]
[Description("A parser for browse paths (the result is always an absolute path).")]
[MembersFrom(typeof(BaseLib.ComTypes._Object2))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _BrowsePathParser
{
    #region Information About the Instance of the Object
    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();
    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);
    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>A hash code for the current Object.</returns>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();
    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    /// <returns>The exact runtime type of the current instance.</returns>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();
    /// <summary>
    /// Gets the display string for the current object.
    /// </summary>
    /// <remarks>The display string is useful for customer presentation as well as for debugging.</remarks>
    [CanBeNull]
    [DispId(0), ImplementedThrough(typeof(Object), nameof(Object.ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }
    #endregion
    #region Public properties
    #region Public properties - accessors
    /// <summary>
    /// The base path for relative input paths. A null reference if none given.
    /// </summary>
    /// <remarks>One can also say that this is the "relative to" property of the parser.</remarks>
    [ThrowsNothing, CanBeNull]
    BrowsePath BasePath { [Description("The base path for relative input paths. A null reference if none given.")] get; set; }

    /// <summary>
    /// How many levels above the base path can be referenced.
    /// </summary>

    [ValueLimits(0, int.MaxValue)]
    int MaximumParentDepth { [Description("How many levels above the base path can be referenced.")] [ThrowsNothing] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }
    #endregion
    #endregion
    #region Public methods
    /// <summary>
    /// Determines whether a given browse path string determines an absolute browse path.
    /// </summary>
    /// <param name="value">Browse path string.</param>
    [Description("Determines whether a given browse path string determines an absolute browse path.")]
    bool IsAbsolute([CanBeNull] string value);

    /// <summary>
    /// Parses a string containing an absolute browse path, and returns a corresponding browse path object.
    /// </summary>
    /// <param name="value">Browse path string.</param>
    /// <exception cref="BrowsePathFormatException"><i>value</i> is not an absolute browse path string.</exception>
    [NotNull]
    [Description("Parses a string containing an absolute browse path, and returns a corresponding browse path object.")]
    [Throws(typeof(BrowsePathFormatException))]
    BrowsePath Parse([CanBeNull] string value);
    
    /// <summary>
    /// Parses a string containing a relative browse path, and returns a corresponding browse path element collection.
    /// </summary>
    /// <param name="value">Browse path string.</param>
    /// <exception cref="BrowsePathFormatException"><i>value</i> is not a relative browse path string.</exception>
    [NotNull, ItemNotNull]
    [Description("Parses a string containing a relative browse path, and returns a corresponding browse path element collection.")]
    [Throws(typeof(BrowsePathFormatException))]
    StringCollection ParseRelative([CanBeNull] string value);
    
    /// <summary>
    /// Attempts to parse a string containing an absolute browse path.
    /// </summary>
    /// <param name="value">Browse path string.</param>
    /// <param name="browsePath"></param>
    [CanBeNull]
    [Description("Attempts to parse a string containing an absolute browse path.")]
    StringParsingError TryParse([CanBeNull] string value, [CanBeNull] out object browsePath);
    
    /// <summary>
    /// Attempts to parse a string containing a relative browse path.
    /// </summary>
    /// <param name="value">Browse path string.</param>
    /// <param name="stringCollection"></param>
    /// <exception cref="ArgumentNullException">Output collection is a null reference</exception>
    [CanBeNull]
    [Description("Attempts to parse a string containing a relative browse path.")]
    [Throws(typeof(ArgumentNullException))]
    StringParsingError TryParseRelative([CanBeNull] string value, [NotNull] object stringCollection);
    #endregion
}
