/*
 * Presents one OPC UA server directory as a file-provider listing, reaching the server only
 * through the inherited file transfer, endpoint descriptor and named node path. Existence is asked
 * of the server on each call, not cached. Enumeration checks existence, fetches all names in one
 * listing call, then turns each name lazily into a file info. Subpath lookups go to the file
 * transfer relative to this directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders
{
    /// <summary>
    /// Each instance addresses one directory path fixed at construction; the constructor only
    /// null-checks its arguments and passes them to the base class.
    /// </summary>
    [SurfacesPublicly(typeof(IDirectoryContents))]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    // ReSharper disable once UnusedMember.Global
    internal class UADirectoryContents : UAFileSystemInfo, IDirectoryContents2
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="fileTransfer">File transfer to use.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="directoryNamedNodePath">The path of the directory to access as a full path,
        ///   including the starting node.</param>
        [ThrowsNothing]
        public UADirectoryContents([NotNull] IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath directoryNamedNodePath)
            : base(Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
                Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
                Check.PassThroughNonNull(directoryNamedNodePath, nameof(directoryNamedNodePath)))
        {
        }

        [ThrowsNothing]
        public bool Exists
        {
            // A failed check reports false rather than throwing, so false does not prove the
            // directory is absent.
            get
            {
                var result = GetExistsResult();
                return result.Succeeded && result.Value;
            }
        }

        /// <summary>
        /// The subpath is resolved against this directory's base node and path elements; a null
        /// subpath is forwarded as null.
        /// </summary>
        [ThrowsNothing]
        public IDirectoryContents2 GetDirectoryContents2(string subpath)
        {
            return FileTransfer.GetDirectoryContents2(EndpointDescriptor, NamedNodePath.BaseNodeDescriptor,
                NamedNodePath.PathElements, subpath?.ResolvePurePath());
        }

        /// <summary>
        /// Same lookup as GetDirectoryContents2 but for a single file; null is likewise forwarded
        /// unresolved.
        /// </summary>
        [ThrowsNothing]
        public IFileInfo2 GetFileInfo2(string subpath)
        {
            return FileTransfer.GetFileInfo2(EndpointDescriptor, NamedNodePath.BaseNodeDescriptor,
                NamedNodePath.PathElements, subpath?.ResolvePurePath());
        }

        // ReSharper disable once ExcessiveIndentation
        [ThrowsNothing]
        [NotNull]
        protected virtual UAFileInfo CreateFileInfo([NotNull] UANodeDescriptor baseNodeDescriptor,
            [NotNull] string name)
        {
            // Each entry is addressed from the listed directory node with no intermediate path
            // elements, only its own name; overriding lets a subclass return a derived file info.
            return new UAFileInfo(FileTransfer, EndpointDescriptor, new UANamedNodeDescriptor(baseNodeDescriptor,
                Array.Empty<string>(), name));
        }

        [Throws(typeof(IOException))]
        public IEnumerator<IFileInfo> GetEnumerator()
        {
            // Only a successful check answering "not a directory" yields an empty sequence; if the
            // check itself failed, the listing call below is left to surface the error.
            var existsResult = GetExistsResult();
            if (existsResult.Succeeded && (!existsResult.Value))
                return EmptyEnumerator<IFileInfo>.Instance;

            (UANodeDescriptor innerDirectoryNodeDescriptor, StringCollection nameCollection) listResult;
            try
            {
                // The listing returns the node that holds the entries along with their names, and
                // entries are built against that node.
                listResult = FileTransfer.ListFileAndDirectoryNames(EndpointDescriptor, NamedNodePath);
            }
            catch (UAException exception)
            {
                // The wrapped cause is the UA exception's inner exception, not the UA exception
                // itself.
                throw new IOException(
                    "Cannot initiate enumeration of OPC UA directory contents due to file transfer failure.",
                    exception.InnerException).SetErrorId("BriviNex.{8C36BDB5}");
            }

            // File infos are created only as the caller advances, so failures can also appear
            // mid-enumeration; they become IOException, with a UAException unwrapped to its inner
            // exception.
            return listResult.nameCollection.Select(name => CreateFileInfo(listResult.innerDirectoryNodeDescriptor, name))
                .SelectOnError(exception =>
                {
                    throw new IOException(
                        "Cannot continue enumeration of OPC UA directory contents due to file transfer failure.",
                        (exception is UAException uaException) ? uaException.InnerException : exception).SetErrorId("BriviNex.{81159F62}");
                })
                .GetEnumerator();
        }

        [Throws(typeof(IOException))]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        [NotNull]
        [ThrowsNothing]
        private ValueResult<bool> GetExistsResult()
        {
            // The directory check's outcome, success or failure, comes back as a result object for
            // Exists and GetEnumerator to inspect.
            return ValueResult.PerformOperation(() => FileTransfer.IsDirectory(EndpointDescriptor, NamedNodePath));
        }
    }
}
