using BriviNex.BaseLib.Extensions.FileProviders;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Persistence.Storage;

/// <summary>
/// Storage provider implemented using a directory.
/// </summary>
[Designable(false)]
[ComVisible(false)]
[ExceptionContractVerification]
[ExceptionContractAnnotation]
public class DirectoryStorageProvider : Object2, IStorageProvider
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IDirectory2 _directory;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly IWritableDirectory _writableDirectory;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="directory">
	/// Directory.
	/// </param>
	/// <param name="writableDirectory">
	/// Writable directory.
	/// </param>
	[Throws(typeof(ArgumentNullException))]
	public DirectoryStorageProvider([NotNull] IDirectory2 directory, [NotNull] IWritableDirectory writableDirectory)
	{
		// Both directories are required; read and write access may point at different places.
		Always.RequiresNotNull(directory);
		Always.RequiresNotNull(writableDirectory);

		// Every scope gets the same pair, since the scope argument is ignored below.
		_directory = directory;
		_writableDirectory = writableDirectory;
	}

	/// <summary>
	/// Only the read directory appears in the text, not the writable one.
	/// </summary>
	[ThrowsNothing]
	public override string ToString() => $"Directory: {_directory}";

	#region IStorageProvider Members

	/// <summary>
	/// Gets the directory for read access.
	/// </summary>
	/// <param name="storageScope">
	/// Scope of the storage.
	/// </param>
	/// <returns>
	/// Directory.
	/// </returns>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public IDirectory2 GetDirectory(StorageScope storageScope) => _directory;

	/// <summary>
	/// The same instance is returned for every StorageScope value.
	/// </summary>
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public IWritableDirectory GetWritableDirectory(StorageScope storageScope) => _writableDirectory;

	#endregion
}
