using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.OperationModel
{
	/// <summary>
	/// Provides data for the operation events.
	/// </summary>
	/// <seealso cref="OperationResult"/>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComDefaultInterface(typeof(_OperationEventArgs))]
	[ComVisible(true)]
	[Description("Provides data for the operation events.")]
	[DisplayName("Operation Event Arguments")]
	[Designable]
	[Guid("E67A1551-97FC-4977-AE62-6BE38AFBB97B")]
	[Instances("BriviNex.BaseLibFactory.OperationModel.OperationEventArgsInstances, BriviNex.BaseLibFactory")]
	[KnownType(typeof(NormalizedException))]
	[KnownType(typeof(NormalizedExceptionCollection))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class OperationEventArgs : EventArgs, _OperationEventArgs, ICloneable, ISerializable, IXmlSerializable
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationEventArgs" /> class.
		/// </summary>
		[ThrowsNothing]
		public OperationEventArgs()
			: this(exception: null, diagnostics: new ExceptionCollection())
		{
			// Nothing else.
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationEventArgs" /> class.
		/// </summary>
		/// <param name="operationEventArgs">The operation event args.</param>
		/// <exception cref="ArgumentNullException"><paramref name="operationEventArgs"/> is <b>null</b>.</exception>
		[Throws(typeof(ArgumentNullException))]
		public OperationEventArgs([NotNull] OperationEventArgs operationEventArgs)
			: this(Always.PassThroughNonNull(operationEventArgs, nameof(operationEventArgs)).Exception,
				new ExceptionCollection(Always.PassThroughNonNull(operationEventArgs, nameof(operationEventArgs)).Diagnostics))
		{
			// Nothing explicit here
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationEventArgs" /> class.
		/// </summary>
		/// <param name="operationResult">The result of the operation.</param>
		/// <exception cref="ArgumentNullException"><paramref name="operationResult"/> is <b>null</b>.</exception>
		[Throws(typeof(ArgumentNullException))]
		public OperationEventArgs([NotNull] OperationResult operationResult)
			: this(Always.PassThroughNonNull(operationResult, nameof(operationResult)).Exception,
				new ExceptionCollection(Always.PassThroughNonNull(operationResult, nameof(operationResult)).Diagnostics))
		{
			// Nothing explicit here
		}

#region Protected Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationEventArgs" /> class by deserializing the specified object.
		/// </summary>
		/// <param name="info">All the data needed to serialize or deserialize an object.</param>
		/// <param name="context">Describes the source and destination of a given serialized stream.</param>
		/// <exception cref="ArgumentNullException"><paramref name="info"/> is <b>null</b>.</exception>
		/// <exception cref="SerializationException"><para>An essential deserialization exception occured.</para></exception>
		[Throws(typeof(ArgumentNullException))]
		[Throws(typeof(SerializationException))]
		protected OperationEventArgs([NotNull] SerializationInfo info, StreamingContext context)
		{
			// The deserialization path leaves _diagnostics unset here; OnDeserializedMethod
			// rebuilds it from _normalizedDiagnostics once the whole graph is read.
			Always.RequiresNotNull(info, nameof(info));

			// The exception is restored from its normalized form under the "NormalizedException"
			// key, so after a round trip Exception holds a NormalizedException rather than the
			// original exception type.
			Exception = info.GetObject<NormalizedException>(nameof(NormalizedException));
			// This key must be present; a stream without it fails here instead of leaving the
			// cache null and breaking OnDeserializedMethod.
			_normalizedDiagnostics = info.GetObjectNotNull<NormalizedExceptionCollection>(nameof(NormalizedDiagnostics));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OperationEventArgs" /> class by assigning
		/// directly to the object fields. No normalization takes place.
		/// </summary>
		/// <param name="exception">The exception that occurred during the operation.</param>
		/// <param name="diagnostics">The diagnostics.</param>
		[ThrowsNothing]
		private OperationEventArgs([CanBeNull] Exception exception, [ItemNotNull] [NotNull] ExceptionCollection diagnostics)
		{
			// The exception is stored as given. The copy constructors pass the source's reference,
			// so copies share one Exception object.
			_exception = exception;

			_diagnostics = diagnostics;
			// The handler clears the normalized cache whenever the collection changes, which keeps
			// NormalizedDiagnostics in step with Diagnostics.
			_diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;

			// Set last, so it is true only after every field has been assigned. The
			// deserialization path sets it in OnDeserializedMethod instead.
			_constructed = true;
		}

#endregion 

#region Public Static Fields

		/// <summary>
		/// The empty instance of <see cref="OperationEventArgs"/> object.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static readonly OperationEventArgs Empty = new OperationEventArgs();

#endregion

#region Public Static Operators

		/// <summary>
		/// Compares two <see cref="OperationEventArgs"/> objects for equality. Returns true if the objects are equal; otherwise, false.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// true if the objects are equal; otherwise, false.
		/// </returns>
		[ThrowsNothing]
		public static bool operator ==([CanBeNull] OperationEventArgs left, [CanBeNull] OperationEventArgs right)
		{
			// This goes through object.Equals(object, object), so two nulls compare equal and a
			// single null compares unequal without calling the instance override.
			return Equals(left, right);
		}

		/// <summary>
		/// Compares two <see cref="OperationEventArgs"/> objects for inequality. Returns true if the objects are not equal; otherwise, false.
		/// </summary>
		/// <param name="left">The first object to compare.</param>
		/// <param name="right">The second object to compare.</param>
		/// <returns>
		/// true if the objects are not equal; otherwise, false.
		/// </returns>
		[ThrowsNothing]
		public static bool operator !=([CanBeNull] OperationEventArgs left, [CanBeNull] OperationEventArgs right)
		{
			return !Equals(left, right);
		}

#endregion 

#region Public Properties

		/// <summary>
		/// Gets diagnostics information (such as warnings) assembled during the operation.
		/// Mutable object.
		/// </summary>
		/// <remarks>
		/// Use this collection to supply information that is not considered to be an error, but rather, 
		/// a diagnostic information.
		/// </remarks>
		/// <exception cref="ArgumentNullException">Attempt to assign a <b>null</b> to this property;
		/// <b>null</b> elements are not allowed in the collection.</exception>
		[Description("Diagnostics information (such as warnings) assembled during the operation.")]
		[DisplayName("Diagnostics")]
		[ItemNotNull]
		[PropertyBehavior(true)]
		[InvalidValue(null, typeof(ArgumentNullException))]
		[XmlIgnore]
		public ExceptionCollection Diagnostics
		{
			[Pure]
			[ThrowsNothing]
			get { return _diagnostics; }
			[Throws(typeof(ArgumentNullException))]
			set
			{
				// Null elements are rejected too, because NormalizedDiagnostics normalizes every
				// item.
				Always.RequiresAllNotNull(value, nameof(value));
				// Assigning the same collection returns early. Without this, the handler would be
				// removed and added again and the cache would be dropped for no reason.
				if (ReferenceEquals(value, _diagnostics))
					return;

				// Detach
				_diagnostics.CollectionChanged -= DiagnosticsOnCollectionChanged;

				// Attach
				_diagnostics = value;
				// Only the new collection is subscribed. The old one no longer invalidates this
				// instance's cache.
				_diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;

				// The cache belongs to the replaced collection, so it must be rebuilt on next
				// read.
				_normalizedDiagnostics = null;
			}
		}

		/// <summary>
		/// Gets the count of the diagnostic information of the operation.
		/// </summary>
		[DefaultValue(0)]
		[Description("Count of diagnostic information elements assembled during the operation.")]
		[DisplayName("Diagnostics Count")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		public int DiagnosticsCount
		{
			get { return Diagnostics.Count; }
		}

		/// <summary>
		/// Gets a textual summary of the diagnostics, one message per line.
		/// </summary>
		/// <value>The diagnostics summary.</value>
		/// <remarks>
		/// In addition, it also ends with a line terminator.
		/// </remarks>
		[Description("Textual summary of diagnostics information, one message per line.")]
		[DisplayName("Diagnostics Summary")]
		[DefaultValue("")]
		public string DiagnosticsSummary
		{
			[Pure]
			[ThrowsNothing]
			get
			{
				// With no diagnostics the result is an empty string rather than a lone line
				// terminator.
				if (DiagnosticsCount == 0)
					return "";

				// Each message is flattened to one line and ends with a line terminator. For
				// example, two warnings "a" and "b" yield "a" + NewLine + "b" + NewLine. A null
				// message gives an empty line.
				var stringBuilder = new StringBuilder();
				foreach (Exception exception in Diagnostics)
					stringBuilder.AppendLine(exception.Message?.MakeSingleLine() ?? "");
				return stringBuilder.ToString();
			}
		}

		/// <summary>
		/// Returns an enumerable object over error descend infos
		/// with distinct information on the concrete nature of the exception.
		/// </summary>
		/// <value>Error descend infos.</value>
		[Browsable(false)]
		[Description("Gets exception infos for the current exception.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Error Descend Infos")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[NotNull]
		[ThrowsNothing]
		public IEnumerable<ExceptionInfo> ErrorDescendInfos
		{
			// With no exception, Exception is null here, and the result still comes from
			// GetDescendInfos.
			get { return ExceptionUtilities.GetDescendInfos(Exception); }
		}

		/// <summary>
		/// Gets or sets the error ID of the error.
		/// Abbreviation of <see cref="ExceptionExtension.GetErrorId(Exception)"/>.
		/// </summary>
		/// <seealso cref="ExceptionExtension.GetErrorId(Exception)"/>
		/// <seealso cref="ExceptionExtension.SetErrorId"/>
		[DefaultValue(null)]
		[Description("Gets or sets the error ID of the error.")]
		[DisplayName("Error ID")]
		[PropertyBehavior(true)]
		[ValidValue(null)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
		public string ErrorId
		{
			[ThrowsNothing]
			get { return _exception?.GetErrorId(); }
			[ThrowsNothing]
			set
			{
				// Setting the current value leaves the existing exception untouched.
				if (value == ErrorId)
					return;
				// A non-null id replaces the exception with a new bare Exception that carries only
				// the id. The previous message and exception type are not carried over.
				Exception = (value == null)
					? null
					: new Exception().SetErrorId(value);
			}
		}

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// Abbreviation of <c>Exception.Message</c>.
		/// </summary>
		/// <remarks>
		/// Setting the message replaces the <see cref="Exception"/> with a new exception that carries the
		/// message and the current <see cref="ErrorId"/>; setting <b>null</b> clears the exception.
		/// </remarks>
		[DefaultValue(null)]
		[Description("Gets or sets a message that describes the current exception.")]
		[DisplayName("Error Message")]
		[PropertyBehavior(true)]
		[ValidValue(null)]
		[ValidValues(typeof(string))]
		[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory")]
		public string ErrorMessage
		{
			[Pure]
			[ThrowsNothing]
			get { return _exception?.Message; }
			[ThrowsNothing]
			set
			{
				// The comparison is by string value, so re-setting an equal message keeps the
				// existing exception object.
				if (value == ErrorMessage)
					return;
				Exception exception = null;
				if (value != null)
				{
					exception = new Exception(value);
					// The id is read before Exception is replaced, so the new exception keeps the
					// old id.
					var errorId = ErrorId;
					if (errorId != null)
						exception.SetErrorId(errorId);
				}
				// Going through the property setter takes the lock and drops the normalized
				// exception cache.
				Exception = exception;
			}
		}

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[DefaultValue(null)]
		[Description("The first line of the error message.")]
		[DisplayName("Error Message Brief")]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[IsValueEvident(true)]
		public string ErrorMessageBrief
		{
			[Pure]
			[ThrowsNothing]
			get { return ErrorMessage?.FirstLineWithOmissionIndicator() ?? ""; }
		}

		/// <summary>
		/// Gets the current exception. Contains <b>null</b> reference when there is no exception.
		/// </summary>
		/// <remarks>
		/// Use this property to represent an error that resulted in a failure of the operation.
		/// </remarks>
		[DefaultValue(null)]
		[Description("Gets the current exception. Contains null reference when no exception.")]
		[DisplayName("Exception")]
		[PropertyBehavior(true)]
		[XmlIgnore]
		public Exception Exception
		{
			[Pure]
			[ThrowsNothing]
			get { return _exception; }
			[ThrowsNothing]
			set
			{
				// The same lock guards the lazy caches, so a reader never pairs a new _exception
				// with a stale _normalizedException.
				lock (_serialize)
				{
					if (ReferenceEquals(value, _exception))
						return;
					// Only the exception cache is dropped. The diagnostics cache depends solely on
					// the collection.
					_exception = value;
					// _normalizedDiagnostics is kept
					_normalizedException = null;
				}
			}
		}

		/// <summary>
		/// Gets a normalized <c>Diagnostics</c> collection.
		/// </summary>
		[DataMember]
		[Description("A normalized Diagnostics collection.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Normalized Diagnostics")]
		[ItemNotNull]
		[IsValueEvident(true)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public NormalizedExceptionCollection NormalizedDiagnostics
		{
			[Pure]
			[ThrowsNothing]
			get
			{
				// The cache is built lazily under the lock so that concurrent readers and
				// serialization see one consistent collection.
				lock (_serialize)
				{
					if (_normalizedDiagnostics == null)
					{
						// Built from the current items in collection order. Any change to the
						// collection clears this through DiagnosticsOnCollectionChanged.
						_normalizedDiagnostics = new NormalizedExceptionCollection();
						foreach (var exception in _diagnostics)
							_normalizedDiagnostics.Add(ExceptionUtilities.Normalize(exception));
					}
					return _normalizedDiagnostics;
				}
			}
		}

		/// <summary>
		/// Gets a normalized <c>Exception</c> object, or null if there was no error.
		/// </summary>
		/// <seealso cref="ExceptionUtilities.Normalize"/>
		[DefaultValue(null)]
		[Description("A normalized Exception object, or null if there was no error.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DisplayName("Normalized Exception")]
		[DataMember]
		[IsValueEvident(true)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public NormalizedException NormalizedException
		{
			[Pure]
			[ThrowsNothing]
			get
			{
				lock (_serialize)
				{
					// Returns null when there is no error, even if a stale cache exists; this
					// matches the null check in SerializeIfNotNull.
					if (_exception == null)
						return null;
					if (_normalizedException == null)
						_normalizedException = ExceptionUtilities.Normalize(_exception);
					return _normalizedException;
				}
			}
		}

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		/// <remarks>
		/// An operation is successful if there was no error, including an exception.
		/// Any possible information, including an exception that is non-failing,
		/// can be stored in the <see cref="Diagnostics"/> collection.
		/// </remarks>
		/// <seealso cref="Exception" />
		[DefaultValue(true)]
		[Description("Gets indication whether the operation has succeeded.")]
		[DisplayName("Succeeded")]
		[XmlIgnore]
		public bool Succeeded
		{
			[Pure]
			[ThrowsNothing]
			get { return Exception == null; }
		}

#endregion Properties

#region Public Methods

		/// <summary>
		/// Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.
		/// </summary>
		/// <param name="obj">The <see cref="Object"/> to compare with the current <see cref="Object"/>.</param>
		/// <returns>true if the specified <see cref="Object"/> is equal to the current <see cref="Object"/>; otherwise, false.</returns>
		[MustUseReturnValue]
		[ThrowsNothing]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(obj, null))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// An exact type match is required, so a derived instance is never equal to a base
			// instance with the same data.
			if (obj.GetType() != GetType())
				return false;
			return Equals((OperationEventArgs)obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table. 
		/// </summary>
		/// <returns>A hash code for the current <see cref="T:System.Object"/>.</returns>
		[MustUseReturnValue]
		[ThrowsNothing]
		public override int GetHashCode()
		{
			// Only ErrorMessage is hashed. Equals requires equal messages, so equal objects always
			// hash alike, even though the diagnostics are left out of the hash.
			unchecked
			{
				var result = 0;
				// unchecked lets the multiply wrap on overflow instead of throwing in a checked
				// build.
				result = (result * 397) ^ ObjectUtilities.GetHashCode(ErrorMessage);
				return result;
			}
		}

		/// <summary>
		/// Does a shallow copy.
		/// </summary>
		/// <returns>A shallow copy of this object.</returns>
		[ThrowsNothing]
		public OperationEventArgs MemberwiseClone()
		{
			// The copy shares the same diagnostics collection, exception, caches and lock object
			// with this instance.
			return (OperationEventArgs) base.MemberwiseClone();
		}

		/// <summary>
		/// Returns a textual summary of the result, with the full error message.
		/// </summary>
		/// <returns>Textual summary, including line terminators.</returns>
		[ThrowsNothing]
		public virtual string ToLongString()
		{
			return ToResultString(brief: false);
		}

		/// <summary>
		/// Formats the value of the current instance using the specified format.
		/// </summary>
		/// <returns>
		/// The value of the current instance in the specified format.
		/// </returns>
		[MustUseReturnValue]
		[ThrowsNothing]
		public override string ToString()
		{
			return ToResultString(brief: true);
		}

#region ICloneable

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		[ThrowsNothing]
		public virtual object Clone()
		{
			// Despite the name, this goes through the copy constructor: the diagnostics list is
			// new, but the exception and the diagnostic items are shared.
			return DeepClone();
		}

#endregion ICloneable

#region IXmlSerializable

		/// <summary>
		/// This method is reserved and should not be used. When implementing the IXmlSerializable interface,
		/// you should return null from this method, and instead, if specifying a custom schema is required,
		/// apply the <see cref="XmlSchemaProviderAttribute" /> to the class.
		/// </summary>
		/// <returns>An instance of <see cref="XmlSchema" /> that describes the XML representation of the object that is produced by the <see cref="IXmlSerializable.WriteXml"/>
		/// method and consumed by the <see cref="IXmlSerializable.ReadXml"/> method.</returns>
		[ComVisible(false)]
		[ThrowsNothing]
		public virtual XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Generates an object from its XML representation.
		/// </summary>
		/// <param name="reader">The <see cref="XmlReader" /> stream from which the object is deserialized. </param>
		[ComVisible(false)]
#pragma warning disable 1574  // Cannot resolve symbol
		[Throws(typeof (ArgumentException))]
		[Throws(typeof (ArgumentNullException))]
		[Throws(typeof (InvalidOperationException))]
		[Throws(typeof (XmlException))]
#pragma warning restore 1574
		public virtual void ReadXml(XmlReader reader)
		{
			Always.RequiresNotNull(reader, nameof(reader));

			reader.MoveToContent();
			// This must be read before ReadStartElement. An empty element such as <x/> has no end
			// tag, and calling ReadEndElement on it would throw.
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (!isEmpty)
			{
				ReadXmlElement(reader);
				reader.ReadEndElement();
			}
		}

		/// <summary>
		/// Converts an object into its XML representation.
		/// </summary>
		/// <param name="writer">The <see cref="XmlWriter" />
		/// stream to which the object is serialized.</param>
		[ComVisible(false)]
#pragma warning disable 1574  // Cannot resolve symbol
		[Throws(typeof (ArgumentNullException))]
		[Throws(typeof (InvalidOperationException))]
#pragma warning restore 1574
		public virtual void WriteXml(XmlWriter writer)
		{
			Always.RequiresNotNull(writer, nameof(writer));
			WriteXmlElement(writer);
		}

#endregion IXmlSerializable

#region _OperationEventArgs Members

		/// <summary>
		/// Gets a short textual description of this item.
		/// Implements <see cref="_OperationEventArgs.DisplayString"/>
		/// </summary>
		/// <value>A short description.</value>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ThrowsNothing]
		string _OperationEventArgs.DisplayString
		{
			get { return ToString(); }
		}

		/// <summary>
		/// Does a deep copy.
		/// </summary>
		/// <returns>A deep copy of this object.</returns>
		/// <remarks>
		/// Implements <see cref="_OperationEventArgs.Clone" />.
		/// </remarks>
		[ThrowsNothing]
		object _OperationEventArgs.Clone()
		{
			return DeepClone();
		}

		/// <summary>
		/// Returns the .NET type corresponding to this object.
		/// Implements <see cref="_OperationEventArgs.GetType"/>
		/// </summary>
		/// <returns>The type.</returns>
		Type _OperationEventArgs.GetType()
		{
			return GetType();
		}

#endregion

#region ISerializable Methods

		/// <summary>
		/// Populates a SerializationInfo with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The SerializationInfo to populate with data.</param>
		/// <param name="context">The destination for this serialization (see <see cref="StreamingContext"/>).</param>
		/// <exception cref="ArgumentNullException"><paramref name="info"/> is <b>null</b>.</exception>
		/// <exception cref="SerializationException"><para>An essential serialization exception occured.</para></exception>
		[Throws(typeof (ArgumentNullException))]
		[Throws(typeof (SerializationException))]
		public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));
			info.AddValue("Exception", Exception);
			// The key must match the one read in the deserialization constructor, which restores
			// Exception from this normalized value.
			info.AddValue("NormalizedException", NormalizedException);
			// Reading the property forces the lazy cache to be built, so the stored value is never
			// null and GetObjectNotNull succeeds on read.
			info.AddValue("NormalizedDiagnostics", NormalizedDiagnostics);
		}

#endregion

#endregion Public Methods

#region Protected Methods

		/// <summary>
		/// Performs the Equals check.
		/// </summary>
		/// <param name="operationEventArgs">The operation event args to compare with.</param>
		/// <returns><b>true</b> if the specified operation event args are equal to the current operation event args; otherwise, <b>false</b>.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="operationEventArgs"/> is <b>null</b>.</exception>
		[Throws(typeof (ArgumentNullException))]
		protected bool Equals([NotNull] OperationEventArgs operationEventArgs)
		{
			// Callers pass a non-null argument of the same type; Equals(object) has already
			// handled null, identity and type.
			Always.RequiresNotNull(operationEventArgs, nameof(operationEventArgs));
			// The message is compared rather than the exception object, so two results with
			// different exception instances but the same message count as equal.
			if (!ObjectUtilities.VirtualEquals(operationEventArgs.ErrorMessage, ErrorMessage))
				return false;
			if (operationEventArgs.NormalizedDiagnostics != NormalizedDiagnostics)
				return false;
			return true;
		}

		/// <summary>
		/// Generates an object from its XML representation.
		/// </summary>
		/// <param name="reader">The <see cref="XmlReader" /> stream from which the object is deserialized. </param>
#pragma warning disable 1574  // Cannot resolve symbol
		[Throws(typeof (ArgumentException))]
		[Throws(typeof (ArgumentNullException))]
		[Throws(typeof (InvalidOperationException))]
		[Throws(typeof (XmlException))]
#pragma warning restore 1574
		protected virtual void ReadXmlElement([NotNull] XmlReader reader)
		{
			Always.RequiresNotNull(reader, nameof(reader));

			// A missing element yields null, which marks the result as successful.
			Exception = reader.DeserializeIfPresent<NormalizedException>(nameof(NormalizedException), XmlNs);
			// This clears the previous diagnostics, so that with no element present the result
			// ends up with none rather than keeping old items.
			Diagnostics.Clear();
			if (reader.IsStartElement(nameof(NormalizedDiagnostics), XmlNs))
			{
				var normalizedDiagnostics = reader.DeserializeNotNull<NormalizedExceptionCollection>(nameof(NormalizedDiagnostics), XmlNs);
				// Assigning through the setter reattaches the change handler and drops the cache.
				// The cache is rebuilt from these normalized items on next read.
				this.Diagnostics = new ExceptionCollection(
					from exception in normalizedDiagnostics select exception as Exception);
			}
		}

		/// <summary>
		/// Produces string that describes the result, including success or failure and the diagnostics.
		/// </summary>
		/// <param name="brief">if set to <c>true</c>, brief message (first line of <see cref="Exception.Message"/> is produced).</param>
		/// <returns>The string.</returns>
		[NotNull]
		[ThrowsNothing]
		protected string ToResultString(bool brief)
		{
			// Examples: "Success", "Success (2 diagnostics)", "*** Failure E7: Disk full", or "***
			// Failure: Disk full" when there is no id.
			if (Succeeded)
			{
				if (DiagnosticsCount != 0)
					return String.Format(CultureInfo.CurrentCulture, "Success ({0} diagnostics)", DiagnosticsCount);
				else
					return "Success";
			}
			else
			{
				// {0} is the id and {1} the message. The id-less format simply never uses argument
				// {0}.
				return String.Format(CultureInfo.CurrentCulture,
					String.IsNullOrEmpty(ErrorId) ? "*** Failure: {1}" : "*** Failure {0}: {1}",
					ErrorId,
					brief ? ErrorMessageBrief : ErrorMessage);
			}
		}

		/// <summary>
		/// Converts an object into its XML representation.
		/// </summary>
		/// <param name="writer">The <see cref="XmlWriter" />
		/// stream to which the object is serialized.</param>
#pragma warning disable 1574  // Cannot resolve symbol
		[Throws(typeof (ArgumentNullException))]
		[Throws(typeof (InvalidOperationException))]
#pragma warning restore 1574
		protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
		{
			Always.RequiresNotNull(writer, nameof(writer));
			// Element order matters: ReadXmlElement expects the exception before the diagnostics.
			writer.SerializeIfNotNull(nameof(NormalizedException), XmlNs, NormalizedException);
			// An empty collection is left out; the reader treats a missing element as no
			// diagnostics.
			if (NormalizedDiagnostics.Count != 0)
				writer.Serialize(nameof(NormalizedDiagnostics), XmlNs, NormalizedDiagnostics);
		}

#endregion Protected Methods

#region Private Properties

		/// <summary>
		/// Gets the data contract static namespace.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		[ThrowsNothing]
		private string XmlNs
		{
			// The namespace must match between WriteXmlElement and ReadXmlElement, or the reader
			// will not find the elements.
			get { return ObjectUtilities.DataContractStaticNamespace<OperationEventArgs>(this); }
		}

#endregion Private Properties

#region Private Methods

		/// <summary>
		/// Does a deep copy.
		/// </summary>
		/// <returns>A deep copy of this object.</returns>
		[NotNull]
		[ThrowsNothing]
		private OperationEventArgs DeepClone()
		{
			return new OperationEventArgs(this);
		}

		/// <summary>
		/// This runs on every change to the subscribed collection. Taking the lock keeps the cache
		/// from being reset while a reader is building it.
		/// </summary>
		[ThrowsNothing]
		private void DiagnosticsOnCollectionChanged([NotNull] object sender,
		                                            [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			lock (_serialize)
				_normalizedDiagnostics = null;
		}

		/// <summary>Defines Invariants that are used in Debug.Assert.</summary>
		[UsedImplicitly]
		[ThrowsNothing]
		private void ObjectInvariant()
		{
			// Nothing explicit here
		}

		/// <summary>
		/// This runs after the whole object graph has been deserialized, so _normalizedDiagnostics
		/// is already filled by the constructor and can be turned back into the live collection.
		/// </summary>
		[OnDeserialized]
		[ThrowsNothing]
		private void OnDeserializedMethod(StreamingContext context)
		{
			// The live collection holds the normalized items themselves, not the original
			// exceptions.
			_diagnostics = new ExceptionCollection(from exception in _normalizedDiagnostics select exception as Exception);
			_diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
			_constructed = true;
		}

		/// <summary>
		/// The designer finds this by name through the Reset&lt;Property&gt; convention.
		/// </summary>
		[ThrowsNothing]
		private void ResetDiagnostics()
		{
			Diagnostics.Clear();
		}

		/// <summary>
		/// The designer finds this by name through the ShouldSerialize&lt;Property&gt; convention;
		/// an empty list counts as the default.
		/// </summary>
		[ThrowsNothing]
		private bool ShouldSerializeDiagnostics()
		{
			return DiagnosticsCount != 0;
		}

		[ThrowsNothing]
		private bool ShouldSerializeErrorDescendInfos()
		{
			return !(Exception == null);
		}

		/// <summary>
		/// Clearing the cached collection does not touch Diagnostics; the cache is rebuilt from
		/// Diagnostics on the next change to the collection.
		/// </summary>
		[ThrowsNothing]
		private void ResetNormalizedDiagnostics()
		{
			NormalizedDiagnostics.Clear();
		}

		[ThrowsNothing]
		private bool ShouldSerializeNormalizedDiagnostics()
		{
			return NormalizedDiagnostics.Count != 0;
		}

#endregion Private Methods

#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _constructed;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		private ExceptionCollection _diagnostics;
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Exception _exception;
		/// <summary>
		/// Guards _exception, _normalizedException and _normalizedDiagnostics. Copies made by
		/// MemberwiseClone share this same lock object.
		/// </summary>
		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly object _serialize = new object();
		/// <summary>
		/// Null means the cache must be rebuilt from _diagnostics on next read.
		/// </summary>
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ItemNotNull]
		private NormalizedExceptionCollection _normalizedDiagnostics;
		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NormalizedException _normalizedException;

#endregion Private Fields
	}
}
