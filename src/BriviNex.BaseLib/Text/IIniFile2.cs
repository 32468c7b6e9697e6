using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Initialization (INI) file interface with more IniFile implementation-specific properties and methods.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
// ReSharper disable once CA1711 // Identifiers should not have incorrect suffix
public interface IIniFile2 : IIniFile
{
    #region Methods

    /// <summary>
    /// Adds the given comment lines after the existing key in the named section. A key that is not
    /// present raises KeyNotFoundException instead of being created. The change is reported through
    /// TriviaModified.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(KeyNotFoundException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(ObjectDisposedException))]
    void InsertCommentsAfter([NotNull] string sectionName, [NotNull] string keyName, [NotNull, ItemNotNull] IEnumerable<string> comments);

    /// <summary>
    /// Same contract as InsertCommentsAfter, but the comments go in front of the key. They then
    /// read as leading trivia of that key.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(KeyNotFoundException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(ObjectDisposedException))]
    void InsertCommentsBefore([NotNull] string sectionName, [NotNull] string keyName, [NotNull, ItemNotNull] IEnumerable<string> comments);

    /// <summary>
    /// Adds one blank line after the key. The key must already exist in the section, otherwise
    /// KeyNotFoundException is thrown.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(KeyNotFoundException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(ObjectDisposedException))]
    void InsertEmptyLineAfter([NotNull] string sectionName, [NotNull] string keyName);

    /// <summary>
    /// Adds one blank line in front of the key, with the same preconditions and exceptions as
    /// InsertEmptyLineAfter.
    /// </summary>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(KeyNotFoundException))]
    [Throws(typeof(NotSupportedException))]
    [Throws(typeof(ObjectDisposedException))]
    void InsertEmptyLineBefore([NotNull] string sectionName, [NotNull] string keyName);

    #endregion

    #region Events

    /// <summary>
    /// Occurs when any value or comment is modified.
    /// </summary>
    /// <remarks>
    /// Key <c>("", "")</c> represents end of file trivia.
    /// </remarks>
    event DataEventHandler<(string Section, string Key)>? TriviaModified;

    #endregion
}
