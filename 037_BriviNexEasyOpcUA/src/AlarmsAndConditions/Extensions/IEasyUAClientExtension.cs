using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.CommunicationObjects.Standard;
using BriviNex.EasyOpc.UA.Core;

namespace BriviNex.EasyOpc.UA.AlarmsAndConditions.Extensions
{
	/// <summary>
	/// Provides extension methods to <see cref="IEasyUAClient"/> interface related to OPC UA Alarms And Conditions.
	/// The methods of this class provide shortcuts to the corresponding functionality of the client.
	/// </summary>
	/// <remarks>
	/// References to this class won't appear in the documentation. Please see documentation of the <see cref="IEasyUAClient"/>
	/// interface for a list of extension methods.
	/// </remarks>
	[ComVisible(false)]
	public static class IEasyUAClientExtension
	{
		/// <summary>
		/// Acknowledges the OPC UA alarm condition.
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectOrConditionNodeDescriptor">NodeDescriptor of the alarm condition (object or condition node)
		/// to acknowledge. The <c>ObjectId</c> or <c>ConditionId</c> of the specific alarm condition.</param>
		/// <param name="eventId">The bytestring identifying the alarm condition and a particular active state transition.</param>
		/// <param name="comment">The comment/reason for the call, rendered as a message in the event log.</param>
		public static void Acknowledge(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectOrConditionNodeDescriptor,
			[NotNull] byte[] eventId,
			[NotNull] string comment
		)
		{
			// All arguments are checked before the server call, so a null argument fails locally
			// without a round trip. Empty values are not rejected at this point.
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectOrConditionNodeDescriptor, "objectOrConditionNodeDescriptor");
			Always.RequiresNotNull(eventId, "eventId");
			Always.RequiresNotNull(comment, "comment");

			// Method arguments are positional: the event id first, then the comment. The comment
			// is wrapped in localized text because that is the declared type of the standard
			// Comment argument; a plain string would encode as a different type. The event id
			// bytes are passed through without any length or content check.
			client.CallMethod(
				endpointDescriptor,
				objectOrConditionNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.AcknowledgeableConditionType_Acknowledge,
				new object[] {eventId, new UALocalizedText(comment)}
			);
		}

		/// <summary>
		/// Adds a comment about the alarm condition.
		/// This is a method call to the <c>AddComment</c> method with respect to a specified
		/// alarm condition (object or condition node). If the alarm condition does not occur
		/// on the OPC UA server the return value is a <c>BadEventIdUnknown</c> status.
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectOrConditionNodeDescriptor">NodeDescriptor of the alarm condition (object or condition node)
		/// to acknowledge. The <c>ObjectId</c> or <c>ConditionId</c> of the specific alarm condition.</param>
		/// <param name="eventId">The bytestring identifying the alarm condition and a particular active state transition.</param>
		/// <param name="comment">The comment/reason for the call, rendered as a message in the event log.</param>
		public static void AddComment(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectOrConditionNodeDescriptor,
			[NotNull] byte[] eventId,
			[NotNull] string comment
		)
		{
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectOrConditionNodeDescriptor, "objectOrConditionNodeDescriptor");
			Always.RequiresNotNull(eventId, "eventId");
			Always.RequiresNotNull(comment, "comment");

			// Same argument order and types as Acknowledge: the event id, then the comment as
			// localized text. The method id is the one declared on the base condition type rather
			// than the acknowledgeable one.
			client.CallMethod(
				endpointDescriptor,
				objectOrConditionNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.ConditionType_AddComment,
				new object[] {eventId, new UALocalizedText(comment)}
			);
		}

		/// <summary>
		/// Confirms the OPC UA alarm condition.
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectOrConditionNodeDescriptor">NodeDescriptor of the alarm condition (object or condition node)
		/// to acknowledge. The <c>ObjectId</c> or <c>ConditionId</c> of the specific alarm condition.</param>
		/// <param name="eventId">The bytestring identifying the alarm condition and a particular active state transition.</param>
		/// <param name="comment">The comment/reason for the call, rendered as a message in the event log.</param>
		public static void Confirm(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectOrConditionNodeDescriptor,
			[NotNull] byte[] eventId,
			[NotNull] string comment
		)
		{
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectOrConditionNodeDescriptor, "objectOrConditionNodeDescriptor");
			Always.RequiresNotNull(eventId, "eventId");
			Always.RequiresNotNull(comment, "comment");

			// Same argument order and types as Acknowledge. Only the method id differs, so
			// swapping ids here would silently acknowledge instead of confirm.
			client.CallMethod(
				endpointDescriptor,
				objectOrConditionNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.AcknowledgeableConditionType_Confirm,
				new object[] {eventId, new UALocalizedText(comment)}
			);
		}

		/// <summary>
		/// Disables the condition.
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectOrConditionNodeDescriptor">NodeDescriptor of the alarm condition (object or condition node)
		/// to acknowledge. The <c>ObjectId</c> or <c>ConditionId</c> of the specific alarm condition.</param>
		public static void Disable(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectOrConditionNodeDescriptor
		)
		{
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectOrConditionNodeDescriptor, "objectOrConditionNodeDescriptor");

			// The standard Disable method takes no input arguments, so the overload without an
			// argument array is used.
			client.CallMethod(
				endpointDescriptor,
				objectOrConditionNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.ConditionType_Disable
			);
		}

		/// <summary>
		/// Enables the condition.
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectOrConditionNodeDescriptor">NodeDescriptor of the alarm condition (object or condition node)
		/// to acknowledge. The <c>ObjectId</c> or <c>ConditionId</c> of the specific alarm condition.</param>
		public static void Enable(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectOrConditionNodeDescriptor
		)
		{
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectOrConditionNodeDescriptor, "objectOrConditionNodeDescriptor");

			// Like Disable, Enable takes no input arguments.
			client.CallMethod(
				endpointDescriptor,
				objectOrConditionNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.ConditionType_Enable
			);
		}

		/// <summary>
		/// The method sets the <c>Alarm</c> state to the <c>OneShotShelved</c> state for the specified
		/// alarm condition. 
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectOrConditionNodeDescriptor">NodeDescriptor of the alarm condition (object or condition node)
		/// to acknowledge. The <c>ObjectId</c> or <c>ConditionId</c> of the specific alarm condition.</param>
		public static void OneShotShelve(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectOrConditionNodeDescriptor
		)
		{
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectOrConditionNodeDescriptor, "objectOrConditionNodeDescriptor");

			// One-shot shelving takes no input arguments. Unlike TimedShelve, no duration is
			// given; the shelve lasts until the server ends it.
			client.CallMethod(
				endpointDescriptor,
				objectOrConditionNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.AlarmConditionType_ShelvingState_OneShotShelve
			);
		}

		/// <summary>
		/// Sends the response to a dialog condition.
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectNodeDescriptor">NodeDescriptor of the object node that belongs to the dialog condition.</param>
		/// <param name="selectedResponse">The response selected from the options.</param>
		public static void Respond(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectNodeDescriptor,
			int selectedResponse
		)
		{
			// The dialog node is checked before the call, like the condition node in the other
			// methods. The response index is a value type and needs no null check.
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectNodeDescriptor, "objectNodeDescriptor");

			// The selected response is an index into the dialog's response options. It is sent as
			// the single Int32 argument of the standard Respond method. No range check is done
			// here, so an out-of-range index reaches the server as is.
			client.CallMethod(
				endpointDescriptor,
				objectNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.DialogConditionType_Respond,
				new object[] {selectedResponse}
			);
		}

		/// <summary>
		/// The method sets the <c>Alarm</c> state to the <c>TimedShelved</c> state for the specified
		/// alarm condition. 
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectOrConditionNodeDescriptor">NodeDescriptor of the alarm condition (object or condition node)
		/// to acknowledge. The <c>ObjectId</c> or <c>ConditionId</c> of the specific alarm condition.</param>
		/// <param name="shelvingTime">Amount of time in milliseconds after which the condition shall
		/// be automatically unshelved.</param>
		public static void TimedShelve(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectOrConditionNodeDescriptor,
			double shelvingTime
		)
		{
			// Only the references are checked here; the shelving time is left to the server to
			// validate.
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectOrConditionNodeDescriptor, "objectOrConditionNodeDescriptor");

			// The shelving time is sent as a double because the standard TimedShelve argument is a
			// Duration, which is a Double in milliseconds. Changing it to an integer type would
			// change the encoded argument type. For example, 90 seconds is 90000.0. Zero and
			// negative values are not checked here and go to the server unchanged.
			client.CallMethod(
				endpointDescriptor,
				objectOrConditionNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.AlarmConditionType_ShelvingState_TimedShelve,
				new object[] {shelvingTime}
			);
		}

		/// <summary>
		/// The method sets the <c>Alarm</c> state to the <c>Unshelved</c> state for the specified
		/// alarm condition. If the alarm condition is already in the <c>Unshelved</c> state, no action shall
		/// be taken and <c>Good_Ok</c> shall be returned.
		/// </summary>
		/// <param name="client">The <see cref="IEasyUAClient"/> instance.</param>
		/// <param name="endpointDescriptor">Endpoint to connect to.</param>
		/// <param name="objectOrConditionNodeDescriptor">NodeDescriptor of the alarm condition (object or condition node)
		/// to acknowledge. The <c>ObjectId</c> or <c>ConditionId</c> of the specific alarm condition.</param>
		public static void Unshelve(
			[NotNull] this IEasyUAClient client,
			[NotNull] UAEndpointDescriptor endpointDescriptor,
			[NotNull] UANodeDescriptor objectOrConditionNodeDescriptor
		)
		{
			Always.RequiresNotNull(client, "client");
			Always.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			Always.RequiresNotNull(objectOrConditionNodeDescriptor, "objectOrConditionNodeDescriptor");

			// Unshelve takes no input arguments. Per the summary, calling it on an alarm that is
			// already unshelved leaves the alarm unchanged.
			client.CallMethod(
				endpointDescriptor,
				objectOrConditionNodeDescriptor,
				AddressSpace.Standard.UAMethodIds.AlarmConditionType_ShelvingState_Unshelve
			);
		}
	}
}
