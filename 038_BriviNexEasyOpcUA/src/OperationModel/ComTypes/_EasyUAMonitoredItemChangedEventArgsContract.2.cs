namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib;
	using BriviNex.BaseLib.ComContracts;
	using BriviNex.BaseLib.Data;

	#endregion

	// ReSharper disable InconsistentNaming

	[ComVisible(true), CLSCompliant(false)]
	[ContractClassFor(typeof(_EasyUAMonitoredItemChangedEventArgs))]
	[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
	[SuppressMessage("Microsoft.Design", "CA1811:AvoidUncalledPrivateCode")]
	// ReSharper disable once InconsistentNaming
	abstract class _EasyUAMonitoredItemChangedEventArgsContract : _EasyUAMonitoredItemChangedEventArgs
	{
		#region _Object methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		Type _EasyUAMonitoredItemChangedEventArgs.GetType()
		{
			return default(Type);
		}

		#endregion

		#region _OperationEventArgs methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		string _EasyUAMonitoredItemChangedEventArgs.DisplayString
		{
			get { return default(string); }
		}

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the
		/// operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		BriviNex.BaseLib.Collections.Specialized.ExceptionCollection _EasyUAMonitoredItemChangedEventArgs.Diagnostics
		{
			// Callers may rely on Diagnostics never being null, so an empty collection, not null,
			// stands for no diagnostics.
			get { Contract.Ensures(Contract.Result<BriviNex.BaseLib.Collections.Specialized.ExceptionCollection>() != null); return default(BriviNex.BaseLib.Collections.Specialized.ExceptionCollection); }
			// Together with the getter's Ensures, this keeps Diagnostics non-null for the whole
			// lifetime of the object.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// Count of diagnostic information elements
		/// assembled during the operation.
		/// </summary>
		int _EasyUAMonitoredItemChangedEventArgs.DiagnosticsCount
		{
			// No contract ties DiagnosticsCount to the size of Diagnostics; the two are kept in
			// step only by the implementation.
			get { return default(int); }
		}

		/// <summary>
		/// Textual summary of diagnostics information,
		/// one message per line.
		/// </summary>
		string _EasyUAMonitoredItemChangedEventArgs.DiagnosticsSummary
		{
			// The interface marks DiagnosticsSummary NotNull, but no Ensures enforces it here.
			get { return default(string); }
		}

		/// <summary>
		/// Gets the numerical error code of the error.
		/// </summary>
		int _EasyUAMonitoredItemChangedEventArgs.ErrorCode
		{
			get { return default(int); }
			// Any error code is accepted, zero and negative values included.
			set { }
		}

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		string _EasyUAMonitoredItemChangedEventArgs.ErrorMessage
		{
			get { return default(string); }
			// ErrorMessage may be set to null, unlike Diagnostics.
			set { }
		}

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		string _EasyUAMonitoredItemChangedEventArgs.ErrorMessageBrief
		{
			// ErrorMessageBrief is marked NotNull on the interface yet has no postcondition in
			// this class.
			get { return default(string); }
		}

		/// <summary>
		/// Gets the current exception. Contains null reference when no exception.
		/// </summary>
		Exception _EasyUAMonitoredItemChangedEventArgs.Exception
		{
			get { return default(Exception); }
			// Null is allowed here and means that no exception occurred.
			set { }
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool _EasyUAMonitoredItemChangedEventArgs.Succeeded
		{
			// Succeeded is read-only; how it follows from Exception is not stated by any contract.
			get { return default(bool); }
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		object _EasyUAMonitoredItemChangedEventArgs.Clone()
		{
			// Clone carries no Ensures in this class, although the interface marks its result
			// NotNull.
			return default(object);
		}

		#endregion

		#region _ContextEventArgs methods

		/// <summary>
		/// Holds arguments that were used to subscribe to a monitored item in an OPC-UA server.
		/// </summary>
		EasyUAMonitoredItemArguments _EasyUAMonitoredItemChangedEventArgs.Arguments
		{
			get { return default(EasyUAMonitoredItemArguments); }
			// Event arguments must always refer to the arguments used to subscribe, so null is
			// rejected.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// Status information corresponding to the contents of the event arguments.
		/// </summary>
		StatusInfo _EasyUAMonitoredItemChangedEventArgs.StatusInfo
		{
			// StatusInfo has no contract; it is read-only and is derived by the implementation.
			get { return default(StatusInfo); }
		}

		#endregion
	}
}
