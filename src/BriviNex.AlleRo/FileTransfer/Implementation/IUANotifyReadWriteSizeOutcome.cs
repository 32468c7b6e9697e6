using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation
{
/// <summary>
/// Functionality to obtain outcome about the sizes of read or write operations.
/// </summary>
internal interface IUANotifyReadWriteSizeOutcome
{
	/// <summary>
	/// Process outcome about size of a read operation.
	/// </summary>
	/// <param name="endpointDescriptor">Endpoint descriptor.</param>
	/// <param name="nodeDescriptor">Node descriptor.</param>
	/// <param name="size">Size in bytes.</param>
	/// <param name="limitExceeded">Limit was exceeded.</param>
	void ReadSizeOutcome([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, long size, bool limitExceeded);

	/// <summary>
	/// Process outcome about size of a write operation.
	/// </summary>
	/// <param name="endpointDescriptor">Endpoint descriptor.</param>
	/// <param name="nodeDescriptor">Node descriptor.</param>
	/// <param name="size">Size in bytes.</param>
	/// <param name="limitExceeded">Limit was exceeded.</param>
	void WriteSizeOutcome([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, long size, bool limitExceeded);
}
}
