using System;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

/// <summary>
/// Default implementation of <see cref="IFileProvider2"/>  that throws exception upon any access.
/// </summary>
[Designable(false)]
internal class FailingFileProvider2 : Object2, IFileProvider2
{
    #region Private fields

    [NotNull]
    private readonly Lazy<IDirectoryContents2> _lazyDirectoryContents;
    [NotNull]
    private readonly Lazy<IFileInfo2> _lazyFileInfo;

    #endregion

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="createExceptionFunction">Exception-generating function to use.</param>
    public FailingFileProvider2([NotNull] Func<Exception> createExceptionFunction)
        : this(Check.PassThroughNonNull(createExceptionFunction, nameof(createExceptionFunction)), null)
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="createExceptionFunction">Exception-generating function to use.</param>
    /// <param name="physicalPath">Physical path used when instantiating content.</param>
    public FailingFileProvider2([NotNull] Func<Exception> createExceptionFunction, [CanBeNull] string physicalPath)
    {
        CreateExceptionFunction = createExceptionFunction;
        // Created on first lookup, then shared by every call. The default Lazy mode lets only one
        // instance be built even under concurrent first access.
        _lazyDirectoryContents = new Lazy<IDirectoryContents2>(() => new FailingDirectoryContents2(createExceptionFunction));
        _lazyFileInfo = new Lazy<IFileInfo2>(() => new FailingFileInfo2(createExceptionFunction));
        PhysicalPath = physicalPath;
    }

    /// <summary>
    /// Physical path used when instantiating content.
    /// </summary>
    /// <returns>The physical path.</returns>
    [CanBeNull]
    public string PhysicalPath { get; }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>A string that represents the current object.</returns>
    public override string ToString()
    {
        // GetType() gives a derived type its own name in the output.
        var result = GetType().Name;
        // For a path "C:\data" this yields FailingFileProvider2 {PhysicalPath="C:\data"}. With no
        // path, only the type name is shown.
        if (PhysicalPath is not null)
            result = $"{result} {{{nameof(PhysicalPath)}=\"{PhysicalPath}\"}}";
        return result;
    }

    /// <summary>
    /// Locate the file at the given path.
    /// </summary>
    /// <param name="subpath">Relative path that identifies the file.</param>
    /// <returns>
    /// The file information. Caller must check
    /// <see cref="IFileInfo.Exists"/> property. A <c>null</c>
    /// return can be used as an alternative to a non-existent file.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public IFileInfo GetFileInfo([CanBeNull] string subpath)
    {
        // The subpath is ignored, so every path, null included, gets the same placeholder and
        // never a null result. No error is raised here; it comes only when the placeholder's
        // members are used.
        return FileInfo;
    }

    /// <summary>
    /// Enumerate a directory at the given path, if any.
    /// </summary>
    /// <param name="subpath">Relative path that identifies the directory.</param>
    /// <returns>Returns the contents of the directory.</returns>
    [NotNull]
    [ThrowsNothing]
    public IDirectoryContents GetDirectoryContents([CanBeNull] string subpath)
    {
        return DirectoryContents;
    }

    /// <summary>
    /// Creates a Microsoft.Extensions.Primitives.IChangeToken for the specified filter.
    /// </summary>
    /// <param name="filter">Filter string used to determine what files or folders to monitor. Example: **/*.cs, *.*, subFolder/**/*.cshtml.</param>
    /// <returns>An Microsoft.Extensions.Primitives.IChangeToken that is notified when a file matching filter is added, modified or deleted.</returns>
    [NotNull]
    [ThrowsNothing]
    public IChangeToken Watch([CanBeNull] string filter)
    {
        // This token never signals a change, so registered callbacks never run. Watching does not
        // throw either.
        return Microsoft.Extensions.FileProviders.NullChangeToken.Singleton;
    }

    /// <see cref="IFileProvider2.GetDirectoryContents2"/>
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        // Same shared instance as GetDirectoryContents, so both interfaces see one object.
        return DirectoryContents;
    }

    /// <see cref="IFileProvider2.GetFileInfo2"/>
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        // Same shared instance as GetFileInfo.
        return FileInfo;
    }

    #region Private and protected members

    /// <summary>
    /// Exception-generating function to use.
    /// </summary>
    /// <returns>The function to use.</returns>
    [NotNull]
    protected internal Func<Exception> CreateExceptionFunction { get; }

    [NotNull]
    private IDirectoryContents2 DirectoryContents => _lazyDirectoryContents.Value;

    [NotNull]
    private IFileInfo2 FileInfo => _lazyFileInfo.Value;

    #endregion
}
