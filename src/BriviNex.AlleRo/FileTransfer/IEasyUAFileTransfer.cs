using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer
{
/// <summary>
/// An interface to an object that can perform file transfer.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
[ExceptionContractAnnotation(true)]
public interface IEasyUAFileTransfer : IDisposable
{
	/// <summary>
	/// Closes a file whose handle was previously obtained by calling the <see cref="OpenFile" /> method.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="fileNodeDescriptor">Address of the file within the address space of the OPC server.</param>
	/// <param name="fileHandle">Handle of the file, previously obtained by calling the <see cref="OpenFile" />
	/// method.</param>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	public void CloseFile([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle);

	/// <summary>
	/// Creates a new directory within the directory identified by the given relative address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the directory.</param>
	/// <param name="directoryNodeDescriptor">Address of the directory within the address space of the OPC server.</param>
	/// <param name="directoryName">Name of the directory to be created.</param>
	/// <returns>
	/// Node identifier of the new directory.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[NotNull]
	public UANodeId CreateDirectory([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string directoryName);

	/// <summary>
	/// Creates a new file within the directory identified by the given relative address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="directoryNodeDescriptor">Address of the directory containing the file within the address space of the OPC server.</param>
	/// <param name="fileName">Name of the file to be created.</param>
	/// <param name="openFile">Specifies whether the file should be opened after being created.</param>
	/// <returns>
	/// Node identifier of the new file and handle of the opened file, if requested.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	public (UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string fileName, bool openFile);

	/// <summary>
	/// Deletes a file or directory, identified by the given relative address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="directoryNodeDescriptor">Address of the directory containing the file to delete, within the address space of the OPC server.</param>
	/// <param name="existingFileOrDirectoryNodeId">Address of the file to delete, relative to the directory.</param>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	public void Delete([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileOrDirectoryNodeId);

	/// <summary>
	/// Finds the directory within the OPC server address space specified by the relative address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the directory.</param>
	/// <param name="directoryNodeDescriptor">Describes the address of the directory within the address space of the OPC server.</param>
	/// <param name="directoryName">Name of the directory to be found.</param>
	/// <returns>
	/// Node descriptor of the directory, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic)
	/// if no appropriate directory was found.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[CanBeNull]
	public UANodeDescriptor FindDirectory([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string directoryName);

	/// <summary>
	/// Finds the file within the OPC server address space specified by the relative address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="directoryNodeDescriptor">Address of the directory containing the file within the address space of the OPC server.</param>
	/// <param name="fileName">Name of the file to be found.</param>
	/// <returns>
	/// Node descriptor of the file, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic)
	/// if no appropriate file was found.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[CanBeNull]
	public UANodeDescriptor FindFile([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string fileName);

	/// <summary>
	/// Finds the FileSystem node within the OPC server address space, using knowledge of the standard address space structure.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server.</param>
	/// <param name="objectNodeDescriptor">Describes the node containing the FileSystem node within the address space of the OPC server.</param>
	/// <returns>
	/// Node descriptor of the FileSystem node, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic)
	/// if no appropriate object node was found.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[CanBeNull]
	public UANodeDescriptor FindFileSystem([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectNodeDescriptor);

	/// <summary>
	/// Finds the parent directory of the specified file or directory within the OPC server address space, using knowledge of the standard address space structure.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server.</param>
	/// <param name="fileOrDirectoryNodeDescriptor">Describes the node containing the file or directory within the address space of the OPC server.</param>
	/// <returns>
	/// Node descriptor of the parent directory, or a <b>null</b> reference (<b>Nothing</b> in Visual Basic)
	/// if no appropriate parent directory was found.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[CanBeNull]
	public UANodeDescriptor FindParentDirectory([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor);

	/// <summary>
	/// Returns the current position within a file whose handle was previously obtained by calling the <see cref="OpenFile" /> method.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="fileNodeDescriptor">Address of the file within the address space of the OPC server.</param>
	/// <param name="fileHandle">Handle of the file, previously obtained by calling the <see cref="OpenFile" />
	/// method.</param>
	/// <returns>
	/// The current position.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	public long GetFilePosition([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle);


	/// <summary>
	/// Returns file properties for multiple files.
	/// </summary>
	/// <param name="fileNodeArgumentsArray">The file node arguments array.</param>
	/// <returns>The array of <see cref="UAFileProperties" />, one for each <see cref="UANodeArguments" /> item.</returns>
	[NotNull, ItemNotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	public ValueResult<UAFileProperties>[] GetMultipleFileProperties([NotNull, ItemNotNull] IReadOnlyList<UANodeArguments> fileNodeArgumentsArray);

	/// <summary>
	/// Returns display names for multiple node from their node descriptors.
	/// </summary>
	/// <param name="fileOrDirectoryNodeArgumentsArray">The array of file or directory node descriptors.</param>
	/// <returns>The array of display names, one for each <see cref="UANodeDescriptor" />s in the input array.
	/// If a given node has no known display name, an empty string is returned.</returns>
	[NotNull, ItemNotNull]
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	public ValueResult<string>[] GetMultipleNames([NotNull, ItemNotNull] IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray);

	/// <summary>
	/// Determines whether the given node descriptor represents a directory.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="nodeDescriptor">Describes the address of a UA node within the address space of the OPC server.</param>
	/// <returns>
	///   <b>true</b> if the given node is a directory; otherwise, <b>false</b>.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	public bool IsDirectory([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor);

	/// <summary>
	/// Determines whether the given node descriptor represents a file.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="nodeDescriptor">Describes the address of a UA node within the address space of the OPC server.</param>
	/// <returns>
	///   <b>true</b> if the given node is a file; otherwise, <b>false</b>.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	public bool IsFile([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor);

	/// <summary>
	/// Performs dynamic browsing of sub-directories within the directory specified by its address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the directory.</param>
	/// <param name="directoryNodeDescriptor">Address of the directory within the address space of the OPC server.</param>
	/// <returns>
	/// Names of sub-directories within the directory.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[NotNull, ItemNotNull]
	public StringCollection ListDirectoryNames([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor);

	/// <summary>
	/// Performs dynamic browsing of files within the directory specified by its address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the directory.</param>
	/// <param name="directoryNodeDescriptor">Address of the directory within the address space of the OPC server.</param>
	/// <returns>
	/// Names of files within the directory.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[NotNull, ItemNotNull]
	public StringCollection ListFileNames([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor);

	/// <summary>
	/// Moves or copies an existing file within the directory identified by the given relative address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="directoryNodeDescriptor">Address of the directory containing the file within the address space of the OPC server.</param>
	/// <param name="existingFileOrDirectoryNodeId">Node identifier of the file or directory to be moved or copied.</param>
	/// <param name="newDirectoryNodeId">Target directory for the file.</param>
	/// <param name="copyObject"><b>true</b> to copy the file, <b>false</b> to move it.</param>
	/// <param name="newName">New name of the file or directory within the target directory.</param>
	/// <returns>
	/// Node identifier of the new file.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[NotNull]
	public UANodeId MoveOrCopy([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileOrDirectoryNodeId, [NotNull] UANodeId newDirectoryNodeId, bool copyObject, [NotNull] string newName);

	/// <summary>
	/// Opens an existing file identified by the relative address.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="fileNodeDescriptor">Address of the file within the address space of the OPC server.</param>
	/// <param name="openFileModes">Mode to open the file in, a combination of <see cref="UAOpenFileModes" />
	/// members.</param>
	/// <returns>
	/// Object representing the OPC-UA file handle.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[NotNull]
	public UAFileHandle OpenFile([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes);

	/// <summary>
	/// Reads data from a file whose handle was previously obtained by calling the <see cref="OpenFile" /> method.
	/// The file must have been opened in read mode.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="fileNodeDescriptor">Address of the file within the address space of the OPC server.</param>
	/// <param name="fileHandle">Handle of the file, previously obtained by calling the <see cref="OpenFile" />
	/// method.</param>
	/// <param name="length">Number of bytes that should be
	/// read.</param>
	/// <returns>
	/// The data that was read.
	/// </returns>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	[NotNull]
	public byte[] ReadFile([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle, [ValueLimits(1, int.MaxValue)] int length);

	/// <summary>
	/// Sets the current position within a file whose handle was previously obtained by calling the <see cref="OpenFile" /> method.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="fileNodeDescriptor">Address of the file within the address space of the OPC server.</param>
	/// <param name="fileHandle">Handle of the file, previously obtained by calling the <see cref="OpenFile" />
	/// method.</param>
	/// <param name="position">New position.</param>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ArgumentOutOfRangeException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	public void SetFilePosition([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle, [ValueLimits(0L, long.MaxValue)] long position);

	/// <summary>
	/// Writes data to a file whose handle was previously obtained by calling the <see cref="OpenFile" /> method.
	/// The file must have been opened in write mode.
	/// </summary>
	/// <param name="endpointDescriptor">Describes the OPC server containing the file.</param>
	/// <param name="fileNodeDescriptor">Address of the file within the address space of the OPC server.</param>
	/// <param name="fileHandle">Handle of the file, previously obtained by calling the <see cref="OpenFile" />
	/// method.</param>
	/// <param name="data">Data to write.</param>
	/// <exception cref="UAException">
	/// Failure of communication with the OPC server or internal failure of the OPC server.</exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(ObjectDisposedException))]
	[Throws(typeof(UAException))]
	public void WriteFile([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle, [NotNull] byte[] data);
}
}
