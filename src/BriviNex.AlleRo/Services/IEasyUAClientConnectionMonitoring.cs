using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transformation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Services.ComTypes;
using BriviNex.EasyOpc.UA.Services.ComTypes.Implementation;
using BriviNex.EasyOpc.UA.Services.Implementation;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.UA.Services;

/// <summary>
/// Provides methods and events to monitor the OPC UA client-side connections to the server.
/// </summary>
/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientConnectionMonitoring']/Docs/*" />
/// <example>
/// This C#. example demonstrates basic connection monitoring.
/// <code source="..\..\Examples\Classic.Net\ClientConnectionMonitoring\ClientConnectionMonitoring\Program.cs" region="Section01" lang="cs" />
/// </example>
/// <example>
/// This Visual Basic example demonstrates basic connection monitoring.
/// <code source="..\..\Examples\Classic.Net\ClientConnectionMonitoring\VBClientConnectionMonitoring\Module1.vb" region="Section01" lang="vbnet" />
/// </example>
[ComVisible(false)]
[ComInterface(typeof(_EasyUAClientConnectionMonitoring))]
[Description("Provides methods and events to monitor the OPC UA client-side connections to the server.")]
[CLSCompliant(true)] // Due to _EasyUAClientConnectionMonitoring type.
[ExceptionContractAnnotation(true)]
[InterfaceTransformer(
	typeof(ComEasyUAClientConnectionMonitoring), null, new[] { typeof(IEasyUAClientConnectionMonitoring), typeof(_EasyUAClientConnectionMonitoring) })]
[InterfaceTransformer(
	typeof(ComponentNotifyingEasyUAClientConnectionMonitoring), typeof(IComponentNotify), new[] { typeof(IEasyUAClientConnectionMonitoring) })]
[InterfaceTransformer(
	typeof(EnqueuingEasyUAClientConnectionMonitoring), typeof(IEnqueuingSupport), new[] { typeof(IEasyUAClientConnectionMonitoring) })]
[InterfaceTransformer(
	typeof(ErrorTransformingEasyUAClientConnectionMonitoring), typeof(IExceptionTransformer), new[] { typeof(IEasyUAClientConnectionMonitoring) }, true)]
[ServiceContract(Namespace = "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA", SessionMode = SessionMode.Required)]
public interface IEasyUAClientConnectionMonitoring
{
	/// <summary>
	/// Raised for a change in the condition of an OPC server.
	/// </summary>
	/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientConnectionMonitoring']/Events/Event[@Name='ServerConditionChanged']/Docs/*" />
	/// <include file="docs.xml" path="//Docs/AvailabilityRemarks/Availability[@version='Thread to call']/*" />
	[Description("Raised for a change in the condition of an OPC server.")]
#if DESIGN
	[DisplayName("Server Condition Changed")]
#endif
	event EasyUAServerConditionChangedEventHandler ServerConditionChanged;

	/// <summary>
	/// Capacity of the event pull queue for server condition changes.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Any write access (including the default initialization) will reset the queue and discard any events present in it.
	/// </para>
	/// </remarks>
	[DataMember]
	[Description("Capacity of the event pull queue for server condition changes.")]
#if DESIGN
	[DisplayName("Pull Server Condition Changed Queue Capacity")]
#endif
	[ValueLimits(0, Int32.MaxValue)]
	[ValidValue(0)]
	[ValidValue(1)]
	[ValidValue(2222)]
	[ValidValue(33333333)]
	[ValidValue(Int32.MaxValue)]
	[InvalidValue(Int32.MinValue, typeof(ArgumentOutOfRangeException))]
	[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
	[PropertyBehavior(true)]
	int PullServerConditionChangedQueueCapacity
	{
		[ThrowsNothing]
		get;
		[Throws(typeof(ArgumentOutOfRangeException))]
		set;
	}

	/// <summary>
	/// Attempts to pull multiple OPC server condition changed events.
	/// </summary>
	/// <param name="maximumCount">
	/// Maximum number of events to retrieve.
	/// Must be positive (0 is not allowed).
	/// </param>
	/// <param name="millisecondsTimeout">
	/// Timeout for receiving events, in milliseconds.
	/// If the value is 0, the method returns immediately (either with or without an array of events).
	/// If the value is Timeout.Infinite or -1, the method may wait indefinitely until
	/// (at least one) event is available and returns (without any timeout).
	/// </param>
	/// <returns>
	/// Array of events received. Will be <b>null</b> in the timeout case, or if there is no client subscription yet.
	/// </returns>
	/// <include file="docs.xml" path="//Interface[@Name='EasyUAClientConnectionMonitoring']/Methods/Method[@Name='PullMultipleServerConditionChanges/Docs/*'][count(@Overload)=0]" />
	[Description("Attempts to pull multiple OPC server condition changed events.")]
#if DESIGN
	[DisplayName("Pull Multiple Server Condition Changes")]
#endif
	[OperationContract]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[CanBeNull, ItemNotNull]
	[Throws(typeof(ArgumentOutOfRangeException))]
	EasyUAServerConditionChangedEventArgs[] PullMultipleServerConditionChanges([ValueLimits(1, Int32.MaxValue)] int maximumCount, [ValueLimits(-1, Int32.MaxValue)] int millisecondsTimeout);
}
