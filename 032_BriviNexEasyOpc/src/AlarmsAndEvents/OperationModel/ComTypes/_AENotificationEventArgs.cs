using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.OperationModel;
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.ComTypes
{
	/// <summary>
	/// Provides data for the <b>EasyAEClient.Notification</b> event.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Provides data for the EasyAEClient.Notification event.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyAEClient")]
	[ContractClass(typeof(EasyAENotificationEventArgsContract))]
	[Guid("615EB036-EF3E-4B3F-8521-120483BF68AC")]
	[InterfaceKind(ComInterfaceKind.ClassInterface)]
	[MembersFrom(typeof(_OperationEventArgs))]
	public interface
	// ReSharper disable once InconsistentNaming
	_EasyAENotificationEventArgs
	{
		#region Public methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes this the default member for late-bound COM clients, which is why a
			// notification object can be printed directly.
			[Description("The display string for the current object.")]
			get;
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

		/// <summary>
		/// Count of diagnostic information elements assembled during the operation.
		/// </summary>
		int DiagnosticsCount
		{
			// This is the count of elements in Diagnostics, so it is zero when the collection is
			// empty. It lets COM clients test for warnings without enumerating the collection.
			[Description("Count of diagnostic information elements assembled during the operation.")]
			get;
		}

		/// <summary>
		/// Textual summary of diagnostics information, one message per line.
		/// </summary>
		[NotNull]
		string DiagnosticsSummary
		{
			// Each diagnostic contributes one line. The result is declared non-null, so an empty
			// collection gives an empty string, not null.
			[Description("Textual summary of diagnostics information, one message per line.")]
			get;
		}

		/// <summary>
		/// Gets the numerical error code of the error.
		/// </summary>
		int ErrorCode { [Description("Gets the numerical error code of the error.")] get; set; }

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[NotNull]
		string ErrorMessageBrief { [Description("The first line of the error message.")] get; }

		/// <summary>
		/// Gets the current exception. Contains <b>null</b> reference when no exception.
		/// </summary>
		[CanBeNull]
		Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		#endregion

		#region Public properties

		/// <summary>
		/// Holds arguments that were used to subscribe to events in an OPC-A&amp;E server.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		EasyAEEventsSubscriptionArguments Arguments { [Description("Holds arguments that were used to subscribe to events in an OPC-A&E server.")] get; set; }

		/// <summary>
		/// Denotes whether this notification was triggered by subscription refresh.
		/// </summary>
		bool Refresh { [Description("Denotes whether this notification was triggered by subscription refresh.")] get; set; }

		/// <summary>
		/// When True, this notification denotes that the subscription refresh is complete.
		/// </summary>
		bool RefreshComplete { [Description("When True, this notification denotes that the subscription refresh is complete.")] get; set; }

		/// <summary>
		/// Indicates to the application that the Enabled state of the condition has changed.
		/// </summary>
		bool EnabledChanged { [Description("Indicates to the application that the Enabled state of the condition has changed.")] get; set; }

		/// <summary>
		/// Indicates to the application that the Active state of the condition has changed.
		/// </summary>
		bool ActiveChanged { [Description("Indicates to the application that the Active state of the condition has changed.")] get; set; }

		/// <summary>
		/// Indicates to the application that the Acknowledged state of the condition has changed.
		/// </summary>
		bool AcknowledgedChanged { [Description("Indicates to the application that the Acknowledged state of the condition has changed.")] get; set; }

		/// <summary>
		/// Indicates to the application that the Quality of the condition has changed.
		/// </summary>
		bool QualityChanged { [Description("Indicates to the application that the Quality of the condition has changed.")] get; set; }

		/// <summary>
		/// Indicates to the application that the Severity of the condition has changed.
		/// </summary>
		bool SeverityChanged { [Description("Indicates to the application that the Severity of the condition has changed.")] get; set; }

		/// <summary>
		/// Indicates to the application that the subcondition (SubconditionName) of the condition has changed.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubconditionName")]
		bool SubconditionChanged { [Description("Indicates to the application that the subcondition (SubconditionName) of the condition has changed.")] get; set; }

		/// <summary>
		/// Indicates to the application that the Message of the condition has changed.
		/// </summary>
		bool MessageChanged { [Description("Indicates to the application that the Message of the condition has changed.")] get; set; }

		/// <summary>
		/// Indicates to the application that one or more attributes of the condition have changed.
		/// </summary>
		bool AttributeChanged { [Description("Indicates to the application that one or more attributes of the condition have changed.")] get; set; }

		/// <summary>
		/// Event notification information.
		/// </summary>
		[CanBeNull]
		AEEventData EventData { [Description("Event notification information.")] get; set; }

		/// <summary>
		/// Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.
		/// </summary>
		short ChangeMask { [Description("Indicates to the client which properties of the condition have changed, to have caused the server to send the event notification.")] get; set; }

		#endregion
	}
}
