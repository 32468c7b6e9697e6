using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Persistence.Storage;

/// <summary>
/// Provides operations on <see cref="IStorageProvider"/>.
/// </summary>
[ExceptionContractVerification]
[ExceptionContractAnnotation]
[ComVisible(false)]
public static class IStorageProviderExtension
{
	/// <summary>
	/// Gets the default directory.
	/// </summary>
	/// <param name="storageProvider">
	/// Storage provider.
	/// </param>
	/// <returns>
	/// Directory.
	/// </returns>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public static IDirectory2 GetDirectory([NotNull] this IStorageProvider storageProvider)
	{
		// PassThroughNonNull checks the argument and hands it back, so null fails here with
		// ArgumentNullException.
		storageProvider = Always.PassThroughNonNull(storageProvider);

		return storageProvider.GetDirectory(StorageScope.Default);
	}

	/// <inheritdoc cref="GetNormalizedFileLastModified(BriviNex.BaseLib.Persistence.Storage.IStorageProvider,string)" />
	[Obsolete("For most purposes and more consistent behavior, use GetNormalizedFileLastModified instead.")]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(DirectoryNotFoundException))]
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public static DateTimeOffset GetFileLastModified([NotNull] this IStorageProvider storageProvider, [NotNull] string fileName)
	{
		// The directory is always the default scope; other scopes cannot be queried through this
		// method.
		Always.RequiresNotNull(storageProvider);
		Always.RequiresNotNull(fileName);

		IFileInfo2 fileInfo = storageProvider.GetDirectory().GetFileInfo2(fileName);
		// Refresh is called so the timestamp reflects the file system now, not any cached value.
		try
		{
			fileInfo.Refresh();
		}
		catch (ArgumentException exception)
		{
			// An ArgumentException from Refresh, for example from a bad file name, is turned into
			// an IOException with an error id, so callers handle one I/O type.
			throw new IOException("Could not refresh the file info.", exception).SetErrorId("BriviNex.{BB5100D2}");
		}
		catch (DirectoryNotFoundException)
		{
			// A missing directory counts as "never modified" and gives MinValue instead of an
			// exception; a missing file is not caught here.
			return DateTimeOffset.MinValue;
		}
		return fileInfo.LastModified;
	}

	/// <summary>
	/// Obtains the last modified date of a file, normalized for most purposes.
	/// </summary>
	/// <param name="storageProvider">
	/// Storage provider.
	/// </param>
	/// <param name="fileName">
	/// File name.
	/// </param>
	/// <returns>
	/// <see cref="DateTimeOffset"/> value specifying the date and time when the given file was last modified.
	/// UTC is used as base because of underlying file system implementation and to offer consistent behavior.
	/// If the last modified date is not later than 1601-01-02 (UTC), then
	/// <see cref="DateTimeOffset.MinValue"/> is returned, since such date is not normally useful.
		/// </returns>
	/// <remarks>
	/// 1601-01-02 (UTC) is chosen as a threshold because the <see cref="FileInfo.LastWriteTime"/> specification uses
	/// the following statement to mark an error condition:
	/// "Values are translated from local time to file time. If the date is not valid in the
	/// Gregorian calendar or the UTC date is not in the range 1/2/1601 12:00:00 AM through
	/// 1/1/3000 11:59:59 PM, LastWriteTime is set to 12:00 midnight, January 1, 1601 A.D."
	/// </remarks>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(DirectoryNotFoundException))]
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public static DateTimeOffset GetNormalizedFileLastModified([NotNull] this IStorageProvider storageProvider,
		[NotNull] string fileName)
	{
		Always.RequiresNotNull(storageProvider);
		Always.RequiresNotNull(fileName);

		DateTimeOffset lastModified = storageProvider.GetFileLastModified(fileName);

		// Values on or before MinimumFileTime count as the file-time error marker; for example a
		// raw value of 1601-01-01 becomes DateTimeOffset.MinValue.
		if (lastModified <= DateTimeOffsetUtilities.MinimumFileTime)
		{
			lastModified = DateTimeOffset.MinValue;
		}

		return lastModified;
	}

	/// <summary>
	/// Gets the default writable directory.
	/// </summary>
	/// <param name="storageProvider">
	/// Storage provider.
	/// </param>
	/// <returns>
	/// Writable directory.
	/// </returns>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public static IWritableDirectory GetWritableDirectory([NotNull] this IStorageProvider storageProvider)
	{
		// Always uses StorageScope.Default.
		storageProvider = Always.PassThroughNonNull(storageProvider);

		return storageProvider.GetWritableDirectory(StorageScope.Default);
	}

	/// <summary>
	/// Gets the default writable directory, or <b>null</b> if unsuccessful.
	/// </summary>
	/// <param name="storageProvider">
	/// Storage provider.
	/// </param>
	/// <returns>
	/// Writable directory, or <b>null</b> is unsuccessful.
	/// </returns>
	[CanBeNull]
	[Throws(typeof(ArgumentNullException))]
	public static IWritableDirectory? SafeGetWritableDirectory([NotNull] this IStorageProvider storageProvider)
	{
		storageProvider = Always.PassThroughNonNull(storageProvider);

		// Only the I/O, support and permission failures become null; ArgumentException and others
		// still propagate.
		try
		{
			return storageProvider.GetWritableDirectory();
		}
		catch (IOException)
		{
			return null;
		}
		catch (NotSupportedException)
		{
			return null;
		}
		catch (SecurityException)
		{
			return null;
		}
		catch (UnauthorizedAccessException)
		{
			return null;
		}
	}

	/// <summary>
	/// Opens an .ini file from the default storage provider for reading.
	/// </summary>
	/// <param name="storageProvider">
	/// Storage provider.
	/// </param>
	/// <param name="fileName">
	/// File name.
	/// </param>
	/// <returns>
	/// .ini file.
	/// </returns>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(DirectoryNotFoundException))]
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(OutOfMemoryException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public static IIniFile2 OpenIniFileForRead([NotNull] this IStorageProvider storageProvider, [NotNull] string fileName)
	{
		Always.RequiresNotNull(storageProvider);
		Always.RequiresNotNull(fileName);

		// The stream is handed to the ini file; the caller disposes the returned object, not this
		// method.
		Stream stream = storageProvider.GetDirectory().GetFileInfo2(fileName).CreateReadStream();
		return IniFile.CreateForRead(stream);
	}

	/// <summary>
	/// Opens an .ini file from the default writable storage provider for reading and writing.
	/// </summary>
	/// <param name="storageProvider">
	/// Storage provider.
	/// </param>
	/// <param name="fileName">
	/// File name.
	/// </param>
	/// <returns>
	/// .ini file.
	/// </returns>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(DirectoryNotFoundException))]
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(OutOfMemoryException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public static IIniFile2 OpenIniFileForReadWrite([NotNull] this IStorageProvider storageProvider, [NotNull] string fileName)
	{
		Always.RequiresNotNull(storageProvider);
		Always.RequiresNotNull(fileName);

		// Passing null means no initial content is written, even when the file does not exist.
		return storageProvider.OpenIniFileForReadWrite(fileName, null);
	}

	/// <summary>
	/// Opens an .ini file from the default writable storage provider for reading and writing.
	/// </summary>
	/// <param name="storageProvider">
	/// Storage provider.
	/// </param>
	/// <param name="fileName">
	/// File name.
	/// </param>
	/// <param name="getInitialContentStreamFunction">
	/// A function that when invoked returns a stream of an initial content for the given file.
	/// The function is only invoked when the file does not exist.
	/// </param>
	/// <returns>
	/// .ini file.
	/// </returns>
	[NotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(DirectoryNotFoundException))]
	[Throws(typeof(FileNotFoundException))]
	[Throws(typeof(IOException))]
	[Throws(typeof(NotSupportedException))]
	[Throws(typeof(OutOfMemoryException))]
	[Throws(typeof(PathTooLongException))]
	[Throws(typeof(SecurityException))]
	[Throws(typeof(UnauthorizedAccessException))]
	public static IIniFile2 OpenIniFileForReadWrite([NotNull] this IStorageProvider storageProvider, [NotNull] string fileName,
		[CanBeNull] Func<Stream>? getInitialContentStreamFunction)
	{
		Always.RequiresNotNull(storageProvider);
		Always.RequiresNotNull(fileName);

		// Prepare the file
		IWritableFileInfo fileInfo = storageProvider.GetWritableDirectory().GetWritableFileInfo(fileName);
		// Existence is checked before the write stream is opened, because OpenOrCreate would
		// create the file and hide that it was new.
		Stream? initialContentStream = getInitialContentStreamFunction is not null && !fileInfo.Exists
			? getInitialContentStreamFunction.Invoke()
			: null;
		// OpenOrCreate keeps existing content; an existing file is never truncated.
		Stream contentStream = fileInfo.CreateWriteStream(FileMode.OpenOrCreate, FileAccess.ReadWrite);
		// Copy the initial content contentStream to the target contentStream
		if (initialContentStream is not null)
		{
			// The seek back to the start is needed so the ini file reads the just-copied content
			// instead of starting at its end.
			initialContentStream.CopyTo(contentStream);
			// The initial-content stream is not disposed here; the function that returned it must
			// handle that.
			contentStream.Seek(0L, SeekOrigin.Begin);
		}

		return IniFile.CreateForReadWrite(contentStream);
	}

	/// <summary>
	/// Creates a storage provider which uses a sub-tree of an existing storage provider.
	/// </summary>
	/// <param name="storageProvider">
	/// Storage provider.
	/// </param>
	/// <param name="key">
	/// Key pointing to the root of the sub-tree.
	/// </param>
	/// <returns>
	/// Sub-storage provider.
	/// </returns>
	[NotNull]
	[Throws(typeof(ArgumentException))]
	[Throws(typeof(ArgumentNullException))]
	public static IStorageProvider SubStorage([NotNull] this IStorageProvider storageProvider, [NotNull] string key)
	{
		Always.RequiresNotNull(storageProvider);
		Always.RequiresNotNull(key);
		// An empty key would address the parent directory itself, so it is rejected along with
		// null.
		Always.Requires(!string.IsNullOrEmpty(key), nameof(key));

		return new SubStorageProvider(storageProvider, key);
	}
}
