using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Portable;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.FileTransfer
{
    /// <summary>
    /// A set of extension methods for the IEasyUAFileTransfer interface.
    /// </summary>
    public static partial class IEasyUAFileTransferExtension
    {
        /// <summary>
        /// Gets a descriptor of a file designated by its name, in a directory designated by its node descriptor.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="directoryNodeDescriptor">A node descriptor identifying the file directory.</param>
        /// <param name="fileName">Name of the file to search for.</param>
        /// <returns>
        /// A node descriptor of the designated file. The key type of the node descriptor is identical
        /// to the key type of the <paramref name="directoryNodeDescriptor"/> argument.
        /// </returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>,
        /// <paramref name="directoryNodeDescriptor"/> or <paramref name="fileName"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetFile([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [NotNull] string fileName)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(fileName, nameof(fileName));

            var fileNodeDescriptor = fileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName);
            // FindFile signals "not found" with null. Get* converts that into an exception so that
            // its result is never null.
            if (fileNodeDescriptor == null)
            {
                // Each failure kind has its own error id, so callers can tell a missing file apart
                // from the other lookup failures.
                throw UAException.Create(new UAInvalidReferenceException(
                    $"OPC UA file transfer: Directory node {directoryNodeDescriptor} on endpoint {endpointDescriptor} does not contain a file named"
                     + $" '{fileName}'.")
                 {
                     EndpointDescriptor = endpointDescriptor,
                     NodeDescriptor = directoryNodeDescriptor
                 }.SetErrorId("BriviNex.{68040E0B}"));
            }
            return fileNodeDescriptor;
        }

        /// <summary>
        /// Gets the name of a file.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileNodeDescriptor">A node descriptor identifying the file.</param>
        /// <returns>The name of the file.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static string GetFileName([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));

            // The file check runs before the name is read, so a directory node is rejected here.
            // GetName alone accepts either a file or a directory.
            CheckIsFile(fileTransfer, endpointDescriptor, fileNodeDescriptor);
            return GetName(fileTransfer, endpointDescriptor, fileNodeDescriptor);
        }

        /// <summary>
        /// Finds a descriptor of a file or a directory designated by its name, in a directory designated by its node descriptor.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="directoryNodeDescriptor">A node descriptor identifying the file directory.</param>
        /// <param name="fileOrDirectoryName">Name of the file or directory to search for.</param>
        /// <returns>
        /// A node descriptor of the designated file or directory. The key type of the node descriptor is identical
        /// to the key type of the <paramref name="directoryNodeDescriptor"/> argument.
        /// </returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>,
        /// <paramref name="directoryNodeDescriptor"/> or <paramref name="fileOrDirectoryName"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetFileOrDirectory([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [NotNull] string fileOrDirectoryName)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(fileOrDirectoryName, nameof(fileOrDirectoryName));

            var fileOrDirectoryNodeDescriptor = FindFileOrDirectory(fileTransfer, endpointDescriptor,
                directoryNodeDescriptor, fileOrDirectoryName);
            // Null from FindFileOrDirectory means the name matched neither a file nor a directory
            // in this directory.
            if (fileOrDirectoryNodeDescriptor == null)
            {
                throw UAException.Create(new UAInvalidReferenceException(
                    $"OPC UA file transfer: Directory node {directoryNodeDescriptor} on endpoint {endpointDescriptor} does not contain a file or directory"
                     + $" named '{fileOrDirectoryName}'.")
                 {
                     EndpointDescriptor = endpointDescriptor,
                     NodeDescriptor = directoryNodeDescriptor
                 }.SetErrorId("BriviNex.{32609DC9}"));
            }
            return fileOrDirectoryNodeDescriptor;
        }

        /// <summary>
        /// Finds a descriptor of a file or a directory designated by its name, in a directory designated by its node descriptor.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileOrDirectoryNamedNodeDescriptor">Name of the file or directory to search for, and the containing
        /// directory node descriptor.</param>
        /// <returns>
        /// A node descriptor of the designated file or directory. The key type of the node descriptor is identical
        /// to the key type of the node descriptor of the <paramref name="fileOrDirectoryNamedNodeDescriptor"/> argument.
        /// </returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileOrDirectoryNamedNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetFileOrDirectory([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodeDescriptor fileOrDirectoryNamedNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNamedNodeDescriptor, nameof(fileOrDirectoryNamedNodeDescriptor));

            var fileOrDirectoryNodeDescriptor = FindFileOrDirectory(fileTransfer, endpointDescriptor,
                fileOrDirectoryNamedNodeDescriptor);
            if (fileOrDirectoryNodeDescriptor == null)
            {
                // Only the endpoint is attached here, not NodeDescriptor. The argument is a named
                // descriptor, not a UANodeDescriptor, so there is no single node to report.
                throw UAException.Create(new UAInvalidReferenceException(
                    $"OPC UA file transfer: {fileOrDirectoryNamedNodeDescriptor} on endpoint {endpointDescriptor} is neither a file nor a"
                     + " directory.")
                 {
                     EndpointDescriptor = endpointDescriptor
                 }.SetErrorId("BriviNex.{E4D275EA}"));
            }
            return fileOrDirectoryNodeDescriptor;
        }

        /// <summary>
        /// Gets properties of a file designated by its node descriptor.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileNodeDescriptor">The node descriptor of the file.</param>
        /// <returns>The file properties.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UAFileProperties GetFileProperties([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));

            // The batch call is given exactly one argument, so index 0 is the only result read. A
            // failed result is turned into a UAException by CheckSuccess rather than being
            // returned, which is why this overload declares UAException and the batch overload
            // does not.
            var fileProperties = fileTransfer.GetMultipleFileProperties(new[]
            {
                new UANodeArguments(endpointDescriptor, fileNodeDescriptor)
            })[0];
            UAException.CheckSuccess(fileProperties);
            return fileProperties.Value;
        }

        /// <summary>
        /// Gets properties of a file designated by its named node descriptor.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileNamedNodeDescriptor">The named node descriptor of the file.</param>
        /// <returns>The file properties.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileNamedNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UAFileProperties GetFileProperties([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

            // This takes two steps: first the named descriptor is resolved to a file node, then
            // its properties are read. A missing file therefore fails in GetFile, before any
            // properties are requested.
            var fileNodeDescriptor = GetFile(fileTransfer, endpointDescriptor, fileNamedNodeDescriptor);
            return GetFileProperties(fileTransfer, endpointDescriptor, fileNodeDescriptor);
        }

        /// <summary>
        /// Gets a descriptor of the file system object that has been found on Objects folder.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <returns>A node descriptor of the file system object.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/> or <paramref name="endpointDescriptor"/>
        /// is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetFileSystem([NotNull] this IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            // With no object given, the search starts at the standard Objects folder.
            return GetFileSystem(fileTransfer, endpointDescriptor, UAObjectIds.ObjectsFolder);
        }

        /// <summary>
        /// Gets a descriptor of the file system object that is aggregated by an object node.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="objectNodeDescriptor">Node descriptor of the object to which the file system object is aggregated.</param>
        /// <returns>A node descriptor of the file system object.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="objectNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetFileSystem([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));

            var fileSystemNodeDescriptor = fileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
            // A null here means the object node aggregates no file system. HasFileSystem tests the
            // same call without throwing.
            if (fileSystemNodeDescriptor == null)
            {
                throw UAException.Create(new UAInvalidReferenceException(
                    $"OPC UA file transfer: Object node {objectNodeDescriptor} on endpoint {endpointDescriptor} does not aggregate a file"
                     + " system.")
                 {
                     EndpointDescriptor = endpointDescriptor,
                     NodeDescriptor = objectNodeDescriptor
                 }.SetErrorId("BriviNex.{A9290E34}"));
            }
            return fileSystemNodeDescriptor;
        }

        /// <summary>
        /// Gets properties of multiple files designated by their node descriptors.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileNodeDescriptorArray">An array of file node descriptors.</param>
        /// <returns>An array of operation results containing the requested file properties.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileNodeDescriptorArray"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [NotNull, ItemNotNull]
        public static ValueResult<UAFileProperties>[] GetMultipleFileProperties([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull, ItemNotNull] IReadOnlyList<UANodeDescriptor> fileNodeDescriptorArray)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            // Every element is checked as well as the list itself, so a null descriptor fails up
            // front instead of inside the batch.
            Always.RequiresAllNotNull(fileNodeDescriptorArray, nameof(fileNodeDescriptorArray));

            // Every descriptor is paired with the same endpoint. The list is materialized once
            // before the batch call, and an empty input yields an empty batch.
            var nodeArgumentsArray = fileNodeDescriptorArray.Select(
                (descriptor) => new UANodeArguments(endpointDescriptor, descriptor)).ToList();
            return fileTransfer.GetMultipleFileProperties(nodeArgumentsArray);
        }

        /// <summary>
        /// Gets names of multiple files or directories designated by their node descriptors.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileOrDirectoryNodeDescriptorArray">An array of file or directory node descriptors.</param>
        /// <returns>An array of operation results containing the requested names.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileOrDirectoryNodeDescriptorArray"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <preliminary/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [NotNull, ItemNotNull]
        public static ValueResult<string>[] GetMultipleNames([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull, ItemNotNull] IReadOnlyList<UANodeDescriptor> fileOrDirectoryNodeDescriptorArray)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            // Every element is checked as well as the list itself, so a null descriptor fails up
            // front instead of inside the batch.
            Always.RequiresAllNotNull(fileOrDirectoryNodeDescriptorArray, nameof(fileOrDirectoryNodeDescriptorArray));

            // Every descriptor is paired with the same endpoint. Per-item failures are returned in
            // the results, not thrown.
            var nodeArgumentsArray = fileOrDirectoryNodeDescriptorArray.Select(
                (descriptor) => new UANodeArguments(endpointDescriptor, descriptor)).ToList();
            return fileTransfer.GetMultipleNames(nodeArgumentsArray);
        }

        /// <summary>
        /// Gets a name of a file or directory designated by its node descriptor.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileOrDirectoryNodeDescriptor">Node descriptor of the file or directory.</param>
        /// <returns>Name of the file or directory.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileOrDirectoryNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        /// <preliminary/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static string GetName([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));

            // This uses the same single-element batch pattern as GetFileProperties. The one result
            // is checked before its Value is read, so a failed lookup throws instead of returning
            // a null name.
            var result = fileTransfer.GetMultipleNames(new[]
            {
                new UANodeArguments(endpointDescriptor, fileOrDirectoryNodeDescriptor)
            })[0];
            UAException.CheckSuccess(result);
            return result.Value;
        }

        /// <summary>
        /// Gets a descriptor of the parent directory of a file or directory designated by its node descriptor.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileOrDirectoryNodeDescriptor">Node descriptor of the file or directory to find the parent directory of.</param>
        /// <returns>
        /// A node descriptor of the parent directory. The key type of the node descriptor is identical
        /// to the key type of the <paramref name="fileOrDirectoryNodeDescriptor"/> argument.
        /// </returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileOrDirectoryNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetParentDirectory([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));

            var parentDirectoryNodeDescriptor = fileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
            // A null here means the node has no parent directory. HasParentDirectory tests the
            // same call and returns false instead.
            if (parentDirectoryNodeDescriptor == null)
            {
                throw UAException.Create(new UAInvalidReferenceException(
                    $"OPC UA file transfer: File or directory node {fileOrDirectoryNodeDescriptor} on endpoint {endpointDescriptor} does not"
                     + " have a parent directory.")
                 {
                     EndpointDescriptor = endpointDescriptor,
                     NodeDescriptor = fileOrDirectoryNodeDescriptor
                 }.SetErrorId("BriviNex.{F990D80A}"));
            }
            return parentDirectoryNodeDescriptor;
        }

        /// <summary>
        /// Gets a descriptor of the root directory of a file or directory designated by its node descriptor.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileOrDirectoryNodeDescriptor">Node descriptor of the file or directory to find the root directory of.</param>
        /// <returns>
        /// A node descriptor of the root directory for the designated file or directory. The key type of the node descriptor
        /// is identical to the key type of the <paramref name="fileOrDirectoryNodeDescriptor"/> argument.
        /// </returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>
        /// or <paramref name="fileOrDirectoryNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetRootDirectory([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));

            // A null result is reported with a generic message, because the shown code does not
            // tell which step of the upward search failed.
            var rootDirectoryNodeDescriptor = FindRootDirectory(fileTransfer, endpointDescriptor, fileOrDirectoryNodeDescriptor);
            if (rootDirectoryNodeDescriptor == null)
            {
                // This raises a CustomException wrapped in UAException, not a
                // UAInvalidReferenceException. No endpoint or node properties are attached, so
                // callers reading those properties get nothing for this failure.
                throw UAException.Create(new CustomException(
                    $"OPC UA file transfer: Could not find root directory of file or directory node {fileOrDirectoryNodeDescriptor} on endpoint"
                     + $" {endpointDescriptor}.")
                 .SetErrorId("BriviNex.{8AF7F71C}"));
            }
            return rootDirectoryNodeDescriptor;
        }

        /// <summary>
        /// Determines whether file system object exists on Objects folder.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <returns><c>true</c> if the object has been found; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/> or <paramref name="endpointDescriptor"/>
        /// is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        /// <preliminary/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public static bool HasFileSystem([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            // This checks the standard Objects folder, matching the default used by GetFileSystem.
            return HasFileSystem(fileTransfer, endpointDescriptor, UAObjectIds.ObjectsFolder);
        }

        /// <summary>
        /// Determines whether file system object is aggregated by an object node.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="objectNodeDescriptor">Node descriptor of the object to which the file system object is aggregated.</param>
        /// <returns><c>true</c> if the aggregated object has been found; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/> or
        /// <paramref name="objectNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        /// <preliminary/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public static bool HasFileSystem([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor objectNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));

            // A missing file system gives false instead of an exception. Other failures from
            // FindFileSystem still propagate.
            return fileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor) != null;
        }

        /// <summary>
        /// Determines whether directory designated by its named node descriptor has a parent directory.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="fileOrDirectoryNodeDescriptor">Node descriptor of the file or directory to find the parent directory of.</param>
        /// <returns><c>true</c> if the parent directory has been found; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/> or
        /// <paramref name="fileOrDirectoryNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public static bool HasParentDirectory([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));

            // A missing parent gives false instead of an exception. Other failures from
            // FindParentDirectory still propagate.
            return fileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor) != null;
        }

        /// <summary>
        /// Determines whether a directory designated by its named node path exists.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="directoryNamedNodePath">File or directory named node path identifying the file directory.</param>
        /// <returns><c>true</c> if the directory exists; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/> or
        /// <paramref name="directoryNamedNodePath"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public static bool IsDirectory([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));

            // The path is split into its base node and element names, so all three IsDirectory
            // overloads share the same directory lookup.
            return IsDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor,
                directoryNamedNodePath.PathElements);
        }

        /// <summary>
        /// Determines whether a directory designated by its named node descriptor exists.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="namedNodeDescriptor">File or directory named node descriptor identifying the file directory.</param>
        /// <returns><c>true</c> if the directory exists; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/> or
        /// <paramref name="namedNodeDescriptor"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public static bool IsDirectory([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodeDescriptor namedNodeDescriptor)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(namedNodeDescriptor, nameof(namedNodeDescriptor));

            // True only when the lookup resolves to a directory; null from FindDirectory means
            // false.
            return FindDirectory(fileTransfer, endpointDescriptor, namedNodeDescriptor) != null;
        }

        /// <summary>
        /// Determines whether a directory designated by its node descriptor exists.
        /// </summary>
        /// <param name="fileTransfer">The OPC file transfer provider.</param>
        /// <param name="endpointDescriptor">The OPC UA endpoint to browse.</param>
        /// <param name="directoryNodeDescriptor">A node descriptor identifying the base directory.</param>
        /// <param name="directoryPathElements">Names of directories which define nested directory path.</param>
        /// <returns><c>true</c> if the directory exists; otherwise <c>false</c>.</returns>
        /// <exception cref="ArgumentNullException">Argument <paramref name="fileTransfer"/>, <paramref name="endpointDescriptor"/>,
        /// <paramref name="directoryNodeDescriptor"/> or <paramref name="directoryPathElements"/> is <c>null</c>.</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="IEasyUAFileTransfer" /> object has been disposed.</exception>
        /// <exception cref="UAException">Operation was not successful. The exception's <seealso cref="UAException.OpcResult"/>
        /// property contains detailed error information about the error that occurred.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public static bool IsDirectory([NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [NotNull, ItemNotNull] IReadOnlyList<string> directoryPathElements)
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));

            // An existing node that is not a directory, or a missing path element, gives false.
            // Errors from the lookup itself still propagate.
            return FindDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor, directoryPathElements) != null;
        }
    }
}
