using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer
{
    /// <summary>
    /// Provides extension methods for the <see cref="IEasyUAFileTransfer"/>.
    /// </summary>
    public static partial class IEasyUAFileTransferExtension
    {
        #region Finding

        /// <overloads>
        /// <summary>
        /// Finds a ‘directory’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks up a ‘directory’ identified by its <see cref="UAEndpointDescriptor"/>
        /// and <see cref="UANodeDescriptor"/>.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <example>
        /// <include file='Examples.xml' path='OPCToolbox_EasyOPCClasses/Members[@name="M:BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferExtension.FindDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodeDescriptor)"]/*' />
        /// </example>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>nodeDescriptor</strong> it identifies the top-level node to be looked up.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="namedNodeDescriptor">
        /// The container and opaque <see cref="UANodeDescriptor"/> of a node representing the ‘directory’. Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘directory’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [CanBeNull]
        public static UANodeDescriptor FindDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANamedNodeDescriptor namedNodeDescriptor
            )
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(namedNodeDescriptor, nameof(namedNodeDescriptor));

            // A final node descriptor short-circuits the search, and the path and node name are
            // then ignored. The node is only checked for being a directory, and null is returned
            // when it is not.
            if (namedNodeDescriptor.HasFinalNodeDescriptor)
            {
                // No need to search, the finalNodeDescriptor is already a directory
                return (!fileTransfer.IsDirectory(endpointDescriptor, namedNodeDescriptor.FinalNodeDescriptor))
                    ? null
                    : namedNodeDescriptor.FinalNodeDescriptor;
            }

            // We need to search
            UANamedNodePath namedNodePath = namedNodeDescriptor.NamedNodePath;
            // The node name is appended to the path elements, so the whole chain is walked as
            // directories. For example, path ["a", "b"] with node name "c" looks up a, then b,
            // then c, and all three must be directories.
            return FindDirectory(
                fileTransfer,
                endpointDescriptor,
                namedNodePath.BaseNodeDescriptor,
                namedNodePath.PathElements.AppendOne(namedNodeDescriptor.NodeName).AsIReadOnlyList()
                );
        }

        /// <overloads>
        /// <summary>
        /// Finds a ‘directory’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks up a ‘directory’ identified by its <see cref="UAEndpointDescriptor"/>
        /// and <see cref="UANodeDescriptor"/>.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <!--
        /// The example for this overload is the same as for the <see cref="FindDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodeDescriptor)"/> overload.
        /// -->
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>directoryNodeDescriptor</strong> it identifies the directory to be looked in.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNodeDescriptor">
        /// The opaque <see cref="UANodeDescriptor"/> of a node that represents a ‘directory’ in which the operation is done.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryPathElements">
        /// A sequence of directory names specifying the directory to be looked in.
        /// If empty, the directory denoted by <paramref name="directoryNodeDescriptor"/> is considered.
        /// Otherwise, the first directory name must consist of the name only,
        /// and specifies a ‘subdirectory’ directly contained in the directory denoted by
        /// <paramref name="directoryNodeDescriptor"/>. Second and subsequent directory name describes
        /// the hierarchy downwards.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘directory’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [CanBeNull]
        public static UANodeDescriptor FindDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [ItemNotNull, NotNull] IReadOnlyList<string> directoryPathElements
            )
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            // This also rejects a null element inside the list, not only a null list, before any
            // server call is made.
            Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));

            // Get function result
            foreach (string directoryPathElement in directoryPathElements)
            {
                // The parameter is reused as the cursor, so each name is looked up directly inside
                // the directory found by the step before.
                directoryNodeDescriptor = fileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor,
                    directoryPathElement);
                // The walk stops at the first name that does not resolve. A later name is never
                // tried under a missing parent, and one miss anywhere gives null for the whole
                // path.
                if (directoryNodeDescriptor == null)
                    return null;
            }

            // Return it
            return directoryNodeDescriptor;
        }

        /// <overloads>
        /// <summary>
        /// Finds a ‘file’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks up a ‘file’ identified by its <see cref="UAEndpointDescriptor"/>
        /// and <see cref="UANodeDescriptor"/>.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <example>
        /// <include file='Examples.xml' path='OPCToolbox_EasyOPCClasses/Members[@name="M:BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferExtension.FindFile(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodeDescriptor)"]/*' />
        /// </example>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>nodeDescriptor</strong> it identifies the top-level node to be looked up.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="namedNodeDescriptor">
        /// The container and opaque <see cref="UANodeDescriptor"/> of a node representing the ‘file’. Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘file’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [CanBeNull]
        public static UANodeDescriptor FindFile(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANamedNodeDescriptor namedNodeDescriptor
            )
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(namedNodeDescriptor, nameof(namedNodeDescriptor));

            // Get function result
            if (namedNodeDescriptor.HasFinalNodeDescriptor)
            {
                // No need to search, the finalNodeDescriptor is already a file
                return (!fileTransfer.IsFile(endpointDescriptor, namedNodeDescriptor.FinalNodeDescriptor))
                    ? null
                    : namedNodeDescriptor.FinalNodeDescriptor;
            }

            // We need to search
            UANamedNodePath namedNodePath = namedNodeDescriptor.NamedNodePath;
            // Only the second tuple item is kept. The resolved containing directory is dropped,
            // and null means either the directory or the file was not found.
            return FindFile(fileTransfer, endpointDescriptor, namedNodePath.BaseNodeDescriptor,
                namedNodePath.PathElements, namedNodeDescriptor.NodeName).Item2;
        }

        /// <overloads>
        /// <summary>
        /// Finds a ‘file’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks up a ‘file’ identified by its <see cref="UAEndpointDescriptor"/>
        /// and <see cref="UANodeDescriptor"/>.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <!--
        /// The example for this overload is the same as for the <see cref="FindFile(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodeDescriptor)"/> overload.
        /// -->
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>directoryNodeDescriptor</strong> it identifies the directory to be looked in.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNodeDescriptor">
        /// The opaque <see cref="UANodeDescriptor"/> of a node that represents a ‘directory’ in which the operation is done.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryPathElements">
        /// A sequence of directory names specifying the directory to be looked in.
        /// If empty, the directory denoted by <paramref name="directoryNodeDescriptor"/> is considered.
        /// Otherwise, the first directory name must consist of the name only,
        /// and specifies a ‘subdirectory’ directly contained in the directory denoted by
        /// <paramref name="directoryNodeDescriptor"/>. Second and subsequent directory name describes
        /// the hierarchy downwards.
        /// </param>
        /// <param name="fileName">
        /// The name of the ‘file’ in the directory denoted by <paramref name="directoryNodeDescriptor"/>.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// A tuple containing two items, namely an opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘directory’,
        /// and an opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘file’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public static (UANodeDescriptor directory, UANodeDescriptor file) FindFile(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [ItemNotNull, NotNull] IReadOnlyList<string> directoryPathElements,
            [NotNull] string fileName
            )
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
            Always.RequiresNotNull(fileName, nameof(fileName));

            // Get function result
            UANodeDescriptor directoryNodeDescriptorFinal = FindDirectory(fileTransfer, endpointDescriptor,
                directoryNodeDescriptor, directoryPathElements);
            // When the directory walk fails, both items are null. When the directory exists but
            // holds no such file, the directory is returned with a null file, so callers can tell
            // the two failures apart.
            return (directoryNodeDescriptorFinal == null)
                ? (null, null)
                : (directoryNodeDescriptorFinal, fileTransfer.FindFile(endpointDescriptor,
                    directoryNodeDescriptorFinal, fileName));
        }

        /// <overloads>
        /// <summary>
        /// Finds a ‘file’ or ‘directory’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks up a ‘file’/‘directory’ identified by its <see cref="UAEndpointDescriptor"/>
        /// and <see cref="UANodeDescriptor"/>.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <example>
        /// <include file='Examples.xml' path='OPCToolbox_EasyOPCClasses/Members[@name="M:BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferExtension.FindFileOrDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodeDescriptor)"]/*' />
        /// </example>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>nodeDescriptor</strong> it identifies the top-level node to be looked up.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="namedNodeDescriptor">
        /// The container and opaque <see cref="UANodeDescriptor"/> of a node representing the ‘file’ or ‘directory’.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘file’ or ‘directory’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [CanBeNull]
        public static UANodeDescriptor FindFileOrDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANamedNodeDescriptor namedNodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(namedNodeDescriptor, nameof(namedNodeDescriptor));

            // Get function result
            if (namedNodeDescriptor.HasFinalNodeDescriptor)
            {
                // No need to search, the finalNodeDescriptor is already a file or directory
                return (!IsFileOrDirectory(fileTransfer, endpointDescriptor, namedNodeDescriptor.FinalNodeDescriptor))
                    ? null
                    : namedNodeDescriptor.FinalNodeDescriptor;
            }

            // We need to search
            UANamedNodePath namedNodePath = namedNodeDescriptor.NamedNodePath;
            return FindFileOrDirectory(fileTransfer, endpointDescriptor, namedNodePath.BaseNodeDescriptor,
                namedNodePath.PathElements, namedNodeDescriptor.NodeName).Item2;
        }

        /// <overloads>
        /// <summary>
        /// Finds a ‘file’ or ‘directory’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks up a ‘file’/‘directory’ identified by its <see cref="UAEndpointDescriptor"/>
        /// and <see cref="UANodeDescriptor"/>.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <!--
        /// The example for this overload is the same as for the <see cref="FindFileOrDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodeDescriptor)"/> overload.
        /// -->
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>directoryNodeDescriptor</strong> it identifies the directory to be looked in.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNodeDescriptor">
        /// The opaque <see cref="UANodeDescriptor"/> of a node that represents a ‘directory’ in which the operation is done.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryPathElements">
        /// A sequence of directory names specifying the directory to be looked in.
        /// If empty, the directory denoted by <paramref name="directoryNodeDescriptor"/> is considered.
        /// Otherwise, the first directory name must consist of the name only,
        /// and specifies a ‘subdirectory’ directly contained in the directory denoted by
        /// <paramref name="directoryNodeDescriptor"/>. Second and subsequent directory name describes
        /// the hierarchy downwards.
        /// </param>
        /// <param name="fileOrDirectoryName">
        /// The name of the ‘file’ or ‘directory’ in the directory denoted by <paramref name="directoryNodeDescriptor"/>.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// A tuple containing two items, namely an opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘directory’,
        /// and an opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘file’ or ‘directory’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public static (UANodeDescriptor directory, UANodeDescriptor fileOrDirectory) FindFileOrDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [ItemNotNull, NotNull] IReadOnlyList<string> directoryPathElements,
            [NotNull] string fileOrDirectoryName)
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
            Always.RequiresNotNull(fileOrDirectoryName, nameof(fileOrDirectoryName));

            // Get function result
            UANodeDescriptor directoryNodeDescriptorFinal = FindDirectory(fileTransfer, endpointDescriptor,
                directoryNodeDescriptor, directoryPathElements);
            // Same shape as the file lookup. A missing directory gives (null, null), while a found
            // directory with no matching child gives (directory, null).
            return (directoryNodeDescriptorFinal == null)
                ? (null, null)
                : (directoryNodeDescriptorFinal, FindFileOrDirectory(fileTransfer, endpointDescriptor,
                    directoryNodeDescriptorFinal, fileOrDirectoryName));
        }

        /// <overloads>
        /// <summary>
        /// Finds a ‘file’ or ‘directory’ with specified <see cref="string"/> name, directly contained in the specified directory.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks up a ‘file’/‘directory’ with specified <see cref="string"/> name, directly contained in the
        /// specified directory.
        /// </para>
        /// <note type="note">
        /// Note that the directory network node on some servers not implement the optional <c>Browse</c> method on the operations;
        /// if the node on such a server does not support the <c>Browse</c>,
        /// this method will return <see langword="null" /> for all combinations of parameters.
        /// </note>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor identifying the directory to be looked in.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNodeDescriptor">
        /// The opaque <see cref="UANodeDescriptor"/> of a node that represents a ‘directory’ in which the operation is done.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="fileOrDirectoryName">
        /// The name of the ‘file’ or ‘directory’ in the directory denoted by <paramref name="directoryNodeDescriptor"/>.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘file’ or ‘directory’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [CanBeNull]
        public static UANodeDescriptor FindFileOrDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [NotNull] string fileOrDirectoryName)
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(fileOrDirectoryName, nameof(fileOrDirectoryName));

            // Get function result
            UANodeDescriptor nodeDescriptor =
                fileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileOrDirectoryName);
            // The file lookup runs first, so if a file and a directory share the name in the same
            // directory, the file is returned. A directory lookup costs a second round trip only
            // when no file matched.
            return nodeDescriptor ??
                   fileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, fileOrDirectoryName);
        }

        /// <summary>
        /// Finds the file system of the OPC UA server on the specified endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The file system in OPC UA is defined by the FileType standard. This method
        /// returns a <see cref="UANodeDescriptor"/> of a node that represents the ‘file system’ on the specified endpoint.
        /// </para>
        /// <para>
        /// Use this method to obtain a node on which other methods such as <see cref="FindFile(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UANodeDescriptor,System.Collections.Generic.IReadOnlyList{System.String},System.String)"/> can be used in order to locate further
        /// files or other file system objects.
        /// </para>
        /// </remarks>
        /// <note type="note">
        /// This method is supported only on <see cref="IEasyUAFileTransfer"/> which support the ‘File Access’.
        /// </note>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the file system.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [CanBeNull]
        public static UANodeDescriptor FindFileSystem(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor)
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));

            // Get function result
            return fileTransfer.FindFileSystem(endpointDescriptor,
                new UANodeDescriptor(UAObjectIds.ObjectsFolder));
        }

        /// <summary>
        /// Finds a ‘root directory’ and the path to the ‘file’ or ‘directory’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks starting from a child of the specified endpoint
        /// up the tree for the first node which <see cref="IsRootDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UANodeDescriptor)">is the root directory</see>.
        /// It records the relative path to the specified child from the root directory and
        /// returns a structure containing all pieces of this information.
        /// </para>
        /// </remarks>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Must not be <see langword="null" />.
        /// </param>
        /// <param name="fileOrDirectoryNodeDescriptor">
        /// Opaque <see cref="UANodeDescriptor"/> of the node where the search up the tree start. The search actually starts in its parent.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// A structure with named node descriptor containing several separate pieces of information related to the matching tree node,
        /// or <see langword="null" /> if no matching tree node could be found.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [CanBeNull]
        public static UANamedNodeDescriptor FindRootAndPath(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));

            // Find the parent directory of the given file or directory
            UANodeDescriptor currentNode = fileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);

            var pathElements = new List<string>();
            // Find the root directory, going up-tree
            while (((currentNode != null)) && (!IsRootDirectory(fileTransfer, endpointDescriptor, currentNode)))
            {
                // Names are inserted at the front because the walk goes upward, which keeps the
                // list in root-to-leaf order. The root's own name is never added. For example, for
                // a file f in /r/a/b with r as root, the result is base r, path ["a", "b"] and
                // name f.
                pathElements.Insert(0, GetDirectoryName(fileTransfer, endpointDescriptor, currentNode));
                currentNode = fileTransfer.FindParentDirectory(endpointDescriptor, currentNode);
            }

            // If found...
            return (currentNode == null)
                ? null
                : new UANamedNodeDescriptor(currentNode, pathElements, GetName(fileTransfer,
                    endpointDescriptor, fileOrDirectoryNodeDescriptor), fileOrDirectoryNodeDescriptor);
        }

        /// <summary>
        /// Finds a ‘root directory’ containing the specified ‘file’ or ‘directory’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This method looks starting from a child of the specified endpoint
        /// up the tree for the first node which <see cref="IsRootDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.UANodeDescriptor)">is the root directory</see>.
        /// </para>
        /// </remarks>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Must not be <see langword="null" />.
        /// </param>
        /// <param name="fileOrDirectoryNodeDescriptor">
        /// Opaque <see cref="UANodeDescriptor"/> of the node where the search up the tree start. If this node is a file, the search actually starts in its parent.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of the ‘root directory’,
        /// or <see langword="null" /> if no matching tree node could be found.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [CanBeNull]
        public static UANodeDescriptor FindRootDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));

            // Find the parent directory, if given a file name
            UANodeDescriptor currentNode = (fileTransfer.IsFile(endpointDescriptor,
                    fileOrDirectoryNodeDescriptor))
                ? fileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor)
                : fileOrDirectoryNodeDescriptor;

            // Find the root directory, going up-tree
            while (((currentNode != null)) && (!IsRootDirectory(fileTransfer, endpointDescriptor, currentNode)))
            {
                // The loop keeps no path, and it makes one round trip to the server per level,
                // both for the root test and for the parent lookup.
                currentNode = fileTransfer.FindParentDirectory(endpointDescriptor, currentNode);
            }

            // If found...
            return (currentNode);
        }

        #endregion

        #region Getting

        /// <overloads>
        /// <summary>
        /// Gets a ‘directory’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the ‘directory’ does not exist, an exception is thrown.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// <para><paramref name="directoryNamedNodePath" />
        /// does not denote an existing ‘directory’ on the endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>directoryNamedNodePath</strong> it identifies a directory to be looked up. Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNamedNodePath">
        /// The container and opaque <see cref="UANodeDescriptor"/> of a node representing the directory to be looked in. Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘directory’.
        /// </returns>
        /// <example>
        /// <include file='Examples.xml' path='OPCToolbox_EasyOPCClasses/Members[@name="M:BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferExtension.GetDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodePath)"]/*' />
        /// </example>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANamedNodePath directoryNamedNodePath
            )
        {
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNamedNodePath, nameof(directoryNamedNodePath));

            // The throwing variant of the walk is used, so a missing segment raises an exception
            // instead of returning null.
            return GetDirectory(fileTransfer, endpointDescriptor, directoryNamedNodePath.BaseNodeDescriptor, directoryNamedNodePath.PathElements);
        }

        /// <overloads>
        /// <summary>
        /// Gets a ‘directory’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the ‘directory’ does not exist, an exception is thrown.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// <para><paramref name="directoryNodeDescriptor" /> and <paramref name="directoryPathElements"/>
        /// together do not denote an existing ‘directory’ on the endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <!--
        /// The example for this overload is the same as for the <see cref="GetDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodePath)"/> overload.
        /// -->
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>directoryNodeDescriptor</strong> it identifies the directory to be looked in.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNodeDescriptor">
        /// The opaque <see cref="UANodeDescriptor"/> of a node that represents a ‘directory’ in which the operation is done.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryPathElements">
        /// A sequence of directory names specifying the directory to be looked in.
        /// If empty, the directory denoted by <paramref name="directoryNodeDescriptor"/> is considered.
        /// Otherwise, the first directory name must consist of the name only,
        /// and specifies a ‘subdirectory’ directly contained in the directory denoted by
        /// <paramref name="directoryNodeDescriptor"/>. Second and subsequent directory name describes
        /// the hierarchy downwards.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘directory’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [ItemNotNull, NotNull] IReadOnlyList<string> directoryPathElements
            )
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));

            // Get function result
            foreach (string directoryPathElement in directoryPathElements)
            {
                // Each step throws if its name is missing, which is why no null check is needed
                // between iterations. With an empty list the start node is returned unchecked.
                directoryNodeDescriptor = GetDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor,
                    directoryPathElement);
            }

            // Return it
            return directoryNodeDescriptor;
        }
        /// <overloads>
        /// <summary>
        /// Gets a ‘directory’ with specified <see cref="string"/> name, directly contained in the specified directory.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the ‘directory’ does not exist, an exception is thrown.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <!--
        /// The example for this overload is the same as for the <see cref="GetDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodePath)"/> overload.
        /// -->
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor identifying the directory to be looked in.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNodeDescriptor">
        /// The opaque <see cref="UANodeDescriptor"/> of a node that represents a ‘directory’ in which the operation is done.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryName">
        /// The name of the ‘directory’ in the directory denoted by <paramref name="directoryNodeDescriptor"/>.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘directory’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetDirectory(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [NotNull] string directoryName
            )
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(directoryName, nameof(directoryName));

            // Get function result
            UANodeDescriptor directoryNodeDescriptorFinal =
                fileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);

            // Failed?
            if (directoryNodeDescriptorFinal == null)
            {
                // The exception carries the containing directory node, because the missing child
                // has no node to report. The requested name appears only in the message text.
                throw UAException.Create(
                    new UAInvalidReferenceException(
                        $"OPC UA file transfer: Directory node {directoryNodeDescriptor} on endpoint {endpointDescriptor} does not contain a directory named '{directoryName}'.")
                    {
                        EndpointDescriptor = endpointDescriptor,
                        NodeDescriptor = directoryNodeDescriptor,
                    }
                    .SetErrorId("BriviNex.{CA69490D}"));
            }

            // Return it
            return directoryNodeDescriptorFinal;
        }

        /// <summary>
        /// Gets the ‘directory’ name of the specified *directory* node on a specific endpoint.
        /// </summary>
        /// <note type="note">
        /// <p>
        /// This method is supported only on <see cref="IEasyUAFileTransfer"/> which support the ‘File Access’.
        /// </p>
        /// </note>
        /// <!--
        /// The example for this overload is the same as for the <see cref="GetDirectory(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodePath)"/> overload.
        /// -->
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>directoryNodeDescriptor</strong> it identifies the directory to be looked in.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNodeDescriptor">
        /// The opaque <see cref="UANodeDescriptor"/> of a node that represents a ‘directory’ in which the operation is done.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// The name of the ‘directory’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [NotNull]
        public static string GetDirectoryName(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor
            )
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));

            // Check it
            CheckIsDirectory(fileTransfer, endpointDescriptor, directoryNodeDescriptor);

            // Get function result
            return GetName(fileTransfer, endpointDescriptor, directoryNodeDescriptor);
        }

        /// <overloads>
        /// <summary>
        /// Gets a ‘file’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the ‘file’ does not exist, an exception is thrown.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// <para><paramref name="fileNamedNodeDescriptor" />
        /// does not denote an existing ‘file’ on the endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <example>
        /// <include file='Examples.xml' path='OPCToolbox_EasyOPCClasses/Members[@name="M:BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferExtension.GetFile(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodePath)"]/*' />
        /// </example>
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>fileNamedNodeDescriptor</strong> it identifies a file to be looked up. Must not be <see langword="null" />.
        /// </param>
        /// <param name="fileNamedNodeDescriptor">
        /// The container and opaque <see cref="UANodeDescriptor"/> of a node representing the file to be looked in. Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// An opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘file’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        [NotNull]
        public static UANodeDescriptor GetFile(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANamedNodeDescriptor fileNamedNodeDescriptor
            )
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNamedNodeDescriptor, nameof(fileNamedNodeDescriptor));

            // Get function result
            if (fileNamedNodeDescriptor.HasFinalNodeDescriptor)
            {
                // No need to search, the finalNodeDescriptor is already a file
                if (!fileTransfer.IsFile(endpointDescriptor, fileNamedNodeDescriptor.FinalNodeDescriptor))
                {
                    // Failed?
                    throw UAException.Create(
                        new UAInvalidReferenceException(
                            $"OPC UA file transfer: Node {fileNamedNodeDescriptor.FinalNodeDescriptor} on endpoint {endpointDescriptor} does not refer to a file.")
                        {
                            EndpointDescriptor = endpointDescriptor,
                            NodeDescriptor = fileNamedNodeDescriptor.FinalNodeDescriptor,
                        }
                        .SetErrorId("BriviNex.{CD3EB058}"));
                }

                // The final descriptor is returned without consulting the path or node name, once
                // the file check has passed.
                return (fileNamedNodeDescriptor.FinalNodeDescriptor);
            }

            // We need to search
            UANamedNodePath namedNodePath = fileNamedNodeDescriptor.NamedNodePath;
            // Only the file descriptor is kept. Any missing directory or file surfaces as an
            // exception from the call, never as null.
            return GetFile(fileTransfer, endpointDescriptor, namedNodePath.BaseNodeDescriptor,
                namedNodePath.PathElements, fileNamedNodeDescriptor.NodeName).Item2;
        }


        /// <overloads>
        /// <summary>
        /// Gets a ‘file’ on a specific endpoint.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If the ‘file’ does not exist, an exception is thrown.
        /// </para>
        /// </remarks>
        /// <exception cref="UAException">
        /// <para><paramref name="endpointDescriptor" /> does not denote a valid endpoint.</para>
        /// <para><paramref name="directoryNodeDescriptor" /> and <paramref name="directoryPathElements"/>
        /// together do not denote an existing ‘directory’ on the endpoint.</para>
        /// <para><paramref name="directoryNodeDescriptor" />, <paramref name="directoryPathElements"/>
        /// and <paramref name="fileName" /> together do not denote an existing ‘file’ on the endpoint.</para>
        /// </exception>
        /// </overloads>
        /// <!--
        /// The example for this overload is the same as for the <see cref="GetFile(BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransfer,BriviNex.EasyOpc.UA.UAEndpointDescriptor,BriviNex.EasyOpc.UA.Navigation.UANamedNodePath)"/> overload.
        /// -->
        /// <param name="fileTransfer">
        /// The <see cref="IEasyUAFileTransfer"/> object, as in <c>easyUAFileTransfer</c>.
        /// </param>
        /// <param name="endpointDescriptor">
        /// The endpoint descriptor. Together with <strong>directoryNodeDescriptor</strong> it identifies the directory to be looked in.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryNodeDescriptor">
        /// The opaque <see cref="UANodeDescriptor"/> of a node that represents a ‘directory’ in which the operation is done.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <param name="directoryPathElements">
        /// A sequence of directory names specifying the directory to be looked in.
        /// If empty, the directory denoted by <paramref name="directoryNodeDescriptor"/> is considered.
        /// Otherwise, the first directory name must consist of the name only,
        /// and specifies a ‘subdirectory’ directly contained in the directory denoted by
        /// <paramref name="directoryNodeDescriptor"/>. Second and subsequent directory name describes
        /// the hierarchy downwards.
        /// </param>
        /// <param name="fileName">
        /// The name of the ‘file’ in the directory denoted by <paramref name="directoryNodeDescriptor"/>.
        /// Must not be <see langword="null" />.
        /// </param>
        /// <returns>
        /// A tuple containing two items, namely an opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘directory’,
        /// and an opaque <see cref="UANodeDescriptor"/> of a node that represents the ‘file’.
        /// </returns>
        [Throws(typeof(ArgumentNullException)), Throws(typeof(ObjectDisposedException)), Throws(typeof(UAException))]
        public static (UANodeDescriptor directory, UANodeDescriptor file) GetFile(
            [NotNull] this IEasyUAFileTransfer fileTransfer,
            [NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [ItemNotNull, NotNull] IReadOnlyList<string> directoryPathElements,
            [NotNull] string fileName
            )
        {
            // Contract
            Always.RequiresNotNull(fileTransfer, nameof(fileTransfer));
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresAllNotNull(directoryPathElements, nameof(directoryPathElements));
            Always.RequiresNotNull(fileName, nameof(fileName));

            // Get function result
            UANodeDescriptor directoryNodeDescriptorFinal = GetDirectory(fileTransfer, endpointDescriptor,
                directoryNodeDescriptor, directoryPathElements);
            // The directory is resolved first, so a missing directory is reported before the file
            // name is ever looked up.
            return (directoryNodeDescriptorFinal, GetFile(fileTransfer, endpointDescriptor,
                directoryNodeDescriptorFinal, fileName));
        }

        #endregion
    }
}
