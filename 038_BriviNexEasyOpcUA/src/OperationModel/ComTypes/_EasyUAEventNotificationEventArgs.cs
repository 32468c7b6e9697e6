using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Interop = System.Runtime.InteropServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.EasyOpc.UA;
using BriviNex.BaseLib.Testing;
using System;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	/// <summary>
	/// Provides data for the EasyUAClient.EventNotification event.
	/// </summary>
	[ComVisible(true)]
	[Description("Provides data for the EasyUAClient.EventNotification event.")]
	[Guid("7A12AC93-3C60-496F-959A-DD1732AB9740")]
	[InterfaceKind(ComInterfaceKind.InterfaceIsIDispatch)]
	[MembersFrom(typeof(_EasyUAMonitoredItemChangedEventArgs))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EventNotification")]
	[CLSCompliant(false)]
	[ContractClass(typeof(_EasyUAEventNotificationEventArgsContract))]
	public interface _EasyUAEventNotificationEventArgs
	{
		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// Dispatch id zero makes this the default member for COM clients that read the event
			// arguments as a value.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string ErrorMessage
		{
			// The message may be null when there is no error.
			[Description("Gets or sets a message that describes the current exception.")]
			get;
			set;
		}

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[NotNull]
		string ErrorMessageBrief
		{
			// This is never null, so it can be shown without a null check.
			[Description("The first line of the error message.")]
			get;
		}

		/// <summary>
		/// Gets the numerical error code of the error.
		/// </summary>
		int ErrorCode
		{
			// The code is kept as a plain int so COM clients can read it directly.
			[Description("Gets the numerical error code of the error.")]
			get;
			set;
		}

		/// <summary>
		/// Gets the current exception. Contains null reference when no exception.
		/// </summary>
		[CanBeNull]
		Exception Exception
		{
			// This stays null when the notification carries no error.
			[Description("Gets the current exception. Contains null reference when no exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded
		{
			// Read-only, so success is always reported by the arguments and cannot be assigned
			// separately.
			[Description("Gets indication whether the operation has succeeded.")]
			get;
		}

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		ExceptionCollection Diagnostics
		{
			// Assigning null throws ArgumentNullException, so with no diagnostics the value is an
			// empty collection rather than null.
			[Description("Diagnostics information (such as warnings) assembled during the operation.")]
			get;
			set;
		}

		/// <summary>
		/// Count of diagnostic information elements assembled during the operation.
		/// </summary>
		int DiagnosticsCount
		{
			// This matches the number of entries in Diagnostics, with zero when there are none.
			[Description("Count of diagnostic information elements assembled during the operation.")]
			get;
		}

		/// <summary>
		/// Textual summary of diagnostics information, one message per line.
		/// </summary>
		[NotNull]
		string DiagnosticsSummary
		{
			// This is never null, with one line per diagnostic message.
			[Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		/// <summary>
		/// Attribute data: the value of an attribute, together with status code and timestamps.
		/// </summary>
		// Always null for events
		[Obsolete("OBSOLETE: Do not use. Always contains a null reference.")]
		[CanBeNull]
		UAAttributeData AttributeData
		{
			// Event notifications carry no attribute value; read EventData instead.
			[Description("Attribute data: the value of an attribute, together with status code and timestamps.")]
			get;
			// The member stays in the interface for COM compatibility even though it is marked
			// obsolete.
			set;
		}

		/// <summary>
		/// Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		EasyUAMonitoredItemArguments Arguments
		{
			// Assigning null throws ArgumentNullException; these are the arguments the monitored
			// item was subscribed with.
			[Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")]
			get;
			set;
		}

		/// <summary>
		/// Status information corresponding to the contents of the event arguments.
		/// </summary>
		StatusInfo StatusInfo
		{
			[Description("Status information corresponding to the contents of the event arguments.")]
			get;
		}

		/// <summary>
		/// Event notification information.
		/// </summary>
		[CanBeNull]
		UAEventData EventData
		{
			// This may be null, for example on a notification that only marks the start or end of
			// a refresh.
			[Description("Event notification information.")]
			get;
			set;
		}

		/// <summary>
		/// Denotes whether this notification was triggered by subscription refresh.
		/// </summary>
		bool Refresh
		{
			// True when this event was delivered again because of a subscription refresh rather
			// than as a new occurrence.
			[Description("Denotes whether this notification was triggered by subscription refresh.")]
			get;
			set;
		}

		/// <summary>
		/// When True, this notification denotes that the subscription refresh is complete.
		/// </summary>
		bool RefreshComplete
		{
			// This marks the end of a refresh, so replayed events that come before it can be told
			// apart from new ones.
			[Description("When True, this notification denotes that the subscription refresh is complete.")]
			get;
			set;
		}

		/// <summary>
		/// When True, this notification denotes that the subscription refresh has been initiated.
		/// </summary>
		bool RefreshInitiated
		{
			// This marks the start of a refresh, so it pairs with RefreshComplete around the
			// replayed events.
			[Description("When True, this notification denotes that the subscription refresh has been initiated.")]
			get;
			set;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();
	}

}
