/*
 * Holds the three settings that decide when a data change is reported: deadband type, deadband
 * value and trigger. Each constructor chains to this() and then assigns through the property
 * setters, and the deadband value is checked with UAUtilities.IsValidDeadbandValue before it is
 * stored. The same three values flow through equality, hashing, display text, binary serialization
 * and XML reading and writing, always under the names "DeadbandType", "DeadbandValue" and
 * "Trigger". A new setting therefore has to be added to every one of these paths, or copies and
 * round trips will silently drop it. Setters call OnPropertyChanged only when the stored value
 * actually changes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Web;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using System.Diagnostics.Contracts;
using System.Security;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA
{
#region UADataChangeFilter class

/// <summary>
///  Defines the conditions under which a data change notification should be reported.
/// </summary>
[Serializable]
[Designable]
[ComVisible(true), ClassInterface(ClassInterfaceType.None), ComDefaultInterface(typeof(_UADataChangeFilter))]
[Guid("69C23B34-9B8F-4999-A815-D873520581AE")]
[Description("Defines the conditions under which a data change notification should be reported.")]
[Instances(typeof(UADataChangeFilter))]
[Instances("BriviNex.EasyOpcFactory.UA.UADataChangeFilterInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[KnownType(typeof(UADeadbandType))]
[KnownType(typeof(UADataChangeTrigger))]
[SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public sealed partial class UADataChangeFilter : Parameters, _UADataChangeFilter, INotifyPropertyChanged
{
    #region Constructors and Destructor

    /// <summary>
    ///  Constructor.
    /// </summary>
    /// <param name="absoluteDeadbandValue">
    ///  The value of absolute deadband.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UADataChangeFilter(double absoluteDeadbandValue)
        : this(UADeadbandType.Absolute, absoluteDeadbandValue)
    {
        // The deadband type is fixed to Absolute by the chained two-argument constructor, which
        // checks the same condition. For example, new UADataChangeFilter(5.0) ends with
        // DeadbandType Absolute and DeadbandValue 5.0, while Trigger is not touched here.
        Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(absoluteDeadbandValue));
    }

    /// <summary>
    ///  Constructor.
    /// </summary>
    /// <param name="dataChangeTrigger">
    ///  A value specifying the conditions, under which monitored items send the data changes.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UADataChangeFilter(UADataChangeTrigger dataChangeTrigger)
        : this()
    {
        // Only the trigger is assigned, so the deadband type and value stay as the parameterless
        // constructor leaves them.
        this.Trigger = dataChangeTrigger;
    }

    /// <summary>
    ///  Constructor.
    /// </summary>
    /// <param name="deadbandType">
    ///  Deadband type.
    /// </param>
    /// <param name="deadbandValue">
    ///  Deadband value.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UADataChangeFilter(UADeadbandType deadbandType, double deadbandValue)
        : this()
    {
        // The value is checked before any field changes, so a rejected value leaves nothing
        // half-assigned. The InvalidValue attributes on DeadbandValue list the values expected to
        // be rejected: negatives, NaN and both infinities.
        Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(deadbandValue));
        // Assigning through the properties rather than the fields runs each setter's change check,
        // so a notification goes out only for a value that differs from what this() left.
        this.DeadbandType = deadbandType;
        this.DeadbandValue = deadbandValue;
    }

    /// <summary>
    ///  Constructor.
    /// </summary>
    /// <param name="deadbandType">
    ///  Deadband type.
    /// </param>
    /// <param name="deadbandValue">
    ///  Deadband value.
    /// </param>
    /// <param name="dataChangeTrigger">
    ///  A value specifying the conditions, under which monitored items send the data changes.
    /// </param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public UADataChangeFilter(UADeadbandType deadbandType, double deadbandValue, UADataChangeTrigger dataChangeTrigger)
        : this()
    {
        // Same validation as the two-argument overload, repeated because this overload chains to
        // this() rather than to that one.
        Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidDeadbandValue(deadbandValue));
        this.DeadbandType = deadbandType;
        this.DeadbandValue = deadbandValue;
        this.Trigger = dataChangeTrigger;
    }

    /// <summary>
    ///  Copy constructor.
    /// </summary>
    /// <param name="dataChangeFilter">
    ///  Another instance from which data are copied into this new instance.
    /// </param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public UADataChangeFilter([NotNull] UADataChangeFilter dataChangeFilter)
        : this(dataChangeFilter.DeadbandType, dataChangeFilter.DeadbandValue, dataChangeFilter.Trigger)
    {
        ContractUtils.RequiresNotNull(dataChangeFilter, "dataChangeFilter");
    }

    #endregion

    #region ISerializable Implementation

    /// <summary>
    /// Starts at StatusValue, the same value as DefaultTrigger, the DefaultValue attribute on
    /// Trigger and the XML default. A filter built without an explicit trigger therefore reports
    /// status and value changes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UADataChangeTrigger _trigger = UADataChangeTrigger.StatusValue;

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.UADataChangeFilter"]/*' />
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    private UADataChangeFilter([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        // Restores the three entries that GetObjectData writes, under exactly the same names. A
        // renamed key on either side breaks deserialization of stored data.
        ContractUtils.RequiresNotNull(info, "info");
        // The fields are assigned directly, bypassing the setters, so deserialization raises no
        // change notifications and does not re-run the deadband validation.
        _deadbandType = (UADeadbandType)info.GetValue("DeadbandType", typeof(UADeadbandType));
        _deadbandValue = info.GetDouble("DeadbandValue");
        _trigger = (UADataChangeTrigger)info.GetValue("Trigger", typeof(UADataChangeTrigger));
    }

    #endregion

    #region Public Static Properties

    [NotNull]
    public static UADataChangeFilter Default
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<UADataChangeFilter>();
            return default(UADataChangeFilter);
        }
    }

    #endregion

    #region Public Static Operators

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.operator=="]/*' />
    public static bool operator ==([CanBeNull] UADataChangeFilter dataChangeFilter1, [CanBeNull] UADataChangeFilter dataChangeFilter2)
    {
        // Same reference, including both null, counts as equal without touching any member.
        if (ReferenceEquals(dataChangeFilter1, dataChangeFilter2))
        {
            return true;
        }
        // Exactly one side is null at this point, because the both-null case already returned
        // true.
        if (ReferenceEquals(dataChangeFilter1, null) || ReferenceEquals(dataChangeFilter2, null))
        {
            return false;
        }
        // Both are non-null, so value comparison is delegated to Equals(UADataChangeFilter), which
        // compares all three settings.
        return dataChangeFilter1.Equals(dataChangeFilter2);
    }

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.operator!="]/*' />
    public static bool operator !=([CanBeNull] UADataChangeFilter dataChangeFilter1, [CanBeNull] UADataChangeFilter dataChangeFilter2)
    {
        // Defined as the negation of ==, so the null and reference rules above apply unchanged.
        return !(dataChangeFilter1 == dataChangeFilter2);
    }

    [NotNull]
    public static implicit operator UADataChangeFilter(double absoluteDeadbandValue)
    {
        ContractUtils.EnsuresNotNullResult<UADataChangeFilter>();
        return default(UADataChangeFilter);
    }

    [NotNull]
    public static implicit operator UADataChangeFilter(UADataChangeTrigger trigger)
    {
        ContractUtils.EnsuresNotNullResult<UADataChangeFilter>();
        return default(UADataChangeFilter);
    }

    #endregion

    #region Public Static Methods

    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    [NotNull]
    public static UADataChangeFilter FromDouble(double absoluteDeadbandValue)
    {
        ContractUtils.EnsuresNotNullResult<UADataChangeFilter>();
        return default(UADataChangeFilter);
    }

    [SuppressMessage("Microsoft.Interoperability", "CA1407:AvoidStaticMembersInComVisibleTypes")]
    [NotNull]
    public static UADataChangeFilter FromUADataChangeTrigger(UADataChangeTrigger trigger)
    {
        ContractUtils.EnsuresNotNullResult<UADataChangeFilter>();
        return default(UADataChangeFilter);
    }

    #endregion

    #region Public Constants
    #pragma warning disable 1591
    /// <summary>
    /// These constants match the DefaultValue attributes and the defaults passed to the XML reader
    /// and writer, so the four places must be changed together.
    /// </summary>
    public const UADeadbandType DefaultDeadbandType = UADeadbandType.None;
    public const double DefaultDeadbandValue = 0.0;
    public const UADataChangeTrigger DefaultTrigger = UADataChangeTrigger.StatusValue;
    #pragma warning restore 1591
    #endregion Public Constants

    /// <summary>
    /// Has no field initializer, unlike _trigger, so its starting value depends on the
    /// constructors.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UADeadbandType _deadbandType;

    private double _deadbandValue;

    #region Public Properties

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.DeadbandType"]/*' />
    [DefaultValue(UADeadbandType.None)]
    [Description(@"A value that defines the Deadband type and behavior.")]
    [DisplayName(@"Deadband Type")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(typeof(UADeadbandType))]
    public UADeadbandType DeadbandType
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _deadbandType; }
        set
        {
            // The new value is stored first and then compared with the old one. Setting Absolute
            // twice in a row therefore raises one notification, not two.
            UADeadbandType oldValue = _deadbandType;
            _deadbandType = value;
            if (_deadbandType != oldValue)
            {
                OnPropertyChanged("DeadbandType");
            }
        }
    }

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.DeadbandValue"]/*' />
    [DefaultValue(DefaultDeadbandValue)]
    [Description(@"The value of absolute or percent deadband.")]
    [DisplayName(@"Deadband Value")]
    [InvalidValue(-double.MaxValue, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-double.Epsilon, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-0.0001, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(-2.0, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(double.NaN, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(double.NegativeInfinity, typeof(ArgumentOutOfRangeException))]
    [InvalidValue(double.PositiveInfinity, typeof(ArgumentOutOfRangeException))]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValue(0.0)]
    [ValidValue(double.Epsilon)]
    [ValidValue(1.0)]
    [ValidValue(2000.0)]
    [ValidValue(double.MaxValue)]
    public double DeadbandValue
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _deadbandValue; }
        set
        {
            // Uses the double != operator. Assigning NaN over NaN still counts as a change,
            // because NaN never compares equal, while replacing 0.0 with -0.0 does not count,
            // because they compare equal.
            double oldValue = _deadbandValue;
            _deadbandValue = value;
            if (_deadbandValue != oldValue)
            {
                OnPropertyChanged("DeadbandValue");
            }
        }
    }

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.Trigger"]/*' />
    [DefaultValue(UADataChangeTrigger.StatusValue)]
    [Description(@"Specifies the conditions under which a data change notification should be reported.")]
    [DisplayName(@"Trigger")]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    [ValidValues(typeof(UADataChangeTrigger))]
    public UADataChangeTrigger Trigger
    {
        [System.Diagnostics.Contracts.Pure]
        [JetBrains.Annotations.Pure]
        get { return _trigger; }
        set
        {
            // Same store-then-compare pattern as the other setters, so a notification fires only
            // for a real change.
            UADataChangeTrigger oldValue = _trigger;
            _trigger = value;
            if (_trigger != oldValue)
            {
                OnPropertyChanged("Trigger");
            }
        }
    }

    #endregion

    #region Public Methods

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.Equals.obj"]/*' />
    public override bool Equals(object obj)
    {
        // The as cast yields null for any other type, so comparing with a non-filter object
        // returns false rather than throwing.
        UADataChangeFilter otherAsDataChangeFilter = obj as UADataChangeFilter;
        if (otherAsDataChangeFilter == null)
        {
            return false;
        }
        return Equals(otherAsDataChangeFilter);
    }

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.Equals.other"]/*' />
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public bool Equals([CanBeNull] UADataChangeFilter other)
    {
        // This calls the overloaded ==, which tests ReferenceEquals before anything else, so it
        // cannot recurse back into Equals.
        if (other == null)
        {
            return false;
        }

        // Compare individual fields
        bool equals =
            DeadbandType == other.DeadbandType &&
            DeadbandValue == other.DeadbandValue &&
            Trigger == other.Trigger;
        return equals;
    }

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.GetHashCode"]/*' />
    public override int GetHashCode()
    {
        // XORs the hashes of the same three values that Equals compares, so equal filters always
        // produce equal hash codes.
        return DeadbandType.GetHashCode() ^ DeadbandValue.GetHashCode() ^ Trigger.GetHashCode();
    }

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.ToString"]/*' />
    [NotNull]
    public override string ToString()
    {
        // Stays null for None and for any deadband type the switch does not list, so only the
        // trigger appears in the text.
        string deadbandTypeString = null;
        switch (DeadbandType)
        {
            case UADeadbandType.None:
                break;
            case UADeadbandType.Absolute:
                // The current culture shapes the number: Absolute with 2.5 gives "Absolute(2.5)"
                // in English but "Absolute(2,5)" in cultures that use a decimal comma.
                deadbandTypeString = String.Format(CultureInfo.CurrentCulture, "{0}({1})", DeadbandType, DeadbandValue);
                break;
            case UADeadbandType.Percent:
                // Percent adds a percent sign, for example "Percent(10 %)".
                deadbandTypeString = String.Format(CultureInfo.CurrentCulture, "{0}({1} %)", DeadbandType, DeadbandValue);
                break;
        }

        // The text always starts with the trigger name. For example, trigger StatusValue with an
        // absolute deadband of 5 yields "StatusValue, Absolute(5)".
        string result = String.Format(CultureInfo.CurrentCulture, "{0}", Trigger);
        if (deadbandTypeString != null)
            result += ", " + deadbandTypeString;
        return result;
    }

    public override object Clone()
    {
        // Clone returns the result of DeepClone.
        return DeepClone();
    }

    #endregion

    #region ISerializable Implementation

    /// <include file='Doc.xml' path='doc/member[@name="UADataChangeFilter.GetObjectData"]/*' />
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
    [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        // Base data is written first, then the three values, each under the key the serialization
        // constructor reads.
        NoContract.RequiresNotNull(info, "info");
        base.GetObjectData(info, context);

        // Assumption: All properties are persistable.
        info.AddValue("DeadbandType", DeadbandType);
        info.AddValue("DeadbandValue", DeadbandValue);
        info.AddValue("Trigger", Trigger);
    }

    #endregion

    #region ComTypes._UADataChangeFilter Implementation

    /// <summary>
    /// COM clients get the same text that ToString builds.
    /// </summary>
    string _UADataChangeFilter.DisplayString => ToString();

    /// <summary>
    /// The getter and setter go different ways: the getter answers here, while the setter forwards
    /// to the base implementation.
    /// </summary>
    string _UADataChangeFilter.StandardName
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
        // The cast to _Parameters reaches the base class's explicit interface member, which cannot
        // be called through base.
        set
        {
            ((_Parameters) this).StandardName = value;
        }
    }

    /// <summary>
    /// Exposes Object.GetType through the COM interface, so callers get the runtime type.
    /// </summary>
    Type _UADataChangeFilter.GetType()
    {
        return base.GetType();
    }

    #endregion

    #region INotifyPropertyChanged Members

    // Note: Member does not need to be thread-safe.
    [field: NonSerialized]
    [Browsable(false)]
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region ReadXml and WriteXml

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        // Elements are read in a fixed sequence that must match WriteXmlElement: base content
        // first, then DeadbandType, DeadbandValue and Trigger.
        base.ReadXmlElement(reader);
        // Values go through the setters, so loading XML can raise change notifications. Each
        // reader call is given the same default its writer call uses.
        DeadbandType = reader.ReadElementContentAsEnumWithDefault<UADeadbandType>(
            "DeadbandType", XmlNs, UADeadbandType.None);
        DeadbandValue = reader.ReadElementContentAsDoubleWithDefault(
            "DeadbandValue", XmlNs, DefaultDeadbandValue);
        Trigger = reader.ReadElementContentAsEnumWithDefault<UADataChangeTrigger>(
            "Trigger", XmlNs, UADataChangeTrigger.StatusValue);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);
        // The write order mirrors ReadXmlElement, and each value is paired with the same default
        // the reader uses.
        writer.WriteElementStringAsEnumWithDefault("DeadbandType", XmlNs, DeadbandType, UADeadbandType.None);
        writer.WriteElementStringAsDoubleWithDefault("DeadbandValue", XmlNs, DeadbandValue, DefaultDeadbandValue);
        writer.WriteElementStringAsEnumWithDefault("Trigger", XmlNs, Trigger, UADataChangeTrigger.StatusValue);

    }
    #endregion

    #region Private Properties

    /// <summary>
    /// The one namespace used for every element this class reads or writes.
    /// </summary>
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
    }

    #endregion

    #region Private Methods

    [NotNull]
    private UADataChangeFilter DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<UADataChangeFilter>();
        return default(UADataChangeFilter);
    }

    private void OnPropertyChanged([NotNull] string propertyName)
    {
        // Callers pass the property name as a literal, which must match the property's actual
        // name.
        ContractUtils.RequiresNotNull(propertyName, "propertyName");
    }

    #endregion
}

#endregion UADataChangeFilter class
}
