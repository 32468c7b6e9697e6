using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.Navigation;

namespace BriviNex.EasyOpc.UA.Extensions.FileProviders;

/// <summary>
/// Represents an OPC UA file (or directory) that is or should be in the file system.
/// </summary>
internal class UAFileSystemInfo
{
    /// <summary>
    /// Creates an instance of this type.
    /// </summary>
    /// <param name="endpointDescriptor">Endpoint descriptor. Must not be null.</param>
    /// <param name="namedNodePath">Named node path. Must not be null.</param>
    /// <param name="fileTransfer">The file transfer to use. Must not be null.</param>
    [ThrowsNothing]
    public UAFileSystemInfo([NotNull] IEasyUAFileTransfer fileTransfer, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANamedNodePath namedNodePath)
    {
        // Stored as given; null checks are done by derived constructors before they call this one.
        NamedNodePath = namedNodePath;
        EndpointDescriptor = endpointDescriptor;
        FileTransfer = fileTransfer;
    }

    /// <summary>
    /// Returns description of the object.
    /// </summary>
    [MustUseReturnValue]
    [ThrowsNothing]
    public override string ToString()
    {
        // The endpoint is quoted so a descriptor with spaces stays readable in the message.
        return $"{NamedNodePath} on \"{EndpointDescriptor}\"";
    }

    /// <summary>
    /// Named node path.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected UANamedNodePath NamedNodePath { get; }

    /// <summary>
    /// Endpoint descriptor.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected UAEndpointDescriptor EndpointDescriptor { get; }

    /// <summary>
    /// File transfer.
    /// </summary>
    [NotNull]
    [ThrowsNothing]
    protected IEasyUAFileTransfer FileTransfer { get; }
}
