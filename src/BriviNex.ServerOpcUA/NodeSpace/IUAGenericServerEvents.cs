using ComponentModel = System.ComponentModel;

namespace BriviNex.EasyOpc.UA.NodeSpace;

/// <summary>
/// Contains events raised by a generic OPC UA server.
/// </summary>
[JetBrains.Annotations.PublicAPI]
[ComponentModel.Description("Contains events raised by a generic OPC UA server.")]
[BaseLib.Annotations.ExceptionContractAnnotation(true)]
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
public interface IUAGenericServerEvents : BaseLib.ComponentModel.IStartableEvents
{
	/// <summary>
	/// Raised when data cannot be converted from Read, for Write, or in <see cref="IUADataSubscription.OnNext"/>.
	/// </summary>
	[ComponentModel.Category("Management")]
	[ComponentModel.Description("Raised when data cannot be converted from Read, for Write, or in IUADataSubscription.OnNext.")]
	[ComponentModel.DisplayName("Conversion Error")]
	event UADataVariableConversionErrorEventHandler ConversionError;

	/// <summary>
	/// Raised when data subscription has been added, removed, or modified.
	/// </summary>
	[ComponentModel.Category("Management")]
	[ComponentModel.Description("Raised when data subscription has been added, removed, or modified.")]
	[ComponentModel.DisplayName("Data Subscription Changed")]
	event UADataSubscriptionChangedEventHandler DataSubscriptionChanged;

	/// <summary>
	/// Raised to obtain the data for OPC UA read.
	/// </summary>
	[ComponentModel.Category("Runtime")]
	[ComponentModel.Description("Raised to obtain the data for OPC UA read.")]
	[ComponentModel.DisplayName("Read")]
	event UADataVariableReadEventHandler Read;

	/// <summary>
	/// Raised when the sampling interval of a data variable has changed.
	/// </summary>
	[ComponentModel.Category("Management")]
	[ComponentModel.Description("Raised when the sampling interval of a data variable has changed.")]
	[ComponentModel.DisplayName("Sampling Interval Changed")]
	event UADataVariableProcessedEventHandler SamplingIntervalChanged;

	/// <summary>
	/// Raised to supply the OPC UA write data.
	/// </summary>
	[ComponentModel.Category("Runtime")]
	[ComponentModel.Description("Raised to supply the OPC UA write data.")]
	[ComponentModel.DisplayName("Write")]
	event UADataVariableWriteEventHandler Write;
}
