using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;

namespace BriviNex.BaseLib.OperationModel
{
	/// <summary>
	/// Result of an operation.
	/// </summary>
	[Serializable]
	[KnownType(typeof(NormalizedException))]
	[KnownType(typeof(NormalizedExceptionCollection))]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ComTypes._OperationResult))]
	[Guid("8708B3B9-7BA4-4E9B-A2A7-4AC5CA7CE1AE")]
	[CLSCompliant(true)]
	[Description("Holds result of an operation.")]
	[Annotations.Designable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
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
	[InheritTesters(false)]
	[Instances("BriviNex.BaseLibFactory.OperationModel.OperationResultInstances, BriviNex.BaseLibFactory, "
		+ "Version=5.50.405.1"
		+ ", Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
	public partial class OperationResult : Info, _OperationResult, IFormattable
	{
		private object _state;

		/// <summary>
		/// If <c>false</c>, the object is under construction and any data member properties
		/// may have intermediate values.
		/// </summary>
		private bool _constructed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private ExceptionCollection _diagnostics;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _errorCode;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private Exception _exception;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private NormalizedExceptionCollection _normalizedDiagnostics;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private NormalizedException _normalizedException;


		// A single shared instance. The class invariant requires it to be non-null.
		[NotNull]
		private static readonly Formatting.OperationResultFormatter OperationResultFormatter = new Formatting.OperationResultFormatter();


		/// <summary>
		/// Constructor.
		/// </summary>
		public OperationResult()
			: this(null, null, 0)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">
		/// An arbitrary object associated with the operation.
		/// </param>
		public OperationResult([CanBeNull] object state)
			: this(state, null, 0)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">
		/// An arbitrary object associated with the operation.
		/// </param>
		/// <param name="exception">
		/// An object that provides information on the error that has happened during the operation.
		/// </param>
		/// <param name="errorCode">
		/// An error code.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public OperationResult([CanBeNull] object state, [CanBeNull] Exception exception, int errorCode)
			: this(state, exception, errorCode, new ExceptionCollection())
		{
			// Same state rule as the Exception and ErrorCode setters: with an exception the code
			// must be 0 or less, and without one it must be 0 or more.
			Contract.Requires<ArgumentException>((exception == null) || (!(errorCode > 0)));
			Contract.Requires<ArgumentException>((exception != null) || (!(errorCode < 0)));
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="state">
		/// An arbitrary object associated with the operation.
		/// </param>
		/// <param name="exception">
		/// An object that provides information on the error that has happened during the operation.
		/// </param>
		/// <param name="errorCode">
		/// An error code.
		/// </param>
		/// <param name="diagnostics">
		/// A collection of exceptions objects that provide diagnostic information about the operation.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public OperationResult(
			[CanBeNull] object state, [CanBeNull] Exception exception, int errorCode, [NotNull] ExceptionCollection diagnostics)
		{
			// The constructor assigns the fields directly, bypassing the setters, so these
			// preconditions are all that keep an inconsistent code and exception out.
			Contract.Requires<ArgumentException>((exception == null) || (!(errorCode > 0)));
			Contract.Requires<ArgumentException>((exception != null) || (!(errorCode < 0)));

			ContractUtils.RequiresNotNull(diagnostics, "diagnostics");

			_state = state;
			_exception = exception;
			_errorCode = errorCode;
			_diagnostics = diagnostics;
			// The handler is attached to the collection passed in. That collection is used as
			// given, not copied, so the caller and this result share it.
			_diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
		}

		/// <summary>
		/// Constructor (copy).
		/// </summary>
		/// <param name="operationResult">
		/// Source object to copy the properties from.
		/// </param>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public OperationResult([NotNull] OperationResult operationResult)
			: this(operationResult.State, operationResult.Exception, operationResult.ErrorCode,
				new ExceptionCollection(operationResult.Diagnostics))
		{
			ContractUtils.RequiresNotNull(operationResult, "operationResult");
		}

		/// <summary>
		/// Constructor (from deserialization).
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected OperationResult([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			ContractUtils.RequiresNotNull(info, "info");

			_state = info.GetValue("State", typeof(object));
			_errorCode = info.GetInt32("ErrorCode");
			_exception = (NormalizedException)info.GetValue("NormalizedException", typeof(NormalizedException));
			var normalizedDiagnostics = (NormalizedExceptionCollection)info.GetValue(
				"NormalizedDiagnostics", typeof(NormalizedExceptionCollection));
			_diagnostics = (normalizedDiagnostics == null)
				? new ExceptionCollection()
				: new ExceptionCollection(normalizedDiagnostics.Cast<Exception>().ToList());
			_diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
		}

		/// <summary>
		/// Helper object for serialization.
		/// </summary>
		[NotNull] private readonly object _serialize = new object();

		#region Public Properties

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the operation.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		[DataMember]
		[Description("Diagnostics information (such as warnings) assembled during the operation.")]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[SuppressMessage("BriviNex.Contracts", "CX5110:ImplementedPropertyNotNullRequiresEnsures")]
		[XmlIgnore]
		[SuppressMessage("BriviNex.Contracts", "CX5111:PropertiesImplementedFromShouldNotHaveInvariant")]
		public ExceptionCollection Diagnostics
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _diagnostics; }

			set
			{
				ContractUtils.RequiresNotNull(value, "value");

				// Do nothing if nothing changed
				if (ReferenceEquals(value, _diagnostics))
					return;

				// Detach from the old collection before swapping, so that it no longer raises
				// events into this result.
				_diagnostics.CollectionChanged -= DiagnosticsOnCollectionChanged;
				_diagnostics = value;
				_diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
			}
		}

		/// <summary>
		/// Count of diagnostic information elements assembled during the operation.
		/// </summary>
		[DefaultValue(0)]
		[Description("Count of diagnostic information elements assembled during the operation.")]
		public int DiagnosticsCount
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return Diagnostics.Count; }
		}

		/// <summary>
		/// Gets or sets the numerical error code of the error.
		/// </summary>
		[DefaultValue(0)]
		[DataMember]
		[Description("Gets or sets the numerical error code of the error.")]
		[PropertyBehavior(true)]
		[ValidValue(0)]
		[ValidValues(typeof(int))]
		public int ErrorCode
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _errorCode; }

			[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
			set
			{
				if (value == _errorCode)
					return;

				_errorCode = value;

				// A negative code needs an exception. If there is none, a generic one is made, so
				// Succeeded turns false. For example, setting -5 with no exception stores an
				// Exception with the message "A generic failure with error code -5 occurred." and
				// keeps the code at -5.
				if (_errorCode < 0)
				{
					if (_exception == null)
					{
						string message = string.Format(
							CultureInfo.CurrentCulture, "A generic failure with error code {0} occurred.", _errorCode);
						// ReSharper disable once ThrowingSystemException
						Exception = new Exception(message);
					}
				}
				else if (_errorCode > 0)
					Exception = null;
			}
		}

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		[DefaultValue(null)]
		[Description("Gets or sets a message that describes the current exception.")]
		[PropertyBehavior(true)]
		[ValidValue((string)null)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
		public string ErrorMessage
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				if (Exception != null)
					return Exception.Message;
				return null;
			}

			[SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
			set
			{
				// Do nothing if nothing changed
				if (value == ErrorMessage)
					return;

				// ReSharper disable once ThrowingSystemException
				Exception = (value == null) ? null : new Exception(value);
			}
		}

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[DefaultValue(null)]
		[Description("The first line of the error message.")]
		public string ErrorMessageBrief
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				if (ErrorMessage != null)
					return ErrorMessage.FirstLine();
				// Returns an empty string, not null, when there is no error.
				return "";
			}
		}

		/// <summary>
		/// Gets or sets the information about the reason of the failure of the operation.
		/// </summary>
		[DefaultValue(null)]
		[Description("Gets or sets the information about the reason of the failure of the operation.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[XmlIgnore]
		public Exception Exception
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			// ReSharper disable once AssignNullToNotNullAttribute // OK, XmlIgnore
			get { return _exception; }

			set
			{
				// The lock is shared with the NormalizedException getter, so a reader can never
				// pair a new exception with the normalized copy cached for the old one.
				lock (_serialize)
				{
					// Do nothing if nothing changed
					if (ReferenceEquals(value, _exception))
						return;

					// Clearing the exception returns a negative code to 0, because a negative code
					// without an exception is not an allowed state; a positive code is left as it
					// is.
					if (value == null)
					{
						if (_errorCode < 0)
							_errorCode = 0;
						_exception = null;
					}
					else
					{
						// Setting an exception resets a positive code to 0, so a failure never
						// carries a positive code. A negative code is kept. The rule kept here is
						// that an exception implies a code of 0 or less, and no exception implies
						// a code of 0 or more.
						if (_errorCode > 0)
							_errorCode = 0;

						_exception = value;
					}

					// Drop the cached normalized copy so that the next NormalizedException read
					// rebuilds it from the exception just stored.
					_normalizedException = null;
				} // lock
			}
		}

		/// <summary>
		/// A normalized Exception object, or null if there was no error.
		/// </summary>
		[DefaultValue(null)]
		[CanBeNull]
		[DataMember]
		[Description("A normalized Exception object, or null if there was no error.")]
		public NormalizedException NormalizedException
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get
			{
				lock (_serialize)
				{
					// No exception gives no normalized form, even if a stale cache were present.
					if (_exception == null)
						return null;
					// The normalized form is built lazily on first read and cached until the
					// Exception setter replaces or clears the exception.
					if (_normalizedException == null)
						_normalizedException = ExceptionUtilities.Normalize(_exception);
					return _normalizedException;
				} // lock
			}
		}

		/// <summary>
		/// Gets or sets the arbitrary object associated with the operation.
		/// </summary>
		[DefaultValue(null)]
		[DataMember]
		[Description("Gets or sets the arbitrary object associated with the operation.")]
		[PropertyBehavior(true)]
		[ValidValue((string)null)]
		[ValidValue(1)]
		public object State
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _state; }
			// No check is made on the value; any object, including null, is accepted.
			set { _state = value; }
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets indication whether the operation has succeeded.")]
		[XmlIgnore]
		public bool Succeeded
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			// ReSharper disable once AssignNullToNotNullAttribute // OK, XmlIgnore
			get { return Exception == null; }
		}

		#endregion

		#region Equality Operators

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>
		/// Hash code for this instance.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash is taken from State, ErrorCode and ErrorMessage. Diagnostics and the
			// exception type do not take part.
			return ObjectUtilities.GetHashCode(State)
				^ ErrorCode.GetHashCode() ^ ObjectUtilities.GetHashCode(ErrorMessage) ^ 0;
		}

		/// <summary>
		/// Indicates whether the specified object is
		/// equal to the current <b>OperationResult</b> object.
		/// </summary>
		/// <param name="obj">
		/// The <b>OperationResult</b> object to compare.
		/// </param>
		/// <returns>
		/// <b>true</b> if <paramref name="obj"/> is equivalent to this instance; otherwise <b>false</b>.
		/// </returns>
		public override bool Equals(object obj)
		{
			// Check for different runtime types (i.e. also for null, which has no type)
			if ((obj == null) || (GetType() != obj.GetType()))
				return false;

			return Equals((OperationResult)obj);
		}

		/// <summary>
		/// Equality operator.
		/// </summary>
		/// <param name="first">
		/// The first operand.
		/// </param>
		/// <param name="second">
		/// The second operand.
		/// </param>
		/// <returns>
		/// <b>true</b> if <paramref name="first"/> is equal to <paramref name="second"/>;
		/// <b>false</b> otherwise.
		/// </returns>
		public static bool operator ==([CanBeNull] OperationResult first, [CanBeNull] OperationResult second)
		{
			if (ReferenceEquals(first, second))
				return true;

			// The casts to object make these null checks plain reference tests; using == here
			// would call this operator again and recurse.
			if (((object)first == null) || ((object)second == null))
				return false;

			return first.Equals(second);
		}

		/// <summary>
		/// Inequality operator.
		/// </summary>
		/// <param name="first">
		/// The first operand.
		/// </param>
		/// <param name="second">
		/// The second operand.
		/// </param>
		/// <returns>
		/// <b>true</b> if <paramref name="first"/> is not equal to <paramref name="second"/>;
		/// <b>false</b> otherwise.
		/// </returns>
		public static bool operator !=([CanBeNull] OperationResult first, [CanBeNull] OperationResult second)
		{
			return !(first == second);
		}

		#endregion

		#region Class Contracts

		// ReSharper disable once UnusedMember.Local
		[ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			Contract.Invariant(OperationResultFormatter != null);
		}

		#endregion

		#region ToString(), Clone()

		/// <summary>
		/// Throws the exception of the operation, if the operation has failed.
		/// </summary>
		public void ThrowIfFailed()
		{
			if (Exception != null)
				throw Exception;
		}

		/// <summary>
		/// Returns a <b>string</b> representation of the current operation result.
		/// </summary>
		/// <returns>
		/// A <b>string</b> that represents the current operation result.
		/// </returns>
		[SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider",
			MessageId = "BriviNex.BaseLib.OperationModel.OperationResult.ToString(System.String)")]
		public override string ToString()
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ToString(null, null);
		}

		/// <summary>
		/// Returns a <b>string</b> representation of the current operation result, for the specified format.
		/// </summary>
		/// <param name="format">
		/// Format string, or <b>null</b>.
		/// </param>
		/// <returns>
		/// A <b>string</b> that represents the current operation result.
		/// </returns>
		[NotNull]
		public string ToString([CanBeNull] string format)
		{
			ContractUtils.EnsuresNotNullResult<string>();
			return ToString(format, null);
		}

		/// <summary>
		/// Creates new object that is a deep copy of the current instance.
		/// </summary>
		/// <returns>
		/// New object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Returns a <b>string</b> representation of the current operation result,
		/// using the specified format and format provider.
		/// </summary>
		/// <param name="format">
		/// Format string, or <b>null</b>.
		/// </param>
		/// <param name="formatProvider">
		/// Format provider, or <b>null</b>.
		/// </param>
		/// <returns>
		/// A <b>string</b> that represents the current operation result.
		/// </returns>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		public string ToString([CanBeNull] string format, [CanBeNull] IFormatProvider formatProvider)
		{
			// All string forms go through this one overload; a null format and a null provider are
			// passed on unchanged.
			return Formatter.Format(format, this, formatProvider);
		}

		[NotNull]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private OperationResult DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<OperationResult>();

			// ReSharper disable RedundantAssignment
			var clone = new OperationResult();
			// ReSharper restore RedundantAssignment
			plReadDataPropertiesTo(clone);
			return clone;
		}

		// Subclasses may override this to supply their own formatter; the default is one static
		// instance shared by every result.
		[NotNull]
		protected virtual OperationResultFormatter Formatter
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<OperationResultFormatter>();
				return OperationResultFormatter;
			}
		}

		private void DiagnosticsOnCollectionChanged(
			// ReSharper disable once UnusedParameter.Local
			[NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			ContractUtils.RequiresNotNull(sender, "sender");
			ContractUtils.RequiresNotNull(notifyCollectionChangedEventArgs, "notifyCollectionChangedEventArgs");

			// Now nothing has to be done.
		}

		[OnDeserialized]
		private void OnDeserializedMethod(StreamingContext context)
		{
			// Marks the instance as fully built once the deserializer has filled in every member.
			_constructed = true;
		}

		#endregion

		#region Serialization/Deserialization

		/// <summary>
		/// Populates a <b>SerializationInfo</b> object labeled with the data needed to
		/// serialize the target object.
		/// </summary>
		/// <param name="info">
		/// Stores all the data needed to serialize or deserialize an object.
		/// </param>
		/// <param name="context">
		/// Describes the source and destination of a serialized stream, and provides an
		/// additional caller-defined context.
		/// </param>
		[SecurityCritical]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			NoContract.RequiresNotNull(info, "info");

			base.GetObjectData(info, context);
			info.AddValue("State", State);
			info.AddValue("ErrorCode", ErrorCode);
			// Binary serialization stores the normalized exception rather than the raw Exception,
			// which is why NormalizedException is listed as a known type.
			info.AddValue("NormalizedException", NormalizedException);
			info.AddValue("NormalizedDiagnostics", NormalizedDiagnostics);
		}

		// This explicit COM member exposes the default ToString() text.
		string _OperationResult.DisplayString
		{
			get { return ToString(); }
		}

		void _OperationResult.SetState(object state)
		{
			SetState(state);
		}

		// The Type is exposed explicitly because the COM interface does not inherit object's
		// GetType.
		Type _OperationResult.GetType()
		{
			return GetType();
		}

		#endregion

		#region Xml Serialization/Deserialization

		/// <summary>
		/// Sets the part of the object that is not considered automatic,
		/// from its XML representation.
		/// </summary>
		/// <param name="reader">
		/// XmlReader of the source XML representation.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			base.ReadXmlElement(reader);

			State = reader.DynamicDeserialize<object>("State", XmlNs);
			// ErrorCode must be read before Exception. A negative code first makes a generic
			// exception, and the deserialized one then replaces it. If no exception element is
			// present, assigning null resets a negative code to 0.
			ErrorCode = reader.ReadElementContentAsIntWithDefault("ErrorCode", XmlNs, 0);
			Exception = reader.DeserializeIfPresent<NormalizedException>("NormalizedException", XmlNs);
			// The collection is cleared first so that a result with no diagnostics element reads
			// back as empty rather than keeping earlier entries.
			NormalizedDiagnostics.Clear();
			if (reader.IsStartElement("NormalizedDiagnostics", XmlNs))
			{
				var deserialized = reader.DeserializeNotNull<NormalizedExceptionCollection>("NormalizedDiagnostics", XmlNs);
				// Array property
				Diagnostics = new ExceptionCollection(deserialized.Cast<Exception>().ToList());
			}
		}

		/// <summary>
		/// Sets the state of the operation result.
		/// </summary>
		/// <param name="state">
		/// An arbitrary object associated with the operation.
		/// </param>
		protected void SetState([CanBeNull] object state)
		{
			State = state;
		}

		/// <summary>
		/// Serializes the part of the object that is not considered automatic,
		/// to its XML representation.
		/// </summary>
		/// <param name="writer">
		/// XmlWriter of the target XML representation.
		/// </param>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");
			base.WriteXmlElement(writer);

			// XML stores State with its runtime type, so any object can round-trip through it.
			writer.DynamicSerialize("State", XmlNs, State);
			writer.WriteElementStringAsIntWithDefault("ErrorCode", XmlNs, ErrorCode, 0);
			writer.SerializeIfNotNull("NormalizedException", XmlNs, NormalizedException);
			// The diagnostics element is written only when there are entries, which matches
			// ShouldSerializeNormalizedDiagnostics.
			if (NormalizedDiagnostics.Count != 0)
			{
				writer.Serialize(
					"NormalizedDiagnostics", XmlNs, NormalizedDiagnostics);
			}
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				return ThisAssembly.Constants.OperationResultXmlNs;
			}
		}

		#endregion

		#region ShouldSerialize* & Reset*

		/// <summary>
		/// Resets the item contents to initial (empty) values. (Used by Visual designer.)
		/// </summary>
		private void ResetDiagnostics()
		{
			// Clearing keeps the same collection instance, so the change handler stays attached.
			Diagnostics.Clear();
		}

		/// <summary>
		/// Indicates whether the item contains anything. (Used by serializers.)
		/// </summary>
		private bool ShouldSerializeDiagnostics()
		{
			// Found by name through the ComponentModel ShouldSerialize convention; an empty list
			// is not persisted.
			return DiagnosticsCount != 0;
		}

		/// <summary>
		/// Resets the item contents to initial (empty) values. (Used by Visual designer.)
		/// </summary>
		private void ResetNormalizedDiagnostics()
		{
			NormalizedDiagnostics.Clear();
		}

		/// <summary>
		/// Indicates whether the item contains anything. (Used by serializers.)
		/// </summary>
		private bool ShouldSerializeNormalizedDiagnostics()
		{
			return NormalizedDiagnostics.Count != 0;
		}

		#endregion
	}
}
