using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Implementation;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Extensions.FileProviders
{
#pragma warning disable SA1649 // File name must match first type name

/// <summary>
/// Implements the <see cref="IFileProvider"/> interface, mapping one or multiple files to their instances
/// of <see cref="IFileInfo"/>.
/// </summary>
[DesignableAttribute(false)]
[ExceptionContractAnnotation(true)]
[ExceptionContractVerification(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#pragma warning restore SA1649 // File name must match first type name
[ComVisible(false)]
public class MappedFileProvider : Object2, IFileProvider2
{
    /// <summary>
    /// Lazily-initialized value of the <see cref="InternalMappedFileInfoDictionary"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private readonly Lazy<Dictionary<string, IFileInfo2>> _lazyInternalMappedFileInfoDictionary;

    /// <summary>
    /// backing field of the <see cref="IgnoreCase"/> property
    /// </summary>
    private bool _ignoreCase = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="MappedFileProvider"/> class.
    /// </summary>
    [ThrowsNothing]
    public MappedFileProvider()
    {
        // The comparer is chosen when the dictionary is first touched, so IgnoreCase must be set
        // before any other member is used; changing it afterwards has no effect on lookups.
        _lazyInternalMappedFileInfoDictionary = new Lazy<Dictionary<string, IFileInfo2>>(
            // value creator
            delegate
            {
                // With the default of true, "Readme.txt" and "README.TXT" resolve to the same
                // entry.
                return new Dictionary<string, IFileInfo2>(IgnoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal);
            });
    }

    /// <summary>
    /// Gets or sets a value indicating whether to ignore case. The default value is <c>True</c>.
    /// </summary>
    /// <value>A value indicating whether to ignore case.</value>
    [ThrowsNothing]
    public bool IgnoreCase
    {
        get { return _ignoreCase; }
        // Only takes effect if set before the first access to the dictionary, because the comparer
        // is fixed at creation.
        set { _ignoreCase = value; }
    }

    /// <summary>
    /// Gets the read-only copy of the current mapped file information dictionary.
    /// </summary>
    /// <returns>
    /// A value of <see cref="IReadOnlyDictionary{TKey,TValue}"/> that is a read-only copy of
    /// the current mapped file information dictionary.
    /// </returns>
    [ElementsNotNull]
    [NotNull]
    [ThrowsNothing]
    public IReadOnlyDictionary<string, IFileInfo2> GetMappedFileInfoDictionary()
    {
        // The dictionary instance itself is the lock object for every read and write, so
        // subclasses that touch it must lock it too.
        lock (InternalMappedFileInfoDictionary)
        {
            // The snapshot uses the default comparer, so case-insensitive lookups do not carry
            // over to the returned copy.
            return new Dictionary<string, IFileInfo2>(InternalMappedFileInfoDictionary);
        }
    }

    /// <summary>
    /// Checks whether the file specified by <paramref name="fileName"/> is mapped by this file provider
    /// and therefore available to requestors.
    /// </summary>
    /// <param name="fileName">Name of the file.</param>
    /// <returns><c>True</c> if the file is mapped; <c>false</c> otherwise.</returns>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public bool IsFileMapped([NotNull] string fileName)
    {
        Always.RequiresNotNull(fileName, nameof(fileName));
        // Null is rejected by the check above, so this one only adds the rule that the name must
        // not be empty.
        Always.Requires(!string.IsNullOrEmpty(fileName), nameof(fileName));

        lock (InternalMappedFileInfoDictionary)
        {
            return InternalMappedFileInfoDictionary.ContainsKey(fileName);
        }
    }

    /// <summary>
    /// Maps the specified file to the specified instance of <see cref="IFileInfo"/>, so that
    /// the file becomes available to requestors. If the file was previously mapped, the newly-specified
    /// instance of <see cref="IFileInfo"/> will replace the previously-mapped one.
    /// </summary>
    /// <param name="fileName">The name of the file.</param>
    /// <param name="fileInfo">The instance of <see cref="IFileInfo"/> to map the file to.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public void MapFile([NotNull] string fileName, [NotNull] IFileInfo2 fileInfo)
    {
        Always.RequiresNotNull(fileName, nameof(fileName));
        Always.Requires(!string.IsNullOrEmpty(fileName), nameof(fileName));
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));

        lock (InternalMappedFileInfoDictionary)
        {
            // The summary says a remapped name replaces the previous entry; AddNew is relied on to
            // behave that way for an existing key.
            InternalMappedFileInfoDictionary.AddNew(fileName, fileInfo);
        }
    }

    /// <summary>
    /// Unmaps the specified file, so that the file become unavailable to requestors.
    /// </summary>
    /// <param name="fileName">The name of the file.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(ArgumentException))]
    public void UnmapFile([NotNull] string fileName)
    {
        Always.RequiresNotNull(fileName, nameof(fileName));
        Always.Requires(!string.IsNullOrEmpty(fileName), nameof(fileName));

        lock (InternalMappedFileInfoDictionary)
        {
            // Behaviour for a name that was never mapped depends on RemoveExisting.
            InternalMappedFileInfoDictionary.RemoveExisting(fileName);
        }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    [ThrowsNothing]
    public override string ToString()
    {
        return GetType().Name;
    }

    /// <summary>
    /// Returns the content directory.
    /// </summary>
    /// <param name="subpath">A relative path from FileProvider root that identifies directory for which we are requesting contents.</param>
    /// <returns><see cref="IDirectoryContents2"/> object representing the contents of the directory</returns>
    /// <remarks>
    /// Since this is a flat list of mapped files, there are no directories - except for the root directory.
    /// Root directory is identified by the <paramref name="subpath"/> being an empty string.
    /// </remarks>
    [ThrowsNothing]
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        // Only the empty string is the root; null and any non-empty path give not-found contents,
        // since the mapping is flat.
        if (subpath == null || !string.IsNullOrEmpty(subpath))
        {
            return new NotFoundDirectoryContents2();
        }

        // The contents are built from this provider, so they reflect the mapping rather than a
        // fixed copy taken here.
        return new MappedDirectoryContents(this);
    }

    /// <summary>
    /// Locates a file at the given path.
    /// </summary>
    /// <param name="subpath">A relative path that identifies the file.</param>
    /// <returns>The file information. Caller must check Exists property.</returns>
    [ThrowsNothing]
    [NotNull]
    public IFileInfo GetFileInfo([CanBeNull] string subpath)
    {
        return GetFileInfo2(subpath);
    }

    /// <summary>
    /// Returns a <see cref="IFileInfo2"/> for the specified file or directory.
    /// </summary>
    /// <param name="subpath"> A path under the root directory</param>
    /// <returns>The <see cref="IFileInfo2"/> for the specified file or directory. </returns>
    [ThrowsNothing]
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        // Null and empty never match an entry, so the dictionary lookup is skipped and no null key
        // reaches it.
        if (string.IsNullOrEmpty(subpath))
        {
            return new NotFoundFileInfo2(subpath);
        }

        lock (InternalMappedFileInfoDictionary)
        {
            // Lookup uses the same comparer as mapping, so a case mismatch still matches when
            // IgnoreCase was true at creation.
            return InternalMappedFileInfoDictionary.TryGetValue(subpath, out var fileInfo)
                ? fileInfo
                : new NotFoundFileInfo2(subpath);
        }
    }

    /// <summary>
    /// Enumerate a directory at the given path, if any.
    /// </summary>
    /// <param name="subpath"/> A path under the root directory.
    /// <returns>The <see cref="IDirectoryContents"/>. </returns>
    [ThrowsNothing]
    [NotNull]
    public IDirectoryContents GetDirectoryContents([CanBeNull] string subpath)
    {
        return GetDirectoryContents2(subpath);
    }

    /// <summary>
    /// Creates a <see cref="IChangeToken"/> for the specified <paramref name="filter"/>.
    /// </summary>
    /// <param name="filter">Filter string used to determine what files or folders to monitor.
    /// Example: **/*.cs, *.*, subFolder/**/*.cshtml.</param>
    /// <returns><see cref="IChangeToken"/> that is notified when a file matching <paramref name="filter"/> is added, modified or deleted.</returns>
    /// <remarks>
    /// The filter is ignored because this class does not support change tracking.
    /// </remarks>
    [ThrowsNothing]
    [NotNull]
    public IChangeToken Watch([CanBeNull] string filter)
    {
        // Mapping changes raise no notification; callers get a token that never fires.
        return NullChangeToken.Singleton;
    }

    /// <summary>
    /// The backing dictionary that maps the files to instances of <see cref="IFileInfo2"/>.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    [ThrowsNothing]
    protected Dictionary<string, IFileInfo2> InternalMappedFileInfoDictionary
    {
        // Touching this property creates the dictionary and fixes its comparer from IgnoreCase.
        get { return _lazyInternalMappedFileInfoDictionary.Value; }
    }
}
}
