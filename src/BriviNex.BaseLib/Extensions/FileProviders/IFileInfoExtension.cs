using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Implementation;
using BriviNex.BaseLib.IO.Extensions;

namespace BriviNex.BaseLib.Extensions.FileProviders;

/// <summary>
/// Defines methods to work with <see cref="IFileInfo"/> objects.
/// </summary>
[ComVisible(false)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
public static class IFileInfoExtension
{
    /// <summary>
    /// Default buffer size used in <see cref="CopyToWritableFileInfo(Microsoft.Extensions.FileProviders.IFileInfo,IWritableFileInfo)"/>.
    /// </summary>
    public const int DefaultCopyBufferSize = 81920;

    /// <summary>
    /// Copies this file to a <see cref="IWritableFileInfo"/> object.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <param name="destinationWritableFileInfo">The object to which the file's contents is copied (target of the copy).</param>
    /// <returns>
    /// The number of bytes copied.
    /// </returns>
    /// <remarks>
    /// <para>
    /// If the file is truncated while copying, the actual number of bytes copied will be returned, which is
    /// possibly less than the original file length at the beginning of the copy operation.
    /// This method copies just the file contents; no attributes or data streams are currently copied.
    /// </para>
    /// </remarks>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(DirectoryNotFoundException))]
    [ThrowsAttribute(typeof(FileNotFoundException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(PathTooLongException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    public static long CopyToWritableFileInfo([NotNull] this IFileInfo fileInfo,
        [NotNull] IWritableFileInfo destinationWritableFileInfo)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));
        // The default 81920-byte buffer stays just under the 85000-byte threshold at which .NET
        // places arrays on the large object heap.
        Always.RequiresNotNull(destinationWritableFileInfo, nameof(destinationWritableFileInfo));

        // Delegate
        return fileInfo.CopyToWritableFileInfo(destinationWritableFileInfo, DefaultCopyBufferSize);
    }

    /// <summary>
    /// Copies this file to a <see cref="IWritableFileInfo"/> object.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <param name="destinationWritableFileInfo">The object to which the file's contents is copied (target of the copy).</param>
    /// <param name="copyBufferSize">The buffer size.</param>
    /// <returns>
    /// The number of bytes copied.
    /// </returns>
    /// <remarks>
    /// <para>
    /// If the file is truncated while copying, the actual number of bytes copied will be returned, which is
    /// possibly less than the original file length at the beginning of the copy operation.
    /// This method copies just the file contents; no attributes or data streams are currently copied.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="copyBufferSize"/> is not positive.</exception>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ArgumentOutOfRangeException))]
    [ThrowsAttribute(typeof(DirectoryNotFoundException))]
    [ThrowsAttribute(typeof(FileNotFoundException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(PathTooLongException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    public static long CopyToWritableFileInfo([NotNull] this IFileInfo fileInfo,
        [NotNull] IWritableFileInfo destinationWritableFileInfo, [ValueLimits(1, Int32.MaxValue)] int copyBufferSize)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));
        // Both arguments are checked before either stream is created, so a null destination cannot
        // leave the source stream open.
        Always.RequiresNotNull(destinationWritableFileInfo, nameof(destinationWritableFileInfo));
        // Zero or negative sizes are rejected before any stream is opened, so a bad argument never
        // leaves a truncated or empty destination file behind. The upper bound is Int32.MaxValue,
        // which is enforced by the parameter type itself.
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        // Delegate, and return what it returns
        using (var sourceStream = fileInfo.CreateReadStream())
        using (var destinationStream = destinationWritableFileInfo.CreateWriteStream(FileMode.Create, FileAccess.Write))
        {
            // Opening the source before the destination means a missing or unreadable source
            // throws before FileMode.Create can truncate an existing target. The byte count comes
            // from what was actually read and written, not from the source's Length, so a file
            // that shrinks mid-copy returns the smaller count. Both streams are disposed in
            // reverse order of creation, so the destination is flushed and closed even if the copy
            // throws partway through.
            return sourceStream.CopyTo2(destinationStream, copyBufferSize);
        }
    }

    /// <summary>
    /// Creates a <see cref="StreamReader"/> to read the content of this file, using the default
    /// character encoding.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <returns>
    /// The <c>StreamReader</c> object.
    /// </returns>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    [NotNull]
    public static StreamReader CreateStreamReader([NotNull] this IFileInfo fileInfo)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));

        // Delegate, and return what it returns
        return new StreamReader(fileInfo.CreateReadStream());
    }

    /// <summary>
    /// Creates a <see cref="StreamReader"/> to read the content of this file, using the specified
    /// character encoding.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <param name="encoding">The character encoding to use.</param>
    /// <returns>
    /// The <c>StreamReader</c> object.
    /// </returns>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    [NotNull]
    public static StreamReader CreateStreamReader([NotNull] this IFileInfo fileInfo, [NotNull] Encoding encoding)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));
        // The reader is returned undisposed and owns the read stream, so the caller must dispose
        // the reader to release the file. If StreamReader construction throws after
        // CreateReadStream succeeds, the stream is not disposed by this method.
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Delegate, and return what it returns
        return new StreamReader(fileInfo.CreateReadStream(), encoding);
    }

    /// <summary>
    /// Opens a file, reads bytes contained in the file, and closes the file.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <returns>
    /// An array of bytes containing the file data.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method opens and closes the file automatically.
    /// </para>
    /// </remarks>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(FileNotFoundException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    [NotNull]
    public static byte[] ReadAllBytes([NotNull] this IFileInfo fileInfo)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));

        // Delegate
        return fileInfo.ReadAllBytes(DefaultCopyBufferSize);
    }

    /// <summary>
    /// Opens a file, reads bytes contained in the file, and closes the file.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <param name="bufferSize">The buffer size.</param>
    /// <returns>
    /// An array of bytes containing the file data.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method opens and closes the file automatically.
    /// </para>
    /// </remarks>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="bufferSize"/> is not positive.</exception>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ArgumentOutOfRangeException))]
    [ThrowsAttribute(typeof(FileNotFoundException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    [NotNull]
    public static byte[] ReadAllBytes([NotNull] this IFileInfo fileInfo, [ValueLimits(1, Int32.MaxValue)] int bufferSize)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));
        // A zero or negative size is rejected before CreateReadStream is called, so no file handle
        // is opened for a call that is bound to fail.
        Always.Requires<ArgumentOutOfRangeException>(bufferSize > 0, nameof(bufferSize));

        // Delegate, and return what it returns
        using (var stream = fileInfo.CreateReadStream())
        {
            // The stream is disposed when this returns, so the returned array must not depend on
            // the stream staying open. The buffer size only sets the read chunk size, not an upper
            // limit on the file length. A zero-length file yields an empty array, never null, as
            // the NotNull contract promises.
            return stream.ReadToArrayOfBytes(bufferSize);
        }
    }

    /// <summary>
    /// Opens a file, reads a string contained in the file using UTF-8 encoding, and closes the file.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <returns>
    /// A string containing the contents of the file.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method opens and closes the file automatically.
    /// </para>
    /// </remarks>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(FileNotFoundException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    [NotNull]
    public static string ReadAllText([NotNull] this IFileInfo fileInfo)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));

        // Delegate, and return what it returns
        return fileInfo.ReadAllText(Encoding.UTF8);
    }

    /// <summary>
    /// Opens a file, reads a string contained in the file using the specified encoding, and closes the file.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <param name="encoding">The character encoding.</param>
    /// <returns>
    /// A string containing the contents of the file.
    /// </returns>
    /// <remarks>
    /// <para>
    /// This method opens and closes the file automatically.
    /// </para>
    /// </remarks>
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(FileNotFoundException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    [NotNull]
    public static string ReadAllText([NotNull] this IFileInfo fileInfo, [NotNull] Encoding encoding)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));
        // The encoding is validated before the file is read, so a null encoding never causes a
        // full read whose result is then thrown away.
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Delegate, and return what it returns
        var content = fileInfo.ReadAllBytes();
        // The whole file is held in memory twice here, once as bytes and once as the decoded
        // string. With the UTF-8 overload, a file of 10 MB of ASCII text briefly needs about 10 MB
        // for the array plus about 20 MB for the string's UTF-16 characters. GetString decodes
        // bytes as given, so a leading byte-order mark is not stripped and ends up as the first
        // character of the result.
        return encoding.GetString(content);
    }

    /// <summary>
    /// Copies this file to an operating system file.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <param name="destinationOSFilePath">The full operating system path of the destination file.
    /// If a file with the same name already exists, it is overwritten.</param>
    /// <returns>
    /// The number of bytes copied.
    /// </returns>
    /// <remarks>
    /// <para>
    /// If the file is truncated while copying, the actual number of bytes copied will be returned, which is
    /// possibly less than the original file length at the beginning of the copy operation.
    /// This method copies just the file contents; no attributes or data streams are currently copied.
    /// </para>
    /// <note type="security">
    /// Care should be taken when the destination operating system path can potentially originate from user input:
    /// If it ends with "\..", which allows going "up" the directory tree, or with the name of another file in the same directory,
    /// any of the existing files could be overwritten.
    /// </note>
    /// </remarks>
    [ThrowsAttribute(typeof(ArgumentException))]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(DirectoryNotFoundException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(PathTooLongException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    public static long SaveToOSFile([NotNull] this IFileInfo fileInfo,
        [NotNull] string destinationOSFilePath)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));
        // No path syntax checks happen at this level; the remaining rules, such as empty or
        // malformed paths, surface as the ArgumentException and path-related exceptions declared
        // above from the deeper calls.
        Always.RequiresNotNull(destinationOSFilePath, nameof(destinationOSFilePath));

        // Delegate, and return what it returns
        return fileInfo.SaveToOSFile(destinationOSFilePath, DefaultCopyBufferSize);
    }

    /// <summary>
    /// Copies this file to a new operating system file, overwriting any file of the destination file name that exists.
    /// </summary>
    /// <param name="fileInfo">The file information object.</param>
    /// <param name="destinationOSFilePath">The full operating system path of the destination file.</param>
    /// <param name="copyBufferSize">The buffer size.</param>
    /// <returns>
    /// The number of bytes copied.
    /// </returns>
    /// <remarks>
    /// <para>
    /// If the file is truncated while copying, the actual number of bytes copied will be returned, which is
    /// possibly less than the original file length at the beginning of the copy operation.
    /// This method copies just the file contents; no attributes or data streams are currently copied.
    /// </para>
    /// <note type="security">
    /// Care should be taken when the destination operating system path can potentially originate from user input:
    /// If it ends with "\..", which allows going "up" the directory tree, or with the name of another file in the same directory,
    /// any of the existing files could be overwritten.
    /// </note>
    /// </remarks>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="copyBufferSize"/> is not positive.</exception>
    [ThrowsAttribute(typeof(ArgumentException))]
    [ThrowsAttribute(typeof(ArgumentNullException))]
    [ThrowsAttribute(typeof(ArgumentOutOfRangeException))]
    [ThrowsAttribute(typeof(DirectoryNotFoundException))]
    [ThrowsAttribute(typeof(IOException))]
    [ThrowsAttribute(typeof(NotSupportedException))]
    [ThrowsAttribute(typeof(PathTooLongException))]
    [ThrowsAttribute(typeof(SecurityException))]
    [ThrowsAttribute(typeof(UnauthorizedAccessException))]
    public static long SaveToOSFile([NotNull] this IFileInfo fileInfo,
        [NotNull] string destinationOSFilePath, [ValueLimits(1, Int32.MaxValue)] int copyBufferSize)
    {
        // Validate arguments
        Always.RequiresNotNull(fileInfo, nameof(fileInfo));
        // A null path is reported against this parameter's name rather than from inside the
        // PhysicalWritableFileInfo constructor, which keeps the error message tied to the public
        // argument.
        Always.RequiresNotNull(destinationOSFilePath, nameof(destinationOSFilePath));
        // This check runs before a PhysicalWritableFileInfo is constructed, so an invalid buffer
        // size fails without touching the target path on disk.
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        // Delegate, and return what it returns
        return fileInfo.CopyToWritableFileInfo(new PhysicalWritableFileInfo(destinationOSFilePath), copyBufferSize);
    }
}
