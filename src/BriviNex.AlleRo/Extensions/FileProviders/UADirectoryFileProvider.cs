/*
 * Exposes a directory node on an OPC UA server as a read-only file provider rooted at that node.
 * Each lookup resolves the subpath and passes it, with the endpoint, the directory node and an
 * empty array of path elements, to the file transfer, which builds the returned objects. The
 * IFileProvider methods forward to their "2" counterparts, and changes are not watched.
 */
using System;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Primitives;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.EasyOpc.UA.FileTransfer;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders
{
    /// <summary>
    /// The three descriptors are stored as given and never change, so one instance always addresses
    /// the same directory on the same endpoint.
    /// </summary>
    [SurfacesPublicly(typeof(IFileProvider))]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    // ReSharper disable once UnusedMember.Global
    internal class UADirectoryFileProvider : IFileProvider2
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="directoryNodeDescriptor">Descriptor of the directory node.</param>
        /// <param name="fileTransfer">File transfer to use.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        [ThrowsNothing]
        public UADirectoryFileProvider([NotNull] IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor)
        {
            DirectoryNodeDescriptor = directoryNodeDescriptor;
            EndpointDescriptor = endpointDescriptor;
            FileTransfer = fileTransfer;
        }

        [NotNull]
        [ThrowsNothing]
        protected UANodeDescriptor DirectoryNodeDescriptor { get; }

        [NotNull]
        [ThrowsNothing]
        protected UAEndpointDescriptor EndpointDescriptor { get; }

        [NotNull]
        [ThrowsNothing]
        protected IEasyUAFileTransfer FileTransfer { get; }

        [NotNull]
        [ThrowsNothing]
        public IFileInfo GetFileInfo([CanBeNull] string subpath)
        {
            // Forwards to GetFileInfo2, so null or empty subpaths give a not-found result here
            // too.
            return GetFileInfo2(subpath);
        }

        [NotNull]
        [ThrowsNothing]
        public IDirectoryContents GetDirectoryContents([CanBeNull] string subpath)
        {
            return GetDirectoryContents2(subpath);
        }

        [NotNull]
        [ThrowsNothing]
        public IChangeToken Watch([CanBeNull] string filter)
        {
            // Returns the shared null token, so callers are never notified of changes on the
            // server.
            return NullChangeToken.Singleton;
        }

        [MustUseReturnValue]
        [ThrowsNothing]
        public override string ToString()
        {
            // Combines the node descriptor with the quoted endpoint descriptor; the writable
            // subclass prefixes this text.
            return $"{DirectoryNodeDescriptor} on \"{EndpointDescriptor}\"";
        }

        [ThrowsNothing]
        public IFileInfo2 GetFileInfo2(string subpath)
        {
            // A null or empty subpath yields a not-found file info without contacting the server,
            // unlike GetDirectoryContents2, which forwards null.
            if (string.IsNullOrEmpty(subpath))
                return new NotFoundFileInfo2(subpath);

            var resolvedPubpath = subpath.ResolvePurePath();
            return FileTransfer.GetFileInfo2(EndpointDescriptor, DirectoryNodeDescriptor, Array.Empty<string>(),
                resolvedPubpath);
        }

        [ThrowsNothing]
        public IDirectoryContents2 GetDirectoryContents2(string subpath)
        {
            // No path elements are passed because this provider starts directly at the directory
            // node.
            return FileTransfer.GetDirectoryContents2(EndpointDescriptor, DirectoryNodeDescriptor, Array.Empty<string>(),
                subpath?.ResolvePurePath());
        }
    }
}
