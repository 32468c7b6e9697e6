using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.FileTransfer.Implementation
{
/// <summary>
/// Functionality to provide file size from outside of the file transfer provider.
/// </summary>
internal interface IUAReadWriteSizeProvider
{
	/// <summary>
	/// Returns whether this component reliably detects invalidation of the size information.
	/// </summary>
	bool ReliablyDetectsInvalidation { get; }

	/// <summary>
	/// Obtains known read size.
	/// </summary>
	/// <param name="endpointDescriptor">Endpoint descriptor.</param>
	/// <param name="nodeDescriptor">Node descriptor.</param>
	/// <returns>Number of bytes, or null if not known.</returns>
	[Throws(typeof(ArgumentNullException))]
	long? GetReadSize([NotNull] UAEndpointDescriptor endpointDescriptor, [CanBeNull] UANodeDescriptor nodeDescriptor);

	/// <summary>
	/// Obtains known write size.
	/// </summary>
	/// <param name="endpointDescriptor">Endpoint descriptor.</param>
	/// <param name="nodeDescriptor">Node descriptor.</param>
	/// <returns>Number of bytes, or null if not known.</returns>
	[Throws(typeof(ArgumentNullException))]
	long? GetWriteSize([NotNull] UAEndpointDescriptor endpointDescriptor, [CanBeNull] UANodeDescriptor nodeDescriptor);

	/// <summary>
	/// An event that is fired when the file size information was invalidated.
	/// </summary>
	event EventHandler<BaseLib.OperationModel.Generic.Internal.ValueEventArgs<(UAEndpointDescriptor EndpointDescriptor, UANodeDescriptor? NodeDescriptor)>> Invalidated;
}
}
