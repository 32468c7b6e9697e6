using BriviNex.BaseLib.OperationModel.Generic.Internal;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation;

#region class UANullReadWriteSizeProvider

/// <summary>
/// A read / write size provider that doesn't provide any sizes.
/// </summary>
internal class UANullReadWriteSizeProvider : IUAReadWriteSizeProvider
{
    #region IUAReadWriteSizeProvider Members

    /// <summary>
    /// Gets a value indicating that this read/write size provider reliably detects all cases of invalidation,
    /// meaning that the method <c>GetReadSize</c> will always provide a valid value and the method <c>GetWriteSize</c> will always provide a valid value.
    /// </summary>
    public bool ReliablyDetectsInvalidation => true;

    /// <summary>
    /// Occurs when the read/write sizes have been invalidated.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor? NodeDescriptor)>>? Invalidated;

    /// <summary>
    /// Returns the read size (maximum array length for reading) for the given endpoint or node.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor; null reference means the entire endpoint.</param>
    /// <returns>
    /// The size, in bytes; null if this instance cannot determine the size available.
    /// </returns>

    public long? GetReadSize(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor? nodeDescriptor) => null;

    /// <summary>
    /// Returns the write size (maximum array length for writing) for the given endpoint or node.
    /// </summary>
    /// <param name="endpointDescriptor">The endpoint descriptor.</param>
    /// <param name="nodeDescriptor">The node descriptor; null reference means the entire endpoint.</param>
    /// <returns>
    /// The size, in bytes; null if this instance cannot determine the size available.
    /// </returns>

    public long? GetWriteSize(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor? nodeDescriptor) => null;
    #endregion
}
#endregion
