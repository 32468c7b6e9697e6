using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer.Implementation;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.FileTransfer
{
    /// <summary>
    /// Implements the functionality of the <see cref="EasyUAFileTransferClient"/> object.
    /// </summary>
    /// <threadsafety static="true" instance="true"/>
    [Serializable]
    [ComVisible(false)]
    [DisplayName("AlleRo File Transfer Client Core")]
    [Description("The core part of the EasyUAFileTransferClient object.")]
    [ExceptionContractVerification(true)]
    [ExceptionContractAnnotation(true)]
    [Tester(
        "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
    ]
    public class EasyUAFileTransferClientCore : EasyUASpecializedClient, IEasyUAFileTransferClient
    {
        /// <summary>
        /// This name serves as the switch key and also as the default-value key in the attributes
        /// above; both must stay identical.
        /// </summary>
        private const string FileTransferSwitchName = "BriviNex.EasyOpc.UA.EasyUAFileTransferClientCore.FileTransfer";

        /// <summary>
        /// Gets the switch that specifies the trace switch for this module related to the file transfer.
        /// </summary>
        [NotNull]
        [SwitchDefault(FileTransferSwitchName, "0")]
        [Switch(FileTransferSwitchName, typeof(BooleanSwitch),
            SwitchDescription = "Trace file transfer objects created by the client.")]
        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static BooleanSwitch FileTransferSwitch
        {
            [ThrowsNothing]
            get { return _fileTransferSwitch; }
        }

        /// <summary>
        /// The switch is looked up once, per type, when the type is initialized. All instances
        /// share it.
        /// </summary>
        private static readonly BooleanSwitch _fileTransferSwitch =
            SwitchManager.Instance.ProtectedGetBooleanSwitch(FileTransferSwitchName);

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAFileTransferClientParameters _parameters = new EasyUAFileTransferClientParameters();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IEasyUAFileTransfer> _lazyInnerFileTransfer;

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        [ThrowsNothing]
        public EasyUAFileTransferClientCore()
            : base(null, typeof(EasyUAFileTransferClientCore), "EasyUAFileTransferClient")
        {
        }

        /// <summary>
        /// Initializes a new instance of this class by cloning (copying) an existing instance.
        /// </summary>
        /// <param name="fileTransferClient"></param>
        /// <exception cref="ArgumentNullException"><paramref name="fileTransferClient"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAFileTransferClientCore([NotNull] EasyUAFileTransferClientCore fileTransferClient)
            : base(Always.PassThroughNonNull(fileTransferClient, nameof(fileTransferClient)))
        {
            _parameters = (EasyUAFileTransferClientParameters)fileTransferClient._parameters.Clone();
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="originalClient">Original client which is being extended by the new instance.</param>
        /// <exception cref="ArgumentNullException"><paramref name="originalClient"/> is null.</exception>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAFileTransferClientCore([NotNull] IEasyUAClient originalClient)
            : base(Always.PassThroughNonNull(originalClient, nameof(originalClient)), typeof(EasyUAFileTransferClientCore),
                "EasyUAFileTransferClient")
        {
        }

        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> instance to retrieve data from.</param>
        /// <param name="context">The <see cref="StreamingContext"/> instance used for deserialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
        /// <exception cref="SerializationException">There is a problem during serialization.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [Throws(typeof(InvalidCastException))]
        protected EasyUAFileTransferClientCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Parameters is restored under the same name that GetObjectData writes it with. The
            // two names must stay in sync, or deserialization will fail.
            _parameters = info.GetObjectNotNull<EasyUAFileTransferClientParameters>(nameof(Parameters));
        }

        /// <summary>
        /// The <b>Parameters</b> property.
        /// </summary>
        [Description("Specifies parameters used by the OPC UA File Transfer client.")]
        [DisplayName("Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public EasyUAFileTransferClientParameters Parameters
        {
            [ThrowsNothing]
            get { return _parameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Null is rejected here so that _parameters is never null; CreateInnerFileTransfer
                // dereferences it without checking.
                Always.RequiresNotNull(value, nameof(value));
                // Assigning new parameters after the first file operation has no effect on the
                // inner transfer that was already built.
                _parameters = value;
            }
        }

        /// <summary>
        /// Returns a clone (copy) of this instance.
        /// </summary>
        /// <returns>
        /// A new instance that is a copy, i.e., is a clone, of this instance.
        /// </returns>
        /// <overrides>
        /// <see cref="object.Clone"/>.
        /// </overrides>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone uses the copy constructor, so what gets copied is whatever the base copy
            // constructor copies. This class also copies _parameters, so a clone uses a copy of
            // the parameters of the source instance.
            return DeepClone();
        }


        /// <summary>
        /// Populates the provided <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info"/> is null.</exception>
        /// <exception cref="SerializationException">There is a problem during serialization.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.EasyUASpecializedClient.GetObjectData(System.Runtime.Serialization.SerializationInfo,System.Runtime.Serialization.StreamingContext)"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            // The base data is written first, and the serialization constructor likewise reads the
            // base data before reading Parameters.
            base.GetObjectData(info, context);
            // This stores Parameters under nameof(Parameters), the key the serialization
            // constructor reads back. The inner transfer object itself is not serialized; a
            // deserialized instance creates a new one through Construct.
            info.AddValue(nameof(Parameters), Parameters);
        }

        /// <summary>
        /// Gets a service object.
        /// </summary>
        /// <param name="serviceType">The type of service object to get.</param>
        /// <returns>A service object of type <i>serviceType</i>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="serviceType"/> is null.</exception>
        /// <overrides>
        /// <see cref="EasyUASpecializedClient.GetService"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            {
                // The base class is asked first, so a service it provides takes precedence over
                // this client's own interface.
                object service = base.GetService(serviceType);
                if (service != null)
                    return service;
            }

            // This instance exposes itself as IEasyUAFileTransferClient. Any other type that the
            // base does not resolve yields null.
            if (serviceType == typeof(IEasyUAFileTransferClient))
                return this;

            return null;
        }

        /// <summary>
        /// Closes the file, whether currently opened for read or write.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where the file resides.</param>
        /// <param name="fileNodeDescriptor">Node descriptor of the file (data variable node).</param>
        /// <param name="fileHandle">Handle of the file to close.</param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null, or
        /// <paramref name="fileNodeDescriptor"/>is null, or <paramref name="fileHandle"/> is null.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <seealso cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.CloseFile"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void CloseFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // The disposed check comes after the argument checks, so null arguments raise
            // ArgumentNullException even on a disposed object. The same ordering is used in every
            // operation below.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // Closing a file goes through the full decorator chain, including tracing and any
            // chunking or adaptive layers that are enabled.
            InnerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }

        /// <summary>
        /// Creates a directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to create the directory.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor of the parent directory (folder).</param>
        /// <param name="directoryName">Name of the directory (folder) to create.</param>
        /// <returns>
        /// Node id of the directory created.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR
        /// <paramref name="directoryNodeDescriptor"></paramref> is null, OR
        /// <paramref name="directoryName"></paramref> is null,
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.CreateDirectory"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId CreateDirectory(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, string directoryName)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(directoryName, nameof(directoryName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        }

        /// <summary>
        /// Creates a new file in the specified directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to create the file.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor of the parent directory (folder).</param>
        /// <param name="fileName">Name of the file to create.</param>
        /// <param name="openFile">Whether the file should be opened immediately after creation.</param>
        /// <returns>
        /// Node id of the newly created file and the file handle that allows further operations on the file.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR
        /// <paramref name="directoryNodeDescriptor"></paramref> is null, OR
        /// <paramref name="fileName"></paramref> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.CreateFile"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public (UANodeId fileNodeId, UAFileHandle? fileHandle) CreateFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, string fileName, bool openFile)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(fileName, nameof(fileName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            // The tuple pairs the new node id with a file handle. The handle's content when
            // openFile is false is decided by the inner transfer, not here.
            return (InnerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, openFile));
        }

        /// <summary>
        /// Deletes an existing file or directory (folder) in the specified directory.
        /// </summary>
        /// <overloads>
        /// Deletes an existing file or directory (folder) in the specified directory.
        /// </overloads>
        /// <param name="endpointDescriptor">Endpoint where to delete the object.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor of the parent directory (folder).</param>
        /// <param name="existingFileOrDirectoryNodeId">Existing file or directory (folder) to be deleted.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR
        /// <paramref name="directoryNodeDescriptor"></paramref> is null, OR
        /// <paramref name="existingFileOrDirectoryNodeId"></paramref> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.Delete"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void Delete(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);
        }

        /// <summary>
        /// Finds the specified directory within another directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to find the directory.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor of the directory within which to find the directory.</param>
        /// <param name="directoryName">Name of the directory to find.</param>
        /// <returns>
        /// Node descriptor of the directory, or null if the directory is not found.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR
        /// <paramref name="directoryNodeDescriptor"></paramref> is null, OR
        /// <paramref name="directoryName"></paramref> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <appliesTo>AddressSpaceClient</appliesTo>
        /// <appliesTo>ClientStandalone</appliesTo>
        /// <overrides>
        /// <see cref="IEasyUAFileTransferClient.FindDirectory"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindDirectory(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, string directoryName)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(directoryName, nameof(directoryName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName));
        }

        /// <summary>
        /// Finds the specified file within a directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to find the file.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor of the directory within which to find the file.</param>
        /// <param name="fileName">Name of the file to find.</param>
        /// <returns>
        /// Node descriptor of the file, or null if the file is not found.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR
        /// <paramref name="directoryNodeDescriptor"></paramref> is null, OR
        /// <paramref name="fileName"></paramref> is null
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <appliesTo>AddressSpaceClient</appliesTo>
        /// <appliesTo>ClientStandalone</appliesTo>
        /// <overrides>
        /// <see cref="IEasyUAFileTransferClient.FindFile"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, string fileName)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(fileName, nameof(fileName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName));
        }

        /// <summary>
        /// Finds the file system access within the given object.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to find the file system access.</param>
        /// <param name="objectNodeDescriptor">Node descriptor of the object within which to find the
        /// file system access.</param>
        /// <returns>
        /// Node descriptor of the file system access node, or null if not found.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR
        /// <paramref name="objectNodeDescriptor"></paramref> is null
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <appliesTo>AddressSpaceClient</appliesTo>
        /// <appliesTo>ClientStandalone</appliesTo>
        /// <overrides>
        /// <see cref="IEasyUAFileTransferClient.FindFileSystem"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindFileSystem(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor objectNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor));
        }

        /// <summary>
        /// Finds the parent directory of the specified file or directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to find the parent directory.</param>
        /// <param name="fileOrDirectoryNodeDescriptor">Node descriptor of the file or directory for which to find the
        /// parent directory.</param>
        /// <returns>
        /// Node descriptor of the parent directory, or null if the file or directory is the top one.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR
        /// <paramref name="fileOrDirectoryNodeDescriptor"></paramref> is null
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <appliesTo>AddressSpaceClient</appliesTo>
        /// <appliesTo>ClientStandalone</appliesTo>
        /// <overrides>
        /// <see cref="IEasyUAFileTransferClient.FindParentDirectory"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindParentDirectory(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor));
        }

        /// <summary>
        /// Gets the current position pointer of the file.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where the file resides.</param>
        /// <param name="fileNodeDescriptor">Node descriptor of the file (data variable node).</param>
        /// <param name="fileHandle">Handle of the file.</param>
        /// <returns>Current position of the file.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null, or
        /// <paramref name="fileNodeDescriptor"/>is null, or <paramref name="fileHandle"/> is null.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <seealso cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.GetFilePosition"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public long GetFilePosition(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle));
        }

        /// <summary>
        /// Gets multiple file properties.
        /// </summary>
        /// <param name="fileNodeArgumentsArray">Array of file argument combinations.</param>
        /// <returns>
        /// An array of results of "get file properties" operations.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="fileNodeArgumentsArray"/> is null
        /// or at least one of the elements has null node member.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.GetMultipleFileProperties"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult<UAFileProperties>[] GetMultipleFileProperties(IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
        {
            // This checks both that the list itself is not null and that none of its elements is
            // null. Per-element failures come back as ValueResult entries rather than exceptions.
            Always.RequiresAllNotNull(fileNodeArgumentsArray, nameof(fileNodeArgumentsArray));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray));
        }

        /// <summary>
        /// Gets multiple names of files or directories.
        /// </summary>
        /// <param name="fileOrDirectoryNodeArgumentsArray">Array of file or directory argument combinations.</param>
        /// <returns>
        /// An array of results of "get name" operations.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="fileOrDirectoryNodeArgumentsArray"/> is null
        /// or at least one of the elements has null node member.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.GetMultipleNames"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult<string>[] GetMultipleNames(IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
        {
            // The same null rule applies as for GetMultipleFileProperties: the list and every
            // element must be non-null.
            Always.RequiresAllNotNull(fileOrDirectoryNodeArgumentsArray, nameof(fileOrDirectoryNodeArgumentsArray));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray));
        }

        /// <summary>
        /// Determines if the node is a directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where the node resides.</param>
        /// <param name="nodeDescriptor">Node to evaluate.</param>
        /// <returns>
        /// True if the node is a directory, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR <paramref name="nodeDescriptor"></paramref> is null
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <appliesTo>AddressSpaceClient</appliesTo>
        /// <appliesTo>ClientStandalone</appliesTo>
        /// <overrides>
        /// <see cref="IEasyUAFileTransferClient.IsDirectory"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsDirectory(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor));
        }

        /// <summary>
        /// Determines if the node is a file.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where the node resides.</param>
        /// <param name="nodeDescriptor">Node to evaluate.</param>
        /// <returns>
        /// True if the node is a file, false otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR <paramref name="nodeDescriptor"></paramref> is null
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <appliesTo>AddressSpaceClient</appliesTo>
        /// <appliesTo>ClientStandalone</appliesTo>
        /// <overrides>
        /// <see cref="IEasyUAFileTransferClient.IsFile"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public bool IsFile(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor));
        }

        /// <summary>
        /// Lists all names of directories in a directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to list the directories.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor of the directory (folder).</param>
        /// <returns>
        /// A string collection containing the names of the directories.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"></paramref> is null, or
        /// <paramref name="directoryNodeDescriptor"></paramref> is null.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.ListDirectoryNames"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection ListDirectoryNames(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor));
        }

        /// <summary>
        /// Lists all names of files in a directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to list the files.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor of the directory (folder).</param>
        /// <returns>
        /// A string collection containing the names of the files.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"></paramref> is null, or
        /// <paramref name="directoryNodeDescriptor"></paramref> is null.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.ListFileNames"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public StringCollection ListFileNames(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor));
        }

        /// <summary>
        /// Moves or copies a file or directory (folder) in the specified directory to a new directory.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where to perform the operation.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor of the parent directory (folder).</param>
        /// <param name="existingFileOrDirectoryNodeId">Existing file or directory (folder) to be moved.</param>
        /// <param name="newDirectoryNodeId">Destination directory.</param>
        /// <param name="copyObject">True to copy the object, false to move the object.</param>
        /// <param name="newName">New name for the copied object. If an empty string is passed, the original name is used.</param>
        /// <returns>
        /// Node id of the moved or copied object.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="endpointDescriptor"></paramref> is null, OR
        /// <paramref name="directoryNodeDescriptor"></paramref> is null, OR
        /// <paramref name="existingFileOrDirectoryNodeId"></paramref> is null, OR
        /// <paramref name="newDirectoryNodeId"></paramref> is null, OR
        /// <paramref name="newName"></paramref> is null.
        /// </exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <overrides>
        /// <see cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.MoveOrCopy"/>
        /// </overrides>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UANodeId MoveOrCopy(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor directoryNodeDescriptor, UANodeId existingFileOrDirectoryNodeId,
            UANodeId newDirectoryNodeId, bool copyObject, string newName)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
            Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
            // An empty newName is allowed and is documented to keep the original name; only null
            // is rejected.
            Always.RequiresNotNull(newName, nameof(newName));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor,
                existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);
        }

        /// <summary>
        /// Opens the file.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where the file resides.</param>
        /// <param name="fileNodeDescriptor">Node descriptor of the file (data variable node).</param>
        /// <param name="openFileModes">File open modes.</param>
        /// <returns>Handle of the file.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null, or
        /// <paramref name="fileNodeDescriptor"/>is null.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <seealso cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.OpenFile"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public UAFileHandle OpenFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            // The openFileModes value is passed through without any validation here.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes));
        }

        /// <summary>
        /// Reads the specified number of bytes from the file.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where the file resides.</param>
        /// <param name="fileNodeDescriptor">Node descriptor of the file (data variable node).</param>
        /// <param name="fileHandle">Handle of the file from which to read the bytes.</param>
        /// <param name="length">The number of bytes to read.</param>
        /// <returns>Data that were read from the file.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null, or
        /// <paramref name="fileNodeDescriptor"/>is null, or <paramref name="fileHandle"/> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="length"/> is less than one.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <seealso cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.ReadFile"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public byte[] ReadFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, [ValueLimits(1, int.MaxValue)] int length)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // Zero is rejected as well as negative values; a read must ask for at least one byte,
            // matching ValueLimits(1, int.MaxValue).
            Always.Requires<ArgumentOutOfRangeException>((length > 0), nameof(length));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return (InnerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length));
        }

        /// <summary>
        /// Sets the position pointer of the file.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where the file resides.</param>
        /// <param name="fileNodeDescriptor">Node descriptor of the file (data variable node).</param>
        /// <param name="fileHandle">Handle of the file.</param>
        /// <param name="position">New value of the position pointer.</param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null, or
        /// <paramref name="fileNodeDescriptor"/>is null, or <paramref name="fileHandle"/> is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="position"/> is less than zero.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <seealso cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.SetFilePosition"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void SetFilePosition(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, [ValueLimits(0, long.MaxValue)] long position)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // Zero is valid and means the start of the file; only negative positions are rejected.
            Always.Requires<ArgumentOutOfRangeException>((position >= 0), nameof(position));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
        }

        /// <summary>
        /// Writes data to the file, at the position where the file read/write pointer points to.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint where the file resides.</param>
        /// <param name="fileNodeDescriptor">Node descriptor of the file (data variable node).</param>
        /// <param name="fileHandle">Handle of the file to write to.</param>
        /// <param name="data">Data to write to the file.</param>
        /// <exception cref="ArgumentNullException"><paramref name="endpointDescriptor"/> is null, or
        /// <paramref name="fileNodeDescriptor"/>is null, or <paramref name="fileHandle"/> is null, or
        /// <paramref name="data"/> is null.</exception>
        /// <exception cref="ObjectDisposedException">This object is disposed of.</exception>
        /// <exception cref="UAException">Operation failed.</exception>
        /// <seealso cref="BriviNex.EasyOpc.UA.FileTransfer.IEasyUAFileTransferClient.WriteFile"/>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(UAException))]
        public void WriteFile(UAEndpointDescriptor endpointDescriptor,
            UANodeDescriptor fileNodeDescriptor, UAFileHandle fileHandle, byte[] data)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // An empty array passes this check; only null is rejected.
            Always.RequiresNotNull(data, nameof(data));
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
        }

        /// <summary>
        /// This method is called immediately after construction of the object is finished.
        /// </summary>
        /// <overrides>
        /// <see cref="EasyUASpecializedClient.Construct"/>
        /// </overrides>
        [ThrowsNothing]
        protected override void Construct()
        {
            // The base construction runs first, because CreateInnerFileTransfer later uses
            // LicensedClient.
            base.Construct();
            // The inner transfer is built lazily, on first use, so any Parameters assigned before
            // the first file operation are taken into account. Changes made to Parameters after
            // that first use do not affect the inner object that already exists.
            _lazyInnerFileTransfer = new Lazy<IEasyUAFileTransfer>(CreateInnerFileTransfer);
        }

        /// <summary>
        /// Gets the inner file transfer object.
        /// It evaluates all the 'features' that are being added using the extension methods.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        private IEasyUAFileTransfer InnerFileTransfer => _lazyInnerFileTransfer.Value;

        /// <summary>
        /// Creates the inner file transfer object.
        /// It evaluates all the 'features' that are being added using the extension methods.
        /// Called only when the inner file transfer object is needed for the first time.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private IEasyUAFileTransfer CreateInnerFileTransfer()
        {
            // Builds the inner file transfer as a chain of decorators around the client-backed
            // transfer. Each enabled feature wraps the current result, so the step that runs last
            // becomes the outermost layer. Tracing is applied last, so it sees every call exactly
            // as the caller made it, before chunking, caching or model-change handling act on it.
            IEasyUAFileTransfer result = new ClientEasyUAFileTransfer(LicensedClient);

            // Model-change notification is added only when the licensed client offers an
            // IUANotifyModelChange service. When it does not, this layer is left out entirely and
            // nothing is substituted for it.
            var notifyModelChange = LicensedClient.GetService<IUANotifyModelChange>();
            if (notifyModelChange != null)
            {
                result = result.NotifyModelChange(notifyModelChange);
            }

            // Metadata caching wraps the model-change layer. Calls therefore reach the cache first
            // and only fall through to the model-change layer and the client on a miss.
            if (_parameters.EnableMetadataCaching)
            {
                result = result.CacheMetadata();
            }

            // The size-provider pipeline and the chunking layer are built only when chunking is
            // enabled. With chunking off, none of the ReadWriteSizeProviderParameters,
            // AdaptiveSizeProviderParameters or ChunkingParameters settings have any effect.
            if (_parameters.EnableChunking)
            {
                {
                    // Create a read/write size provider.
                    IUAReadWriteSizeProvider readWriteSizeProvider;
                    // With the client disabled, a null provider is used rather than no provider at
                    // all. This keeps the caching, adaptive and chunking steps below free of null
                    // checks.
                    if (!_parameters.ReadWriteSizeProviderParameters.EnableClient)
                        readWriteSizeProvider = new UANullReadWriteSizeProvider();
                    else
                        readWriteSizeProvider = new UAClientReadWriteSizeProvider(LicensedClient);
                    // The provider is cached only if it reports that it reliably detects
                    // invalidation. A provider that cannot detect invalidation is left uncached,
                    // even when caching is requested, so stale size limits are not kept around.
                    if (_parameters.ReadWriteSizeProviderParameters.EnableCaching &&
                        readWriteSizeProvider.ReliablyDetectsInvalidation)
                    {
                        readWriteSizeProvider = readWriteSizeProvider.Cache();
                    }

                    // The adaptive provider wraps whatever provider was chosen above, including
                    // the cached one. It is then both observed and used for chunking, so the
                    // limits it learns feed straight into the chunk sizes.
                    if (_parameters.ReadWriteSizeProviderParameters.EnableAdaptive)
                    {
                        var adaptiveSizeProvider = new UAAdaptiveReadWriteSizeProvider(readWriteSizeProvider);
                        {
                            // Copy the parameters.
                            adaptiveSizeProvider.Parameters = _parameters.AdaptiveSizeProviderParameters;
                        }
                        // The adaptive provider replaces the local variable here. The cast in the
                        // adaptive-sensing step below depends on this: when EnableAdaptive is
                        // true, readWriteSizeProvider must still be a
                        // UAAdaptiveReadWriteSizeProvider at that point.
                        readWriteSizeProvider = adaptiveSizeProvider;
                        // ObserveSizeLimits is applied before Chunk, so it sits inside the
                        // chunking layer and sees the individual chunked calls rather than the
                        // caller's whole request.
                        result = result.ObserveSizeLimits(adaptiveSizeProvider);
                    }

                    // Create the chunking extension.
                    result = result.Chunk(readWriteSizeProvider, _parameters.ChunkingParameters);

                    // Create the "adaptive sensing extension".
                    if (_parameters.ReadWriteSizeProviderParameters.EnableAdaptive)
                    {
                        // The adaptive-sensing layer is added after chunking, so it wraps the
                        // chunking layer. EnableAdaptive is read a second time here and must give
                        // the same answer as in the first check, otherwise the cast would fail or
                        // this layer would be skipped.
                        result = new AdaptiveSizeUAFileTransfer(result,
                            (UAAdaptiveReadWriteSizeProvider) readWriteSizeProvider);
                    }
                }
            }

            // The trace switch is read once, when the inner object is first built. Turning the
            // switch on or off afterwards does not add or remove tracing for this instance.
            if (FileTransferSwitch.Enabled)
            {
                result = result.Trace();
            }

            return result;
        }

        /// <summary>
        /// Returns a deep clone (copy) of this instance.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasyUAFileTransferClientCore DeepClone()
        {
            // The copy constructor passes through to the base and then takes a copy of _parameters
            // from the source instance.
            return new EasyUAFileTransferClientCore(this);
        }

        /// <summary>
        /// This is left empty on purpose; the class defines no invariant beyond the NotNull fields.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [ThrowsNothing]
        private void ResetParameters()
        {
            // The shared Default instance is assigned directly rather than a copy of it.
            Parameters = EasyUAFileTransferClientParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeParameters()
        {
            // Parameters are serialized by the designer only when the current value differs from
            // Default, as judged by the != operator of EasyUAFileTransferClientParameters.
            return Parameters != EasyUAFileTransferClientParameters.Default;
        }


    }

}
