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
	/// Provides data for the EasyUAClient.DataChangeNotification event.
	/// </summary>
	[ComVisible(true)]
	[Description("Provides data for the EasyUAClient.DataChangeNotification event.")]
	[Guid("D9986E34-5210-4D35-B972-3AB17C807361")]
	[InterfaceKind(ComInterfaceKind.InterfaceIsIDispatch)]
	[MembersFrom(typeof(_EasyUAMonitoredItemChangedEventArgs))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_DataChangeNotification")]
	[CLSCompliant(false)]
	[ContractClass(typeof(_EasyUADataChangeNotificationEventArgsContract))]
	public interface _EasyUADataChangeNotificationEventArgs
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
			// This is never null, so it can be shown without a null check even when there is no
			// error.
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
			// This stays null when the operation succeeded; a non-null value means the
			// notification carries an error.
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
		[CanBeNull]
		UAAttributeData AttributeData
		{
			// This may be null, for example when the notification carries an error instead of a
			// value.
			[Description("Attribute data: the value of an attribute, together with status code and timestamps.")]
			get;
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
			// Status information is read-only and follows the rest of the event arguments.
			[Description("Status information corresponding to the contents of the event arguments.")]
			get;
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
