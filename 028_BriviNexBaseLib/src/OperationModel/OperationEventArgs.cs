/*
 * Carries the outcome of an operation as event data: an optional Exception, a signed error code
 * and a collection of diagnostics such as warnings. The ErrorCode and Exception setters keep the
 * two values consistent: a negative code goes with an exception, a positive code only with no
 * exception, and zero with either. NormalizedException is built lazily from the current exception
 * and cached under a private lock. The cache is dropped whenever the exception changes. The type
 * can be copied through a copy constructor or Clone, compared by code and message, and serialized
 * in binary, data-contract and XML form, and is exposed to COM through an explicit interface.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Serialization;

using ComTypes = BriviNex.BaseLib.OperationModel.ComTypes;
using Contract = System.Diagnostics.Contracts.Contract;

namespace BriviNex.BaseLib.OperationModel
{
	/// <summary>
	/// Provides data for the operation events.
	/// </summary>
	[Serializable]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(ComTypes._OperationEventArgs))]
	[ComVisible(true)]
	[Description("Provides data for the operation events.")]
	[Designable]
	[Guid("E67A1551-97FC-4977-AE62-6BE38AFBB97B")]
	[Instances("BriviNex.BaseLibFactory.OperationModel.OperationEventArgsInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[KnownType(typeof(NormalizedException))]
	[KnownType(typeof(NormalizedExceptionCollection))]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	public class OperationEventArgs : EventArgs, ComTypes._OperationEventArgs,
		ICloneable, ISerializable, IXmlSerializable
	{
		private bool _constructed;

		// Holds the warnings and other diagnostics gathered during the operation, separately from
		// the exception that decides success or failure.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private ExceptionCollection _diagnostics;

		// Its sign matters: negative values mark a failure and are paired with an exception, while
		// positive values are only kept when there is no exception.
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _errorCode;

		// The failure itself; Succeeded is true exactly when this is null, whatever the error
		// code.
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Exception _exception;

		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NormalizedExceptionCollection _normalizedDiagnostics;

		// Lazy cache for NormalizedException, filled on first read and cleared by the Exception
		// setter under the same lock.
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NormalizedException _normalizedException;

		/// <summary>
		/// Initializes a new instance of the OperationEventArgs class.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OperationEventArgs()
			: this(null, 0, new ExceptionCollection())
		{
		}

		/// <summary>
		/// Initializes a new instance of the OperationEventArgs class.
		/// </summary>
		/// <param name="eventArgs">Another instance to copy data from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OperationEventArgs([NotNull]OperationEventArgs eventArgs)
			: this(eventArgs.Exception, eventArgs.ErrorCode, new ExceptionCollection(eventArgs.Diagnostics))
		{
			// The chained call shares the source's Exception object but gives this instance its
			// own ExceptionCollection instance built from the source's Diagnostics, and the
			// normalized cache starts empty.
			ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
		}

		/// <summary>
		/// Initializes a new instance of the OperationEventArgs class.
		/// </summary>
		/// <param name="info">Object containing information needed to serialize the object.</param>
		/// <param name="context">Object describing the binary formatter.</param>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "context")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected OperationEventArgs([NotNull]SerializationInfo info, StreamingContext context)
		{
			// Only ErrorCode and Exception are read back, although GetObjectData also writes the
			// normalized values. Diagnostics come back as an empty collection, and
			// NormalizedException is rebuilt lazily from the restored exception.
			ContractUtils.RequiresNotNull(info, "info");
			_errorCode = info.GetInt32("ErrorCode");
			_exception = (Exception)info.GetValue("Exception", typeof(Exception));
			_diagnostics = new ExceptionCollection();
		}

		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private OperationEventArgs([CanBeNull]Exception exception, int errorCode,
			[NotNull]ExceptionCollection diagnostics)
		{
			// Together these two requirements accept only pairs that fit the code/exception rule,
			// e.g. (exception, -5), (null, 3) or either with 0, and reject (exception, 3) or
			// (null, -5).
			Contract.Requires((exception== null) || (errorCode <= 0));
			Contract.Requires((exception != null) || (errorCode >= 0));
			ContractUtils.RequiresNotNull(diagnostics, "diagnostics");
			_exception = exception;
			_errorCode = errorCode;
			_diagnostics = diagnostics;
		}

		// Guards _exception and _normalizedException so that the Exception setter and the
		// NormalizedException getter see a consistent pair.
		[NotNull]
		private readonly object _serialize = new object();

		#region Public Operators ------------------------------------------

		/// <summary></summary>
		public static bool operator ==([CanBeNull]OperationEventArgs left, [CanBeNull]OperationEventArgs right)
		{
			// The static object.Equals handles null and same-reference cases before reaching the
			// override, so two nulls compare equal and null never equals an instance.
			return Equals(left, right);
		}

		/// <summary></summary>
		public static bool operator !=([CanBeNull]OperationEventArgs left, [CanBeNull]OperationEventArgs right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public Properties -----------------------------------------

		// The setter stores the given collection reference as is, so the caller and this instance
		// share it; XmlIgnore keeps it out of the XML form.
		[Description("Diagnostics information (such as warnings) assembled during the operation.")]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
		[SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
		[XmlIgnore]
		public ExceptionCollection Diagnostics
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get { return _diagnostics; }
			set { _diagnostics = value; }
		}

		// Counts every entry of Diagnostics, including null entries that NormalizedDiagnostics
		// leaves out.
		[DefaultValue(0)]
		[Description("Count of diagnostic information elements assembled during the operation.")]
		public int DiagnosticsCount { get { return Diagnostics.Count; } }

		[DefaultValue("")]
		[Description("Textual summary of diagnostics information, one message per line.")]
		public string DiagnosticsSummary {
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return Diagnostics.GetSummaryString();
			}
		}

		[DefaultValue(0)]
		[Description("Gets the numerical error code of the error.")]
		[PropertyBehavior(true)]
		[ValidValue(0)]
		[ValidValues(typeof(int))]
		public int ErrorCode
		{
			get { return _errorCode; }
			[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
			set
			{
				// Returning early on an unchanged value avoids re-running the exception logic
				// below, which could otherwise replace or clear an exception.
				if (value == _errorCode)
					return;
				// The field is assigned before the Exception setter is called because that setter
				// reads _errorCode: with -5 already stored it keeps the code, and with 3 stored it
				// leaves 3 in place when clearing the exception.
				_errorCode = value;
				if (_errorCode < 0)
				{
					// Error code successfully set to nonzero, but no error seems to have been set yet.
					// Then we will set generic one.
					if (_exception == null)
					{
						// Example: setting ErrorCode to -5 with no exception creates an exception
						// whose message reads "A generic failure with error code -5 occurred."; an
						// exception that is already present is kept as it is.
						string errorMessage = String.Format(CultureInfo.CurrentCulture,
							"A generic failure with error code {0} occurred.", _errorCode);
						Exception = new Exception(errorMessage);
					}
				}
				else if (_errorCode > 0)
				{
					// Never true OPC error code: reset exception altogether.
					// NormalizedException will finally be reset by Exception setter, as it is nonzero now.
					Exception = null;
				}
			}
		}

		[DefaultValue(null)]
		[Description("Gets or sets a message that describes the current exception.")]
		[PropertyBehavior(true)]
		[ValidValue(null)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string ErrorMessage
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				// The message is derived from the current exception, so there is no separate
				// message field to keep in sync.
				if (Exception != null)
					return Exception.Message;
				else
					return null;
			}
			[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
			set
			{
				if (value == ErrorMessage)
					return;
				// Assigning a message replaces the exception with a plain Exception, and the
				// Exception setter then clears any positive code: ErrorCode 7 followed by
				// ErrorMessage = "x" leaves ErrorCode 0.
				Exception = (value == null) ? null : new Exception(value);
			}
		}

		[DefaultValue(null)]
		[Description("The first line of the error message.")]
		public string ErrorMessageBrief {
			// Yields an empty string rather than null when there is no exception; otherwise only
			// the first line of the message.
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get { return (ErrorMessage != null) ? ErrorMessage.FirstLine() : ""; }
		}

		[DefaultValue(null)]
		[Description("Gets the current exception. Contains null reference when no exception.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[XmlIgnore]
		public Exception Exception
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get { return _exception; }
			set
			{
				// The same lock is taken by the NormalizedException getter, so a reader never
				// caches a normalized form of an exception that has just been replaced.
				lock (_serialize)
				{
					if (value == _exception)
						return;
					// Clearing the exception also drops a negative code: with ErrorCode -5,
					// Exception = null leaves ErrorCode 0. A positive code survives.
					if (value == null)
					{
						// Reset error code used for this exception
						if (_errorCode < 0)
							_errorCode = 0;
						_exception = null;
					}
					else
					{
						// Never true OPC error code
						if (_errorCode > 0)
							_errorCode = 0;
						_exception = value;
					}
					// Any change of exception invalidates the cached normalized form; the next
					// read of NormalizedException rebuilds it.
					_normalizedException = null;
				}
			}
		}

		[SuppressMessage("BriviNex.VSI", "CX5205:ResetRequiresPublicSetter")]
		[NotNull]
		[DataMember]
		[Description("A normalized Diagnostics collection.")]
		public NormalizedExceptionCollection NormalizedDiagnostics {
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				ContractUtils.EnsuresNotNullResult<NormalizedExceptionCollection>();
				// Builds a new collection on every call from the non-null diagnostics, so changes
				// made to the returned collection do not reach Diagnostics.
				return new NormalizedExceptionCollection(Diagnostics.Where(exception => exception != null));
			}
		}

		[CanBeNull]
		[DataMember]
		[DefaultValue(null)]
		[Description("A normalized Exception object, or null if there was no error.")]
		public NormalizedException NormalizedException
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				lock (_serialize)
				{
					if (_exception == null)
						return null;

					// Normalization runs at most once per exception value, because the Exception
					// setter clears this cache on each change.
					if (_normalizedException == null)
					{
						_normalizedException = ExceptionUtilities.Normalize(_exception);
					}
					return _normalizedException;

				}
			}
		}

		[DefaultValue(true)]
		[Description("Gets indication whether the operation has succeeded.")]
		[XmlIgnore]
		public bool Succeeded
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get { return (Exception == null); }
		}

		#endregion

		#region Object Overrides ------------------------------------------

		/// <summary></summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// An exact runtime type match is required, so a derived instance never equals a base
			// instance even with the same code and message.
			if (obj.GetType() != GetType())
				return false;
			return Equals((OperationEventArgs) obj);
		}

		/// <summary></summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = 0;
				// Uses the same two values as Equals, so equal instances hash alike. Example: code
				// -5 gives -5 after this step, then (-5 * 397) ^ hash(message), that is -1985 ^
				// hash(message).
				result = (result * 397) ^ ErrorCode;
				result = (result * 397) ^ ObjectUtilities.GetHashCode(ErrorMessage);
				// Diagnostics not taken into account
				return result;
			}
		}


		/// <summary></summary>
		public override string ToString()
		{
			// Examples: ErrorCode 1 with no exception gives "Success 1 (0x00000001)"; ErrorCode -5
			// with its generic exception gives "*** Failure -5 (0xFFFFFFFB): A generic failure
			// with error code -5 occurred."
			if (Succeeded)
			{
				if (ErrorCode != 0)
					return String.Format(CultureInfo.CurrentCulture, "Success {0} (0x{0:X8})", ErrorCode);
				else if (DiagnosticsCount != 0)
					return String.Format(CultureInfo.CurrentCulture, "Success ({0} diagnostics)", DiagnosticsCount);
				else
					return "Success";
			}
			else
				return String.Format(CultureInfo.CurrentCulture, (ErrorCode == 0) ?
					"*** Failure: {1}" : "*** Failure {0} (0x{0:X8}): {1}", ErrorCode, ErrorMessageBrief);
		}
		#endregion

		#region Cloning  ------------------------------------------

		/// <summary>
		/// Returns a new instance that is identical to this instance.
		/// </summary>
		public virtual object Clone()
		{
			// DeepClone is a memberwise copy, so the clone shares the Exception, the Diagnostics
			// collection, the cached normalized exception and the lock object with this instance.
			return DeepClone();
		}

		#endregion

		#region ISerialization Interface Implementation ------------------------------------------

		/// <summary>
		/// Virtual method that fills the SerializationInfo with all of the data needed to serialize the instance.
		/// </summary>
		/// <param name="info">SerializationInfo instance that must be filled with data.</param>
		/// <param name="context">StreamingContext providing information on the serialized stream.</param>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public virtual void GetObjectData([NotNull]SerializationInfo info, StreamingContext context)
		{
			// Writes the computed normalized forms alongside the raw values, so the data-contract
			// shape (NormalizedException, NormalizedDiagnostics) is also present in the binary
			// stream.
			NoContract.RequiresNotNull(info, "info");
			info.AddValue("ErrorCode", ErrorCode);
			info.AddValue("Exception", Exception);
			info.AddValue("NormalizedException", NormalizedException);
			info.AddValue("NormalizedDiagnostics", NormalizedDiagnostics);
		}

		#endregion

		#region IXmlSerializable Interface

		/// <summary>
		/// Retrieves XmlSchema object required for XML serialization.
		/// </summary>
		/// <returns>XmlSchema for this class.</returns>
		public virtual XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads XML text in order to fill-in a new instance of OperationEventArgs.
		/// </summary>
		/// <param name="reader">XmlReader to read the data from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public virtual void ReadXml(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");
			reader.MoveToContent();
			// IsEmptyElement must be read before ReadStartElement moves past the element; an empty
			// element has no end tag, so ReadEndElement would fail on it.
			bool isEmptyElement = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (!isEmptyElement)
			{
				// Derived classes read their own child content here, between the wrapper's start
				// and end tags.
				ReadXmlElement(reader);
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Converts an instance of OperationEventArgs into XML text.
		/// </summary>
		/// <param name="writer">XmlWriter to write the data to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public virtual void WriteXml(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");
			// Only the hook is called; the wrapper element itself is written by the XmlSerializer
			// that invoked this method.
			WriteXmlElement(writer);
		}

		#endregion

		#region ComTypes._OperationEventArgs Interface Implementation --------------------

		// COM clients get the same text as ToString, since they cannot call the managed override
		// directly.
		string ComTypes._OperationEventArgs.DisplayString
		{
			get { return ToString(); }
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		object ComTypes._OperationEventArgs.Clone()
		{
			return DeepClone();
		}

		// Exposes the runtime type through the COM interface, because object.GetType is not
		// reachable from COM.
		Type ComTypes._OperationEventArgs.GetType()
		{
			return GetType();
		}

		#endregion

		#region Methods

		/// <summary></summary>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected bool Equals([NotNull]OperationEventArgs operationEventArgs)
		{
			// Only code and message are compared, so two instances with different Exception
			// objects but the same message and code are equal.
			ContractUtils.RequiresNotNull(operationEventArgs, "operationEventArgs");
			return
				ErrorCode == operationEventArgs.ErrorCode &&
				string.Equals(ErrorMessage, operationEventArgs.ErrorMessage);
			// Diagnostics not taken into account
		}

		/// <summary>
		/// Read XML text in order to fill-in parsed items for this class.
		/// </summary>
		/// <param name="reader">XmlReader to read the data from.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected virtual void ReadXmlElement([NotNull]XmlReader reader)
		{
			// The base implementations only check their argument; derived classes override them to
			// read or write their own content.
			ContractUtils.RequiresNotNull(reader, "reader");
		}

		/// <summary>
		/// Write items of this class into XML text.
		/// </summary>
		/// <param name="writer">XmlWriter to write the data to.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected virtual void WriteXmlElement([NotNull]XmlWriter writer)
		{
			ContractUtils.RequiresNotNull(writer, "writer");
		}

		#endregion

		#region Private Properties ------------------------------------------

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return XmlSerializationUtilities.TranslateNamespace(typeof(OperationEventArgs).Namespace, "2");
			}
		}

		#endregion

		#region Private Methods ------------------------------------------

		[NotNull]
		private OperationEventArgs DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<OperationEventArgs>();
			// MemberwiseClone copies field values, so reference-typed fields point to the same
			// objects in the original and the copy.
			return (OperationEventArgs)MemberwiseClone();
		}

		/// <summary>
		/// Handles the CollectionChanged event of the Diagnostics object.
		/// </summary>
		/// <param name="sender">Sender collection.</param>
		/// <param name="notifyCollectionChangedEventArgs">CollectionChanged event data.</param>
		private void DiagnosticsOnCollectionChanged([NotNull]object sender,
			[NotNull]NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(notifyCollectionChangedEventArgs, "notifyCollectionChangedEventArgs");

		}

		[OnDeserialized]
		private void OnDeserializedMethod(StreamingContext context)
		{
			_constructed = true;
		}

		// ReSharper disable UnusedMember.Local
		private void ResetDiagnostics()
		{
			// ResetX and ShouldSerializeX are found by name through the component-model designer
			// convention, which is why they have no callers here.
			Diagnostics.Clear();
		}

		// Diagnostics are persisted by the designer only when there is at least one entry.
		private bool ShouldSerializeDiagnostics()
		{
			return (DiagnosticsCount != 0);
		}

		private void ResetNormalizedDiagnostics()
		{
			NormalizedDiagnostics.Clear();
		}

		private bool ShouldSerializeNormalizedDiagnostics()
		{
			// Counts only non-null diagnostics, because NormalizedDiagnostics filters out null
			// entries.
			return (NormalizedDiagnostics.Count != 0);
		}
		// ReSharper restore UnusedMember.Local

		#endregion
	}
}
