using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Navigation.Parsing.ComTypes;

/// <summary>
/// A parser for browse paths (the result is always an absolute path).
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("A parser for browse paths (the result is always an absolute path).")]
[InterfaceKind(ComInterfaceKind.Object)]
[Guid("5887D9FC-816A-4DB5-BD30-807651217EBE")]
[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
[ContractClass(typeof(BrowsePathParserContract))]
public interface _BrowsePathParser
{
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
    /// The base path for relative input paths. A <c>null</c> reference if none given.
    /// </summary>
    [CanBeNull]
    BrowsePath BasePath { [Description("The base path for relative input paths. A <c>null</c> reference if none given.")] get; set; }

    /// <summary>
    /// How many levels above the base path can be referenced.
    /// </summary>
    int MaximumParentDepth { [Description("How many levels above the base path can be referenced.")] get; set; }

    /// <summary>
    /// Determines whether a given browse path string determines an absolute browse path.
    /// </summary>
    [Description("Determines whether a given browse path string determines an absolute browse path.")]
    bool IsAbsolute([CanBeNull] string value);

    /// <summary>
    /// Parses a string containing an absolute browse path, and returns a corresponding browse path object.
    /// </summary>
    [Description("Parses a string containing an absolute browse path, and returns a corresponding browse path object.")]
    [NotNull]
    BrowsePath Parse([CanBeNull] string value);

    /// <summary>
    /// Parses a string containing a relative browse path, and returns a corresponding browse path element collection.
    /// </summary>
    [Description("Parses a string containing a relative browse path, and returns a corresponding browse path element collection.")]
    [NotNull]
    StringCollection ParseRelative([CanBeNull] string value);

    /// <summary>
    /// Attempts to parse a string containing an absolute browse path.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
    [CanBeNull]
    [Description("Attempts to parse a string containing an absolute browse path.")]
    [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
    StringParsingError TryParse([CanBeNull] string value, [CanBeNull] out object /*BrowsePath*/ browsePath);

    /// <summary>
    /// Attempts to parse a string containing a relative browse path.
    /// </summary>
    [CanBeNull]
    [Description("Attempts to parse a string containing a relative browse path.")]
    StringParsingError TryParseRelative([CanBeNull] string value, [NotNull] object /*StringCollection*/ stringCollection);
}
