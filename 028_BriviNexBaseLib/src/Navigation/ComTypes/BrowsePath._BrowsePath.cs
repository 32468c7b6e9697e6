using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Navigation.ComTypes;

/// <summary>
/// A sequence of strings (browse names) that denotes a path in a tree.
/// </summary>
[ComVisible(true)]
[Description("A sequence of strings (browse names) that denotes a path in a tree.")]
[InterfaceKind(ComInterfaceKind.Object)]
[Guid("50FF10A3-BD27-403A-B511-982BDDB919A5")]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[MembersFrom(typeof(_Info))]
[ContractClass(typeof(_BrowsePathContract))]
public interface _BrowsePath
{
    #region type "BrowsePath" members

    /// <summary>
    /// Gets the Type of the current instance.
    /// </summary>
    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
    Type GetType();

    /// <summary>
    /// The display string for the current object.
    /// </summary>
    [DispId(StandardDispatchIds.DispIdValue)]
    [CanBeNull]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// A sequence of browse names that form the browse path, starting from the root. May be an empty sequence.
    /// </summary>
    [NotNull]
    StringCollection BrowseNames { [Description("A sequence of browse names that form the browse path, starting from the root. May be an empty sequence.")] get; }

    /// <summary>
    /// The browse path in an escaped string form; always absolute.
    /// </summary>
    [NotNull]
    string PathString { [Description("The browse path in an escaped string form; always absolute.")] get; [CanBeNull] set; }

    /// <summary>
    /// Determines whether the current browse path represents the root, i.e. is empty.
    /// </summary>
    bool IsEmpty { [Description("Determines whether the current browse path represents the root, i.e. is empty.")] get; }

    /// <summary>
    /// The length of the browse path, i.e. the count of the browse names it consists of.
    /// </summary>
    int Length { [Description("The length of the browse path, i.e. the count of the browse names it consists of.")] get; }

    /// <summary>
    /// Appends a browse name to the end of the current browse path.
    /// </summary>
    [Description("Appends a browse name to the end of the current browse path.")]
    void AppendBrowseName([CanBeNull] string browseName);

    /// <summary>
    /// Appends a relative browse path to the end of the current browse path.
    /// Maximum parent depth is also specified.
    /// </summary>
    [Description("Appends a relative browse path to the end of the current browse path." +
        " Maximum parent depth is also specified.")]
    void AppendRelative([CanBeNull] string more, int maximumParentDepth);

    /// <summary>
    /// Combines the current browse path with a given relative browse path string.
    /// </summary>
    [Description("Combines the current browse path with a given relative browse path string.")]
    void Combine([CanBeNull] string more);

    /// <summary>
    /// Determines the longest common prefix of the current browse path and a given browse path.
    /// </summary>
    [Description("Determines the longest common prefix of the current browse path and a given browse path.")]
    [NotNull]
    StringCollection CommonPrefix([NotNull] object/*BrowsePath*/ path2);

    /// <summary>
    /// Determines length of the longest common prefix of the current browse path and a given browse path.
    /// </summary>
    [Description("Determines length of the longest common prefix of the current browse path and a given browse path.")]
    int CommonPrefixLength([NotNull] object/*BrowsePath*/ path2);

    /// <summary>
    /// Determines whether a given browse path is a prefix of the current browse path.
    /// </summary>
    [Description("Determines whether a given browse path is a prefix of the current browse path.")]
    bool IsPrefix([NotNull] object/*BrowsePath*/ prefix);

    /// <summary>
    /// Computes a relative path string that leads from the current browse to a given browse path,
    /// with specified maximum parent depth.
    /// </summary>
    [Description("Computes a relative path string that leads from the current browse to a given browse path," +
" with specified maximum parent depth.")]
    [NotNull]
    string RelativeTo([NotNull] object/*BrowsePath*/ toPath, int maximumParentDepth);

    #endregion

    #region type "BrowsePath" methods with "Try" behavior

    /// <summary>
    /// Attempts to combine the current browse path with a given relative browse path string.
    /// </summary>
    [Description("Attempts to combine the current browse path with a given relative browse path string.")]
    [CanBeNull]
    StringParsingError TryCombine([CanBeNull] string more);

    /// <summary>
    /// Attempts to assign an absolute browse path string to the current browse path object.
    /// </summary>
    [Description("Attempts to assign an absolute browse path string to the current browse path object.")]
    [CanBeNull]
    StringParsingError TryAssign([CanBeNull] string absolute);

    /// <summary>
    /// Attempts to append a relative browse path string to the current browse path, with specified maximum parent depth.
    /// </summary>
    [Description("Attempts to append a relative browse path string to the current browse path," +
        " with specified maximum parent depth.")]
    [CanBeNull]
    StringParsingError TryAppendRelative([CanBeNull] string more, int maximumParentDepth);

    /// <summary>
    /// Attempts to compute a relative path string that leads from the current browse to a given browse path.
    /// </summary>
    [Description("Attempts to compute a relative path string that leads from the current browse to a given browse path.")]
    bool TryRelativeTo([NotNull] object/*BrowsePath*/ toPath, int maximumParentDepth, [CanBeNull] out string relativeResult);

    #endregion
}
