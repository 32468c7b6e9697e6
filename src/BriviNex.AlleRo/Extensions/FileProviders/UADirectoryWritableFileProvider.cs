/*
 * Extends the directory file provider with writable directory and file lookups on the same OPC UA
 * directory node. Arguments are null-checked before reaching the base constructor, and each
 * writable lookup resolves the subpath and hands it to the file transfer with the inherited
 * endpoint and directory node.
 */
using System;
using JetBrains.Annotations;
using Microsoft.Extensions.FileProviders;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.FileProviders;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.EasyOpc.UA.FileTransfer;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders
{
    /// <summary>
    /// Declared both as a plain and as a writable file provider, so it serves the inherited read
    /// lookups alongside the writable ones.
    /// </summary>
    [SurfacesPublicly(typeof(IFileProvider))]
    [SurfacesPublicly(typeof(IWritableFileProvider))]
    [ExceptionContractAnnotation(true)]
    [ExceptionContractVerification(true)]
    // ReSharper disable once UnusedMember.Global
    internal class UADirectoryWritableFileProvider : UADirectoryFileProvider, IWritableFileProvider
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="fileTransfer">File transfer to use.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        [ThrowsNothing]
        public UADirectoryWritableFileProvider([NotNull] IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor)
            : base(Check.PassThroughNonNull(fileTransfer, nameof(fileTransfer)),
                Check.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor)),
                Check.PassThroughNonNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor)))
        {
        }

        [MustUseReturnValue]
        [ThrowsNothing]
        public override string ToString()
        {
            // Prefixes the base description so writable and read-only providers on the same node
            // can be told apart in text.
            return "Writable; " + base.ToString();
        }

        [ThrowsNothing]
        public IWritableDirectoryContents GetWritableDirectoryContents(string subpath)
        {
            // A null subpath is passed through as null rather than resolved.
            return FileTransfer.GetWritableDirectoryContents(EndpointDescriptor, DirectoryNodeDescriptor,
                Array.Empty<string>(), subpath?.ResolvePurePath());
        }

        public IWritableFileInfo GetWritableFileInfo(string subpath)
        {
            // Unlike the directory lookup, a null subpath is rejected here before resolution
            // instead of being forwarded; this method also carries no ThrowsNothing annotation.
            var resolvedSubpath = Always.PassThroughNonNull(subpath, nameof(subpath)).ResolvePurePath();
            return FileTransfer.GetWritableFileInfo(EndpointDescriptor, DirectoryNodeDescriptor, Array.Empty<string>(),
                resolvedSubpath);
        }
    }
}
