namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib;
	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.OperationModel.ComTypes;
	using BriviNex.BaseLib.Testing;

	#endregion

	// ReSharper disable InconsistentNaming

	/// <summary>
	/// Provides data for the EasyUAClient.ServerConditionChanged event.
	/// </summary>
	[ComVisible(true), CLSCompliant(false)]
	[Guid("EB380053-871B-4F51-932E-CB1E25C5154C")]
	[Description("Provides data for the EasyUAClient.ServerConditionChanged event.")]
	[InterfaceKind(ComInterfaceKind.DualInterface)]
	[MembersFrom(typeof(_ConnectedConditionChangedEventArgs))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ServerConditionChanged")]
	[ContractClass(typeof(_EasyUAServerConditionChangedEventArgsContract))]
	public interface _EasyUAServerConditionChangedEventArgs
	{
		#region _Object methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		[Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		#endregion

		#region _OperationEventArgs methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[Annotations.CanBeNull]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the
		/// operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

		/// <summary>
		/// Count of diagnostic information elements
		/// assembled during the operation.
		/// </summary>
		int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

		/// <summary>
		/// Textual summary of diagnostics information,
		/// one message per line.
		/// </summary>
		[Annotations.NotNull]
		string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

		/// <summary>
		/// Gets the numerical error code of the error.
		/// </summary>
		int ErrorCode { [Description("Gets the numerical error code of the error.")] get; set; }

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		[Annotations.CanBeNull]
		string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[Annotations.NotNull]
		string ErrorMessageBrief { [Description("The first line of the error message.")] get; }

		/// <summary>
		/// Gets the current exception. Contains null reference when no exception.
		/// </summary>
		[Annotations.CanBeNull]
		Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[Annotations.NotNull]
		object Clone();

		#endregion

		#region _ConnectionStatusChangedEventArgs methods

		/// <summary>
		/// Indicates whether the server is now connected.
		/// </summary>
		bool Connected { [Description("Indicates whether the server is now connected.")] get; }

		/// <summary>
		/// Indicates the state of the connection to the server.
		/// </summary>
		[ValidValues(typeof(ConnectionState))]
		ConnectionState ConnectionState { [Description("Indicates the state of the connection to the server.")] get; }

		/// <summary>
		/// When disconnected, time to next reconnection attempt. In milliseconds.
		/// </summary>
		int RetrialDelay { [Description("When disconnected, time to next reconnection attempt. In milliseconds.")] get; }

		/// <summary>
		/// Status information corresponding to the contents of the event arguments.
		/// </summary>
		BriviNex.BaseLib.Data.StatusInfo StatusInfo { [Description("Status information corresponding to the contents of the event arguments.")] get; }

		#endregion

		#region _EasyUAServerConditionChangedEventArgs methods

		/// <summary>
		/// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA
		/// Server (mainly, its URL string).
		/// </summary>
		[Annotations.NotNull]
		UAEndpointDescriptor EndpointDescriptor { [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

		#endregion
	}
}
