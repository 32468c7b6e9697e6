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

	#endregion

	// ReSharper disable InconsistentNaming

	[ComVisible(true), CLSCompliant(false)]
	[ContractClassFor(typeof(_EasyUAServerConditionChangedEventArgs))]
	// ReSharper disable once InconsistentNaming
	abstract class _EasyUAServerConditionChangedEventArgsContract : _EasyUAServerConditionChangedEventArgs
	{
		#region _Object methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		Type _EasyUAServerConditionChangedEventArgs.GetType()
		{
			// Contract-class bodies never execute; this return only satisfies the compiler.
			return default(Type);
		}

		#endregion

		#region _OperationEventArgs methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		string _EasyUAServerConditionChangedEventArgs.DisplayString
		{
			get { return default(string); }
		}

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the
		/// operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		BriviNex.BaseLib.Collections.Specialized.ExceptionCollection _EasyUAServerConditionChangedEventArgs.Diagnostics
		{
			// The getter promises a non-null collection, so callers can enumerate it without a
			// null check.
			get { Contract.Ensures(Contract.Result<BriviNex.BaseLib.Collections.Specialized.ExceptionCollection>() != null); return default(BriviNex.BaseLib.Collections.Specialized.ExceptionCollection); }
			// Null is refused on assignment, which is what lets the getter's postcondition hold.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		/// <summary>
		/// Count of diagnostic information elements
		/// assembled during the operation.
		/// </summary>
		int _EasyUAServerConditionChangedEventArgs.DiagnosticsCount
		{
			// No contract relates this count to Diagnostics.
			get { return default(int); }
		}

		/// <summary>
		/// Textual summary of diagnostics information,
		/// one message per line.
		/// </summary>
		string _EasyUAServerConditionChangedEventArgs.DiagnosticsSummary
		{
			// The NotNull mark on DiagnosticsSummary is an annotation only; nothing here checks
			// it.
			get { return default(string); }
		}

		/// <summary>
		/// Gets the numerical error code of the error.
		/// </summary>
		int _EasyUAServerConditionChangedEventArgs.ErrorCode
		{
			get { return default(int); }
			// Error codes are not range-checked.
			set { }
		}

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		string _EasyUAServerConditionChangedEventArgs.ErrorMessage
		{
			get { return default(string); }
			// A null message is permitted.
			set { }
		}

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		string _EasyUAServerConditionChangedEventArgs.ErrorMessageBrief
		{
			// ErrorMessageBrief has no runtime postcondition despite its NotNull annotation.
			get { return default(string); }
		}

		/// <summary>
		/// Gets the current exception. Contains null reference when no exception.
		/// </summary>
		Exception _EasyUAServerConditionChangedEventArgs.Exception
		{
			get { return default(Exception); }
			// Null means no failure; any exception instance is accepted.
			set { }
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool _EasyUAServerConditionChangedEventArgs.Succeeded
		{
			// No contract states how Succeeded relates to Exception.
			get { return default(bool); }
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		object _EasyUAServerConditionChangedEventArgs.Clone()
		{
			// Unlike the other contract classes in this namespace, this one checks Clone's result,
			// so an implementation that returns null breaks the postcondition.
			Contract.Ensures(Contract.Result<object>() != null);
			return default(object);
		}

		#endregion

		#region _ConnectionStatusChangedEventArgs methods

		/// <summary>
		/// Indicates whether the server is now connected.
		/// </summary>
		bool _EasyUAServerConditionChangedEventArgs.Connected
		{
			// Connected and ConnectionState carry no contract linking them; consistency is up to
			// the implementation.
			get { return default(bool); }
		}

		/// <summary>
		/// Indicates the state of the connection to the server.
		/// </summary>
		ConnectionState _EasyUAServerConditionChangedEventArgs.ConnectionState
		{
			// Allowed values come from ValidValues on the interface; no runtime check is made
			// here.
			get { return default(ConnectionState); }
		}

		/// <summary>
		/// When disconnected, time to next reconnection attempt. In milliseconds.
		/// </summary>
		int _EasyUAServerConditionChangedEventArgs.RetrialDelay
		{
			// A retrial delay is in milliseconds; no contract bounds it or ties it to the
			// disconnected state.
			get { return default(int); }
		}

		/// <summary>
		/// Status information corresponding to the contents of the event arguments.
		/// </summary>
		BriviNex.BaseLib.Data.StatusInfo _EasyUAServerConditionChangedEventArgs.StatusInfo
		{
			// StatusInfo is read-only and unconstrained here.
			get { return default(BriviNex.BaseLib.Data.StatusInfo); }
		}

		#endregion

		#region _EasyUAServerConditionChangedEventArgs methods

		/// <summary>
		/// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA
		/// Server (mainly, its URL string).
		/// </summary>
		UAEndpointDescriptor _EasyUAServerConditionChangedEventArgs.EndpointDescriptor
		{
			// The endpoint descriptor is guaranteed non-null on read, so handlers can use it
			// directly to identify the server.
			get { Contract.Ensures(Contract.Result<BriviNex.EasyOpc.UA.UAEndpointDescriptor>() != null); return default(BriviNex.EasyOpc.UA.UAEndpointDescriptor); }
			// The matching precondition: assigning null throws ArgumentNullException.
			set { Contract.Requires<ArgumentNullException>(value != null); }
		}

		#endregion
	}
}
