using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Navigation.Parsing;

namespace BriviNex.BaseLib.Navigation.ComTypes;

#nullable disable

/// <summary>
/// BriviNex.BaseLib.Navigation.BrowsePath -- COM Interface _BrowsePath
/// </summary>

#region COM GUIDs
[Guid("50FF10A3-BD27-403A-B511-982BDDB919A5")]
#endregion
[ComVisible(true)]
[Description("A sequence of strings (browse names) that denotes a path in a graph.")]
[MembersFrom(typeof(BaseLib.ComTypes._Info))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
public interface _BrowsePath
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
    #region Public methods
    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
    #endregion
    #region Public properties
    /// <summary>
    /// Gets the sequence of browse names that form the browse path, starting from the root. It may be an empty sequence.
    /// </summary>
    [NotNull, ItemNotNull]
    StringCollection BrowseNames { [Description("A sequence of browse names that form the browse path, starting from the root. It may be an empty sequence.")] get; }
    /// <summary>
    /// Determines whether the current browse path represents the root, i.e. is empty.
    /// </summary>
    bool IsEmpty { [Description("Determines whether the current browse path represents the root, i.e. is empty.")] get; }
    /// <summary>
    /// Gets length of the the current browse path.
    /// </summary>
    /// <returns>
    /// The length of the browse path, i.e. the count of the browse names it consists of.
    /// </returns>
    int Length { [Description("The length of the browse path, i.e. the count of the browse names it consists of.")] get; }
    /// <summary>
    /// Gets or sets the <i>absolute</i> <see cref="System.String"/> form of the browse path.
    /// </summary>
    /// <returns>
    /// Absolute <see cref="System.String"/> form of the browse path.
    /// </returns>
    /// <value>
    /// String representation of the browse path that also defines the current browse path. If the string is not a valid absolute browse path, <see cref="BrowsePathFormatException"/> is thrown and the current browse path is unaffected.
    /// </value>
    /// <remarks>
    /// <p>
    /// Given this string representation of the new browse path that should be set, the current browse path becomes equal to the new value. That means there is no
    /// relationship between the actual value of the current browse path and its previous value. The new values completely override the previous value.
    /// </p>
    /// <p>
    /// In this regard, the behavior of the browse path assignment is very different from numeric value, which introduces a relationship between the new value
    /// and the previous one, namely that the new value will be ultimately a sum of the previous value and the new increment value.
    /// </p>
    /// <p>
    /// The setting the browse path as a string again only accepts <i>absolute</i> path, which means that a string like Foo.Bar (meaning that Bar is a reference
    /// from Foo) is not accepted; only absolute path such as /Foo.Bar is accepted. In particular, there is no information in the action of setting the path
    /// that would be further combined with other existing path values, in contrast to numeric quantities where, for example, the statement "Add 2" really means
    /// "increment the current value by 2".
    /// </p>
    /// <p>Format exceptions retain their specific error codes.</p>
    /// </remarks>
    /// <exception cref="BrowsePathFormatException">The parameter value is not a valid absolute browse path.</exception>
    [NotNull]
    string PathString { [Description("The browse path in an escaped string form; always absolute.")] get; [CanBeNull] set; }
    #endregion
    #region Public methods
    /// <summary>
    /// Appends a browse name to the end of the current browse path.
    /// </summary>
    /// <param name="browseName">Browse name.</param>
    /// <remarks>Unlike <see cref="BrowsePath"/>.<see cref="BrowsePath.PathString"/>, browse name is not escaped.</remarks>
    /// <exception cref="ArgumentException"><i>browseName</i> is null or empty.</exception>
    [Description("Appends a browse name to the end of the current browse path."), Throws(typeof(ArgumentException))]
      void AppendBrowseName([CanBeNull] string browseName);

    /// <summary>
    /// Appends a relative browse path to the end of the current browse path. Maximum parent depth is also specified.
    /// </summary>
    /// <param name="more">Partial browse path string to be appended.</param>
    /// <param name="maximumParentDepth">Maximum parent depth.</param>
    /// <exception cref="BrowsePathFormatException">The partial path is an invalid relative browse path.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><i>maximumParendDepth</i> is less than zero.</exception>
    [Description("Appends a relative browse path to the end of the current browse path. Maximum parent depth is also specified.")]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(BrowsePathFormatException))]
    void AppendRelative([CanBeNull] string more, [ValueLimits(0, int.MaxValue)] int maximumParentDepth);
    
    /// <summary>
    /// Combines the current browse path with a given relative browse path string. Parent depth is initially set at <c>0</c>.
    /// </summary>
    /// <param name="more">Relative browse path.</param>
    /// <exception cref="BrowsePathFormatException">The current browse path is not empty and <i>more</i> parameter is a valid absolute browse path or relative browse path that is not empty.</exception>
    [Description("Combines the current browse path with a given relative browse path string.")]
    [Throws(typeof(BrowsePathFormatException))]
    void Combine([CanBeNull] string more);
    
    /// <summary>
    /// Determines the longest common prefix of the current browse path and a given browse path.
    /// </summary>
    /// <param name="path2">Another browse path.</param>
    /// <returns>Longest common prefix of the two browse paths.</returns>
    /// <remarks>Note that the result is not a <see cref="BrowsePath"/> but a collection of strings.</remarks>
    /// <exception cref="ArgumentNullException"><i>path2</i> is <c>null</c>.</exception>
    /// <exception cref="InvalidCastException"><i>path2</i> is not a browse path.</exception>
    [NotNull, ItemNotNull]
    [Description("Determines the longest common prefix of the current browse path and a given browse path.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    StringCollection CommonPrefix([NotNull] object path2);
    
    /// <summary>
    /// Determines length of the longest common prefix of the current browse path and a given browse path.
    /// </summary>
    /// <param name="path2">Another browse path.</param>
    /// <returns>Length of the two browse paths.</returns>
    /// <exception cref="ArgumentNullException"><i>path2</i> is <c>null</c>.</exception>
    /// <exception cref="InvalidCastException"><i>path2</i> is not a browse path.</exception>
    [Description("Determines length of the longest common prefix of the current browse path and a given browse path.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    int CommonPrefixLength([NotNull] object path2);
    
    /// <summary>
    /// Determines whether a given browse path is a prefix of the current browse path.
    /// </summary>
    /// <param name="prefix">Browse path to be tested for being a prefix of the current browse path.</param>
    /// <returns>True if <i>prefix</i> is a prefix of the current browse path, i.e. its length is 0 or the length is less or equal to the length of the current path and CommonPrefixLength(prefix) equals prefix.Length; otherwise false.</returns>
    /// <exception cref="ArgumentNullException"><i>prefix</i> is <c>null</c>.</exception>
    /// <exception cref="InvalidCastException"><i>prefix</i> is not a browse path.</exception>
    [Description("Determines whether a given browse path is a prefix of the current browse path.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidCastException))]
    bool IsPrefix([NotNull] object prefix);
    
    /// <summary>
    /// Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth. Throws an exception if not possible.
    /// </summary>
    /// <param name="toPath">A browse path to which to construct the relative path.</param>
    /// <param name="maximumParentDepth">Maximum parent depth. It must not be less than zero.</param>
    /// <returns>Relative path string.</returns>
    /// <exception cref="ArgumentNullException"><i>toPath</i> is <c>null</c>.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><i>maximumParentDepth</i> is less than zero.</exception>
    /// <exception cref="InvalidCastException"><i>toPath</i> is not a browse path.</exception>
    [NotNull]
    [Description("Computes a relative path string that leads from the current browse to a given browse path, with specified maximum parent depth.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(InvalidCastException))]
    string RelativeTo([NotNull] object toPath, [ValueLimits(0, int.MaxValue)] int maximumParentDepth);
    
    /// <summary>
    /// Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.
    /// </summary>
    /// <param name="more">Relative browse path string.</param>
    /// <param name="maximumParentDepth">Maximum parent depth.</param>
    /// <exception cref="ArgumentOutOfRangeException"><i>maximumParentDepth</i> is less than zero.</exception>
    [CanBeNull]
    [Description("Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.")]
    [Throws(typeof(ArgumentOutOfRangeException))]
    StringParsingError TryAppendRelative([CanBeNull] string more, [ValueLimits(0, int.MaxValue)] int maximumParentDepth);
    
    /// <summary>
    /// Attempts to assign an absolute browse path string to the current browse path object.
    /// </summary>
    /// <param name="absolute">Absolute browse path string that should be assigned to the current object.</param>
    [CanBeNull]
    [Description("Attempts to assign an absolute browse path string to the current browse path object.")]
    StringParsingError TryAssign([CanBeNull] string absolute);
    
    /// <summary>
    /// Attempts to combine the current browse path with a given relative browse path string. Parent depth is initially set at <c>0</c>.
    /// </summary>
    /// <param name="more">Relative browse path.</param>
    [CanBeNull]
    [Description("Attempts to combine the current browse path with a given relative browse path string.")]
    StringParsingError TryCombine([CanBeNull] string more);
    
    /// <summary>
    /// Attempts to compute a relative path string that leads from the current browse to a given browse path.
    /// </summary>
    /// <param name="toPath">A browse path to which to construct the relative path.</param>
    /// <param name="maximumParentDepth">Maximum parent depth. It must not be less than zero.</param>
    /// <param name="relativeResult"></param>
    /// <returns>True if the operation was successful; otherwise false.</returns>
    /// <exception cref="ArgumentNullException"><i>toPath</i> is <c>null</c>.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><i>maximumParentDepth</i> is less than zero.</exception>
    /// <exception cref="InvalidCastException"><i>toPath</i> is not a browse path.</exception>
    [Description("Attempts to compute a relative path string that leads from the current browse to a given browse path.")]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentOutOfRangeException))]
    [Throws(typeof(InvalidCastException))]
    bool TryRelativeTo([NotNull] object toPath, [ValueLimits(0, int.MaxValue)] int maximumParentDepth, [CanBeNull] out string relativeResult);
    #endregion
}
