using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Serialization;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.FileTransfer.Implementation;
using BriviNex.EasyOpc.UA.InformationModel.Internal;
using BriviNex.EasyOpc.UA.OperationModel;
using UAFileHandle = BriviNex.EasyOpc.UA.FileTransfer.UAFileHandle;
using Microsoft.Extensions.DependencyInjection;

namespace BriviNex.EasyOpc.UA.FileTransfer
{
    /// <summary>
    /// Represents an OPC UA File Transfer client.
    /// </summary>
    /// <seealso cref="IEasyUAFileTransferClient" />
    /// <seealso cref="IEasyUAFileTransfer" />
    /// <seealso cref="EasyUAFileTransferClientParameters" />
    /// <seealso cref="EasyUAFileTransferClientParameters.ChunkingParameters" />
    /// <seealso cref="UAChunkingParameters" />
    /// <seealso cref="EasyUAFileTransferClientParameters.AdaptiveSizeProviderParameters" />
    /// <seealso cref="UAAdaptiveReadWriteSizeProviderParameters" />
    /// <seealso cref="EasyUAFileTransferClientParameters.ReadWriteSizeProviderParameters" />
    /// <seealso cref="UASizeProviderParameters" />
    [Serializable]
    [BriviNex.BaseLib.Annotations.Designable]
    [DisplayName("AlleRo File Transfer Client")]
    [ComVisible(false)]
    [BriviNex.BaseLib.Annotations.ExceptionContractVerification(true)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof (ExpandableObjectConverter))]
    // ReSharper disable InconsistentNaming
    public sealed class EasyUAFileTransferClient : EasyUASpecializedClient, IEasyUAFileTransferClient
    {
        #region Construction and destruction

        /// <summary>
        /// Default constructor; initializes an instance with default values of all parameters and options.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [ThrowsNothing]
        public EasyUAFileTransferClient()
            : base(null, typeof (EasyUAFileTransferClient), nameof(EasyUAFileTransferClient))
        {
        }

        /// <summary>
        /// Initializes a new instance of this class from other instance.
        /// </summary>
        /// <param name="fileTransferClient">An instance that holds the value of all parameters.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        public EasyUAFileTransferClient([NotNull] EasyUAFileTransferClient fileTransferClient)
            : base(Always.PassThroughNonNull(fileTransferClient, nameof(fileTransferClient)))
        {
            _parameters = new EasyUAFileTransferClientParameters(fileTransferClient.Parameters);
        }

        /// <summary>
        /// Creates a new instance as an extension of an existing, already initialized instance.
        /// </summary>
        /// <param name="originalClient">The client instance to augment.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        public EasyUAFileTransferClient([NotNull] IEasyUAClient originalClient)
            : base(Always.PassThroughNonNull(originalClient, nameof(originalClient)), typeof (EasyUAFileTransferClient), nameof(EasyUAFileTransferClient))
        {
        }

        /// <summary>
        /// Initializes an instance from <see cref="SerializationInfo" />.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination of a serialization.</param>
        /// <seealso cref="GetObjectData" />
#pragma warning disable 612
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidCastException))]
        [Throws(typeof(SerializationException))]
        private EasyUAFileTransferClient([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // Deserialization restores Parameters under the key "Parameters". GetObjectData must
            // keep writing the same key, or older payloads will not load. A missing or null entry
            // fails here instead of leaving _parameters null.
            _parameters = info.GetObjectNotNull<EasyUAFileTransferClientParameters>("Parameters");
        }
#pragma warning restore 612

        #endregion

        #region Private fields

        /// <summary>
        /// Name of the switch that controls tracing of file transfer objects.
        /// </summary>
        private const string FileTransferSwitchName = "BriviNex.EasyOpc.UA.EasyUAFileTransferClient.FileTransfer";

        /// <summary>
        /// Lazily created inner file transfer object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IEasyUAFileTransfer> _lazyInnerFileTransfer;

        /// <summary>
        /// Parameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAFileTransferClientParameters _parameters = new EasyUAFileTransferClientParameters();

        /// <summary>
        /// The "file transfer" switch.
        /// </summary>
        private static readonly BooleanSwitch s_fileTransferSwitch =
            SwitchManager.Instance.ProtectedGetBooleanSwitch(FileTransferSwitchName);

        #endregion

        #region Private properties

        /// <summary>
        /// Switch representing the "file transfer" switch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [SwitchDefault(FileTransferSwitchName, @"0")]
        [Switch(FileTransferSwitchName, typeof (BooleanSwitch),
            SwitchDescription = "Trace file transfer objects created by the client.")]
        private static BooleanSwitch FileTransferSwitch
        {
            // The switch is obtained once, in the static initializer, so all instances share it.
            [ThrowsNothing]
            get => s_fileTransferSwitch;
        }

        /// <summary>
        /// Inner (wrapped) file transfer object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEasyUAFileTransfer InnerFileTransfer
        {
            // The first access runs CreateInnerFileTransfer through Lazy<T>. With its default
            // mode, concurrent first callers see a single instance.
            [ThrowsNothing]
            get => _lazyInnerFileTransfer.Value;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Specifies parameters used by the OPC UA File Transfer client.
        /// </summary>
        /// <exception cref="ArgumentNullException">The value is <c>null</c>.</exception>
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
                // Null is refused so that _parameters keeps its NotNull contract, which
                // CreateInnerFileTransfer relies on without checking.
                Always.RequiresNotNull(value, nameof(value));
                // The instance is stored by reference, not copied. Changes made through it before
                // the first file operation are picked up by the inner chain.
                _parameters = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Closes the specified file (<see cref="IEasyUAFileTransfer.CloseFile" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="fileNodeDescriptor">Specifies the node.</param>
        /// <param name="fileHandle">File handle obtained by an <see cref="OpenFile" /> operation.</param>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.CloseFile" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public void CloseFile([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));

            // Arguments are validated here so that a null fails with ArgumentNullException from
            // this method, before the lazy inner chain is built.
            InnerFileTransfer.CloseFile(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }

        /// <summary>
        /// Creates a directory (<see cref="IEasyUAFileTransfer.CreateDirectory" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="directoryNodeDescriptor">Specifies the node.</param>
        /// <param name="directoryName">Directory name.</param>
        /// <returns>Node ID of the directory created.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.CreateDirectory" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public UANodeId CreateDirectory([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string directoryName)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(directoryName, nameof(directoryName));

            // The inner chain is built on first use, so the first call of any operation also pays
            // for constructing it.
            return InnerFileTransfer.CreateDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        }

        /// <summary>
        /// Creates a file (<see cref="IEasyUAFileTransfer.CreateFile" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="directoryNodeDescriptor">Specifies the node.</param>
        /// <param name="fileName">File name.</param>
        /// <param name="openFile">Whether to open the file after it has been created.</param>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.CreateFile" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public (UANodeId fileNodeId, UAFileHandle fileHandle) CreateFile(
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor directoryNodeDescriptor,
            [NotNull] string fileName,
            bool openFile)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(fileName, nameof(fileName));

            return InnerFileTransfer.CreateFile(endpointDescriptor, directoryNodeDescriptor, fileName, openFile);
        }

        /// <summary>
        /// Deletes a file or a directory (<see cref="IEasyUAFileTransfer.Delete" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="directoryNodeDescriptor">Specifies the node.</param>
        /// <param name="existingFileOrDirectoryNodeId">Node ID of the existing file or directory.</param>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.Delete" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public void Delete([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileOrDirectoryNodeId)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));

            InnerFileTransfer.Delete(endpointDescriptor, directoryNodeDescriptor, existingFileOrDirectoryNodeId);
        }

        /// <summary>
        /// Searches for a child directory (<see cref="IEasyUAFileTransfer.FindDirectory" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="directoryNodeDescriptor">Specifies the parent directory node.</param>
        /// <param name="directoryName">Directory name to search for.</param>
        /// <returns>Node descriptor of the directory found.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.FindDirectory" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindDirectory([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string directoryName)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(directoryName, nameof(directoryName));

            return InnerFileTransfer.FindDirectory(endpointDescriptor, directoryNodeDescriptor, directoryName);
        }

        /// <summary>
        /// Searches for a child file (<see cref="IEasyUAFileTransfer.FindFile" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="directoryNodeDescriptor">Specifies the parent directory node.</param>
        /// <param name="fileName">File name to search for.</param>
        /// <returns>Node descriptor of the file found.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.FindFile" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindFile([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] string fileName)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(fileName, nameof(fileName));

            return InnerFileTransfer.FindFile(endpointDescriptor, directoryNodeDescriptor, fileName);
        }

        /// <summary>
        /// Finds the file system object in the OPC UA server (<see cref="IEasyUAFileTransfer.FindFileSystem" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="objectNodeDescriptor">Node descriptor for which to find the file system object.</param>
        /// <returns>Node descriptor of the file system object.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.FindFileSystem" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindFileSystem([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor objectNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(objectNodeDescriptor, nameof(objectNodeDescriptor));

            return InnerFileTransfer.FindFileSystem(endpointDescriptor, objectNodeDescriptor);
        }

        /// <summary>
        /// Finds the parent directory (<see cref="IEasyUAFileTransfer.FindParentDirectory" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="fileOrDirectoryNodeDescriptor">The file or directory node.</param>
        /// <returns>Node descriptor of the parent directory.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.FindParentDirectory" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public UANodeDescriptor FindParentDirectory([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileOrDirectoryNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileOrDirectoryNodeDescriptor, nameof(fileOrDirectoryNodeDescriptor));

            return InnerFileTransfer.FindParentDirectory(endpointDescriptor, fileOrDirectoryNodeDescriptor);
        }

        /// <summary>
        /// Gets the file position (<see cref="IEasyUAFileTransfer.GetFilePosition" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="fileNodeDescriptor">Specifies the node.</param>
        /// <param name="fileHandle">File handle obtained by an <see cref="OpenFile" /> operation.</param>
        /// <returns>The current position in the file.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.GetFilePosition" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public long GetFilePosition([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));

            return InnerFileTransfer.GetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle);
        }

        /// <summary>
        /// Gets multiple file properties
        /// (<see cref="IEasyUAFileTransfer.GetMultipleFileProperties" />).
        /// </summary>
        /// <param name="fileNodeArgumentsArray">Set of arguments for operation.</param>
        /// <returns>Array of result structures with (multiple) results.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="fileNodeArgumentsArray" /> is <c>null</c>.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.GetMultipleFileProperties" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<UAFileProperties>[] GetMultipleFileProperties(
            [NotNull] System.Collections.Generic.IReadOnlyList<UANodeArguments> fileNodeArgumentsArray)
        {
            // The list is checked here, before it reaches the inner chain. Per-node outcomes are
            // returned as ValueResult entries, one for each input item.
            Always.RequiresAllNotNull(fileNodeArgumentsArray, nameof(fileNodeArgumentsArray));

            return InnerFileTransfer.GetMultipleFileProperties(fileNodeArgumentsArray);
        }

        /// <summary>
        /// Gets multiple file names
        /// (<see cref="IEasyUAFileTransfer.GetMultipleNames" />).
        /// </summary>
        /// <param name="fileOrDirectoryNodeArgumentsArray">Set of arguments for operation.</param>
        /// <returns>Array of result structures with (multiple) results.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="fileOrDirectoryNodeArgumentsArray" /> is <c>null</c>.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.GetMultipleNames" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public ValueResult<string>[] GetMultipleNames(
            [NotNull] System.Collections.Generic.IReadOnlyList<UANodeArguments> fileOrDirectoryNodeArgumentsArray)
        {
            // The list is checked the same way as for GetMultipleFileProperties; per-node outcomes
            // come back in the returned array.
            Always.RequiresAllNotNull(fileOrDirectoryNodeArgumentsArray, nameof(fileOrDirectoryNodeArgumentsArray));

            return InnerFileTransfer.GetMultipleNames(fileOrDirectoryNodeArgumentsArray);
        }

        /// <summary>
        /// Finds whether a node is a directory (<see cref="IEasyUAFileTransfer.IsDirectory" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="nodeDescriptor">Node descriptor of the node to examine.</param>
        /// <returns><c>true</c> if the node is of type directory; <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.IsDirectory" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public bool IsDirectory([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            return InnerFileTransfer.IsDirectory(endpointDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Finds whether a node is a file (<see cref="IEasyUAFileTransfer.IsFile" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="nodeDescriptor">Node descriptor of the node to examine.</param>
        /// <returns><c>true</c> if the node is of type file; <c>false</c> otherwise.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.IsFile" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public bool IsFile([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

            return InnerFileTransfer.IsFile(endpointDescriptor, nodeDescriptor);
        }

        /// <summary>
        /// Retrieves the list of child directory names of a directory (<see cref="IEasyUAFileTransfer.ListDirectoryNames" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor for the directory for which to list the child directories.</param>
        /// <returns>List of child directory names within the specified directory.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.ListDirectoryNames" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public StringCollection ListDirectoryNames([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));

            return InnerFileTransfer.ListDirectoryNames(endpointDescriptor, directoryNodeDescriptor);
        }

        /// <summary>
        /// Retrieves the list of child file names of a directory (<see cref="IEasyUAFileTransfer.ListFileNames" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="directoryNodeDescriptor">Node descriptor for the directory for which to list the child files.</param>
        /// <returns>List of child file names within the specified directory.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.ListFileNames" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public StringCollection ListFileNames([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));

            return InnerFileTransfer.ListFileNames(endpointDescriptor, directoryNodeDescriptor);
        }

        /// <summary>
        /// Moves or copies a file or a directory to another directory (<see cref="IEasyUAFileTransfer.MoveOrCopy" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="directoryNodeDescriptor">Specifies the node.</param>
        /// <param name="existingFileOrDirectoryNodeId">Node ID of the existing file or directory.</param>
        /// <param name="newDirectoryNodeId">Node ID of the destination directory.</param>
        /// <param name="copyObject">True for a copy operation. False for a move operation.</param>
        /// <param name="newName">New name of the file or directory.</param>
        /// <returns>Node ID of the moved or copied file or directory.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <seealso cref="IEasyUAFileTransfer.MoveOrCopy" />
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public UANodeId MoveOrCopy([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor directoryNodeDescriptor, [NotNull] UANodeId existingFileOrDirectoryNodeId,
            [NotNull] UANodeId newDirectoryNodeId, bool copyObject, [NotNull] string newName)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(directoryNodeDescriptor, nameof(directoryNodeDescriptor));
            Always.RequiresNotNull(existingFileOrDirectoryNodeId, nameof(existingFileOrDirectoryNodeId));
            Always.RequiresNotNull(newDirectoryNodeId, nameof(newDirectoryNodeId));
            Always.RequiresNotNull(newName, nameof(newName));

            return InnerFileTransfer.MoveOrCopy(endpointDescriptor, directoryNodeDescriptor,
                existingFileOrDirectoryNodeId, newDirectoryNodeId, copyObject, newName);
        }

        /// <summary>
        /// Opens a new file handle (<see cref="IEasyUAFileTransfer.OpenFile" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="fileNodeDescriptor">Specifies the node.</param>
        /// <param name="openFileModes">File mode indicating whether we want to read, write, or both.</param>
        /// <returns>File handle that can be used by read, write and other operations.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.OpenFile" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public UAFileHandle OpenFile([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor, UAOpenFileModes openFileModes)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));

            return InnerFileTransfer.OpenFile(endpointDescriptor, fileNodeDescriptor, openFileModes);
        }

        /// <summary>
        /// Reads the file chunk (<see cref="IEasyUAFileTransfer.ReadFile" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="fileNodeDescriptor">Specifies the node.</param>
        /// <param name="fileHandle">File handle obtained by an <see cref="OpenFile" /> operation.</param>
        /// <param name="length">Length to read.</param>
        /// <returns>Data that have actually been read.</returns>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="length" /> is &lt;= 0.
        /// </exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.ReadFile" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(UAException))]
        public byte[] ReadFile([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle, int length)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // Zero or a negative length is rejected before any server call. For example, length 0
            // throws ArgumentOutOfRangeException here.
            Always.Requires<ArgumentOutOfRangeException>(length > 0, nameof(length));

            return InnerFileTransfer.ReadFile(endpointDescriptor, fileNodeDescriptor, fileHandle, length);
        }

        /// <summary>
        /// Sets the file position (<see cref="IEasyUAFileTransfer.SetFilePosition" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="fileNodeDescriptor">Specifies the node.</param>
        /// <param name="fileHandle">File handle obtained by an <see cref="OpenFile" /> operation.</param>
        /// <param name="position">Position to be set.</param>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="position" /> is less than 0.
        /// </exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.SetFilePosition" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(UAException))]
        public void SetFilePosition([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle, long position)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // Zero is allowed and means the start of the file. Negative values throw before
            // reaching the server.
            Always.Requires<ArgumentOutOfRangeException>(position >= 0, nameof(position));

            InnerFileTransfer.SetFilePosition(endpointDescriptor, fileNodeDescriptor, fileHandle, position);
        }

        /// <summary>
        /// Writes the data to the file (<see cref="IEasyUAFileTransfer.WriteFile" />).
        /// </summary>
        /// <param name="endpointDescriptor">Specifies the endpoint to use.</param>
        /// <param name="fileNodeDescriptor">Specifies the node.</param>
        /// <param name="fileHandle">File handle obtained by an <see cref="OpenFile" /> operation.</param>
        /// <param name="data">Data to write.</param>
        /// <exception cref="ArgumentNullException">One or more arguments are <c>null</c>.</exception>
        /// <exception cref="UAException">The operation has failed.</exception>
        /// <remarks>
        /// This method fully corresponds to <see cref="IEasyUAFileTransfer.WriteFile" />.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        public void WriteFile([NotNull] UAEndpointDescriptor endpointDescriptor,
            [NotNull] UANodeDescriptor fileNodeDescriptor, [NotNull] UAFileHandle fileHandle, [NotNull] byte[] data)
        {
            Always.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            Always.RequiresNotNull(fileNodeDescriptor, nameof(fileNodeDescriptor));
            Always.RequiresNotNull(fileHandle, nameof(fileHandle));
            // An empty array passes this check; only null is rejected.
            Always.RequiresNotNull(data, nameof(data));

            InnerFileTransfer.WriteFile(endpointDescriptor, fileNodeDescriptor, fileHandle, data);
        }

        #endregion

        #region Overrides of EasyUAClient

        /// <summary>
        /// Calculates a clone of the object.
        /// </summary>
        /// <returns>Clone of the object, copying all properties.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [ThrowsNothing]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which copies Parameters and
            // delegates copying of the rest to the base class.
            return DeepClone();
        }

        /// <summary>
        /// Populates a <see cref="SerializationInfo" /> object with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">The object to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info" /> is <c>null</c>.</exception>
#pragma warning disable 612
        [Throws(typeof(ArgumentNullException))]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // The key must match the one read by the deserialization constructor. The base data is
            // written first so that base and derived entries stay in the same SerializationInfo.
            info.AddValue("Parameters", Parameters);
        }
#pragma warning restore 612

        /// <summary>
        /// Returns object that provides custom support to other objects.
        /// </summary>
        /// <param name="serviceType">Type identifying the service.</param>
        /// <returns>Object that provides custom support to other objects.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="serviceType" /> is <c>null</c>.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(System.Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // Process the service request data
            var serviceData = base.GetService(serviceType);
            // Services from the base class take precedence; this client answers for
            // IEasyUAFileTransferClient only when the base returns nothing for that type.
            if (serviceData != null) return serviceData;
            if (serviceType == typeof (IEasyUAFileTransferClient)) return this;
            // Unknown service types give null, not an exception.
            return null;
        }

        #endregion

        #region Overrides of ComponentBase

        /// <summary>
        /// Constructs the inner composite component.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "ExplicitCallerInfoArgument",
            Justification = @"Performance critical to see the correct caller class in diagnostic trace.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "LocalizableElement",
             Justification = @"We may eventually have a message table.")]
        [ThrowsNothing]
        protected override void Construct()
        {
            base.Construct();
            // The inner chain is built on first use, not here. Everything CreateInnerFileTransfer
            // reads (Parameters, the switch, the services of LicensedClient) is read only once.
            // Changing Parameters after the first file operation has no effect on this instance.
            _lazyInnerFileTransfer = new Lazy<IEasyUAFileTransfer>(CreateInnerFileTransfer);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Constructs the inner file transfer implementation object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private IEasyUAFileTransfer CreateInnerFileTransfer()
        {
            // The chain is built innermost first; each later wrapper encloses the previous one, so
            // the order of the steps below sets the order in which every call passes through the
            // layers. Tracing, added last, becomes the outermost layer, and this object is the
            // innermost.
            IEasyUAFileTransfer lowestLevel = new ClientEasyUAFileTransfer(LicensedClient);

            // Model-change notification is attached only when LicensedClient offers an
            // IUANotifyModelChange service. When it returns null, the lowest level is used
            // unchanged.
            var serviceProvider = LicensedClient.GetService<IUANotifyModelChange>();
            if (serviceProvider != null)
            {
                lowestLevel = lowestLevel.NotifyModelChange(serviceProvider);
            }

            var fileTransfer = lowestLevel;

            //// If caching of file metadata is enabled, wrap the service with the corresponding object.
            if (_parameters.EnableMetadataCaching)
            {
                // Metadata caching wraps the lowest level before any chunking or tracing layer.
                // Cached answers are therefore still chunked and traced like live ones.
                fileTransfer = fileTransfer.CacheMetadata();
            }

            if (_parameters.EnableChunking)
            {
                IUAReadWriteSizeProvider sizeProvider;

                // When the client provider is disabled, the null provider supplies zero sizes.
                if (!_parameters.ReadWriteSizeProviderParameters.EnableClient)
                {
                    //// Use zeroes as size provider.
                    sizeProvider = new UANullReadWriteSizeProvider();
                }
                else
                {
                    sizeProvider = new UAClientReadWriteSizeProvider(LicensedClient);
                }

                // Caching is applied only when the provider reports that it reliably detects
                // invalidation. Otherwise a cached size could outlive a change and stay stale.
                // UANullReadWriteSizeProvider is cached only if it also reports this.
                if (_parameters.ReadWriteSizeProviderParameters.EnableCaching
                    && sizeProvider.ReliablyDetectsInvalidation)
                {
                    sizeProvider = sizeProvider.Cache();
                }

                // The adaptive provider wraps the (possibly cached) base provider. Its result is
                // both the size source for chunking and the object watched by ObserveSizeLimits.
                if (_parameters.ReadWriteSizeProviderParameters.EnableAdaptive)
                {
                    // The adaptive provider is given the parameters object itself, so it shares
                    // that instance with this client's Parameters.
                    var adaptiveSizeProvider =
                        new UAAdaptiveReadWriteSizeProvider(sizeProvider)
                        {
                            Parameters = _parameters.AdaptiveSizeProviderParameters
                        };
                    sizeProvider = adaptiveSizeProvider;

                    // This is applied before Chunk, so size-limit observation sits inside the
                    // chunking layer and sees each chunk-sized call, not the whole request. Moving
                    // it after Chunk would change what the adaptive provider learns from.
                    fileTransfer = fileTransfer.ObserveSizeLimits(adaptiveSizeProvider);
                }

                // Chunking is added only when EnableChunking is set. Without it, none of the
                // size-provider settings are used.
                fileTransfer = fileTransfer.Chunk(sizeProvider, _parameters.ChunkingParameters);

                if (_parameters.ReadWriteSizeProviderParameters.EnableAdaptive)
                {
                    // The cast holds only because the same EnableAdaptive test set sizeProvider to
                    // the adaptive instance above. If the two conditions drift apart, or another
                    // wrapper replaces sizeProvider after that assignment, this throws
                    // InvalidCastException.
                    fileTransfer = new AdaptiveSizeUAFileTransfer(fileTransfer, (UAAdaptiveReadWriteSizeProvider) sizeProvider);
                }
            }

            //// If file transfer tracing is enabled, wrap the service with the corresponding object.
            if (FileTransferSwitch.Enabled)
            {
                fileTransfer = fileTransfer.Trace();
            }

            return fileTransfer;
        }

        /// <summary>
        /// Creates a deep clone of this instance.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private EasyUAFileTransferClient DeepClone()
        {
            return new EasyUAFileTransferClient(this);
        }

        // This method is invoked implicitly, which is why it is kept even though it is empty.
        [UsedImplicitly]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "UnusedParameter.Local",
            Justification = "It is not possible to regenerate this method into block format.")]
        [ThrowsNothing]
        private void ObjectInvariant() { }

        /// <summary>
        /// Resets the value of the property <see cref="Parameters" /> back to default (for the use of designers).
        /// </summary>
        [ThrowsNothing]
        private void ResetParameters()
        {
            // The shared Default instance is assigned by reference.
            Parameters = EasyUAFileTransferClientParameters.Default;
        }

        /// <summary>
        /// Returns an indication whether the property <see cref="Parameters" /> should be serialized.
        /// </summary>
        /// <returns>
        /// <c>true</c> if the value is different from its default value; <c>false</c> otherwise.
        /// </returns>
        [ThrowsNothing]
        private bool ShouldSerializeParameters()
        {
            // This tells designers to persist Parameters only when it compares unequal to the
            // Default instance.
            return Parameters != EasyUAFileTransferClientParameters.Default;
        }

        #endregion
    }
}
