namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Data;
	using BriviNex.BaseLib.OperationModel.ComTypes;
	using BriviNex.BaseLib.Testing;

	#endregion

	// ReSharper disable InconsistentNaming

	/// <summary>
	/// Provides data for the EasyUAClient.MonitoredItemChanged event.
	/// </summary>
	[ComVisible(true), CLSCompliant(false)]
	[Guid("3AC3E6D1-E4F1-4196-A7C1-3BDDC3D2B94F")]
	[Description("Provides data for the EasyUAClient.MonitoredItemChanged event.")]
	[InterfaceKind(ComInterfaceKind.DualInterface)]
	[MembersFrom(typeof(_OperationEventArgs))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MonitoredItemChanged")]
	[ContractClass(typeof(_EasyUAMonitoredItemChangedEventArgsContract))]
	public interface _EasyUAMonitoredItemChangedEventArgs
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
		Object Clone();

		#endregion

		#region _ContextEventArgs methods

		/// <summary>
		/// Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		EasyUAMonitoredItemArguments Arguments { [Description("Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.")] get; set; }

		/// <summary>
		/// Status information corresponding to the contents of the event arguments.
		/// </summary>
		StatusInfo StatusInfo { [Description("Status information corresponding to the contents of the event arguments.")] get; }

		#endregion
	}
}
