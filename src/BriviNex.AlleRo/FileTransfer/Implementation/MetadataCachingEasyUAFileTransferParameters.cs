namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

/// <summary>
/// Parameters of the <see cref="MetadataCachingEasyUAFileTransfer"/>.
/// </summary>
internal class MetadataCachingEasyUAFileTransferParameters
{
    /// <summary>
    /// Gets the default parameters.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static readonly MetadataCachingEasyUAFileTransferParameters Default = new();

    /// <summary>
    /// Gets or sets the expiration time-span of <see cref="IEasyUAFileTransfer.FindDirectory"/>.
    /// </summary>
    /// <value>
    /// The expiration time-span of <see cref="IEasyUAFileTransfer.FindDirectory"/>.
    /// </value>
    public TimeSpan FindDirectoryExpirationTimeSpan { get; set; } = TimeSpan.FromMinutes(10);

    /// <summary>
    /// Gets or sets the expiration time-span of <see cref="IEasyUAFileTransfer.FindFile"/>.
    /// </summary>
    /// <value>
    /// The expiration time-span of <see cref="IEasyUAFileTransfer.FindFile"/>.
    /// </value>
    public TimeSpan FindFileExpirationTimeSpan { get; set; } = TimeSpan.FromMinutes(10);

    /// <summary>
    /// Gets or sets the expiration time-span of <see cref="IEasyUAFileTransfer.FindFileSystem"/>.
    /// </summary>
    /// <value>
    /// The expiration time-span of <see cref="IEasyUAFileTransfer.FindFileSystem"/>.
    /// </value>
    public TimeSpan FindFileSystemExpirationTimeSpan { get; set; } = TimeSpan.FromMinutes(10);

    /// <summary>
    /// Gets or sets the expiration time-span of <see cref="IEasyUAFileTransfer.FindParentDirectory"/>.
    /// </summary>
    /// <value>
    /// The expiration time-span of <see cref="IEasyUAFileTransfer.FindParentDirectory"/>.
    /// </value>
    public TimeSpan FindParentDirectoryExpirationTimeSpan { get; set; } = TimeSpan.FromMinutes(10);

    /// <summary>
    /// Gets or sets the expiration time-span of <see cref="IEasyUAFileTransfer.IsDirectory"/>.
    /// </summary>
    /// <value>
    /// The expiration time-span of <see cref="IEasyUAFileTransfer.IsDirectory"/>.
    /// </value>
    public TimeSpan IsDirectoryExpirationTimeSpan { get; set; } = TimeSpan.FromMinutes(10);

    /// <summary>
    /// Gets or sets the expiration time-span of <see cref="IEasyUAFileTransfer.IsFile"/>.
    /// </summary>
    /// <value>
    /// The expiration time-span of <see cref="IEasyUAFileTransfer.IsFile"/>.
    /// </value>
    public TimeSpan IsFileExpirationTimeSpan { get; set; } = TimeSpan.FromMinutes(10);

    /// <summary>
    /// Gets or sets the maximum number of entries associated with <see cref="IEasyUAFileTransfer.FindDirectory"/>.
    /// </summary>
    /// <value>
    /// The maximum number of entries associated with <see cref="IEasyUAFileTransfer.FindDirectory"/>.
    /// </value>
    public int MaximumFindDirectoryEntries { get; set; } = 1000;

    /// <summary>
    /// Gets or sets the maximum number of entries associated with <see cref="IEasyUAFileTransfer.FindFile"/>.
    /// </summary>
    /// <value>
    /// The maximum number of entries associated with <see cref="IEasyUAFileTransfer.FindFile"/>.
    /// </value>
    public int MaximumFindFileEntries { get; set; } = 1000;

    /// <summary>
    /// Gets or sets the maximum number of entries associated with <see cref="IEasyUAFileTransfer.FindParentDirectory"/>.
    /// </summary>
    /// <value>
    /// The maximum number of entries associated with <see cref="IEasyUAFileTransfer.FindParentDirectory"/>.
    /// </value>
    public int MaximumFindParentDirectoryEntries { get; set; } = 1000;

    /// <summary>
    /// Gets or sets the maximum number of entries associated with <see cref="IEasyUAFileTransfer.FindFileSystem"/>.
    /// </summary>
    /// <value>
    /// The maximum number of entries associated with <see cref="IEasyUAFileTransfer.FindFileSystem"/>.
    /// </value>
    public int MaximumFindFileSystemEntries { get; set; } = 1000;

    /// <summary>
    /// Gets or sets the maximum number of entries associated with <see cref="IEasyUAFileTransfer.IsDirectory"/>.
    /// </summary>
    /// <value>
    /// The maximum number of entries associated with <see cref="IEasyUAFileTransfer.IsDirectory"/>.
    /// </value>
    public int MaximumIsDirectoryEntries { get; set; } = 1000;

    /// <summary>
    /// Gets or sets the maximum number of entries associated with <see cref="IEasyUAFileTransfer.IsFile"/>.
    /// </summary>
    /// <value>
    /// The maximum number of entries associated with <see cref="IEasyUAFileTransfer.IsFile"/>.
    /// </value>
    public int MaximumIsFileEntries { get; set; } = 1000;
}
