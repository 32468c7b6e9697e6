using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.Internal;

namespace BriviNex.EasyOpc.UA
{
	/// <summary>
	/// Represents the method that will handle the ClientSessionConnected and ClientSessionDisconnected events of a
	/// <see cref="IEasyUAServerConnectionMonitoring"/> implementing object.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CCA0019:Use event args", Justification = "Used also in 'IUAGenericServerEvents'")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void EasyUAClientSessionConnectionEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EasyUAClientSessionConnectionEventArgs e);

	/// <summary>
	/// <para>
	/// Represents the method that will handle client subscription lifecycle events raised by a <see cref="IEasyUAServerSubscriptionMonitoring"/>
	/// implementing object.
	/// </para>
	/// </summary>
	/// <param name="sender">The event sender, i.e., a <see cref="IEasyUAServerSubscriptionMonitoring"/> implementing object.</param>
	/// <param name="e">
	/// The event data associated with the event.
	/// </param>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CCA0019:Use event args", Justification = "Used also in 'IUAGenericServerEvents'")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void EasyUAClientSubscriptionLifecycleEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EasyUAClientSubscriptionLifecycleEventArgs e);

	/// <summary>
	/// Represents the method that will handle the EndpointStateChanged event of a <see cref="IEasyUAServerEndpointMonitoring"/> object.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CCA0019:Use event args", Justification = "Used also in 'IUAGenericServerEvents'")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void EasyUAServerEndpointStateChangedEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EasyUAServerEndpointStateChangedEventArgs e);

	/// <summary>
	/// Specifies how a data variable value should be changed on behalf of an OPC UA subscription.
	/// </summary>
	/// <seealso cref="UADataSubscriptionChangedEventArgsData.Action"/>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Blocker Code Smell", "S2344:Enumeration type names should not have \"Flags\" or \"Enum\" suffixes", Justification = "Necessary to move it outside of the interface declaration")]
	public enum UADataSubscriptionChangedAction
	{
		/// <summary>
		/// A subscription for the data variable is added.
		/// </summary>
		Add,

		/// <summary>
		/// A subscription for the data variable is removed.
		/// </summary>
		Remove,

		/// <summary>
		/// A subscription for the data variable is modified.
		/// </summary>
		Modify
	}

	/// <summary>
	/// Represents the method that will handle the DataSubscriptionChanged event of a <see cref="IEasyUAServer"/> object.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CCA0019:Use event args", Justification = "Used also in 'IUAGenericServerEvents'")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void UADataSubscriptionChangedEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] UADataSubscriptionChangedEventArgs e);

	/// <summary>
	/// Identifies an action that is attempted in the OPC data node conversion error event arguments.
	/// </summary>
	/// <seealso cref="UADataVariableConversionErrorEventArgsData.Action"/>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Blocker Code Smell", "S2344:Enumeration type names should not have \"Flags\" or \"Enum\" suffixes", Justification = "Necessary to move it outside of the interface declaration")]
	public enum UADataVariableConversionAction
	{
		/// <summary>
		/// Reading of data value.
		/// </summary>
		Read,

		/// <summary>
		/// Writing of data value.
		/// </summary>
		Write,

		/// <summary>
		/// Updating of monitored data value.
		/// </summary>
		Update
	}

	/// <summary>
	/// Represents the method that will handle an OPC data node conversion error event of a <see cref="IEasyUAServer"/>
	/// object.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CCA0019:Use event args", Justification = "Used also in 'IUAGenericServerEvents'")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void UADataVariableConversionErrorEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] UADataVariableConversionErrorEventArgs e);

	/// <summary>
	/// Represents the method that will handle an OPC data node processed event of a <see cref="IEasyUAServer"/> object.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CCA0019:Use event args", Justification = "Used also in 'IUAGenericServerEvents'")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void UADataVariableProcessedEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] UADataVariableProcessedEventArgs e);

	/// <summary>
	/// Represents the method that will handle an OPC data node read event of a <see cref="IEasyUAServer"/> object.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CCA0019:Use event args", Justification = "Used also in 'IUAGenericServerEvents'")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void UADataVariableReadEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] UADataVariableReadEventArgs e);

	/// <summary>
	/// Represents the method that will handle the Write event of a <see cref="IEasyUAServer"/> object.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CCA0019:Use event args", Justification = "Used also in 'IUAGenericServerEvents'")]
	[System.Runtime.InteropServices.ComVisible(false)]
	public delegate void UADataVariableWriteEventHandler([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] UADataVariableWriteEventArgs e);

}
