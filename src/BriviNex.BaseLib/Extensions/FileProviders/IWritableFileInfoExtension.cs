using System;
using System.IO;
using System.Security;
using System.Text;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Extensions;
namespace BriviNex.BaseLib.Extensions.FileProviders;

/// <summary>
/// Container for extension methods for interfaces derived from <see cref="IWritableFileInfo"/>.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
#region Contracts

[ExceptionContractVerification(true), ExceptionContractAnnotation(true)]

#endregion
public static class IWritableFileInfoExtension
{
    /// <summary>
    /// Copies an existing file to a new file, without overwriting.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
    /// <param name="destinationFilePathAndName">
    /// The name of the file to copy to.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <remarks>
    /// This is similar to the <c>File.Copy</c> method
    /// in the <c>System.IO</c> namespace.
    /// Existing file with same name in destination folder is not overwritten.
    /// </remarks>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException))]

    #endregion
    public static void CopyTo([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string destinationFilePathAndName)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // False keeps an existing destination file untouched, which gives the no-overwrite
        // behaviour stated in the remarks.
        Always.RequiresNotNull(destinationFilePathAndName, nameof(destinationFilePathAndName));

        // Next layer
        writableFileInfo.CopyTo(destinationFilePathAndName, false);
    }

    /// <summary>
    /// Opens a file for writing, creating it or appending it as needed, with UTF-8 encoding.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
    /// <returns>
    /// StreamWriter object. Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    [NotNull]
    public static StreamWriter CreateAppendStreamWriter([NotNull] this IWritableFileInfo writableFileInfo)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));

        // Next layer
        var result = CreateStreamWriter(writableFileInfo, true);

        // Return result
        return result;
    }

    /// <summary>
    /// Opens a file for writing, creating it or appending it as needed.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
    /// <param name="encoding">
    /// The character encoding to use.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <returns>
    /// StreamWriter object. Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    [NotNull]
    public static StreamWriter CreateAppendStreamWriter([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] Encoding encoding)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Checked here so a null encoding fails before the append stream is opened.
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Next layer
        var result = CreateStreamWriter(writableFileInfo, true, encoding);

        // Return result
        return result;
    }

    /// <summary>
    /// Opens a file for writing, with UTF-8 encoding, creating it if it does not exist, and overwriting
    /// it if it does.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
    /// <returns>
    /// StreamWriter object. Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    [NotNull]
    public static StreamWriter CreateStreamWriter([NotNull] this IWritableFileInfo writableFileInfo)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));

        // Next layer
        var result = CreateStreamWriter(writableFileInfo, false);

        // Return result
        return result;
    }

    /// <summary>
    /// Opens a file for writing, with UTF-8 encoding, depending on setting.
    /// If the file does not exist, it is always created.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="append">
    /// <c>True</c> to open as existing (with append), <c>False</c> to create a new file.
    /// </param>
    /// <returns>
    /// The text writer object.
    /// Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    [NotNull]
    public static StreamWriter CreateStreamWriter([NotNull] this IWritableFileInfo writableFileInfo, bool append)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));

        // Next layer
        var result = CreateStreamWriter(writableFileInfo, append ? FileMode.Append : FileMode.Create);

        // Return result
        return result;
    }

    /// <summary>
    /// Opens a file for writing, with the supplied encoding, depending on setting.
    /// If the file does not exist, it is always created.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="append">
    /// <c>True</c> to open as existing (with append), <c>False</c> to create a new file.
    /// </param>
    /// <param name="encoding">
    /// The character encoding to use.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <returns>
    /// The text writer object.
    /// Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    [NotNull]
    public static StreamWriter CreateStreamWriter([NotNull] this IWritableFileInfo writableFileInfo, bool append,
        [NotNull] Encoding encoding)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // append maps true to FileMode.Append, which keeps existing content and writes at the end.
        // false maps to FileMode.Create, which removes existing content. Both create a missing
        // file.
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Next layer
        var result = CreateStreamWriter(writableFileInfo, append ? FileMode.Append : FileMode.Create, encoding);

        // Return result
        return result;
    }

    /// <summary>
    /// Opens a file for writing, with the supplied encoding, creating it if it does not exist, and
    /// overwriting it if it does.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
    /// <param name="encoding">
    /// The character encoding to use.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <returns>
    /// StreamWriter object. Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    [NotNull]
    public static StreamWriter CreateStreamWriter([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] Encoding encoding)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // There is no append choice in this overload: FileMode.Create always empties an existing
        // file.
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Next layer
        var result = CreateStreamWriter(writableFileInfo, FileMode.Create, encoding);

        // Return result
        return result;
    }

    /// <summary>
    /// Opens a file for writing, with UTF-8 encoding, and depending on the mode value.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="fileMode">
    /// A <see cref="System.IO.FileMode"/> value that specifies whether a file is
    /// created if one does not exist,
    /// and determines whether the contents of existing files are
    /// retained or overwritten.
    /// </param>
    /// <returns>
    /// The text writer object.
    /// Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    [NotNull]
    public static StreamWriter CreateStreamWriter([NotNull] this IWritableFileInfo writableFileInfo, FileMode fileMode)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));

        // Next layer
        var result = new StreamWriter(writableFileInfo.CreateWriteStream(fileMode, FileAccess.Write));

        // Return result
        return result;
    }

    /// <summary>
    /// Opens a file for writing, with the supplied encoding, and depending on the mode value.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="fileMode">
    /// A <see cref="System.IO.FileMode"/> value that specifies whether a file is
    /// created if one does not exist,
    /// and determines whether the contents of existing files are
    /// retained or overwritten.
    /// </param>
    /// <param name="encoding">
    /// The character encoding to use.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <returns>
    /// The text writer object.
    /// Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    [NotNull]
    public static StreamWriter CreateStreamWriter([NotNull] this IWritableFileInfo writableFileInfo, FileMode fileMode,
        [NotNull] Encoding encoding)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Checked before CreateWriteStream, because once the stream is open with FileMode.Create
        // the file is already emptied. A null encoding caught after that point would leave a
        // truncated file and an open stream behind. StreamWriter writes the encoding's preamble,
        // if it has one, when it starts at the beginning of the stream. The overload without an
        // encoding uses StreamWriter's default UTF-8, which writes no byte-order mark.
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Next layer
        var result = new StreamWriter(writableFileInfo.CreateWriteStream(fileMode, FileAccess.Write), encoding);

        // Return result
        return result;
    }

    /// <summary>
    /// Opens a file for reading and writing.
    /// If the file does not exist, it is created.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <returns>
    /// The stream object.
    /// Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// A file-access error occurred; for example, the caller does not have the required permission, or
    /// the file is an invalid format.
    /// </exception>
    /// <exception cref="System.IO.DirectoryNotFoundException"> File path cannot be found. </exception>
    /// <exception cref="System.IO.FileNotFoundException"> File cannot be found. </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.IO.PathTooLongException"> Path is too long. </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException)), Throws(typeof(DirectoryNotFoundException)), Throws(typeof(FileNotFoundException)),
     Throws(typeof(PathTooLongException))]
    #endregion
    [NotNull]
    public static Stream CreateWriteStream([NotNull] this IWritableFileInfo writableFileInfo)
    {
        // Check preconditions
        Always.PassThroughNonNull(writableFileInfo, nameof(writableFileInfo));

        // Next layer
        return writableFileInfo.CreateWriteStream(FileMode.Create, FileAccess.ReadWrite);
    }

    /// <summary>
    /// Opens a file for reading and writing, as specified by the mode parameter.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="fileMode">
    /// A <see cref="System.IO.FileMode"/> value that specifies whether a file is
    /// created if one does not exist,
    /// and determines whether the contents of existing files are
    /// retained or overwritten.
    /// </param>
    /// <returns>
    /// The stream object.
    /// Never a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// A file-access error occurred; for example, the caller does not have the required permission, or
    /// the file is an invalid format.
    /// </exception>
    /// <exception cref="System.IO.DirectoryNotFoundException"> File path cannot be found. </exception>
    /// <exception cref="System.IO.FileNotFoundException"> File cannot be found. </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.IO.PathTooLongException"> Path is too long. </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException)), Throws(typeof(DirectoryNotFoundException)), Throws(typeof(FileNotFoundException)),
     Throws(typeof(PathTooLongException))]
    #endregion
    [NotNull]
    public static Stream CreateWriteStream([NotNull] this IWritableFileInfo writableFileInfo, FileMode fileMode)
    {
        // Check preconditions
        Always.PassThroughNonNull(writableFileInfo, nameof(writableFileInfo));

        // Next layer
        return writableFileInfo.CreateWriteStream(fileMode, FileAccess.ReadWrite);
    }

    /// <summary>
    /// Deletes the file defined by this
    /// <see cref="IWritableFileInfo"/>
    /// object (it contains a path).
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="mustExist">
    /// A value indicating whether or not an exception
    /// is thrown if the file (or the path) does not exist.
    /// </param>
    /// <remarks>
    /// <para>If the parameter is set to <c>True</c>, an exception is thrown if the file does not exist.
    /// If it is set to <c>False</c>, no exception is thrown and the method terminates in a standard way.</para>
    /// <para>To check for existence of the file, use the <see cref="IFileInfo.Exists"/>.</para>
    /// </remarks>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.IO.FileNotFoundException">
    /// Fired when the <see cref="IWritableFileInfo"/> does not refer to an existing file.
    /// </exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// File name contains invalid characters.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException)), Throws(typeof(FileNotFoundException))]
    #endregion
    public static void Delete([NotNull] this IWritableFileInfo writableFileInfo, bool mustExist)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));

        // Body
        if (mustExist)
        {
            // Goes through DeleteExisting, which throws FileNotFoundException when the file does
            // not exist.
            writableFileInfo.DeleteExisting();
        }
        else
        {
            // No existence check here. How a missing file is handled is left entirely to the
            // provider's Delete.
            writableFileInfo.Delete();
        }
    }

    /// <summary>
    /// Deletes an existing file.
    /// </summary>
    /// <remarks>
    /// <para>If the file does not exist, an exception is thrown.</para>
    /// <para>To check for existence of the file, use the <see cref="IFileInfo.Exists"/>.</para>
    /// </remarks>
    /// <exception cref="System.IO.FileNotFoundException">
    /// Fired when the <see cref="IWritableFileInfo"/> does not refer to an existing file.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException)), Throws(typeof(FileNotFoundException))]
    #endregion
    public static void DeleteExisting([NotNull] this IWritableFileInfo writableFileInfo)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));

        // Body
        if (!writableFileInfo.Exists)
            throw new FileNotFoundException
                ($"Cannot delete a file that does not exist: {writableFileInfo}.").SetErrorId("BriviNex.{AE7EA3A7}");
        // Existence is checked first so that a missing file gives a FileNotFoundException carrying
        // the error id. Otherwise the result would be whatever the provider's Delete does for a
        // missing file. The check and the delete are two separate calls, so the check only
        // reflects the file at the moment Exists is read.
        writableFileInfo.Delete();
    }

    /// <summary>
    /// Opens the defined file for loading (overwriting), copies all the bytes
    /// from the file in the local system into the destination file,
    /// and then closes both files.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="sourceOSFilePath">
    /// The source file.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <returns>
    /// The size in bytes or <c>-1</c>, if the count of bytes could not be determined.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <remarks>
    /// The <paramref name="sourceOSFilePath"/> is a simple file path: it is not Binder path, URL, URN or anything else.
    /// </remarks>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    public static long LoadFromOSFile([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string sourceOSFilePath)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // 81920 bytes is 80 × 1024, which stays below the 85,000-byte size at which the runtime
        // puts arrays on the large object heap. For example, a 1 MiB source (1,048,576 bytes) is
        // copied in 13 reads: 12 full buffers of 81920 and one of 65,536 bytes.
        Always.RequiresNotNull(sourceOSFilePath, nameof(sourceOSFilePath));

        // Next layer
        return LoadFromOSFile(writableFileInfo, sourceOSFilePath, 81920);
    }

    /// <summary>
    /// Opens the defined file for saving, copies all the bytes
    /// from the file in the local system into the destination file,
    /// and then closes both files.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="sourceOSFilePath">
    /// The source file.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="copyBufferSize">
    /// The size, in bytes, of the buffer for copying. This must be positive.
    /// </param>
    /// <returns>
    /// The size in bytes or <c>-1</c>, if the count of bytes could not be determined.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// The <paramref name="copyBufferSize"/> is not positive.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <remarks>
    /// <para>Before copying the file, any existing content in the destination file is removed.</para>
    /// <para>The <paramref name="sourceOSFilePath"/> is a simple file path: it is not Binder path, URL, URN or anything else.</para>
    /// </remarks>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentOutOfRangeException))]

    #endregion
    public static long LoadFromOSFile([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string sourceOSFilePath, [ValueLimits(1, int.MaxValue)] int copyBufferSize)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Checked before the source FileStream is opened, so a null path never reaches the file
        // system.
        Always.RequiresNotNull(sourceOSFilePath, nameof(sourceOSFilePath));
        // This mirrors the ValueLimits(1, int.MaxValue) annotation. Zero or a negative size is
        // rejected with ArgumentOutOfRangeException before either file is opened.
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        // Body
        using (Stream sourceStream = new FileStream(sourceOSFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            // Opened after the source, so a missing or locked source file throws before the
            // destination is created or truncated. FileMode.Create empties an existing
            // destination, which is what removes the old content before copying.
            using (Stream destinationStream = writableFileInfo.CreateWriteStream(FileMode.Create, FileAccess.Write))
            {
                // Returning inside both using blocks still disposes the destination first and then
                // the source, on success or on a throw. The count from CopyTo2 is passed straight
                // through, including the documented -1 for an unknown size.
                return sourceStream.CopyTo2(destinationStream, copyBufferSize);
            }
        }
    }

    /// <summary>
    /// Copies an existing file or directory to a new file or directory, removing the original at same time.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.</param>
    /// <param name="destinationFilePathAndName">
    /// The name of the file to move to, including complete path.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <remarks>
    /// <para>This is similar to the <c>File.Move</c> method
    /// in the <c>System.IO</c> namespace.</para>
    /// <para>If existing file with same name is found in destination folder, the method fails with an exception.
    /// In such a case, you may want to use the <see cref="Replace(IWritableFileInfo, string)"/> extension method instead.</para>
    /// </remarks>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException))]

    #endregion
    public static void MoveTo([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string destinationFilePathAndName)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // False means an existing destination is not replaced, so the move fails instead. This is
        // what separates it from Replace, which passes true.
        Always.RequiresNotNull(destinationFilePathAndName, nameof(destinationFilePathAndName));

        // Next layer
        writableFileInfo.MoveTo(destinationFilePathAndName, false);
    }

    /// <summary>
    /// Copies, in binary form, the source file system entry
    /// to the destination file or directory, and then
    /// removes the source entry.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The source <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="destinationWritableFileInfo">
    /// The destination file or directory.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <returns>
    /// The size in bytes or <c>-1</c>, if the count of bytes could not be determined
    /// (in such a case, the move succeeds, but the returned value is <c>-1</c>).
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <remarks>
    /// <para>Unlike the <see cref="MoveTo(IWritableFileInfo, string)"/> method,
    /// this method works even if the destination file is not on
    /// the same file system volume as the source.</para>
    /// </remarks>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException)), Throws(typeof(DirectoryNotFoundException)), Throws(typeof(FileNotFoundException)),
     Throws(typeof(PathTooLongException))]

    #endregion
    public static long MoveToWritableFileInfo([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] IWritableFileInfo destinationWritableFileInfo)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Uses the same 81920-byte default as LoadFromOSFile. The three-argument overload repeats
        // the null checks and also rejects a non-positive size.
        Always.RequiresNotNull(destinationWritableFileInfo, nameof(destinationWritableFileInfo));

        // Next layer
        return writableFileInfo.MoveToWritableFileInfo(destinationWritableFileInfo, 81920);
    }

    /// <summary>
    /// Copies, in binary form, the source file system entry
    /// to the destination file or directory, and then
    /// removes the source entry.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The source <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="destinationWritableFileInfo">
    /// The destination file or directory.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="copyBufferSize">
    /// The size, in bytes, of the buffer for copying. This must be positive.
    /// </param>
    /// <returns>
    /// The size in bytes or <c>-1</c>, if the count of bytes could not be determined
    /// (in such a case, the move succeeds, but the returned value is <c>-1</c>).
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.ArgumentOutOfRangeException">
    /// The <paramref name="copyBufferSize"/> is not positive.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <remarks>
    /// <para>Unlike the <see cref="MoveTo(IWritableFileInfo, string)"/> method,
    /// this method works even if the destination file is not on
    /// the same file system volume as the source.</para>
    /// </remarks>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentOutOfRangeException)), Throws(typeof(ArgumentException)), Throws(typeof(DirectoryNotFoundException)),
     Throws(typeof(FileNotFoundException)), Throws(typeof(PathTooLongException))]

    #endregion
    public static long MoveToWritableFileInfo([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] IWritableFileInfo destinationWritableFileInfo, [ValueLimits(1, int.MaxValue)] int copyBufferSize)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Both ends are checked before anything is copied or deleted.
        Always.RequiresNotNull(destinationWritableFileInfo, nameof(destinationWritableFileInfo));
        // Checked before the copy starts, so a bad size never leaves a partial destination. The
        // source is deleted only after the copy returns. If the copy throws, the source stays. If
        // the delete throws, both entries exist. A -1 result from the copy still deletes the
        // source, because the returned count is not examined.
        Always.Requires<ArgumentOutOfRangeException>(copyBufferSize > 0, nameof(copyBufferSize));

        // Body
        var result = writableFileInfo.CopyToWritableFileInfo(destinationWritableFileInfo, copyBufferSize);

        // And, delete the source file
        writableFileInfo.Delete();

        // Return result (from copy method)
        return result;
    }

    /// <summary>
    /// Renames a file or a directory.     
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="newFileName">
    /// The new file name to assign to the file.
    /// This must include both the file name and extension.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.ArgumentException">
    /// The file name is empty, contains only white spaces, or contains
    /// one or more invalid characters.
    /// </exception>
    /// <exception cref="System.IO.DirectoryNotFoundException">
    /// File path cannot be found.
    /// </exception>
    /// <exception cref="System.IO.FileNotFoundException">
    /// The file cannot be found.
    /// </exception>
    /// <exception cref="System.IO.PathTooLongException">
    /// A file-access error occurred; for example, the path is too long.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(DirectoryNotFoundException)), Throws(typeof(FileNotFoundException)), Throws(typeof(PathTooLongException)),
     Throws(typeof(ArgumentException))]

    #endregion
    public static void Rename([NotNull] this IWritableFileInfo writableFileInfo, [NotNull] string newFileName)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Null is rejected first, so the name check below always receives a string.
        Always.RequiresNotNull(newFileName, nameof(newFileName));
        // Only names accepted by CanBeFileOrDirectoryName reach MoveTo, and a refused name throws
        // before anything on disk changes. The name is passed to MoveTo unchanged, with false, so
        // an existing entry of that name is not overwritten.
        Always.Requires(BaseLib.IO.Utilities.PathUtilities.CanBeFileOrDirectoryName(newFileName),
            nameof(newFileName));

        // Body
        writableFileInfo.MoveTo(newFileName, false);
    }

    /// <summary>
    /// Copies an existing file to a new file. If such file already exists as destination, it is overwritten.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="destinationFilePathAndName">
    /// The name of the file to move to, including complete path.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <remarks>
    /// <para>Existing file with same name in destination folder is overwritten without the possibility of restoring.</para>
    /// </remarks>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException))]

    #endregion
    public static void Replace([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string destinationFilePathAndName)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Null as the backup path means the destination is overwritten with no copy kept.
        Always.RequiresNotNull(destinationFilePathAndName, nameof(destinationFilePathAndName));

        // Next layer
        writableFileInfo.Replace(destinationFilePathAndName, null);
    }

    /// <summary>
    /// Copies an existing file to a new file. If such file already exists as destination, it is overwritten.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="destinationFilePathAndName">
    /// The name of the file to move to, including complete path.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="destinationBackupFilePathAndName">
    /// The path and name of the backup file, or a <c>null</c> (<c>Nothing</c> in Visual Basic) reference for no backup.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <remarks>
    /// <para>Existing file with same name in destination folder is overwritten.
    /// If a backup path is given, a copy is made there first.</para>
    /// </remarks>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException)),
     Throws(typeof(ArgumentException))]

    #endregion
    public static void Replace([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string destinationFilePathAndName, [CanBeNull] string destinationBackupFilePathAndName)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Only the destination is required. A null backup path just skips the backup copy.
        Always.RequiresNotNull(destinationFilePathAndName, nameof(destinationFilePathAndName));

        // Body
        if (destinationBackupFilePathAndName != null)
            writableFileInfo.CopyTo(destinationBackupFilePathAndName, true);
        // The backup copy is taken from this file, not from the file already at the destination.
        // It has to be made while this file is still at its source location, so it must stay
        // before the move. The true flag on both calls lets the backup and the destination
        // overwrite entries already there. If the move throws after the backup was written, the
        // backup copy is left in place.
        writableFileInfo.MoveTo(destinationFilePathAndName, true);
    }

    /// <summary>
    /// Creates a file and writes the given bytes, then closes the file.
    /// If file already exists, it is overwritten.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="data">
    /// The array of bytes to write to the file.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    public static void WriteAllBytes([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] byte[] data)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Defaults to overwrite: append false maps to FileMode.Create in the next overload.
        Always.RequiresNotNull(data, nameof(data));

        // Next layer
        writableFileInfo.WriteAllBytes(data, false);
    }

    /// <summary>
    /// Creates a file and writes the given bytes, then closes the file.
    /// The file can be set to be appended to, or made overwritten.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="data">
    /// The array of bytes to write to the file.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="append">
    /// <c>True</c> to open as existing (with append), <c>False</c> to create a new file.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    public static void WriteAllBytes([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] byte[] data, bool append)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Checked before the stream is opened, so null data never truncates an existing file.
        Always.RequiresNotNull(data, nameof(data));

        // Body
        using (var stream = writableFileInfo.CreateWriteStream(append ? FileMode.Append : FileMode.Create,
            FileAccess.Write))
        {
            // The whole array is written from offset 0. An empty array still opens the file. With
            // Create it leaves an empty file; with Append it leaves existing content as it was,
            // and creates the file if it was missing.
            stream.Write(data, 0, data.Length);
        }
    }

    /// <summary>
    /// Creates a file and writes the given text, then closes the file.
    /// If file already exists, it is overwritten.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="text">
    /// The string of lines to write to the file.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    public static void WriteAllText([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string text)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Defaults to overwrite with UTF-8: append false is passed on and maps to FileMode.Create.
        Always.RequiresNotNull(text, nameof(text));

        // Next layer
        writableFileInfo.WriteAllText(text, false);
    }

    /// <summary>
    /// Creates a file and writes the given text, then closes the file, using UTF-8 encoding.
    /// The file can be set to be appended to, or made overwritten.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="text">
    /// The string of lines to write to the file.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="append">
    /// <c>True</c> to open as existing (with append), <c>False</c> to create a new file.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    public static void WriteAllText([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string text, bool append)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Encoding.UTF8 is handed on, but the bytes come from GetBytes, so no byte-order mark ends
        // up in the file.
        Always.RequiresNotNull(text, nameof(text));

        // Next layer
        writableFileInfo.WriteAllText(text, append, Encoding.UTF8);
    }

    /// <summary>
    /// Creates a file and writes the given text, then closes the file, using the supplied text encoding.
    /// The file can be set to be appended to, or made overwritten.
    /// </summary>
    /// <param name="writableFileInfo">
    /// The <see cref="IWritableFileInfo"/> object.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="text">
    /// The string of lines to write to the file.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <param name="append">
    /// <c>True</c> to open as existing (with append), <c>False</c> to create a new file.
    /// </param>
    /// <param name="encoding">
    /// The character encoding to use.
    /// This must not be a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// Thrown if any required argument value is a <c>null</c> (<c>Nothing</c> in Visual Basic) reference.
    /// </exception>
    /// <exception cref="System.IO.IOException"> An I/O error occurs.</exception>
    /// <exception cref="System.NotSupportedException">
    /// The operation is not supported by one or both of the file providers.
    /// </exception>
    /// <exception cref="System.Security.SecurityException">
    /// The caller does not have the required permission.
    /// </exception>
    /// <exception cref="System.UnauthorizedAccessException">
    /// The caller does not have the required permission.
    /// </exception>
    #region Contracts

    [Throws(typeof(IOException)), Throws(typeof(NotSupportedException)), Throws(typeof(SecurityException))]
    [Throws(typeof(ArgumentNullException)), Throws(typeof(UnauthorizedAccessException))]

    #endregion
    public static void WriteAllText([NotNull] this IWritableFileInfo writableFileInfo,
        [NotNull] string text, bool append, [NotNull] Encoding encoding)
    {
        // Check preconditions
        Always.RequiresNotNull(writableFileInfo, nameof(writableFileInfo));
        // Checked before encoding, so a null text never opens or truncates the file.
        Always.RequiresNotNull(text, nameof(text));
        // Checked before any encoding work and before the file is opened.
        Always.RequiresNotNull(encoding, nameof(encoding));

        // Body
        var bytes = encoding.GetBytes(text);
        // GetBytes encodes the whole text in memory and emits no preamble, so no byte-order mark
        // is written, even with Encoding.UTF8. For example, "héllo" becomes 6 bytes in UTF-8
        // because é takes 2. An empty text gives 0 bytes, which with append false leaves an empty
        // file.
        writableFileInfo.WriteAllBytes(bytes, append);
    }
}
