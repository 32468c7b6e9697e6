using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using BriviNex.EasyOpc.DataAccess.OperationModel.Formatting;

namespace BriviNex.EasyOpc.DataAccess.OperationModel;

/// <summary>
/// Holds result of an operation in form of a &lt;DAVtq&gt; (value, timestamp, and quality).
/// </summary>
[TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TesterAttribute("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_DAVtqResult))]
[ComVisible(true)]
[CLSCompliant(true)]
[Description("Holds result of an operation in form of a <DAVtq> (value, timestamp, and quality).")]
[DisplayName("OPC-DA VTQ Result")]
[Guid("6075EE51-ED43-48F6-A61C-B7E814D7C7B0")]
[InheritTestersAttribute(false)]
[InstancesAttribute("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAVtqResultInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[KnownType(typeof(DAVtq))]
[MembersFromAttribute(typeof(_OperationResult))]
public class DAVtqResult : OperationResult, _DAVtqResult
{
    #region Public constructors

    /// <summary>
    /// Initializes a <see cref="DAVtqResult"/>.
    /// </summary>
    [ThrowsNothing]
    public DAVtqResult()
    {
    }

    /// <summary>
    /// Initializes a <see cref="DAVtqResult"/>.
    /// </summary>
    /// <param name="vtqResult">A <b>BriviNex.EasyOpc.DataAccess.OperationModel.DAVtqResult</b> object to initialize from.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public DAVtqResult([NotNull] DAVtqResult vtqResult)
        : base(Always.PassThroughNonNull(vtqResult, nameof(vtqResult)))
    {
        // The source VTQ is passed through the virtual validation hook before it is stored, so a
        // derived class sees the same check a setter call would give.
        var vtq = vtqResult.Vtq;
        this.ValidateVtq(vtq);
        // The VTQ is copied rather than shared, so a later change to one result's VTQ cannot show
        // through in the other; a null VTQ stays null.
        this._vtq = vtq == null ? null : new DAVtq(vtq);
    }

    /// <summary>
    /// Initializes a <see cref="DAVtqResult"/>.
    /// </summary>
    /// <param name="state">State information firmly associated with a certain operation.</param>
    /// <param name="vtq">A DAVtq value and other parameters of the value. The user may later
    /// change this value by using the <see cref="Vtq" /> property.</param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public DAVtqResult(object? state, [NotNull] DAVtq vtq)
        : base(state)
    {
        // Only this constructor rejects a null VTQ; the failure constructor below accepts one.
        Always.RequiresNotNull(vtq, nameof(vtq));

        // Assigning through the property runs ValidateVtq, so derived validation also applies at
        // construction.
        this.Vtq = vtq;
    }

    /// <summary>
    /// Initializes a <see cref="DAVtqResult"/> as a failed operation result, with exception information.
    /// </summary>
    /// <param name="state">State information firmly associated with a certain operation.</param>
    /// <param name="exception">Exception that caused the failure of the operation.</param>
    [ThrowsNothing]
    public DAVtqResult(object? state, Exception? exception)
        : base(state, exception)
    {
    }

    /// <summary>
    /// Initializes a <see cref="DAVtqResult"/> as a failed operation result, with exception information, but
    /// retaining the raw result value. This may be useful in failure recovery scenarios when the system cannot perform
    /// the operation due to a not-good quality, or invalid data, but the application is able to perform the requested
    /// operation manually, based on the VTQ value.
    /// </summary>
    /// <param name="state">State information firmly associated with a certain operation.</param>
    /// <param name="exception">Exception that caused the failure of the operation.</param>
    /// <param name="vtq">A DAVtq value and other parameters that retrieved with the result.</param>
    [Throws(typeof(ArgumentException))]
    public DAVtqResult(object? state, Exception? exception, DAVtq? vtq)
        : base(state, exception)
    {
        // A failed result may still carry the VTQ that came back, and it goes through the same
        // validation as a setter call.
        this.Vtq = vtq;
    }

    /// <summary>
    /// Initializes a <see cref="DAVtqResult"/> from serialization info and context.
    /// </summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    protected DAVtqResult([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The entry name "Vtq" must match the one written in GetObjectData, or binary round-trips
        // lose the VTQ.
        this.Vtq = info.GetObject<DAVtq>("Vtq");
    }

    #endregion

    #region Comparison operators

    /// <summary>
    /// Implements the == (equality) operator.
    /// </summary>
    /// <param name="vtqResult1">Object to compare.</param>
    /// <param name="vtqResult2">Object to compare.</param>
    /// <returns>
    /// Returns <b>true</b> if the objects are the same, <b>false</b> otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==(DAVtqResult? vtqResult1, DAVtqResult? vtqResult2)
    {
        // ReSharper disable once ExpressionIsAlwaysNull
        if (ReferenceEquals(vtqResult1, vtqResult2))
            return true;
        // Reached only when exactly one side is null, since two nulls are caught by the reference
        // check above.
        if (vtqResult1 is null || vtqResult2 is null)
            return false;
        // Dispatches to the overridden Equals, which also demands matching runtime types.
        return vtqResult1.Equals(vtqResult2);
    }


    /// <summary>
    /// Implements the != (not equal) operator.
    /// </summary>
    /// <param name="vtqResult1">Object to compare.</param>
    /// <param name="vtqResult2">Object to compare.</param>
    /// <returns>
    /// Returns <b>true</b> if the objects differ, <b>false</b> if the objects are the same.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=(DAVtqResult? vtqResult1, DAVtqResult? vtqResult2)
    {
        // Defined through == so the two operators can never disagree.
        return !(vtqResult1 == vtqResult2);
    }

    #endregion

    #region Public static methods

    /// <summary>
    /// Creates a &lt;DAVtqResult&gt; from an instance of <b>OperationResult</b> that is taken to be failed.
    /// </summary>
    /// <param name="failedOperationResult">An instance of <b>OperationResult</b> that is taken to be failed.</param>
    /// <returns>DAVtqResult instance.</returns>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [NotNull]
    public static DAVtqResult FromFailed([NotNull] OperationResult failedOperationResult)
    {
        // Contract
        Always.RequiresNotNull(failedOperationResult, nameof(failedOperationResult));
        // Only the state and exception are carried over, so the source must have failed; a
        // succeeded result would lose its outcome.
        Always.Requires(!failedOperationResult.Succeeded, nameof(failedOperationResult) + ".Succeeded");

        // Create 
        return new DAVtqResult(failedOperationResult.State, failedOperationResult.Exception);
    }

    #endregion

    #region Public explicit operators

    /// <summary>
    /// Returns a <b>ValueResult</b> that is equivalent to this <b>DAVtqResult</b>.
    /// </summary>
    /// <param name="vtqResult">Object whose properties to use.</param>
    /// <returns>
    /// Returned object.
    /// <para>If the <see cref="Vtq" /> does not have valid data (<b>Null</b>) or the quality is not good, the
    /// the resulting object will be failed. Applications can work with the <see cref="Vtq" /> property directly,
    /// to avoid this behavior.</para>
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [ThrowsNothing]
    public static explicit operator ValueResult?([CanBeNull] DAVtqResult? vtqResult)
    {
        // The explicit conversion and ToValueResult share one path so they always give the same
        // result.
        return ToValueResult(vtqResult);
    }

    #endregion

    #region Public static methods

    /// <summary>
    /// Returns a <b>ValueResult</b> that is equivalent to this <b>DAVtqResult</b>.
    /// </summary>
    /// <param name="vtqResult">Object whose properties to use.</param>
    /// <returns>
    /// Returned object.
    /// <para>If the <see cref="Vtq" /> does not have valid data (<b>Null</b>) or the quality is not good, the
    /// the resulting object will be failed. Applications can work with the <see cref="Vtq" /> property directly,
    /// to avoid this behavior.</para>
    /// </returns>
    [CanBeNull]
    [ContractAnnotation("null => null; notnull => notnull")]
    [ThrowsNothing]
    public static ValueResult? ToValueResult([CanBeNull] DAVtqResult? vtqResult)
    {
        // A null input maps to null, as the contract annotation states.
        if (vtqResult is null)
            return null;

        // An existing failure wins over any VTQ the result still carries.
        var exception = vtqResult.Exception;
        if (exception is not null)
            return new ValueResult(vtqResult.State, exception);

        // Without an exception, a missing VTQ or one whose HasValue is false means the value is
        // not usable.
        var vtq = vtqResult.Vtq;
        if (vtq is null || !vtq.HasValue)
        {
            // Lack of a usable value becomes a failed ValueResult, with the quality put into the
            // message so the caller can see why.
            return new ValueResult(vtqResult.State,
                new CustomException($"The OPC-DA VTQ value does not contain valid data "
                    + $"(quality was: {vtq?.Quality}).")
                    .SetErrorId("BriviNex.{6C515AD5}"));
        }
        // Only the bare value carries over; the timestamp and quality are dropped.
        return new ValueResult(vtqResult.State, vtq.Value);
    }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets the status information of the value contained in the operation result; <b>StatusInfo.None</b>
    /// if the operation has failed or there is no value.
    /// Default value is <b>StatusInfo.None</b>.
    /// </summary>
    /// <value>
    /// Status information.
    /// </value>
    [DefaultValue(StatusInfo.None)]
    [Description("Status information.")]
    [System.ComponentModel.DataAnnotations.Display(
        AutoGenerateField = false,
        Order = 22,
        // Use explicit short name, to prevent inserting space (if default short name at attribute creation time)
        ShortName = "Status Info")]
    [DisplayName("Status Info")]
    [ColumnDisplay(MaximumWidth = 7)]
    [XmlIgnore]
    [ValidValue(StatusInfo.None)]
    [ValidValue(StatusInfo.Success)]
    [ValidValue(StatusInfo.Failure)]
    [ValidValue(StatusInfo.FailureIgnorable)]
    public StatusInfo StatusInfo
    {
        // Derived from the exception and VTQ on each call, so it never holds stale state.
        [Pure]
        [ThrowsNothing]
        get
        {
            // A failed result reports None even when a VTQ was kept with the failure.
            if (this.Exception is not null)
                return StatusInfo.None;

            // A success with no VTQ also reports None.
            var vtq = this.Vtq;
            if (vtq is null)
                return StatusInfo.None;

            return vtq.StatusInfo;
        }
    }

    /// <summary>
    /// Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation.
    /// </summary>
    /// <value>
    /// A <b>BriviNex.EasyOpc.DataAccess.OperationModel.DAVtq</b> value associated with this instance.
    /// </value>
    [DefaultValue(null)]
    [Description("Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation.")]
    [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 21, ShortName = "VTQ")]
    [DisplayName("VTQ")]
    [PropertyBehaviorAttribute(true)]
    [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public DAVtq? Vtq
    {
        [Pure]
        [ThrowsNothing]
        get => this._vtq;
        [Throws(typeof(ArgumentException))]
        set
        {
            // Validation runs before the field changes, so a throwing validator leaves the old VTQ
            // in place.
            this.ValidateVtq(value);
            this._vtq = value;
        }
    }

    #endregion

    #region Base class overrides

    /// <summary>
    /// Determines whether the specified <see cref="Object" /> is equal to the current <see cref="Object" />.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object" /> to compare with the current <see cref="System.Object" />.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals(object? obj)
    {
        // Exact runtime type match keeps equality symmetric between this class and derived
        // classes.
        if (obj is null || this.GetType() != obj.GetType())
            return false;
        return this.Equals((DAVtqResult)obj);
    }

    /// <summary>
    /// Gets a hash code for this instance.
    /// </summary>
    /// <returns>
    /// Hash code for this instance.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        unchecked
        {
            // Combines the base hash with the VTQ hash so that results Equals treats as equal hash
            // alike.
            return base.GetHashCode()
                ^ ObjectUtilities.GetHashCode(this.Vtq)
                ^ 0;
        }
    }

    /// <summary>
    /// Creates a copy of this object.
    /// </summary>
    /// <returns>
    /// Copy of this object.
    /// </returns>
    [SuppressMessage("ReSharper", "UnusedVariable")]
    [SuppressMessage("ReSharper", "RedundantCast")]
    [ThrowsNothing]
    public override object Clone()
    {
        // We can go with a hard-coded cast to DAVtqResult, since the return type of non-VM method DeepClone is statically
        // DAVtqResult as well.
        var result = (DAVtqResult)this.DeepClone();
        // Clone goes through the copy constructor, so the VTQ is copied as well.
        return result;
    }

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the current object.
    /// </summary>
    /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
    /// <param name="context">The destination (see <see cref="StreamingContext"/>) for this serialization.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // Checked before the base call so a null info fails with this argument's name.
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // Writes under the same "Vtq" name the serialization constructor reads.
        info.AddValue("Vtq", this.Vtq);
    }
    
    #endregion

    #region Explicitly implemented interfaces

    // Hidden from the debugger because it only repeats ToString.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string _DAVtqResult.DisplayString => this.ToString();

    // Exposes the base state setter through the COM interface.
    [ThrowsNothing]
    void _DAVtqResult.SetState(object? state)
    {
        base.SetState(state);
    }

    // Exposes the runtime type through the COM interface, where Object.GetType is not reachable.
    Type _DAVtqResult.GetType()
    {
        return base.GetType();
    }

    #endregion
    
    #region Protected overridable properties

    /// <summary>
    /// Gets a <see cref="OperationResultFormatter"/> that can be used to format this object.
    /// </summary>
    [ThrowsNothing]
    protected override OperationResultFormatter Formatter => VtqResultFormatter;

    #endregion

    #region Protected overridable methods

    /// <summary>
    /// Validates the property value.
    /// </summary>
    /// <param name="vtq">The property value to be validated.</param>
    [Throws(typeof(ArgumentException))]
    protected virtual void ValidateVtq([CanBeNull] DAVtq? vtq)
    {
    }

    #endregion

    #region Internal methods

    // Callers must check the type first; the public Equals makes sure of this before casting.
    [Throws(typeof(ArgumentNullException))]
    protected bool Equals([NotNull] DAVtqResult other)
    {
        // Base fields are compared first and the VTQ only if they match; the VTQ comparison goes
        // through the == operator.
        Always.RequiresNotNull(other, nameof(other));

        // The following uses short-circuit evaluation to address potential issues with NaN.
        return
            base.Equals(other) &&
            this.Vtq == other.Vtq;
    }

    #endregion
    
    #region Private methods

    /// <summary>
    /// Initializes this object from the given XML reader, to be further customized in derived classes.
    /// </summary>
    /// <param name="reader">
    /// XML reader from which to initialize this object. Is positioned on the start tag of the object XML element.
    /// </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // The base reads its own elements first, so the order of child elements here must follow
        // the order WriteXmlElement writes them.
        Always.RequiresNotNull(reader, nameof(reader));

        // Base content comes first in the element, matching WriteXmlElement.
        base.ReadXmlElement(reader);

        // A missing "Vtq" element leaves the VTQ null, the counterpart of the writer leaving out a
        // null VTQ.
        this.Vtq = reader.DeserializeIfPresent<DAVtq>("Vtq", this.XmlNs);
    }

    /// <summary>
    /// Serializes this object to the given XML writer.
    /// </summary>
    /// <param name="writer">XML writer to serialize this object to. Is positioned after the object start tag.</param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        // The writer must be checked before any base output is produced.
        Always.RequiresNotNull(writer, nameof(writer));

        // Base content is written first; ReadXmlElement depends on this order.
        base.WriteXmlElement(writer);

        // A null VTQ writes no element at all rather than an empty one.
        writer.SerializeIfNotNull("Vtq", this.XmlNs, this.Vtq);
    }

    /// <summary>
    /// Returns a <see cref="BriviNex.BaseLib.OperationModel.ValueResult" /> that is equivalent to this <see cref="DAVtqResult" />,
    /// totally replacing quality errors with the provided exception.
    /// </summary>
    /// <param name="exceptionTransformingFunction">
    /// Function that transforms the provided exception into the desired exception, or <b>null</b> if none.
    /// </param>
    /// <returns>
    /// Returned object.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    internal ValueResult ToGoodValueResult(
        [NotNull] Func<Exception?, Exception?> exceptionTransformingFunction)
    {
        // An existing exception passes through untransformed; only a quality failure raised here
        // goes through the function.
        Exception? exception = Exception;
        // The VTQ is used as non-null below, so callers must call this only on results that carry
        // a VTQ.
        var vtq = this.Vtq;
        ValueResult result;
        // A successful result whose quality is not good is turned into a failure.
        if (exception is null && !vtq.Quality.IsGood)
        {
            var quality = vtq.Quality;
            exception = new CustomException($"Quality is not good: {quality}.").SetErrorId("BriviNex.{B164B763}");
            // The quality is attached to the exception so handlers can read it without parsing the
            // message.
            exception.Data[typeof(DAQuality)] = quality;
            // The function may return null, and then the value is delivered despite the bad
            // quality.
            exception = exceptionTransformingFunction(exception);
        }
        // Checked again because the transforming function may have cleared the exception.
        if (exception is null)
        {
            var value = vtq.Value;
            result = new ValueResult(this.State, value);
        }
        else
        {
            result = new ValueResult(this.State, exception);
        }
        // Diagnostics are carried over on both success and failure paths.
        result.Diagnostics = this.Diagnostics;
        return result;
    }

    #endregion

    #region Private properties

    // The namespace comes from this type's data contract so XML reading and writing use the same
    // one.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        // Computed on each access instead of being cached.
        [ThrowsNothing]
        get => ObjectUtilities.DataContractStaticNamespace<DAVtqResult>(this);
    }

    #endregion

    #region Private methods

    [ThrowsNothing]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

    // Returns the concrete type statically, which lets Clone cast without a check.
    [NotNull]
    [ThrowsNothing]
    private DAVtqResult DeepClone()
    {
        return new DAVtqResult(this);
    }

    [ThrowsNothing]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // One shared formatter instance serves every result, through the Formatter property.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly DAVtqResultFormatter VtqResultFormatter = new DAVtqResultFormatter();


    #endregion

    #region Private fields

    // Read and written through Vtq so every change passes ValidateVtq.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private DAVtq? _vtq;

    #endregion
}
