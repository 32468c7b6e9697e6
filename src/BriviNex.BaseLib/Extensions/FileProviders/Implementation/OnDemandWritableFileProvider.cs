using BriviNex.BaseLib.Extensions.FileProviders.Internal;

namespace BriviNex.BaseLib.Extensions.FileProviders.Implementation;

/// <summary>
/// Writable file provider that holds an at the same time provided on-demand factory used to provide the instance
/// (of type <see cref="IWritableFileProvider">IWritableFileProvider</see>),
/// that gets created on demand (i.e., lazily) on the first use.
/// </summary>
/// <remarks>
/// This type adapts <see cref="OnDemandFileProvider2">OnDemandFileProvider2</see> to <see cref="IWritableFileProvider"/>.
/// </remarks>
[Designable(false)]
internal class OnDemandWritableFileProvider : Object2, IWritableFileProvider
{
    #region Private fields

    [NotNull]
    private readonly Lazy<IWritableFileProvider> _lazyWritableFileProvider;

    #endregion

    #region Construction

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="writableFileProviderFactory"></param>
    public OnDemandWritableFileProvider([NotNull] Func<IWritableFileProvider> writableFileProviderFactory)
    {
        // Lazy with the default mode is thread-safe: the factory runs at most once, even when
        // several threads touch the provider first at the same time. If the factory throws, that
        // exception is cached and rethrown on every later access.
        _lazyWritableFileProvider = new Lazy<IWritableFileProvider>(writableFileProviderFactory);
    }

    /// <summary>
    /// Class constructor.
    /// </summary>
    /// <param name="onDemandFileProvider2"></param>
    public OnDemandWritableFileProvider([NotNull] OnDemandFileProvider2 onDemandFileProvider2)
        : this(() => onDemandFileProvider2.FileProvider.ToWritableOrFailing())
    {
    }

    #endregion

    #region Private properties

    [NotNull]
    private IWritableFileProvider WritableFileProvider
    {
        // Every member below goes through this property, so the first call to any of them is the
        // one that creates the underlying provider.
        get { return _lazyWritableFileProvider.Value; }
    }

    #endregion

    #region Overridden methods

    /// <summary>
    /// Provides textual representation (suitable for debugging) of this object.
    /// </summary>
    /// <returns>Textual representation of this object.</returns>
    /// <remarks>
    /// For performance, in this class, this method does not create the on-demand instance.
    /// (It does query if it already exists.)
    /// </remarks>
    public override string ToString()
    {
        // Reads IsValueCreated rather than Value, so a debugger display or a log line never
        // triggers the factory.
        string text = _lazyWritableFileProvider.IsValueCreated ? WritableFileProvider.ToString() : "?(OnDemand)";
        return "{" + text + "}";
    }

    #endregion

    #region Implementing IFileProvider Members

    /// <inheritdoc/>
    [ThrowsNothing]
    [NotNull]
    public IFileInfo GetFileInfo([CanBeNull] string subpath)
    {
        return WritableFileProvider.GetFileInfo(subpath);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    [NotNull]
    public IDirectoryContents GetDirectoryContents([CanBeNull] string subpath)
    {
        return WritableFileProvider.GetDirectoryContents(subpath);
    }

    /// <inheritdoc/>
    [ThrowsNothing]
    [NotNull]
    public IChangeToken Watch([CanBeNull] string filter)
    {
        return WritableFileProvider.Watch(filter);
    }

    #endregion

    #region Implementing IDirectory Members

    /// <inheritdoc />
    public IDirectoryContents2 GetDirectoryContents2(string subpath)
    {
        return WritableFileProvider.GetDirectoryContents2(subpath);
    }

    #endregion

    #region Implementing IFileProvider2 Members

    /// <inheritdoc />
    public IFileInfo2 GetFileInfo2(string subpath)
    {
        return WritableFileProvider.GetFileInfo2(subpath);
    }

    #endregion

    #region Implementing IWritableFileProvider Members

    /// <inheritdoc />
    [ThrowsNothing]
    public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
    {
        return WritableFileProvider.GetWritableDirectoryContents(subpath);
    }

    /// <inheritdoc />
    [Throws(typeof(ArgumentNullException))]
    public IWritableFileInfo GetWritableFileInfo(string subpath)
    {
        // Only this member checks for null before delegating, so a null subpath fails here with
        // ArgumentNullException instead of inside the wrapped provider.
        return WritableFileProvider.GetWritableFileInfo(Check.PassThroughNonNull(subpath));
    }

    #endregion
}
