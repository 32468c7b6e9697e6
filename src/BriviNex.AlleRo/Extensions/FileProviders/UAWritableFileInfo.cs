using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.OperationModel.Generic.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.IO.Extensions;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders;

/// <summary>
///   Provides information about a file
///   available using functionalities of <see cref="IEasyUAFileTransferExtension" />.
/// </summary>
/// <remarks>
///   <para>
///     The <see cref="UAWritableFileInfo" /> type implements the <see cref="IFileInfo" /> interface.
///   </para>
/// </remarks>
/// <threadsafety static="true" instance="false" />
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[SurfacesPublicly(typeof(IFileInfo))]
[SurfacesPublicly(typeof(IWritableFileInfo))]
internal class UAWritableFileInfo : UAFileInfo, IWritableFileInfo
{
    #region Constructors and destructors
    /// <summary>
    ///   Initializes an instance of the <see cref="UAWritableFileInfo" /> type.
    /// </summary>
    /// <param name="fileTransfer">
    ///   The file transfer.
    /// </param>
    /// <param name="endpointDescriptor">
    ///   The endpoint descriptor.
    /// </param>
    /// <param name="namedNodeDescriptor">
    ///   The named node descriptor.
    /// </param>
    [ThrowsNothing]
    public UAWritableFileInfo([NotNull] IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodeDescriptor namedNodeDescriptor)
    :
        base(
        Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
        Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
        Check.PassThroughNonNull(namedNodeDescriptor, nameof(namedNodeDescriptor)))
    {
    }
    #endregion

    #region Private static methods
    /// <summary>
    /// A directory is never reported as read-only. A failed property read is stored as an I/O
    /// failure instead of being thrown, so the lazy value can hold it and raise it later.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    private static ValueResult<bool> GetIsReadOnlyResult(bool isDirectory, [NotNull] ValueResult<UAFileProperties> filePropertiesResult)
    {
        if (isDirectory)
        {
            return ValueResult.Success(false);
        }

        if (!filePropertiesResult.Succeeded)
        {
            return ValueResult.Failure<bool>(
                new IOException("Cannot get OPC UA file read-only attribute due to file transfer failure.", filePropertiesResult.Exception).SetErrorId("BriviNex.{979B5AAF}"));
        }

        // Read-only is the inverse of the server's Writable property.
        return ValueResult.Success(!filePropertiesResult.Value.Writable);
    }
    #endregion

    #region Public and internal methods
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        return "Writable; " + base.ToString();
    }

    [ThrowsNothing]
    public override void Refresh()
    {
        base.Refresh();

        // The value is rebuilt on each refresh so that it uses the new property result. It is
        // evaluated lazily, so the server is only asked when IsReadOnly is read.
        _lazyIsReadOnly = new Lazy<ValueResult<bool>>(
            () => GetIsReadOnlyResult(IsDirectory, FilePropertiesResult));
    }
    #endregion

    #region Interface IWritableFileInfo
    /// <summary>
    /// A stored failure is rethrown each time this property is read.
    /// </summary>
    [Throws(typeof(IOException))]
    public bool IsReadOnly => _lazyIsReadOnly.Value.GetValueOrRethrow();

    /// <summary>
    ///   Copies an existing file to a new file.
    /// </summary>
    /// <param name="destinationFilePathAndName">
    ///   The path and file name of the file to copy to. This parameter may not be an empty string.
    /// </param>
    /// <param name="overwrite">
    ///   If true, overwrites an existing file; false prevents overwriting.
    /// </param>
    /// <exception cref="ArgumentException">
    ///   <para>
    ///     The destination file name is an empty string (""), contains only white space, or contains one or more
    ///     invalid characters.
    ///   </para>
    ///   <para>
    ///     -Or-
    ///   </para>
    ///   <para>
    ///     File name is incorrectly specified.
    ///   </para>
    /// </exception>
    /// <exception cref="IOException">
    ///   An I/O error occurred.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public IWritableFileInfo CopyTo(string destinationFilePathAndName, bool overwrite)
    {
        Always.RequiresNotNull(destinationFilePathAndName, nameof(destinationFilePathAndName));
        Always.Requires(!string.IsNullOrEmpty(destinationFilePathAndName), nameof(destinationFilePathAndName));

        // The destination is taken as a relative path from the base node, not from this file's
        // directory. Null means the path could not be parsed.
        IReadOnlyList<string> destinationPathElements = PathUtilities.GetRelativePathElements(PathUtilities.ResolvePurePath(destinationFilePathAndName));
        if (destinationPathElements is null)
        {
            throw new IOException("Cannot copy OPC UA file, the destination file path and name \"" + destinationFilePathAndName + "\" is invalid.").SetErrorId("BriviNex.{0CAFF4FC}");
        }

        int pathElementCount = destinationPathElements.Count;
        if (pathElementCount == 0)
        {
            throw new IOException("Cannot copy OPC UA file, the destination file path and name \"" + destinationFilePathAndName + "\" is empty.").SetErrorId("BriviNex.{7131CD3F}");
        }

        // For example, "x/y/f.txt" gives directory elements "x","y" and file name "f.txt".
        string destinationFileName = destinationPathElements[pathElementCount - 1];
        IReadOnlyList<string> destinationDirectoryPathElements = destinationPathElements.Take(pathElementCount - 1).AsIReadOnlyList();
        var destinationNamedNodePath = new UANamedNodePath(NamedNodePath.BaseNodeDescriptor, destinationDirectoryPathElements);
        UANodeId destinationNodeId;
        try
        {
            // Delete existing
            if (overwrite)
            {
                FileTransfer.DeleteFileIfExists(EndpointDescriptor, destinationNamedNodePath, destinationFileName);
            }

            // Copy the file
            destinationNodeId = FileTransfer.CopyFile(EndpointDescriptor, NamedNodeDescriptor, destinationNamedNodePath, destinationFileName);
        }
        catch (UAException exception)
        {
            throw new IOException("Cannot copy OPC UA file due to file transfer failure.", exception.InnerException).SetErrorId("BriviNex.{F711AFA5}");
        }

        // The returned info uses the node id produced by the copy, so no second lookup by name is
        // needed.
        var destinationNamedNodeDescriptor = new UANamedNodeDescriptor(destinationNamedNodePath, destinationFileName, destinationNodeId);
        return new UAWritableFileInfo(FileTransfer, EndpointDescriptor, destinationNamedNodeDescriptor);
    }

    /// <summary>
    ///   Creates a file stream for writing with the specified mode and limitations.
    /// </summary>
    /// <param name="fileMode">
    ///   A <see cref="FileMode" /> enumeration value for
    ///   opening, creating, truncating, or appending to the file.
    /// </param>
    /// <param name="fileAccess">
    ///   A <see cref="FileAccess" /> enumeration value for
    ///   opening the file for reading and/or writing.
    /// </param>
    /// <exception cref="ArgumentException">
    ///   <paramref name="fileAccess" /> is <see cref="FileAccess.Read" /> and
    ///   <paramref name="fileMode" /> is <see cref="FileMode.Create" />,
    ///   <see cref="FileMode.CreateNew" />, <see cref="FileMode.Truncate" />, or <see cref="FileMode.Append" />.
    /// </exception>
    /// <exception cref="IOException">
    ///   An I/O error occurred.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(IOException))]
    public Stream CreateWriteStream(FileMode fileMode, FileAccess fileAccess)
    {
        // These modes all create or change file content, so they cannot be combined with read-only
        // access.
        Always.Requires(!(fileAccess == FileAccess.Read && (
            fileMode == FileMode.Create || fileMode == FileMode.CreateNew || fileMode == FileMode.Truncate || fileMode == FileMode.Append)), nameof(fileMode));

        return FileTransfer.OpenOrCreateStream(EndpointDescriptor, NamedNodeDescriptor, fileMode, fileAccess);
    }

    /// <summary>
    ///   Deletes the file.
    /// </summary>
    /// <exception cref="UnauthorizedAccessException">
    ///   The attempt to delete the file failed (which could happen e.g. if it is opened by another process).
    /// </exception>
    /// <exception cref="IOException">
    ///   An I/O error occurred.
    /// </exception>
    [Throws(typeof(IOException))]
    [Throws(typeof(UnauthorizedAccessException))]
    public void Delete()
    {
        try
        {
            // A directory is refused because this method would otherwise remove it through the
            // file deletion call.
            if (FileTransfer.IsDirectory(EndpointDescriptor, NamedNodeDescriptor))
            {
                throw new UnauthorizedAccessException("Cannot delete OPC UA file because it is a directory.").SetErrorId("BriviNex.{13C5ADD3}");
            }

            // A file that is already missing is not an error.
            FileTransfer.DeleteFileIfExists(EndpointDescriptor, NamedNodeDescriptor);
        }
        catch (UAException exception)
        {
            throw new IOException("Cannot delete OPC UA file due to file transfer failure.", exception.InnerException).SetErrorId("BriviNex.{3C646A7E}");
        }
    }

    /// <summary>
    ///   Moves a specified file to a new location, providing the option to specify a new file name.
    /// </summary>
    /// <param name="destinationFilePathAndName">
    ///   The path and file name of the file to move to. May not be an empty string.
    /// </param>
    /// <param name="overwrite">
    ///   If true, overwrites an existing file; false prevents overwriting.
    /// </param>
    /// <exception cref="ArgumentException">
    ///   <para>
    ///     The destination file name is an empty string (""), contains only white space, or contains one or more
    ///     invalid characters.
    ///   </para>
    ///   <para>
    ///     -Or-
    ///   </para>
    ///   <para>
    ///     File name is incorrectly specified.
    ///   </para>
    /// </exception>
    /// <exception cref="IOException">
    ///   An I/O error occurred.
    /// </exception>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(IOException))]
    public void MoveTo(string destinationFilePathAndName, bool overwrite)
    {
        Always.RequiresNotNull(destinationFilePathAndName, nameof(destinationFilePathAndName));
        Always.Requires(!string.IsNullOrEmpty(destinationFilePathAndName), nameof(destinationFilePathAndName));

        IReadOnlyList<string> pathElements = PathUtilities.GetRelativePathElements(PathUtilities.ResolvePurePath(destinationFilePathAndName));
        if (pathElements is null)
        {
            throw new IOException("Cannot move OPC UA file, the destination file path and name \"" + destinationFilePathAndName + "\" is invalid.").SetErrorId("BriviNex.{82CBC211}");
        }

        int pathElementCount = pathElements.Count;
        if (pathElementCount == 0)
        {
            throw new IOException("Cannot move OPC UA file, the destination file path and name \"" + destinationFilePathAndName + "\" is empty.").SetErrorId("BriviNex.{1BBAB84A}");
        }

        string destinationFileName = pathElements[pathElementCount - 1];
        IReadOnlyList<string> destinationDirectoryPathElements = pathElements.Take(pathElementCount - 1).AsIReadOnlyList();
        var destinationNamedNodePath = new UANamedNodePath(NamedNodePath.BaseNodeDescriptor, destinationDirectoryPathElements);
        try
        {
            // Delete existing
            if (overwrite)
            {
                FileTransfer.DeleteFileIfExists(EndpointDescriptor, destinationNamedNodePath, destinationFileName);
            }

            // Move the file
            FileTransfer.MoveFile(EndpointDescriptor, NamedNodeDescriptor, destinationNamedNodePath, destinationFileName);
        }
        catch (UAException exception)
        {
            throw new IOException("Cannot move OPC UA file due to file transfer failure.", exception.InnerException).SetErrorId("BriviNex.{15F7D2DC}");
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    ///   An invariant checker method, called at the end of constructors and at the beginning of
    ///   public methods (except default constructors and dispose methods).
    /// </summary>
    /// <remarks>
    ///   Note that the object invariant is checked by run-time code analysis only.
    /// </remarks>
    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion

    #region Data members
    /// <summary>
    /// Set in Refresh. This assumes the base constructor calls Refresh, because otherwise
    /// IsReadOnly would find this field null.
    /// </summary>
    [NotNull]
    private Lazy<ValueResult<bool>> _lazyIsReadOnly;
    #endregion
}
