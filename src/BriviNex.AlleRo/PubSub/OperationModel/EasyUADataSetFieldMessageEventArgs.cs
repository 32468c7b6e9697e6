using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel;

/// <summary>
/// Event arguments for the <see cref="EasyUASubscribeDataSetFieldArguments.Callback" /> method.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Event arguments for the EasyUASubscribeDataSetFieldArguments.Callback method.")]
[Designable]
[DisplayName("AlleRo DataSet Field Message Event Arguments")]
[Guid("74141B29-3DEE-42E2-997E-5AEA27801D04")]
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EasyUADataSetFieldMessageEventArgs : EasyUAPubSubMessageEventArgs
{
    #region Private and Internal Fields

    /// <summary>
    /// Internal field corresponding to the value of the <see cref="Arguments"/> property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyUASubscribeDataSetFieldArguments _arguments;

    #endregion

    #region Private Instance Methods

    /// <summary>
    /// Makes a deep copy of this object.
    /// </summary>
    /// <returns>The clone.</returns>
    [NotNull]
    private EasyUADataSetFieldMessageEventArgs DeepClone()
    {
        return new EasyUADataSetFieldMessageEventArgs(this);
    }

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUADataSetFieldMessageEventArgs" /> class.
    /// </summary>
    /// <param name="eventArgs">The event args to initialize the new instance from.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="eventArgs"/> is a <see langword="null" /> reference (
    /// <see langword="Nothing" /> in Visual Basic).
    /// </exception>
    public EasyUADataSetFieldMessageEventArgs([NotNull] EasyUADataSetFieldMessageEventArgs eventArgs)
        : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
    {
        // The arguments are copied, not shared, so changing the copy's arguments leaves the source
        // unchanged.
        _arguments = new EasyUASubscribeDataSetFieldArguments(eventArgs.Arguments);
        // Deep-copies field data when present and keeps null as null, so the copy never shares
        // field data with the source.
        FieldData = eventArgs.FieldData == null ? null : new UADataSetFieldData(eventArgs.FieldData);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUADataSetFieldMessageEventArgs" /> class.
    /// </summary>
    /// <param name="eventArgs">
    /// The specialized event arguments to initialize the new instance from.
    /// </param>
    /// <param name="arguments">
    /// The arguments to initialize the new instance from.
    /// </param>
    /// <param name="fieldData">
    /// Field data to initialize the new instance from.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="eventArgs"/> or <paramref name="arguments"/> is a
    /// <see langword="null" /> reference (<see langword="Nothing" /> in Visual Basic).
    /// </exception>
    public EasyUADataSetFieldMessageEventArgs([NotNull] EasyUAPubSubMessageEventArgs eventArgs,
        [NotNull] EasyUASubscribeDataSetFieldArguments arguments,
        [CanBeNull] UADataSetFieldData fieldData)
        : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
    {
        Always.RequiresNotNull(arguments, nameof(arguments));

        // Stored by reference: the caller's arguments object is shared with this instance.
        _arguments = arguments;
        FieldData = fieldData;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUADataSetFieldMessageEventArgs" /> class.
    /// </summary>
    /// <param name="operationResult">The operation result.</param>
    /// <param name="subscribeDataSetArguments">The subscribe dataset arguments.</param>
    /// <param name="resolvedDataSetSubscriptionDescriptor">The resolved dataset subscription descriptor.</param>
    /// <param name="pubSubLocators">The locators.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="operationResult"/>,
    /// <paramref name="subscribeDataSetArguments"/> or
    /// <paramref name="pubSubLocators"/>) is a <see langword="null" /> reference
    /// (<see langword="Nothing" /> in Visual Basic).
    /// </exception>
    public EasyUADataSetFieldMessageEventArgs(
        [NotNull] OperationResult operationResult,
        [NotNull] EasyUASubscribeDataSetFieldArguments subscribeDataSetArguments,
        [CanBeNull] UADataSetSubscriptionDescriptor resolvedDataSetSubscriptionDescriptor,
        [NotNull] UAPubSubLocators pubSubLocators)
        : this(Always.PassThroughNonNull(operationResult, nameof(operationResult)),
            Always.PassThroughNonNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments)),
            resolvedDataSetSubscriptionDescriptor,
            Always.PassThroughNonNull(pubSubLocators, nameof(pubSubLocators)),
            null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="EasyUADataSetFieldMessageEventArgs" /> class.
    /// </summary>
    /// <param name="operationResult">The operation result.</param>
    /// <param name="subscribeDataSetArguments">The subscribe dataset arguments.</param>
    /// <param name="resolvedDataSetSubscriptionDescriptor">The resolved dataset subscription descriptor.</param>
    /// <param name="pubSubLocators">The locators.</param>
    /// <param name="fieldData">Field data to initialize the new instance from.</param>
    /// <exception cref="ArgumentNullException"><paramref name="operationResult"/>,
    /// <paramref name="subscribeDataSetArguments"/>, or <paramref name="pubSubLocators"/>
    /// is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    public EasyUADataSetFieldMessageEventArgs(
        [NotNull] OperationResult operationResult,
        [NotNull] EasyUASubscribeDataSetFieldArguments subscribeDataSetArguments,
        [CanBeNull] UADataSetSubscriptionDescriptor resolvedDataSetSubscriptionDescriptor,
        [NotNull] UAPubSubLocators pubSubLocators,
        [CanBeNull] UADataSetFieldData fieldData)
        : base(Always.PassThroughNonNull(operationResult, nameof(operationResult)),
            resolvedDataSetSubscriptionDescriptor, Always.PassThroughNonNull(pubSubLocators, nameof(pubSubLocators)))
    {
        Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

        _arguments = subscribeDataSetArguments;
        FieldData = fieldData;
    }

    #endregion

    #region Operator Overloading

    /// <summary>
    /// Determines whether two object instances are equal.
    /// </summary>
    /// <param name="left">The first object that should be compared.</param>
    /// <param name="right">The second object that should be compared.</param>
    /// <returns>
    ///   <see langword="true"/> if the specified object instances are equal; otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator ==([CanBeNull] EasyUADataSetFieldMessageEventArgs left,
        [CanBeNull] EasyUADataSetFieldMessageEventArgs right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two object instances are not equal.
    /// </summary>
    /// <param name="left">The first object that should be compared.</param>
    /// <param name="right">The second object that should be compared.</param>
    /// <returns>
    ///   <see langword="true "/> if specified object instances are not equal; otherwise, <see langword="false"/>.
    /// </returns>
    public static bool operator !=([CanBeNull] EasyUADataSetFieldMessageEventArgs left,
        [CanBeNull] EasyUADataSetFieldMessageEventArgs right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Instance Properties

    /// <summary>
    /// Gets or sets the arguments that were used to subscribe to the dataset field.
    /// </summary>
    /// <value>
    /// The arguments that were used to subscribe to the dataset field.
    /// </value>
    /// <exception cref="System.ArgumentNullException"><paramref name="value" /> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    [Description("Holds arguments that were used to subscribe to the dataset field.")]
    [DisplayName("Arguments")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public EasyUASubscribeDataSetFieldArguments Arguments
    {
        get { return _arguments; }
        set { _arguments = Always.PassThroughNonNull(value); }
    }

    /// <summary>
    /// Gets or sets the field data.
    /// </summary>
    /// <value>
    /// The field data.
    /// </value>
    [CanBeNull]
    [Description("Contains the received dataset field data.")]
    [DefaultValue(null)]
    [DisplayName("Field Data")]
    [PropertyBehavior(true)]
    public UADataSetFieldData FieldData { get; set; }

    /// <summary>
    /// Gets the status of the event arguments.
    /// </summary>
    [Description("Status information corresponding to the contents of the event arguments.")]
    [DefaultValue(StatusInfo.Bad)]
    [DisplayName("Status Info")]
    [XmlIgnore]
    public virtual StatusInfo StatusInfo
    {
        [Pure]
        get
        {
            // An exception wins over any field data, so the status is Bad even if field data holds
            // a good code.
            if (Exception != null)
                return StatusInfo.Bad;
            if (FieldData == null)
                return StatusInfo.Bad;

            // With no exception and field data present, the status comes from the field's own
            // status code. The two checks above make it Bad whenever either is missing.
            return FieldData.StatusCode.StatusInfo;
        }
    }

    #endregion

    #region Overridden Methods

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>
    ///   <see langword="true"/> if the specified object  is equal to the current object; otherwise, <see langword="false"/>.
    /// </returns>
    public override bool Equals(object obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Exact type match keeps equality symmetric between this class and derived classes.
        if (obj.GetType() != GetType())
            return false;

        return Equals((EasyUADataSetFieldMessageEventArgs) obj);
    }

    /// <summary>
    /// Serves as a hash function for this type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        unchecked
        {
            // Null field data contributes 0, so instances differing only in null field data hash
            // alike. This is consistent with Equals treating two nulls as equal.
            return (base.GetHashCode() * 397 ^ _arguments.GetHashCode()) * 397 ^
                   (FieldData != null ? FieldData.GetHashCode() : 0);
        }
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    public override string ToString()
    {
        string result = base.ToString();
        if (FieldData != null)
        {
            // Field data is appended after a "; " separator only when present; otherwise the text
            // is the base text alone.
            result += "; " + FieldData;
        }
        return result;
    }

    #endregion

    #region ICloneable Members

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region Protected Instance Methods

    /// <summary>
    /// Determines whether this instance is equal to another instance of the same type.
    /// </summary>
    /// <param name="other">The other instance.</param>
    /// <returns>
    ///   <see langword="true"/> if the object instances are equal; otherwise, <see langword="false" />.
    /// </returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="other" /> is a <see langword="null"/> reference
    /// (<see langword="Nothing"/> in Visual Basic).
    /// </exception>
    protected bool Equals([NotNull] EasyUADataSetFieldMessageEventArgs other)
    {
        Always.RequiresNotNull(other, nameof(other));

        return base.Equals(other) &&
               _arguments.Equals(other._arguments) &&
               Equals(FieldData, other.FieldData);
    }

    #endregion

    #region Private Instance Methods

    /// <summary>
    /// Checks the object invariants (or internal consistency); if any object invariant is not satisfied,
    /// an internal error is reported.
    /// </summary>
    [UsedImplicitly]
    // ReSharper disable once UnusedMember.Local
    private void ObjectInvariant()
    {
    }

    private void ResetArguments()
    {
        // Goes through the setter, so the non-null rule on the arguments still holds.
        Arguments = EasyUASubscribeDataSetFieldArguments.Default;
    }

    private bool ShouldSerializeArguments()
    {
        // Serialize only when the arguments differ from a fresh default. Default is compared with
        // != here, so this depends on value equality, not on reference identity.
        return Arguments != EasyUASubscribeDataSetFieldArguments.Default;
    }

    #endregion
}
