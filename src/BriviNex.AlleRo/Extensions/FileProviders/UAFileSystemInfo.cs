using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Navigation;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders;

/// <summary>
/// Holds the three values that locate a file system entry: the transfer object, the server endpoint
/// and the path below a base node. It performs no remote calls itself.
/// </summary>
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
internal class UAFileSystemInfo
{
    #region Constructors and destructors
    [ThrowsNothing]
    public UAFileSystemInfo([NotNull] IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath namedNodePath)
    {
        this.NamedNodePath = namedNodePath;
        this.EndpointDescriptor = endpointDescriptor;
        this.FileTransfer = fileTransfer;
    }
    #endregion

    #region Protected properties
    /// <summary>
    ///   The named node path.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected UANamedNodePath NamedNodePath { get; }

    /// <summary>
    ///   The endpoint descriptor.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected UAEndpointDescriptor EndpointDescriptor { get; }

    /// <summary>
    ///   The file transfer.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected IEasyUAFileTransfer FileTransfer { get; }
    #endregion

    #region Public and internal methods
    /// <summary>
    ///   Returns a <see cref = 'String' /> that represents the current
    ///   <see cref = 'UAFileSystemInfo' />.
    /// </summary>
    /// <returns>
    ///   A <see cref = 'String' /> that represents the current
    ///   <see cref = 'UAFileSystemInfo' />.
    /// </returns>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        // Used in diagnostics, so it must not throw; the endpoint is quoted to keep it apart from
        // the path.
        return $"{NamedNodePath} on \"{EndpointDescriptor}\"";
    }
    #endregion
}
