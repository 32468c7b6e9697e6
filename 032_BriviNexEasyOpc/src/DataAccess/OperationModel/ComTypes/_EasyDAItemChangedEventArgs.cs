using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
	/// <summary>
	/// Provides data for the EasyDAClient.ItemChanged event.
	/// </summary>
	/// <remarks>
	/// <para>For detailed information about usage of this interface, refer to the documentation of the <see cref="BriviNex.EasyOpc.DataAccess.EasyDAClient.ItemChanged"/> event.</para>
	/// </remarks>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Description("Provides data for the EasyDAClient.ItemChanged event.")]
	[InterfaceKind(ComInterfaceKind.DualInterface)]
	[ContractClass(typeof(EasyDAItemChangedEventArgsContract))]
	[MembersFrom(typeof(_OperationEventArgs))]
	[Guid("A506D7B7-0886-4A2F-AD95-7078D666F812")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
		MessageId = "CheckSpelling_EasyDAClient")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
		MessageId = "CheckSpelling_ItemChanged")]
	public interface _EasyDAItemChangedEventArgs
	{
		#region Properties

		#region Interface Object

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		/// <returns>The exact runtime type of the current instance.</returns>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString { [Description("The display string for the current object.")] get; }

		#endregion

		#region Interface _DiagnosticsInfoWriteable

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the operation.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">value == null</exception>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

		/// <summary>
		/// Count of diagnostic information elements assembled during the operation.
		/// </summary>
		int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

		/// <summary>
		/// Textual summary of diagnostics information, one message per line.
		/// </summary>
		[NotNull]
		string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

		#endregion

		#region Interface _OpcOperationInfoWriteable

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
		/// Gets the current exception. Contains null reference when no exception.
		/// </summary>
		[CanBeNull]
		Exception Exception { [Description("Gets the current exception. Contains null reference when no exception.")] get; set; }

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

		#endregion

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns><see cref="Object"/>. New object that is a copy of this instance.</returns>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		object Clone();
		#endregion
		#region Interface _OperationOnItemEventArgs

		/// <summary>
		/// Holds arguments that were used to subscribe to an item in an OPC-DA server.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">value == null</exception>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		EasyDAItemSubscriptionArguments Arguments { [Description("Holds arguments that were used to subscribe to an item in an OPC-DA server.")] get; set; }

		/// <summary>
		/// Status information corresponding to the contents of the event arguments.
		/// </summary>
		StatusInfo StatusInfo { [Description("Status information corresponding to the contents of the event arguments.")] get; }

		#endregion

		#region Interface _EasyDAItemChangedEventArgs

		/// <summary>
		/// Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.
		/// </summary>
		[CanBeNull]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
			MessageId = "CheckSpelling_DAVtq")]
		DAVtq Vtq { [Description("Gets the current (new) DAVtq (value, timestamp and quality) of the OPC item. Null reference when Exception is not null.")] get; set; }

		#endregion
	}
}
