using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;

namespace BriviNex.EasyOpc.UA.FileTransfer;

/// <summary>
/// Represents a handle to an OPC UA file.
/// </summary>
[ComVisible(false)]
public class UAFileHandle : ActionDefinedDisposable
{
    /// <summary>
    /// Creates a new instance of this class, with selected internal value.
    /// </summary>
    /// <param name="internalValue">
    /// The internal free-form value of the handle.
    /// The value normally originates from the OPC UA server or client framework.
    /// </param>
    /// <param name="connectionLock">
    /// Object that will be disposed when this object is disposed.
    /// </param>
    /// <param name="endpointDescriptor">
    /// The endpoint descriptor through which the file has been opened, or <c>null</c>.
    /// </param>
    /// <param name="nodeDescriptor">
    /// The the node descriptor of the file, or <c>null</c>.
    /// </param>
    /// <param name="isTemporaryFile">
    /// If true, the file is a temporary file that should be disposed when the handle is disposed.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="connectionLock" /> is null.
    /// </exception>
    internal UAFileHandle(long internalValue, [NotNull] IDisposable connectionLock,
        [CanBeNull] UAEndpointDescriptor endpointDescriptor, [CanBeNull] UANodeDescriptor nodeDescriptor,
        bool isTemporaryFile)
        : base(Check.PassThroughNonNull(connectionLock, nameof(connectionLock)).Dispose)
    {
        // The connection lock passed to the base class is released when this handle is disposed,
        // so the handle owns that lock from construction onward. Both descriptors may be null and
        // are stored exactly as given.
        EndpointDescriptor = endpointDescriptor;
        InternalValue = internalValue;
        IsTemporaryFile = isTemporaryFile;
        NodeDescriptor = nodeDescriptor;
    }

    /// <summary>
    /// Gets the internal value.
    /// </summary>
    public long InternalValue { get; }

    /// <summary>
    /// Gets the endpoint descriptor of the file.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal UAEndpointDescriptor EndpointDescriptor { get; }

    /// <summary>
    /// Gets the boolean value indicating whether the file is a temporary file
    /// that should be disposed when the handle is disposed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool IsTemporaryFile { get; }

    /// <summary>
    /// Gets the node descriptor of the file.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal UANodeDescriptor NodeDescriptor { get; }

    /// <summary>
    /// Returns a human-readable textual representation of this object.
    /// </summary>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Only the internal value is shown, so two handles with the same value but different
        // endpoints or nodes print identically.
        return $@"{InternalValue}";
    }
}
