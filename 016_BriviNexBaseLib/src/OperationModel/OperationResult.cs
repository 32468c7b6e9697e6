#pragma warning disable DOC104

using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using JetBrains.Annotations;
#pragma warning restore DOC104

namespace BriviNex.BaseLib.OperationModel
{

///////////////////////////////////////////////////////////////////////////////
/// <summary>
///   Holds result of an operation.
/// </summary>
/// <threadsafety static="true" instance="false"/>
///////////////////////////////////////////////////////////////////////////////
[Serializable]
[CLSCompliant(true)]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_OperationResult))]
[ComVisible(true)]
[Guid("8708B3B9-7BA4-4E9B-A2A7-4AC5CA7CE1AE")]
[Description("Holds result of an operation.")]
[Designable]
[DisplayName("Operation Result")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances("BriviNex.BaseLibFactory.OperationModel.OperationResultInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[KnownType(typeof(NormalizedException))]
[KnownType(typeof(NormalizedExceptionCollection))]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class OperationResult : Info, _OperationResult, IFormattable
{
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private readonly object _serialize = new();

private object? _state;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private bool _constructed;

[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ItemNotNull]
[NotNull]
private ExceptionCollection _diagnostics;

[CanBeNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private Exception? _exception;

[CanBeNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ItemNotNull]
private NormalizedExceptionCollection? _normalizedDiagnostics;

[CanBeNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
private NormalizedException? _normalizedException;

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Class invariant.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[UsedImplicitly]
[ThrowsNothing]
private static void ClassInvariant()
{
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Default constructor.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public OperationResult()
    : this(state: null)
{
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Constructor accepting data values.
/// </summary>
/// <param name="state">
///   Application specific state.
/// </param>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public OperationResult(object? state)
    : this(state, null)
{
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Constructor accepting data values.
/// </summary>
/// <param name="state">
///   Application specific state.
/// </param>
/// <param name="exception">
///   An <b>Exception</b> object associated with the result.
///   If the operation has succeeded, specify <b>null</b>.
/// </param>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public OperationResult(object? state, Exception? exception)
    : this(state, exception, new ExceptionCollection())
{
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Constructor accepting data values.
/// </summary>
/// <param name="state">
///   Application specific state.
/// </param>
/// <param name="exception">
///   An <b>Exception</b> object associated with the result.
///   If the operation has succeeded, specify <b>null</b>.
/// </param>
/// <param name="diagnostics">
///   An <see cref="ExceptionCollection"/> object.
/// </param>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(ArgumentNullException))]
public OperationResult(object? state, Exception? exception,
    [NotNull] [ItemNotNull] ExceptionCollection diagnostics)
{
    // This throws ArgumentNullException when the collection or any item in it is null.
    diagnostics.RequiresAllNotNull(nameof(diagnostics));

    State = state;
    Exception = exception;
    _diagnostics = diagnostics;
    // Any later add, remove or clear on the collection clears the normalized cache through this
    // handler. The caller's collection is held by reference, not copied, so the caller's own
    // changes reach it too.
    _diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;

    _constructed = true;
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Constructor accepting an OperationEventArgs object.
/// </summary>
/// <param name="operationEventArgs">
///   An <see cref="OperationEventArgs"/> object to copy the data from.
/// </param>
/// <exception cref="ArgumentNullException">
///   <para><paramref name="operationEventArgs"/> argument is a null.</para>
/// </exception>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(ArgumentNullException))]
public OperationResult([NotNull] OperationEventArgs operationEventArgs)
    : this(null, operationEventArgs.PassThroughNonNull(nameof(operationEventArgs)).Exception,
        new ExceptionCollection(operationEventArgs.PassThroughNonNull(nameof(operationEventArgs)).Diagnostics))
{
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Constructor accepting an <see cref="OperationResult"/> object.
/// </summary>
/// <param name="operationResult">
///   An <see cref="OperationResult"/> object to copy the data from.
/// </param>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(ArgumentNullException))]
public OperationResult([NotNull] OperationResult operationResult)
    : this(operationResult.PassThroughNonNull(nameof(operationResult)).State,
        operationResult.PassThroughNonNull(nameof(operationResult)).Exception,
        new ExceptionCollection(operationResult.PassThroughNonNull(nameof(operationResult)).Diagnostics))
{
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   For deserialization.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(SerializationException))]
protected OperationResult([NotNull] SerializationInfo info, StreamingContext context)
    : base(info.PassThroughNonNull(nameof(info)), context)
{
    State = info.GetObject(nameof(State));
    NormalizedException? normalizedException = info.GetObject<NormalizedException>(nameof(NormalizedException));
    // The normalized exception becomes the live exception, so after a binary round trip Exception
    // holds a NormalizedException rather than the original exception type. _normalizedException
    // stays null and is rebuilt lazily from it on the next read.
    _exception = normalizedException;
    // The stored collection is taken as the normalized cache directly; Diagnostics itself is only
    // rebuilt from it once OnDeserializedMethod runs.
    _normalizedDiagnostics = info.GetObjectNotNull<NormalizedExceptionCollection>(nameof(NormalizedDiagnostics));
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Default OperationResult object that represents a success.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[NotNull]
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
public static OperationResult Success
{
    [ThrowsNothing]
    get => new();
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Equality operator.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public static bool operator ==([CanBeNull] OperationResult? first, [CanBeNull] OperationResult? second)
{
    // Two nulls, or the same reference, are equal; if exactly one side is null the result is
    // false.
    if (ReferenceEquals(first, second))
        return true;
    if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
        return false;

    return first.Equals(second);
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Inequality operator.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public static bool operator !=([CanBeNull] OperationResult? first, [CanBeNull] OperationResult? second)
{
    return !(first == second);
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Creates an instance of the class representing a failure.
/// </summary>
/// <param name="exception">
///   An <see cref="Exception"/> object representing a failure.
/// </param>
/// <returns>
///   A <see cref="OperationResult"/> object.
/// </returns>
/// <exception cref="ArgumentNullException">
///   <para><paramref name="exception"/> argument is a null.</para>
/// </exception>
///////////////////////////////////////////////////////////////////////////
[NotNull]
[Throws(typeof(ArgumentNullException))]
public static OperationResult Failure([NotNull] Exception exception)
{
    exception.RequiresNotNull(nameof(exception));

    // A null state is passed, so a failure made here never carries caller state.
    return new OperationResult(null!, exception);
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Creates a new OperationResult from a null or non-null <see cref="Exception"/> object.
/// </summary>
/// <param name="exception">
///   An <see cref="Exception"/> object representing a failure.
///   May be null to represent a success.
/// </param>
/// <returns>
///   An OperationResult object.
/// </returns>
/// <remarks>
///   Same as <see cref="Failure"/> but also accepts a null exception argument,
///   returning <see cref="Success"/> in that case.
/// </remarks>
///////////////////////////////////////////////////////////////////////////
[NotNull]
[ThrowsNothing]
public static OperationResult FromException([CanBeNull] Exception? exception)
{
    // A null exception gives a new success result, while a non-null one gives a failure.
    if (exception is not null)
        return Failure(exception);
    return Success;
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Diagnostics information (such as warnings) assembled during the operation.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[Description("Diagnostics information (such as warnings) assembled during the operation.")]
[Display(Order = 94, AutoGenerateField = false, ShortName = "Diagnostics")]
[InvalidValue(null, typeof(ArgumentNullException))]
[XmlIgnore]
[PropertyBehavior(true)]
[ColumnDisplay(RefinementRank = 1)]
[DataMember]
[DisplayName("Diagnostics")]
public ExceptionCollection Diagnostics
{
    [Pure]
    [ThrowsNothing]
    get => _diagnostics;

    [Throws(typeof(ArgumentNullException))]
    set
    {
        value.RequiresAllNotNull(nameof(value));

        // Assigning the same instance again returns early, so the handler is not attached twice to
        // the same collection.
        if (ReferenceEquals(value, _diagnostics))
            return;
        // The handler must leave the old collection before the swap; otherwise changes to a
        // collection no longer held here would keep clearing this cache.
        _diagnostics.CollectionChanged -= DiagnosticsOnCollectionChanged;
        _diagnostics = value;
        _diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
        // The cache was built from the old collection and must be rebuilt from the new one.
        _normalizedDiagnostics = null;
    }
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Count of diagnostic information elements assembled during the operation.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DefaultValue(0)]
[Description("Count of diagnostic information elements assembled during the operation.")]
[Display(AutoGenerateField = false, ShortName = "Diagnostics Count")]
[ColumnDisplay(MaximumWidth = 11, RefinementRank = 2)]
[DisplayName("Diagnostics Count")]
public int DiagnosticsCount
{
    [Pure]
    [ThrowsNothing]
    get => Diagnostics.Count;
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Textual summary of diagnostics information, one message per line.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DefaultValue("")]
[Description("Textual summary of diagnostics information, one message per line.")]
[Display(AutoGenerateField = false, ShortName = "Diagnostics Summary")]
[ColumnDisplay(RefinementRank = 2)]
[DisplayName("Diagnostics Summary")]
public string DiagnosticsSummary
{
    [Pure]
    [ThrowsNothing]
    get
    {
        // With no diagnostics this returns an empty string rather than null.
        if (DiagnosticsCount == 0)
            return "";
        StringBuilder stringBuilder = new();
        foreach (Exception diagnostic in Diagnostics)
            stringBuilder.AppendLine(diagnostic.Message?.MakeSingleLine() ?? "");
        return stringBuilder.ToString();
    }
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Gets or sets the error ID of the error.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[Description("Gets or sets the error ID of the error.")]
[Display(Order = 93, AutoGenerateField = false, ShortName = "Error ID")]
[DefaultValue(null)]
[ValidValue(null)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[PropertyBehavior(true)]
[ColumnDisplay(RefinementRank = 1)]
[DisplayName("Error ID")]
public string? ErrorId
{
    [ThrowsNothing]
    get => Exception?.GetErrorId();

    [ThrowsNothing]
    set
    {
        // An unchanged value returns early so the existing exception object is not replaced.
        if (value == ErrorId)
            return;
        // Setting a new ID replaces the whole exception with a plain Exception that keeps only the
        // current message. The original exception type, stack trace and inner exceptions are lost.
        // A null ID clears the exception and so marks the result as succeeded.
        Exception = value is null
            ? null
            : new Exception(ErrorMessage).SetErrorId(value);
    }
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Gets or sets a message that describes the current exception.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DefaultValue(null)]
[Description("Gets or sets a message that describes the current exception.")]
[Display(AutoGenerateField = false, ShortName = "Error Message")]
[ValidValue(null)]
[ValidValues(typeof(string))]
[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[PropertyBehavior(true)]
[ColumnDisplay(RefinementRank = 2)]
[DisplayName("Error Message")]
public string? ErrorMessage
{
    [Pure]
    [ThrowsNothing]
    get => Exception?.Message;

    [ThrowsNothing]
    set
    {
        // An unchanged value returns early so the existing exception object is not replaced.
        if (value == ErrorMessage)
            return;
        // Setting a message likewise replaces the exception with a plain Exception and carries
        // over only the error ID. A null message clears both and marks the result as succeeded.
        Exception? newException = null;
        if (value is not null)
        {
            newException = new Exception(value);
            var errorId = ErrorId;
            if (errorId is not null)
                newException.SetErrorId(errorId);
        }

        Exception = newException;
    }
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   The first line of the error message.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DefaultValue(null)]
[Description("The first line of the error message.")]
[Display(Order = 92, AutoGenerateField = true, ShortName = "Error\nMessage\nBrief")]
[DisplayName("Error Message Brief")]
public string ErrorMessageBrief
{
    [Pure]
    [ThrowsNothing]
    get => ErrorMessage?.FirstLineWithOmissionIndicator() ?? "";
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Gets or sets the information about the reason of the failure of the operation.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DefaultValue(null)]
[Description("Gets or sets the information about the reason of the failure of the operation.")]
[Display(AutoGenerateField = false, ShortName = "Exception")]
[XmlIgnore]
[PropertyBehavior(true)]
[ColumnDisplay(RefinementRank = 2)]
[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
[DisplayName("Exception")]
public Exception? Exception
{
    [Pure]
    [ThrowsNothing]
    get => _exception;

    [ThrowsNothing]
    set
    {
        lock (_serialize)
        {
            // Both the exception and its normalized cache are changed under the same lock that
            // NormalizedException and GetObjectData use, so a reader never pairs a new exception
            // with an old cache.
            if (ReferenceEquals(value, _exception))
                return;
            _exception = value;
            // The cache belongs to the previous exception and must be built again on the next
            // read.
            _normalizedException = null;
        }
    }
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   A normalized Exception object, or null if there was no error.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[DefaultValue(null)]
[Description("A normalized Exception object, or null if there was no error.")]
[Display(AutoGenerateField = false, ShortName = "Normalized Exception")]
[DataMember]
[ColumnDisplay(RefinementRank = 2)]
[DisplayName("Normalized Exception")]
public NormalizedException? NormalizedException
{
    [Pure]
    [ThrowsNothing]
    get
    {
        lock (_serialize)
        {
            if (_exception is null)
                return null;

            // Normalization runs at most once per exception value and is cached until Exception is
            // set again.
            _normalizedException ??= ExceptionUtilities.Normalize(_exception);
            return _normalizedException!;
        }
    }
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   A normalized Diagnostics collection.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[Description("A normalized Diagnostics collection.")]
[Display(AutoGenerateField = false, ShortName = "Normalized Diagnostics")]
[DataMember]
[ColumnDisplay(RefinementRank = 2)]
[DisplayName("Normalized Diagnostics")]
public NormalizedExceptionCollection NormalizedDiagnostics
{
    [Pure]
    [ThrowsNothing]
    get
    {
        lock (_serialize)
        {
            // A null cache means it was never built or was cleared by a change to the collection
            // or by replacing the collection.
            if (_normalizedDiagnostics is null)
            {
                // Every exception in Diagnostics is normalized again in its current order.
                _normalizedDiagnostics = new NormalizedExceptionCollection();
                foreach (Exception exception in _diagnostics)
                    _normalizedDiagnostics.Add(ExceptionUtilities.Normalize(exception));
            }

            return _normalizedDiagnostics;
        }
    }
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Gets or sets the arbitrary object associated with the operation.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DefaultValue(null)]
[Description("Gets or sets the arbitrary object associated with the operation.")]
[Display(Order = 1, AutoGenerateField = true, ShortName = "State")]
[ValidValue(null)]
[ValidValue(1)]
[DataMember]
[PropertyBehavior(true)]
[DisplayName("State")]
public object? State
{
    [Pure]
    [ThrowsNothing]
    get => _state;

    [ThrowsNothing]
    set => _state = value;
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Gets indication whether the operation has succeeded.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DefaultValue(true)]
[Description("Gets indication whether the operation has succeeded.")]
[Display(AutoGenerateField = false, ShortName = "Succeeded")]
[XmlIgnore]
[ColumnDisplay(RefinementRank = 2)]
[DisplayName("Succeeded")]
public bool Succeeded
{
    [Pure]
    [ThrowsNothing]
    get => Exception is null;
}

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public override bool Equals(object? obj)
{
    // An exact type match is required, so a derived result never equals a base one even when all
    // members agree.
    if (obj is null || GetType() != obj.GetType())
        return false;

    return Equals((OperationResult) obj);
}

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public override int GetHashCode()
{
    // Only State and ErrorMessage feed the hash. Equals also compares ErrorId and diagnostics, so
    // equal objects still hash alike, while results that differ only in those members collide.
    return ObjectUtilities.ValueHashCode(State)
        ^ ObjectUtilities.GetHashCode(ErrorMessage)
        ^ 0;
}

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public new OperationResult MemberwiseClone()
{
    // This is a shallow copy. The clone shares the diagnostics collection and the lock object, and
    // the handler still points at the original instance.
    return (OperationResult) base.MemberwiseClone();
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Sets the state.
/// </summary>
/// <param name="state">
///   The value to set as the state.
/// </param>
///////////////////////////////////////////////////////////////////////////
[Browsable(false)]
[ThrowsNothing]
[EditorBrowsable(EditorBrowsableState.Advanced)]
public void SetState(object? state)
{
    State = state;
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Reports the error in this result, if there was one, by throwing an exception
///   via the <b>throw</b> statement.
/// </summary>
/// <exception cref="Exception">
///   Some type of exception if there was an error.
/// </exception>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(Exception))]
public void ThrowIfFailed()
{
    if (Exception is not null)
        throw Exception;
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Returns contents of the object formatted for display.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public override string ToString() => ToString(format: null);

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Returns contents of the object formatted for display.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public string ToString(string? format) => ToString(format, null);

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public override object Clone()
{
    return DeepClone();
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Returns contents of the object formatted for display.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
public string ToString(string? format, IFormatProvider? formatProvider)
{
    return Formatter.Format(format, this, formatProvider);
}

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(SerializationException))]
public override void GetObjectData(SerializationInfo info, StreamingContext context)
{
    info.RequiresNotNull(nameof(info));

    base.GetObjectData(info, context);
    // All three values are read through their properties, so the normalized forms are built here
    // if they were not cached yet.
    info.AddValue(nameof(State), State);
    info.AddValue(nameof(NormalizedException), NormalizedException);
    info.AddValue(nameof(NormalizedDiagnostics), NormalizedDiagnostics);
}

///////////////////////////////////////////////////////////////////////////
// Explicit interface implementation for _OperationResult
///////////////////////////////////////////////////////////////////////////

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Debugger display string.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[ThrowsNothing]
string _OperationResult.DisplayString => ToString();

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Type, used by COM.
/// </summary>
///////////////////////////////////////////////////////////////////////////
Type _OperationResult.GetType()
{
    return GetType();
}

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
[NotNull]
protected new virtual OperationResultFormatter Formatter => OperationResultFormatter;

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(ArgumentNullException))]
protected new bool Equals([NotNull] OperationResult other)
{
    other.RequiresNotNull(nameof(other));

    // The base class members are compared first, then State, ErrorId, ErrorMessage and
    // diagnostics. The first mismatch is recorded by member name.
    if (!base.Equals(other))
        return false;

    if (!ObjectUtilities.ValueEquals(other.State, State))
        return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(State));

    if (!ObjectUtilities.VirtualEquals(other.ErrorId, ErrorId))
        return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(ErrorId));

    if (!ObjectUtilities.VirtualEquals(other.ErrorMessage, ErrorMessage))
        return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(ErrorMessage));

    // This uses the collection's own != operator on the normalized forms, so two results with
    // different exception instances but equal normalized content can compare equal.
    if (other.NormalizedDiagnostics != NormalizedDiagnostics)
        return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(Diagnostics));

    return true;
}

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(ArgumentException))]
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(InvalidOperationException))]
[Throws(typeof(XmlException))]
protected override void ReadXmlElement([NotNull] XmlReader reader)
{
    reader.RequiresNotNull(nameof(reader));

    base.ReadXmlElement(reader);
    State = reader.PolymorphicDeserialize<object?>(nameof(State), XmlNs);
    // As in binary loading, the failure comes back as a NormalizedException; setting it through
    // the property also clears the cached normalized form.
    Exception = reader.DeserializeIfPresent<NormalizedException?>(nameof(NormalizedException), XmlNs);
    // Reading NormalizedDiagnostics first builds the cache from the current diagnostics and then
    // clears only that cache, not Diagnostics. When the element is absent, Diagnostics keeps
    // whatever it held before the read.
    NormalizedDiagnostics.Clear();
    if (reader.IsStartElement(nameof(NormalizedDiagnostics), XmlNs))
    {
        NormalizedExceptionCollection diagnostics = reader.DeserializeNotNull<NormalizedExceptionCollection>(nameof(NormalizedDiagnostics), XmlNs);
        // Assigning Diagnostics swaps the change handler onto the new collection and drops the
        // normalized cache, so the next read normalizes the loaded items again.
        Diagnostics = new ExceptionCollection(diagnostics.Cast<Exception>().ToList());
    }
}

///////////////////////////////////////////////////////////////////////////
/// <inheritdoc/>
///////////////////////////////////////////////////////////////////////////
[Throws(typeof(ArgumentNullException))]
[Throws(typeof(InvalidOperationException))]
protected override void WriteXmlElement([NotNull] XmlWriter writer)
{
    writer.RequiresNotNull(nameof(writer));

    base.WriteXmlElement(writer);
    // State is a discriminated type, we need special serialization or deserialization.
    writer.PolymorphicSerialize(nameof(State), XmlNs, State);
    // A success writes no exception element; DeserializeIfPresent then yields null, so Succeeded
    // stays true after the round trip.
    writer.SerializeIfNotNull(nameof(NormalizedException), XmlNs, NormalizedException);
    // An empty collection writes no element, which matches ReadXmlElement treating a missing
    // element as no diagnostics.
    if (NormalizedDiagnostics.Count > 0)
        writer.Serialize(nameof(NormalizedDiagnostics), XmlNs, NormalizedDiagnostics);
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Namespace to be used to serialize or deserialize this type.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
[ThrowsNothing]
private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Returns a deep clone of this object.
/// </summary>
/// <returns>
///   A clone of the OperationResult object.
/// </returns>
///////////////////////////////////////////////////////////////////////////
[NotNull]
[ThrowsNothing]
private OperationResult DeepClone()
{
    // The copy constructor gives the clone its own diagnostics collection, while the State object
    // and the exceptions themselves are shared.
    return new OperationResult(this);
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Event handler: normalized diagnostics may have changed, so we must reset them.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[ThrowsNothing]
private void DiagnosticsOnCollectionChanged([NotNull] object sender,
    [NotNull] NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
{
    lock (_serialize)
    {
        _normalizedDiagnostics = null;
    }
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Object invariant.
/// </summary>
///////////////////////////////////////////////////////////////////////////
[UsedImplicitly]
[ThrowsNothing]
private void ObjectInvariant()
{
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Rebuilds the diagnostics from their normalized form after deserialization.
/// </summary>
/// <param name="context">
///   Streaming context.
/// </param>
///////////////////////////////////////////////////////////////////////////
[OnDeserialized]
[ThrowsNothing]
private void OnDeserializedMethod(StreamingContext context)
{
    // Deserialization does not run the constructors, so the live collection and its change handler
    // are rebuilt here from the normalized diagnostics read into _normalizedDiagnostics. Without
    // the handler, later edits to Diagnostics would leave the cached normalized form stale.
    _diagnostics = new ExceptionCollection(_normalizedDiagnostics.Cast<Exception>().ToList());
    _diagnostics.CollectionChanged += DiagnosticsOnCollectionChanged;
    _constructed = true;
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Design-time support. Resets the Diagnostics property so no item is present.
/// </summary>
///////////////////////////////////////////////////////////////////////////
// Resetter method
[ThrowsNothing]
private void ResetDiagnostics()
{
    // This clears the caller-visible collection in place, and its change handler clears the
    // normalized cache.
    Diagnostics.Clear();
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Design-time support. Indicates whether the Diagnostics property should be serialized.
/// </summary>
///////////////////////////////////////////////////////////////////////////
// ShouldSerialize method
[ThrowsNothing]
private bool ShouldSerializeDiagnostics()
{
    // The Diagnostics property is serialized only when it holds at least one item.
    return DiagnosticsCount != 0;
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Design-time support. Resets the NormalizedDiagnostics property so no item is present.
/// </summary>
///////////////////////////////////////////////////////////////////////////
// Resetter method
[ThrowsNothing]
private void ResetNormalizedDiagnostics()
{
    // Only the cache is cleared; Diagnostics keeps its items.
    NormalizedDiagnostics.Clear();
}

///////////////////////////////////////////////////////////////////////////
/// <summary>
///   Design-time support. Indicates whether the NormalizedDiagnostics property should be serialized.
/// </summary>
///////////////////////////////////////////////////////////////////////////
// ShouldSerialize method
[ThrowsNothing]
private bool ShouldSerializeNormalizedDiagnostics()
{
    // Reading the count builds the normalized cache if it is not present yet.
    return NormalizedDiagnostics.Count != 0;
}

/// <summary>
///   The formatter, in shared static form.
/// </summary>
[DebuggerBrowsable(DebuggerBrowsableState.Never)]
[NotNull]
private static readonly OperationResultFormatter OperationResultFormatter = new();
}

}
