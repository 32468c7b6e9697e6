using System;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.NodeSpace.Implementation;

/// <summary>
/// Defines an interface for accessing the model of a generic OPC UA server.
/// </summary>
/// <remarks>
/// This interface serves to hide the model's functionality from users of the server component.
/// </remarks>
[JetBrains.Annotations.PublicAPI]
[BaseLib.Annotations.ExceptionContractAnnotation(true)]
internal interface IUAGenericServerModel : BaseLib.ComponentModel.IReadOnlyStartable
{
	/// <summary>
	/// Raises the ConversionError event by calling the delegates that have been added as the event handler.
	/// </summary>
	/// <param name="dataVariableConversionErrorEventArgs">
	/// A custom object that encapsulates the data variable conversion error event arguments of a generic OPC UA server.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// Parameter <paramref name="dataVariableConversionErrorEventArgs"/> is null.
	/// </exception>
	[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
	void RaiseConversionError([JetBrains.Annotations.NotNull] UADataVariableConversionErrorEventArgs dataVariableConversionErrorEventArgs);

	/// <summary>
	/// Raises the DataSubscriptionChanged event if required by the event capabilities.
	/// </summary>
	/// <param name="dataSubscriptionChangedEventArgs">
	/// A custom object that encapsulates the data subscription changed event arguments of a generic OPC UA server.
	/// </param>
	/// <returns>
	/// true if the event was raised by calling the delegates that have been added as the event handler; false if there
	/// are no event receivers.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// Parameter <paramref name="dataSubscriptionChangedEventArgs"/> is null.
	/// </exception>
	[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
	bool RaiseDataSubscriptionChanged([JetBrains.Annotations.NotNull] UADataSubscriptionChangedEventArgs dataSubscriptionChangedEventArgs);

	/// <summary>
	/// Raises the Read event by calling the delegates that have been added as the event handler.
	/// </summary>
	/// <param name="dataVariableReadEventArgs">
	/// A custom object that encapsulates the data variable read event arguments of a generic OPC UA server.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// Parameter <paramref name="dataVariableReadEventArgs"/> is null.
	/// </exception>
	[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
	void RaiseRead([JetBrains.Annotations.NotNull] UADataVariableReadEventArgs dataVariableReadEventArgs);

	/// <summary>
	/// Raises the SamplingIntervalChanged event by calling the delegates that have been added as the event handler.
	/// </summary>
	/// <param name="dataVariableProcessedEventArgs">
	/// A custom object that encapsulates the data variable sampling interval changed event arguments of a generic OPC
	/// UA server.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// Parameter <paramref name="dataVariableProcessedEventArgs"/> is null.
	/// </exception>
	[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
	void RaiseSamplingIntervalChanged([JetBrains.Annotations.NotNull] UADataVariableProcessedEventArgs dataVariableProcessedEventArgs);

	/// <summary>
	/// Raises the Start event by calling the delegates that have been added as the event handler.
	/// </summary>
	void RaiseStart();

	/// <summary>
	/// Raises the Stop event by calling the delegates that have been added as the event handler.
	/// </summary>
	void RaiseStop();

	/// <summary>
	/// Raises the Write event by calling the delegates that have been added as the event handler.
	/// </summary>
	/// <param name="dataVariableWriteEventArgs">
	/// A custom object that encapsulates the data variable write event arguments of a generic OPC UA server.
	/// </param>
	/// <exception cref="ArgumentNullException">
	/// Parameter <paramref name="dataVariableWriteEventArgs"/> is null.
	/// </exception>

	[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
	void RaiseWrite([JetBrains.Annotations.NotNull] UADataVariableWriteEventArgs dataVariableWriteEventArgs);

}
