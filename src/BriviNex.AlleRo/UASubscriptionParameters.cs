using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using JetBrains.Annotations;


namespace BriviNex.EasyOpc.UA
{

#region Class UASubscriptionParameters

/// <summary>
/// Contains subscription parameters (such as the publishing interval).
/// </summary>
[Designable] [Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(BriviNex.EasyOpc.UA.ComTypes._UASubscriptionParameters))]
[Description("Contains subscription parameters (such as the publishing interval).")]
[DisplayName("OPC-UA Subscription Parameters")]
[ComVisible(true), Guid("923C6BDE-C564-4544-85A6-5F5C7B3D0B0A")]
[Instances("BriviNex.EasyOpcFactory.UA.UASubscriptionParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(UASubscriptionParameters))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed class UASubscriptionParameters : Parameters, BriviNex.EasyOpc.UA.ComTypes._UASubscriptionParameters, IEquatable<UASubscriptionParameters>, INotifyPropertyChanged
{
    #region Public Constants

    /// <summary>
    /// The default priority.
    /// </summary>
    public const byte DefaultPriority = 255;

    /// <summary>
    /// The default publishing interval (in milliseconds).
    /// </summary>
    public const int DefaultPublishingInterval = 1000;

    #endregion


    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscriptionParameters"/> class with default parameters.
    /// </summary>
    [ThrowsNothing]
    public UASubscriptionParameters()
        : this(DefaultPublishingInterval)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscriptionParameters"/> class with specified publishing interval.
    /// </summary>
    /// <param name="publishingInterval">
    /// The publishing interval (in milliseconds).
    /// </param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="publishingInterval"/> is negative.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public UASubscriptionParameters([ValueLimits(0, int.MaxValue)] int publishingInterval)
        : this(publishingInterval, DefaultPriority)
    {
        // This repeats the check the chained constructor has already run, so it cannot fail on its
        // own.
        Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(publishingInterval), "publishingInterval");
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscriptionParameters"/> class with specified publishing
    /// interval and priority.
    /// </summary>
    /// <param name="publishingInterval">
    /// The publishing interval (in milliseconds).
    /// </param>
    /// <param name="priority">Priority.</param>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="publishingInterval"/> is negative.</exception>
    [Throws(typeof(ArgumentOutOfRangeException))]
    public UASubscriptionParameters([ValueLimits(0, int.MaxValue)] int publishingInterval, byte priority)
    {
        // Validation comes before any assignment, so the setter's own check never sees an invalid
        // value from here. At construction time no handler is attached yet, so the setters raise
        // no event that anyone can observe.
        Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(publishingInterval), "publishingInterval");

        // Assigned through the properties rather than the fields. The default field values (0)
        // differ from the defaults, so the change-notification path runs but has no subscribers.
        PublishingInterval = publishingInterval;
        Priority = priority;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscriptionParameters"/> class by copying
    /// an existing instance. Performs a deep copy.
    /// </summary>
    /// <param name="subscriptionParameters">
    /// The instance to clone.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="subscriptionParameters"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
    [Throws(typeof(ArgumentNullException))]
    public UASubscriptionParameters([NotNull] UASubscriptionParameters subscriptionParameters)
        : this(Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).PublishingInterval,
            Always.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)).Priority)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UASubscriptionParameters"/> class.
    /// </summary>
    /// <param name="info">Serialization info.</param>
    /// <param name="context">Serialization context.</param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    private UASubscriptionParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        // Restores only this class's two values; the base constructor has already read its own.
        // The names must match those written in GetObjectData, or deserialization throws
        // SerializationException. These assignments go through the property setters, so
        // PublishingInterval is validated again and a negative stored value is rejected.
        PublishingInterval = info.GetInt32(nameof(PublishingInterval));
        Priority = info.GetByte(nameof(Priority));
    }

    #endregion


    #region Public Properties

    /// <summary>
    /// Gets a new instance of <see cref="UASubscriptionParameters"/> with default values.
    /// </summary>
    [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static UASubscriptionParameters Default
    {
        // Every access builds a new instance, so callers may change the result without affecting
        // anyone else.
        [ThrowsNothing]
        get { return new UASubscriptionParameters(); }
    }

    #endregion


    #region Public Operators

    /// <summary>
    /// Checks two instances for equality.
    /// </summary>
    /// <param name="subscriptionParameters1">First instance to check.</param>
    /// <param name="subscriptionParameters2">Second instance to check.</param>
    /// <returns>
    /// <b>True</b> if <paramref name="subscriptionParameters1"/> and <paramref name="subscriptionParameters2"/>
    /// are equal, <b>false</b> otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator ==([CanBeNull] UASubscriptionParameters subscriptionParameters1, [CanBeNull] UASubscriptionParameters subscriptionParameters2)
    {
        // Handles both-null and same-instance before any member access, so two null operands
        // compare equal and never dereference.
        if (ReferenceEquals(subscriptionParameters1, subscriptionParameters2))
            return true;

        // Exactly one operand is null here, since the both-null case returned above.
        if (subscriptionParameters1 is null || subscriptionParameters2 is null)
            return false;

        return subscriptionParameters1.Equals(subscriptionParameters2);
    }

    /// <summary>
    /// Checks two instances for non-equality.
    /// </summary>
    /// <param name="subscriptionParameters1">First instance to check.</param>
    /// <param name="subscriptionParameters2">Second instance to check.</param>
    /// <returns>
    /// <b>True</b> if <paramref name="subscriptionParameters1"/> and <paramref name="subscriptionParameters2"/>
    /// are not equal, <b>false</b> otherwise.
    /// </returns>
    [ThrowsNothing]
    public static bool operator !=([CanBeNull] UASubscriptionParameters subscriptionParameters1, [CanBeNull] UASubscriptionParameters subscriptionParameters2)
    {
        // Defined through == so the two operators can never disagree.
        return !(subscriptionParameters1 == subscriptionParameters2);
    }

    /// <summary>
    /// The implicit conversion operator that interprets <see cref="int"/> as a publishing
    /// interval part of the subscription parameters.
    /// </summary>
    /// <param name="publishingInterval">
    /// The publishing interval (in milliseconds).
    /// </param>
    /// <returns>
    /// A new instance of <see cref="UASubscriptionParameters"/>, with interval duration interpreted
    /// from <paramref name="publishingInterval"/>.
    /// </returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="publishingInterval"/> is negative.</exception>
    [NotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static implicit operator UASubscriptionParameters([ValueLimits(0, int.MaxValue)] int publishingInterval)
    {
        // Validated here as well as in FromInt32 and the constructor, so a negative int throws
        // from the conversion with this parameter's name.
        Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(publishingInterval), nameof(publishingInterval));

        return FromInt32(publishingInterval);
    }

    #endregion


    #region Public Static Methods

    /// <summary>
    /// Returns a new instance of the <see cref="UASubscriptionParameters"/> class from publishing interval.
    /// </summary>
    /// <param name="publishingInterval">
    /// The publishing interval (in milliseconds).
    /// </param>
    /// <returns>
    /// A new instance of <see cref="UASubscriptionParameters"/>, with interval duration interpreted
    /// from <paramref name="publishingInterval"/>.
    /// </returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="publishingInterval"/> is negative.</exception>
    [NotNull]
    [Throws(typeof(ArgumentOutOfRangeException))]
    public static UASubscriptionParameters FromInt32([ValueLimits(0, int.MaxValue)] int publishingInterval)
    {
        Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(publishingInterval), nameof(publishingInterval));

        return new UASubscriptionParameters(publishingInterval);
    }

    #endregion


    #region Public Properties

    /// <summary>
    /// Indicates the relative priority of the Subscription (0 = no special priority required).
    /// </summary>
    [DefaultValue(DefaultPriority)]
    [Description("Indicates the relative priority of the Subscription (0 = no special priority required).")]
    [DisplayName("Priority")]
    [PropertyBehavior(true)]
    [ThrowsNothing]
    [ValidValue((byte)100)]
    [ValidValues(typeof(byte))]
    public byte Priority
    {
        get { return _priority; }
        set
        {
            // The event fires only when the value really changes; assigning the same value is
            // silent.
            byte oldValue = Priority;
            _priority = value;
            if (Priority != oldValue)
                OnPropertyChanged(nameof(Priority));
        }
    }

    /// <summary>
    /// The publishing interval (in milliseconds). Defines the cyclic rate that the Subscription is
    /// requested to return Notifications to the Client. Zero value has a special meaning.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="value"/> is negative.</exception>
    [DefaultValue(DefaultPublishingInterval)]
    [Description("The publishing interval (in milliseconds). Defines the cyclic rate that the Subscription is requested to return Notifications to the Client. Zero value has a special meaning.")]
    [DisplayName("Publishing Interval")]
    [Editor("BriviNex.BaseLib.Forms.Design.MillisecondsInt32Editor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [PropertyBehavior(true)]
    [InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1000, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
    [UnitOfMeasure("ms")]
    [ValidValue(0)]
    [ValidValue(1)]
    [ValidValue(DefaultPublishingInterval)]
    [ValidValue(int.MaxValue)]
    [ValueLimits(0, int.MaxValue)]
    public int PublishingInterval
    {
        [ThrowsNothing]
        get { return _publishingInterval; }
        [Throws(typeof(ArgumentOutOfRangeException))]
        set
        {
            // Negative values are rejected with ArgumentOutOfRangeException. Zero is accepted and
            // has the special meaning described above.
            Always.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidPublishingInterval(value), nameof(value));

            // The range check above runs before any state changes, so a rejected value leaves both
            // the field and subscribers untouched.
            int oldValue = PublishingInterval;
            _publishingInterval = value;
            if (PublishingInterval != oldValue)
                OnPropertyChanged(nameof(PublishingInterval));
        }
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A <see cref="int"/> that is the hash code for this instance.
    /// </returns>
    [ThrowsNothing]
    public override int GetHashCode()
    {
        // Combines exactly the fields compared in Equals, so equal instances always hash alike.
        // XOR with 0 has no effect. Collisions are possible, e.g. interval 1 with priority 0 and
        // interval 0 with priority 1 both hash to 1, because Int32 and Byte hash to their own
        // value.
        return (PublishingInterval.GetHashCode() ^ Priority.GetHashCode() ^ 0);
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="UASubscriptionParameters"/>.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with the current instance.
    /// </param>
    /// <returns>
    /// <b>True</b> if <paramref name="obj"/> and the current <see cref="UASubscriptionParameters"/> are of the same
    /// type and represent the same value; otherwise, <b>false</b>.
    /// </returns>
    [ThrowsNothing]
    public override bool Equals(object obj)
    {
        // A subclass cannot get past this test, since the class is sealed, so Equals stays
        // symmetric.
        var subscriptionParameters = obj as UASubscriptionParameters;
        if (subscriptionParameters is null)
            return false;

        return Equals(subscriptionParameters);
    }

    /// <summary>
    /// Returns text representation of this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="string"/> that represents the current <see cref="UASubscriptionParameters"/>.
    /// </returns>
    [NotNull]
    [ThrowsNothing]
    public override string ToString()
    {
        // Index {0} is Priority and {1} is PublishingInterval. At the default priority, only the
        // interval is shown, e.g. "1000 ms". Otherwise the priority is added, e.g. "500 ms,
        // Priority=10". Digits follow the current culture.
        return string.Format(CultureInfo.CurrentCulture,
            Priority == DefaultPriority ? "{1} ms" : "{1} ms, Priority={0}",
            Priority,
            PublishingInterval
            );
    }

    /// <summary>
    /// Creates new <c>UASubscriptionParameters</c> instance with identical content to this one.
    /// </summary>
    /// <returns>
    /// New <c>UASubscriptionParameters</c> instance with identical content to this one.
    /// </returns>
    [ThrowsNothing]
    public override object Clone()
    {
        // Both fields are value types, so copying through the constructor gives a fully
        // independent instance. Subscribers to PropertyChanged are not carried over.
        return DeepClone();
    }

    #endregion


    #region INotifyPropertyChanged Members

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion


    #region IEquatable<UASubscriptionParameters> Members

    /// <summary>
    /// Determines whether the specified <see cref="UASubscriptionParameters"/> is equal to the current <see cref="UASubscriptionParameters"/>.
    /// </summary>
    /// <param name="other">
    /// The <see cref="UASubscriptionParameters"/> to compare with the current <see cref="UASubscriptionParameters"/>.
    /// </param>
    /// <returns>
    /// <b>True</b> if the specified <see cref="UASubscriptionParameters"/> is equal to the current <see cref="UASubscriptionParameters"/>; otherwise, <b>false</b>.
    /// </returns>
    [ThrowsNothing]
    public bool Equals([CanBeNull] UASubscriptionParameters other)
    {
        // A non-null instance is never equal to null. This matches the == operator, which returns
        // false when only one side is null.
        if (other is null)
        {
            return false;
        }

        // Value equality covers only the two settings; event subscribers and base state are not
        // compared.
        return
            (PublishingInterval == other.PublishingInterval) &&
            (Priority == other.Priority);
    }

    #endregion


    #region ISerializable Members

    /// <summary>
    /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> to populate with data.
    /// </param>
    /// <param name="context">
    /// The destination <see cref="StreamingContext"/> for this serialization.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="info"/> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SerializationException))]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // The check happens before the base writes anything, so a null info fails without a
        // partial write.
        Always.RequiresNotNull(info, nameof(info));

        // Call the base's version of this method.
        base.GetObjectData(info, context);

        // Store values
        info.AddValue(nameof(PublishingInterval), PublishingInterval);
        // The key names must stay in step with the deserialization constructor, or data saved
        // earlier can no longer be read.
        info.AddValue(nameof(Priority), Priority);
    }

    #endregion


    #region Explicit BriviNex.EasyOpc.UA.ComTypes._UASubscriptionParameters Members

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ThrowsNothing]
    string BriviNex.EasyOpc.UA.ComTypes._UASubscriptionParameters.DisplayString
    {
        get { return ToString(); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string BriviNex.EasyOpc.UA.ComTypes._UASubscriptionParameters.StandardName
    {
        [ThrowsNothing]
        get { return ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName; }
        [Throws(typeof(ArgumentException))]
        set { ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value; }
    }

    Type BriviNex.EasyOpc.UA.ComTypes._UASubscriptionParameters.GetType() => base.GetType();

    #endregion

    #region Protected Methods

    /// <summary>
    /// Deserializes an XML element to a new instance of this class.
    /// </summary>
    /// <param name="reader">
    /// Input <see cref="XmlReader"/>.
    /// </param>
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    [Throws(typeof(XmlException))]
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // Reads must follow the order WriteXmlElement writes: base content, then
        // PublishingInterval, then Priority. An element that is absent yields the default (1000
        // ms, priority 255), which pairs with the writer leaving out values that equal their
        // defaults.
        PublishingInterval = reader.ReadElementContentAsIntWithDefault(nameof(PublishingInterval), XmlNs, DefaultPublishingInterval);
        Priority = reader.ReadElementContentAsByteWithDefault(nameof(Priority), XmlNs, DefaultPriority);
    }

    /// <summary>
    /// Serializes this instance to an XML element.
    /// </summary>
    /// <param name="writer">
    /// Output <see cref="XmlWriter"/>.
    /// </param>
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        // A value equal to its default is passed along with that default so the writer can leave
        // it out, and the reader then restores the same default. Changing a default constant
        // therefore changes how previously written XML with a missing element is read back.
        writer.WriteElementStringAsIntWithDefault(nameof(PublishingInterval), XmlNs, PublishingInterval, DefaultPublishingInterval);
        writer.WriteElementStringAsByteWithDefault(nameof(Priority), XmlNs, Priority, DefaultPriority);
    }

    #endregion


    #region Private Properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ThrowsNothing]
        get { return BriviNex.BaseLib.Utilities.Internal.ObjectUtilities.DataContractStaticNamespace(this); }
    }

    #endregion


    #region Private Methods

    [NotNull]
    [ThrowsNothing]
    private UASubscriptionParameters DeepClone()
    {
        return new UASubscriptionParameters(this);
    }

    [ThrowsNothing]
    private void OnPropertyChanged([NotNull] string propertyName)
    {
        // The null-conditional call reads the delegate once, so with no subscribers nothing is
        // raised and no exception is thrown.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    #endregion


    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte _priority;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int _publishingInterval;

    #endregion
}

#endregion

}
