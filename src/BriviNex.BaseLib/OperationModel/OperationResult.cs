using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;

namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds result of an operation.
    /// </summary>
    [ComVisible(true)]
    [Guid("8708B3B9-7BA4-4E9B-A2A7-4AC5CA7CE1AE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_OperationResult))]
    [CLSCompliant(true)]
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "Rarely compared")]
    [Designable, DisplayName("Operation Result"), Description("Holds result of an operation.")]
    [InheritTesters(false)]
    [KnownType(typeof(NormalizedException))]
    [KnownType(typeof(NormalizedExceptionCollection))]
    [Instances("BriviNex.BaseLibFactory.OperationModel.OperationResultInstances, BriviNex.BaseLibFactory")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester,BriviNex.UnitTestLib")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester,BriviNex.UnitTestLib")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class OperationResult : Info, _OperationResult, IFormattable
    {
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly OperationResultFormatter OperationResultFormatter = new OperationResultFormatter();


        private object _state;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _constructed;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private ExceptionCollection _diagnostics;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private Exception _exception;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull, ItemNotNull]
        private NormalizedExceptionCollection _normalizedDiagnostics;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private NormalizedException _normalizedException;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();


        /// <summary>
        /// Initializes a new instance of the OperationResult object.
        /// </summary>
        [ThrowsNothing]
        public OperationResult()
            : this(null, null)
        {
        }


        /// <summary>
        /// Initializes a new instance of the OperationResult object.
        /// </summary>
        [ThrowsNothing]
        public OperationResult([CanBeNull] object state)
            : this(state, null)
        {
        }


        /// <summary>
        /// Initializes a new instance of the OperationResult object.
        /// </summary>
        [ThrowsNothing]
        public OperationResult([CanBeNull] object state, [CanBeNull] Exception exception)
            : this(state, exception, new ExceptionCollection())
        {
        }


        /// <summary>
        /// Initializes a new instance of the OperationResult object.
        /// </summary>
        /// <param name="state">Arbitrary object. This is passed to the callback method.</param>
        /// <param name="exception">Information about failure of the operation.
        ///    If there was no failure, it's set to null. </param>
        /// <param name="diagnostics">The collection containing diagnostics information.</param>
        /// <exception cref="ArgumentNullException"><paramref name="diagnostics" /> is a null reference.</exception>
        [SuppressMessage("Microsoft.Usage", "CA1062:Validate arguments of public methods",
            Justification = "Simplified validation")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "Validation only")]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult([CanBeNull] object state, [CanBeNull] Exception exception,
            [NotNull] [ItemNotNull] ExceptionCollection diagnostics)
        {
            // This will throw an exception if something is wrong with the argument.
            Always.RequiresAllNotNull(diagnostics, "diagnostics");

            State = state;
            Exception = exception;
            _diagnostics = diagnostics;
            // Every change to the diagnostics collection clears the normalized cache, so
            // NormalizedDiagnostics is rebuilt from current contents on the next read.
            _diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
            // This is set only after all fields are assigned. The deserialization path sets it in
            // OnDeserializedMethod.
            _constructed = true;
        }


        /// <summary>
        /// Initializes a new instance of the OperationResult object.
        /// </summary>
        /// <param name="operationEventArgs">Object holding information about result of the operation.</param>
        [SuppressMessage("Microsoft.Usage", "CA1062:Validate arguments of public methods",
            Justification = "Simplified validation")]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult([NotNull] OperationEventArgs operationEventArgs)
            : this(null, Always.PassThroughNonNull(operationEventArgs, "operationEventArgs").Exception,
                new ExceptionCollection(Always.PassThroughNonNull(operationEventArgs, "operationEventArgs").Diagnostics))
        {
        }


        /// <summary>
        /// Initializes a new instance of the OperationResult object.
        /// </summary>
        /// <param name="operationResult">Object holding information about result of the operation. The new instance becomes a copy.</param>
        [SuppressMessage("Microsoft.Usage", "CA1062:Validate arguments of public methods",
            Justification = "Simplified validation")]
        [Throws(typeof(ArgumentNullException))]
        public OperationResult([NotNull] OperationResult operationResult)
            : this(Always.PassThroughNonNull(operationResult, "operationResult").State,
                Always.PassThroughNonNull(operationResult, "operationResult").Exception,
                new ExceptionCollection(Always.PassThroughNonNull(operationResult, "operationResult").Diagnostics))
        {
        }


        /// <summary>
        /// Initializes a new instance of the OperationResult class.
        /// </summary>
        /// <param name="info">Info from which we deserialize.</param>
        /// <param name="context">Streaming Context.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info" /> is null.</exception>
#pragma warning disable CA1032
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected OperationResult([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
#pragma warning restore CA1032
        {
            // The deserialized exception is stored into the field directly rather than through the
            // Exception setter, so the normalized cache stays empty until the NormalizedException
            // getter rebuilds it on first read.
            State = info.GetObject("State");
            var normalizedException = info.GetObject<NormalizedException>("NormalizedException");
            _exception = normalizedException;
            // The normalized collection is read here and the working Diagnostics collection is
            // rebuilt from it in OnDeserializedMethod, because _diagnostics is never assigned by
            // this constructor.
            _normalizedDiagnostics = info.GetObjectNotNull<NormalizedExceptionCollection>("NormalizedDiagnostics");
        }    


        /// <summary>
        /// Represents an indication of the success of an opration.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static OperationResult Success
        {
            [ThrowsNothing]
            get { return new OperationResult(); }
        }


        /// <summary>
        /// Implements operator ==
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] OperationResult first, [CanBeNull] OperationResult second)
        {
            // Same reference, including both null, is equal. After that a single null is unequal,
            // so the Equals call below never gets null.
            if (ReferenceEquals(first, second))
                return true;
            if (first is null || second is null)
                return false;
            return first.Equals(second);
        }


        /// <summary>
        /// Implements operator !=
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] OperationResult first, [CanBeNull] OperationResult second)
        {
            return !(first == second);
        }


        /// <summary>
        /// Initializes a new instance of the OperationResult class from an exception object.
        /// </summary>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static OperationResult Failure([NotNull] Exception exception)
        {
            // Failure always needs an exception. Use FromException when the exception may be null.
            Always.RequiresNotNull(exception, "exception");

            return new OperationResult(null, exception);
        }


        /// <summary>
        /// Creates a new instance of the OperationResult class from an optional exception object.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static OperationResult FromException([CanBeNull] Exception exception)
        {
            // A null exception maps to a success result, and a non-null one to a failure with no
            // state.
            return exception is not null ? Failure(exception) : Success;
        }


        /// <summary>
        /// Performs an operation, and makes a result from its outcome, catching exceptions of the given type.
        /// </summary>
        /// <typeparam name="TException">The type of exceptions that become a failed result.</typeparam>
        /// <param name="action">The action that performs the operation.</param>
        /// <returns>
        /// A successful result, or a failed result with the caught exception, or with the inner exception of a caught
        /// <see cref="OperationException"/>. Exceptions of other types are not caught.
        /// </returns>
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        public static OperationResult PerformOperation<TException>([NotNull] Action action)
            where TException : Exception
        {
            Always.RequiresNotNull(action, nameof(action));

            try
            {
                action();
                return Success;
            }
            catch (TException exception)
            {
                // As in ValueResult.PerformOperation<T>, an OperationException gives its inner exception.
                return Failure(exception is OperationException operationException ? operationException.InnerException : exception);
            }
        }


        [ThrowsNothing]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }


        [DataMember]
        [Description("Diagnostics information (such as warnings) assembled during the operation.")]
        [Display(AutoGenerateField = false, Order = 94, ShortName = "Diagnostics")]
        [ColumnDisplay(RefinementRank = 1)]
        [DisplayName("Diagnostics")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [XmlIgnore]
        public ExceptionCollection Diagnostics
        {
            [Pure, ThrowsNothing]
            get { return _diagnostics; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresAllNotNull(value, "value");
                if (ReferenceEquals(value, _diagnostics))
                    return;

                // The handler is moved from the old collection to the new one. Otherwise the old
                // collection would keep clearing this instance's cache, and the new one would not.
                _diagnostics.CollectionChanged -= DiagnosticsOnCollectionChanged;
                _diagnostics = value;
                _diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
                // The cached normalized form belongs to the previous collection and must be
                // rebuilt from the new one.
                _normalizedDiagnostics = null;
            }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Count of diagnostic information elements assembled during the operation.")]
        [Display(AutoGenerateField = false, ShortName = "Diagnostics Count")]
        [DisplayName("Diagnostics Count")]
        [DefaultValue(0), ColumnDisplay(MaximumWidth = 11, RefinementRank = 2)]
        public int DiagnosticsCount
        {
            [Pure, ThrowsNothing]
            get { return Diagnostics.Count; }
        }


        /// <summary>
        /// Gets textual summary of diagnostics information, one message per line.
        /// </summary>
        [Description("Textual summary of diagnostics information, one message per line.")]
        [Display(AutoGenerateField = false, ShortName = "Diagnostics Summary")]
        [DisplayName("Diagnostics Summary")]
        [DefaultValue("")]
        [ColumnDisplay(RefinementRank = 2)]
        public string DiagnosticsSummary
        {
            [Pure, ThrowsNothing]
            get
            {
                // An empty string is returned when there are no diagnostics. Otherwise every
                // message ends with a line break, including the last one.
                if (DiagnosticsCount == 0)
                    return "";
                var stringBuilder = new StringBuilder();
                foreach (var diagnosticsDatum in Diagnostics)
                {
                    // Multi-line messages are collapsed, so each diagnostic takes exactly one
                    // line, and a null message becomes an empty line.
                    stringBuilder.AppendLine(diagnosticsDatum.Message?.MakeSingleLine() ?? "");
                }
                return stringBuilder.ToString();
            }
        }


        [Description("Gets or sets the error ID of the error.")]
        [Display(AutoGenerateField = false, Order = 93, ShortName = "Error ID")]
        [DisplayName("Error ID")]
        [DefaultValue(null), ColumnDisplay(RefinementRank = 1)]
        [PropertyBehavior(true)]
        [ValidValue(null), ValidValues(typeof(string)), ValidValues("BriviNex.BaseLibFactory.StringInstances,BriviNex.BaseLibFactory")]
        public string ErrorId
        {
            [ThrowsNothing]
            get
            {
                // The field is read once into a local so the null check and the call use the same
                // reference.
                var exception = _exception;
                return exception is null ? null : ExceptionExtension.GetErrorId(exception);
            }
            [ThrowsNothing]
            set
            {
                // Skipping an unchanged value leaves the existing exception object and its details
                // in place.
                if (value == ErrorId)
                    return;

                // A new exception replaces the current one, keeping only the current message. Any
                // other exception details are lost. Setting null clears the whole error, message
                // included.
                Exception = value is null ? null :
                    ExceptionExtension.SetErrorId(new Exception(ErrorMessage), value);
            }
        }


        /// <summary>
        /// Gets or sets a message that describes the current exception.
        /// </summary>
        /// <returns>
        /// The error message that explains the reason for the exception, or an empty string("").
        /// </returns>
        [Description("Gets or sets a message that describes the current exception.")]
        [Display(AutoGenerateField = false, ShortName = "Error Message")]
        [DisplayName("Error Message")]
        [DefaultValue(null), ColumnDisplay(RefinementRank = 2)]
        [PropertyBehavior(true)]
        [ValidValue(null), ValidValues(typeof(string)), ValidValues("BriviNex.BaseLibFactory.StringInstances,BriviNex.BaseLibFactory")]
        public string ErrorMessage
        {
            [Pure, ThrowsNothing]
            get { return Exception?.Message; }
            [ThrowsNothing]
            set
            {
                // An unchanged message keeps the existing exception object instead of replacing it
                // with a plain Exception.
                if (value == ErrorMessage)
                    return;

                // A new plain Exception replaces the old one, and the current error ID is copied
                // onto it so that changing the message does not drop the ID. Setting null clears
                // both.
                Exception? newException = null;
                if (value is not null)
                {
                    newException = new Exception(value);
                    var errorId = ErrorId;
                    if (errorId is not null)
                        ExceptionExtension.SetErrorId(newException, errorId);
                }
                Exception = newException;
            }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("The first line of the error message.")]
        [Display(AutoGenerateField = true, Order = 92, ShortName = "Error\nMessage\nBrief")]
        [DisplayName("Error Message Brief")]
        [DefaultValue(null)]
        public string ErrorMessageBrief
        {
            [Pure, ThrowsNothing]
            get { return ErrorMessage?.FirstLineWithOmissionIndicator() ?? ""; }
        }


        [Description("Gets or sets the information about the reason of the failure of the operation.")]
        [Display(AutoGenerateField = false, ShortName = "Exception")]
        [DisplayName("Exception")]
        [DefaultValue(null), ColumnDisplay(RefinementRank = 2)]
        [PropertyBehavior(true)]
        [XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Exception Exception
        {
            [Pure, ThrowsNothing]
            get { return _exception; }
            [ThrowsNothing]
            set
            {
                // The lock keeps the exception and its normalized cache consistent with the
                // NormalizedException getter and serialization, which read both under the same
                // lock.
                lock (_serialize)
                {
                    if (ReferenceEquals(value, _exception))
                        return;

                    _exception = value;
                    // Clearing the cache makes the next read of NormalizedException normalize the
                    // new exception rather than return the old one.
                    _normalizedException = null;
                }
            }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DataMember]
        [Description("A normalized Diagnostics collection.")]
        [Display(AutoGenerateField = false, ShortName = "Normalized Diagnostics")]
        [DisplayName("Normalized Diagnostics")]
        [ColumnDisplay(RefinementRank = 2)]
        public NormalizedExceptionCollection NormalizedDiagnostics
        {
            [Pure, ThrowsNothing]
            get
            {
                lock (_serialize)
                {
                    // Lazily built under the lock. A null field means either "not yet computed" or
                    // "invalidated by a change to Diagnostics".
                    if (_normalizedDiagnostics is null)
                    {
                        _normalizedDiagnostics = new NormalizedExceptionCollection();
                        foreach (var diagnosticsDatum in _diagnostics)
                        {
                            _normalizedDiagnostics.Add(ExceptionUtilities.Normalize(diagnosticsDatum));
                        }
                    }
                    return _normalizedDiagnostics;
                }
            }
        }


        [DataMember]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("A normalized Exception object, or null if there was no error.")]
        [Display(AutoGenerateField = false, ShortName = "Normalized Exception")]
        [DisplayName("Normalized Exception")]
        [DefaultValue(null)]
        [ColumnDisplay(RefinementRank = 2)]
        public NormalizedException NormalizedException
        {
            [Pure, ThrowsNothing]
            get
            {
                lock (_serialize)
                {
                    // No exception means success, so null is returned and nothing is cached.
                    if (_exception is null)
                        return null;
                    if (_normalizedException is null)
                    {
                        _normalizedException = ExceptionUtilities.Normalize(_exception);
                    }
                    return _normalizedException;
                }
            }
        }


        [DataMember]
        [Description("Gets or sets the arbitrary object associated with the operation."), DisplayName("State")]
        [Display(AutoGenerateField = true, Order = 1, ShortName = "State")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [ValidValue(null), ValidValue(1)]
        public object? State
        {
            [Pure, ThrowsNothing]
            get { return _state; }
            [ThrowsNothing]
            set { _state = value; }
        }


        [Description("Gets indication whether the operation has succeeded.")]
        [Display(AutoGenerateField = false, ShortName = "Succeeded")]
        [DisplayName("Succeeded")]
        [DefaultValue(true), ColumnDisplay(RefinementRank = 2)]
        [XmlIgnore]
        public bool Succeeded
        {
            [Pure, ThrowsNothing]
            get { return Exception is null; }
        }


        /// <summary>
        /// Gets indication whether the operation has failed (the opposite of <see cref="Succeeded"/>).
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool Failed
        {
            [Pure, ThrowsNothing]
            get { return !Succeeded; }
        }


        /// <summary>
        /// Determines indication whether the specified <see cref="System.Object" /> is equal to
        /// the current <see cref="System.Object" />.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="System.Object" /> is equal to
        /// the current <see cref="System.Object" />; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="System.Object" /> to compare with the current <see cref="System.Object" />.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification = "By design")]
        [SuppressMessage("Microsoft.Performance", "CA1808:AvoidCallsThatBoxValueTypes",
            Justification = "By design")]
        [ThrowsNothing]
        public override bool Equals(object? obj)
        {
            // ReSharper disable once BaseObjectEqualsIsObjectEquals
            if (obj is null || GetType() != obj.GetType())
                return false;
            // The GetType check above makes this cast safe and limits equality to instances of the
            // same runtime type.
            return Equals((OperationResult)obj);
        }


        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="System.Object" />.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "N/A there.")]
        [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", Justification = "N/A there.")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            Justification = "By design")]
        [SuppressMessage("Microsoft.Performance", "CA1808:AvoidCallsThatBoxValueTypes",
            Justification = "By design")]
        [ThrowsNothing]
        public override int GetHashCode()
        {
            int state = ObjectUtilities.ValueHashCode(State);
            // Only State and ErrorMessage feed the hash. Equal instances also agree on these, so
            // the hash stays consistent with Equals even though Equals compares more.
            return state ^ ObjectUtilities.GetHashCode(ErrorMessage) ^ 0;
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [ThrowsNothing]
        public OperationResult MemberwiseClone()
        {
            // This is a shallow copy. The clone shares the diagnostics collection, the state
            // object, the lock object and the cached normalized values with the original.
            return (OperationResult) base.MemberwiseClone();
        }


        /// <summary>
        /// Sets the <see cref="State">State property</see> of the class.
        /// </summary>
        /// <param name="state">Arbitrary object. When not null, State property will point to this object.</param>
        /// <remarks>
        /// Deprecated and not recommended for use.
        /// This is roughly equivalent of setting the <see cref="State">State property</see>.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [ThrowsNothing]
        public void SetState([CanBeNull] object state)
        {
            State = state;
        }


        /// <summary>
        /// Throws the exception object if there was an error.
        /// </summary>
        [Throws(typeof(Exception))]  // Maybe anything
        public void ThrowIfFailed()
        {
            // The stored exception is rethrown as is, so any earlier stack trace on it is replaced
            // by this throw site.
            if (Exception != null)
                throw Exception;
        }


        /// <summary>
        /// Creates a formatted display string from the object's properties.
        /// </summary>
        [ThrowsNothing]
        public override string ToString()
        {
            return ToString(null);
        }


        [ThrowsNothing]
        public string ToString(string format)
        {
            return ToString(format, null);
        }


        [ThrowsNothing]
        public override object Clone()
        {
            // Clone makes a new instance with its own diagnostics collection. State and the
            // exception are shared by reference, not copied.
            return DeepClone();
        }


        /// <summary>
        /// Creates a formatted display string from the object's properties using the specified formatter.
        /// </summary>
        /// <param name="format">The format to be applied to the object's properties.</param>
        /// <param name="formatProvider">(Ignored.)</param>
        [ThrowsNothing]
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // The format provider is passed on to the formatter. The formatter can be replaced by
            // overriding Formatter.
            return Formatter.Format(format, this, formatProvider);
        }


        /// <summary>
        /// Serializes the OperationResult object.
        /// </summary>
        /// <param name="info">SerializationInfo that holds the serialized object data.</param>
        /// <param name="context">StreamingContext that contains contextual information about the source of the serialized data.</param>
        /// <exception cref="ArgumentNullException"><paramref name="info" /> is a null reference.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);

            // Only the state and the normalized forms are written. Reading NormalizedException and
            // NormalizedDiagnostics here builds their caches if they are not yet built.
            info.AddValue("State", State);
            info.AddValue("NormalizedException", NormalizedException);
            info.AddValue("NormalizedDiagnostics", NormalizedDiagnostics);
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        string _OperationResult.DisplayString => ToString();


        Type _OperationResult.GetType()
        {
            // The explicit COM member returns the runtime type, so COM clients see the actual
            // derived class.
            return GetType();
        }


        [NotNull]
        [ThrowsNothing]
        protected virtual OperationResultFormatter Formatter => OperationResultFormatter;


        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] OperationResult other)
        {
            Always.RequiresNotNull(other, "other");
            // Base members are compared first, and a mismatch found here is not annotated.
            if (!base.Equals((Info)other))
                return false;
            // Each mismatch records which member differed in EqualsAnnotationList, for diagnosing
            // failed comparisons.
            if (!ObjectUtilities.ValueEquals(other.State, State))
                return false.AnnotateWithMemberName(EqualsAnnotationList, "State");
            if (!ObjectUtilities.VirtualEquals(other.ErrorId, ErrorId))
                return false.AnnotateWithMemberName(EqualsAnnotationList, "ErrorId");
            if (!ObjectUtilities.VirtualEquals(other.ErrorMessage, ErrorMessage))
                return false.AnnotateWithMemberName(EqualsAnnotationList, "ErrorMessage");
            // Diagnostics are compared through their normalized form, so two results whose
            // diagnostics normalize equally compare equal even if the original exception objects
            // differ.
            if (other.NormalizedDiagnostics != NormalizedDiagnostics)
                return false.AnnotateWithMemberName(EqualsAnnotationList, "Diagnostics");
            return true;
        }


        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);

            State = reader.PolymorphicDeserialize<object>("State", XmlNs);
            // The normalized exception read from XML becomes the Exception itself. Its cache is
            // cleared and rebuilt from it on next use.
            Exception = reader.DeserializeIfPresent<NormalizedException>("NormalizedException", XmlNs);

            // Diagnostics are cleared first, so an XML element without NormalizedDiagnostics
            // yields an empty collection rather than keeping earlier contents.
            NormalizedDiagnostics.Clear();
            if (reader.IsStartElement("NormalizedDiagnostics", XmlNs))
            {
                var normalizedDiagnostics =
                    reader.DeserializeNotNull<NormalizedExceptionCollection>("NormalizedDiagnostics", XmlNs);
#pragma warning disable CA1062
                // Assigning through the setter moves the change subscription to the new collection
                // and invalidates the normalized cache.
                Diagnostics = new ExceptionCollection(normalizedDiagnostics.Cast<Exception>().ToList());
#pragma warning restore CA1062
            }
        }


        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);

            writer.PolymorphicSerialize("State", XmlNs, State);
            // No element is written on success. ReadXmlElement then leaves Exception null.
            writer.SerializeIfNotNull("NormalizedException", XmlNs, NormalizedException);

            // An empty diagnostics collection is omitted from XML. ReadXmlElement treats a missing
            // element as empty.
            if (NormalizedDiagnostics.Count != 0)
            {
                writer.Serialize("NormalizedDiagnostics", XmlNs, NormalizedDiagnostics);
            }
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        [ThrowsNothing]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace<OperationResult>(this);


        [NotNull]
        [ThrowsNothing]
        private OperationResult DeepClone()
        {
            // The copy constructor gives the clone a new ExceptionCollection and its own change
            // subscription.
            return new OperationResult(this);
        }


        [ThrowsNothing]
        private void DiagnosticsOnCollectionChanged([NotNull]object sender, [NotNull]NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            lock (_serialize)
            {
                _normalizedDiagnostics = null;
            }
        }


        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }


        [OnDeserializedAttribute]
#pragma warning disable CA1801 // Review unused parameters
        [ThrowsNothing]
        private void OnDeserializedMethod(StreamingContext context)
#pragma warning restore CA1801
        {
            // This runs after deserialization has populated _normalizedDiagnostics. It rebuilds
            // the editable Diagnostics collection from it and subscribes to change events again,
            // because the handler is not part of the serialized state.
            _diagnostics = new ExceptionCollection(_normalizedDiagnostics.Cast<Exception>().ToList());
            // Without this subscription, later edits to Diagnostics would leave a stale
            // NormalizedDiagnostics cache.
            _diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
            _constructed = true;
        }


        /// <summary>
        /// Resets the <see cref="Diagnostics"/> property to default value.
        /// </summary>
        [ThrowsNothing]
        private void ResetDiagnostics()
        {
            Diagnostics.Clear();
        }


        /// <summary>
        /// Determines whether the <see cref="Diagnostics"/> property should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeDiagnostics()
        {
            // An empty diagnostics collection counts as the default value and is not serialized.
            return DiagnosticsCount != 0;
        }


        /// <summary>
        /// Resets the <see cref="NormalizedDiagnostics"/> property to default value.
        /// </summary>
        [ThrowsNothing]
        private void ResetNormalizedDiagnostics()
        {
            // Clearing the cached normalized collection does not change Diagnostics, and the next
            // change to Diagnostics discards the cache anyway.
            NormalizedDiagnostics.Clear();
        }


        /// <summary>
        /// Determines whether the <see cref="NormalizedDiagnostics"/> property should be serialized.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeNormalizedDiagnostics()
        {
            // Returning false for an empty collection keeps it out of designer serialization,
            // which matches the XML writer.
            return NormalizedDiagnostics.Count != 0;
        }
    }
}
