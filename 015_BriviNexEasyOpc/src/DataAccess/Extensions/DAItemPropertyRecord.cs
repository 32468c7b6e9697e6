using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.InteropExtensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Represents a set of property IDs and their values for one OPC-DA item.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public class DAItemPropertyRecord
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public DAItemPropertyRecord()
        {
            // Sets every non-null field to an empty or zero default, so the getters never return
            // null for properties that must not be null. Numeric properties stay 0, while Value
            // and EUInfo stay null, which matches the two IDs that CanHaveNullValue allows.
            Construct();
        }

        /// <summary>
        /// Initializes a new instance from an existing instance.
        /// </summary>
        /// <param name="itemPropertyRecord">
        /// An existing instance.
        /// </param>
        public DAItemPropertyRecord([NotNull] DAItemPropertyRecord itemPropertyRecord)
        {
            // A null source is rejected before any work is done, so a half-built copy is never
            // produced.
            Always.RequiresNotNull(itemPropertyRecord, nameof(itemPropertyRecord));
            // Construct must run before the copy loop. Any ID that the loop does not reach still
            // keeps a non-null default.
            Construct();
            // Copies by walking the static ID set rather than the fields. A property that has no
            // ID in PropertyIds is not copied here.
            foreach (DAPropertyId propertyId in PropertyIds)
            {
                // Each value read with GetProperty must be accepted by the matching cast in
                // PutProperty, because otherwise the copy throws partway through. PutProperty is
                // virtual, so an override in a derived class runs before that class's own
                // constructor body.
                PutProperty(propertyId, itemPropertyRecord.GetProperty(propertyId));
            }
        }

        /// <summary>
        /// Value of the Access Rights item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAAccessRight _accessRights;

        /// <summary>
        /// Value of the Alarm Area List item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private string[] _alarmAreaList;

        /// <summary>
        /// Value of the Alarm Quick Help item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _alarmQuickHelp;

        /// <summary>
        /// Value of the Close Label item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _closeLabel;

        /// <summary>
        /// Value of the Condition Logic item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _conditionLogic;

        /// <summary>
        /// Value of the Condition Status item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _conditionStatus;

        /// <summary>
        /// Value of the Data Type item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private VarType _dataType;

        /// <summary>
        /// Value of the Description item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _description;

        /// <summary>
        /// Value of the EU Info item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        [ElementsCanBeNull]
        private string[] _euInfo;

        /// <summary>
        /// Value of the EU Units item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _euUnits;

        /// <summary>
        /// Value of the Limit Exceeded item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _limitExceeded;

        /// <summary>
        /// Value of the Open Label item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _openLabel;

        /// <summary>
        /// Value of the Primary Alarm Area item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _primaryAlarmArea;

        /// <summary>
        /// Value of the Quality item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAQuality _quality;

        /// <summary>
        /// Value of the Sound File item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _soundFile;

        /// <summary>
        /// Value of the Timestamp item property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime _timestamp;

        /// <summary>
        /// Property IDs and their names that the Easy OPC library recognizes specifically.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static DAPropertyIdSet PropertyIds
        {
            // This is the one list of IDs that is shared by copying, equality, hashing and
            // HasProperty. Every ID in this set must have a case in both switches below. If one
            // does not, GetProperty throws and copying, Equals and GetHashCode all fail.
            get { return DAPropertyIdSet.OpcFoundationSet; }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Access Rights.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public DAAccessRight AccessRights
        {
            get { return _accessRights; }
            // Each reference-typed setter rejects null. This keeps the NotNull contract that
            // Construct sets up.
            set { _accessRights = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Alarm Area List.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [ElementsNotNull]
        [NotNull]
        public string[] AlarmAreaList
        {
            get { return _alarmAreaList; }
            // The array itself and each of its elements must be non-null.
            set { _alarmAreaList = Always.PassThroughAllNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Alarm Quick Help.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string AlarmQuickHelp
        {
            get { return _alarmQuickHelp; }
            set { _alarmQuickHelp = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Close Label.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string CloseLabel
        {
            get { return _closeLabel; }
            set { _closeLabel = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Change Rate Limit.
        /// </summary>
        public double ChangeRateLimit { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Condition Logic.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ConditionLogic
        {
            get { return _conditionLogic; }
            set { _conditionLogic = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Condition Status.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ConditionStatus
        {
            get { return _conditionStatus; }
            set { _conditionStatus = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Data Type.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public VarType DataType
        {
            get { return _dataType; }
            set { _dataType = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Description.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Description
        {
            get { return _description; }
            set { _description = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Deadband.
        /// </summary>
        public double Deadband { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Deviation Limit.
        /// </summary>
        public double DeviationLimit { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property EU Info.
        /// </summary>
        [CanBeNull]
        [ElementsNotNull]
        public string[] EUInfo
        {
            get { return _euInfo; }
            // Unlike AlarmAreaList, the whole array may be null, but when it is present no element
            // may be null.
            set { _euInfo = Always.PassThroughNullOrAllNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property EU Type.
        /// </summary>
        public int EUType { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property EU Units.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string EUUnits
        {
            get { return _euUnits; }
            set { _euUnits = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property High EU.
        /// </summary>
        public double HighEU { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property High-High Limit.
        /// </summary>
        public double HighHighLimit { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property High Instrument Range.
        /// </summary>
        public double HighIR { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property High Limit.
        /// </summary>
        public double HighLimit { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Limit Exceeded.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string LimitExceeded
        {
            get { return _limitExceeded; }
            set { _limitExceeded = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Low EU.
        /// </summary>
        public double LowEU { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Low Instrument Range.
        /// </summary>
        public double LowIR { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Low Limit.
        /// </summary>
        public double LowLimit { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Low-Low Limit.
        /// </summary>
        public double LowLowLimit { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Open Label.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string OpenLabel
        {
            get { return _openLabel; }
            set { _openLabel = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Primary Alarm Area.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string PrimaryAlarmArea
        {
            get { return _primaryAlarmArea; }
            set { _primaryAlarmArea = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Quality.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public DAQuality Quality
        {
            get { return _quality; }
            set { _quality = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Scan Rate.
        /// </summary>
        public float ScanRate { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Sound File.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string SoundFile
        {
            get { return _soundFile; }
            set { _soundFile = Always.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Timestamp.
        /// </summary>
        public DateTime Timestamp
        {
            // The stored value is always UTC, so marking its Kind as Utc here does not shift the
            // time.
            get { return DateTimeUtilities.WeakSpecifyKind(_timestamp, DateTimeKind.Utc); }
            // Any incoming Kind is converted to UTC on the way in. For example, a Local time is
            // stored as the matching UTC instant.
            set { _timestamp = value.ToUniversalTimePreservingLimits(); }
        }

        /// <summary>
        /// Value of the OPC-DA public item property Time Zone.
        /// </summary>
        public int TimeZone { get; set; }

        /// <summary>
        /// Value of the OPC-DA public item property Value.
        /// </summary>
        [CanBeNull]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public object Value { get; set; }

        /// <summary>
        /// Determines whether the specified property can have null value, provided the null value is returned from the server.
        /// </summary>
        /// <param name="propertyId">
        /// Property ID.
        /// </param>
        /// <returns>
        /// True if the specified property can have null value.
        /// </returns>
        /// <remarks>
        /// Some properties may have null value defined by OPC-DA standard. Other properties must always have a non-null
        /// value. This method is able to distinguish them. For the properties that can have null value, if the value is null
        /// when getting or setting the property, it does not cause an exception.
        /// </remarks>
        public virtual bool CanHaveNullValue([NotNull] DAPropertyId propertyId)
        {
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // Only Value and EUInfo may be null. Every other property either has a value type or
            // has a setter that rejects null.
            return propertyId.InternalValue == DAPropertyIds.Value ||
                propertyId.InternalValue == DAPropertyIds.EUInfo;
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">
        /// The object to compare with this instance.
        /// </param>
        /// <returns>
        /// True if the specified object is equal to this instance. Otherwise, false.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Requires an exact runtime type match, so a base record and a derived record are
            // never equal. This keeps equality symmetric.
            if (obj is null || GetType() != obj.GetType())
            {
                return false;
            }
            // ReSharper disable once PossibleNullReferenceException
            var other = (DAItemPropertyRecord) obj;
            // Calls the protected overload, which compares property by property.
            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <remarks>
        /// This calls <see cref="ObjectUtilities.ValueHashCode"/> for each property value, therefore when the property value
        /// is an array, the hash code computation depends on the array values and not array references.
        /// </remarks>
        public override int GetHashCode()
        {
            // XOR does not depend on order, so the order of PropertyIds has no effect on the
            // result. The hash uses the same IDs and the same value-based comparison as Equals, so
            // equal records always hash alike. Two properties with identical hashes cancel each
            // other out; for example, h ^ h gives 0.
            return PropertyIds.Select(GetProperty).Aggregate(0, (current, value) =>
                current ^ ObjectUtilities.ValueHashCode(value));
        }

        /// <summary>
        /// Gets a property value given the property ID.
        /// </summary>
        /// <param name="propertyId">
        /// Property ID.
        /// </param>
        /// <returns>
        /// Property value.
        /// </returns>
        /// <remarks>
        /// When the property identified in <paramref name="propertyId"/> is
        /// known and recognized by this class, its corresponding value is returned. When the property is known
        /// but not recognized, an exception is thrown; use <see cref="TryGetProperty"/> instead.
        /// </remarks>
        [CanBeNull]
        public object GetProperty([NotNull] DAPropertyId propertyId)
        {
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // Reuses the switch in TryGetProperty so the two methods cannot disagree about which
            // IDs are supported.
            if (!TryGetProperty(propertyId, out var value))
            {
                // An unsupported ID is treated as a caller error here, whereas TryGetProperty
                // reports it by returning false.
                throw new ArgumentException($"Property ID {propertyId} is not known when getting a property from the OPC-DA item property record.", nameof(propertyId));
            }

            return value;
        }

        /// <summary>
        /// Determines whether the record has a property of the specified ID.
        /// </summary>
        /// <param name="propertyId">
        /// Property ID.
        /// </param>
        /// <returns>
        /// True if the record has a property of the specified ID.
        /// </returns>
        public bool HasProperty([NotNull] DAPropertyId propertyId)
        {
            // This checks only the static ID set. An override of TryGetProperty that supports
            // extra IDs is not reflected here.
            Always.RequiresNotNull(propertyId, nameof(propertyId));
            // Check whether list of known property IDs contains the specified property ID.
            return PropertyIds.Contains(propertyId);
        }

        /// <summary>
        /// Puts the specified property into this item property record.
        /// </summary>
        /// <param name="propertyId">
        /// Property ID.
        /// </param>
        /// <param name="value">
        /// Property value.
        /// </param>
        /// <remarks>
        /// When the property identified in <paramref name="propertyId"/> is
        /// known and recognized by this class, its corresponding member is set to the property value passed with
        /// <paramref name="value"/>. When the property is known but not recognized, an exception is thrown.
        /// </remarks>
        public virtual void PutProperty([NotNull] DAPropertyId propertyId, [CanBeNull] object value)
        {
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // Each cast below is an unboxing cast, so the boxed value must have exactly the type
            // named. For example, a boxed int passed for HighEU throws InvalidCastException
            // instead of being widened to double. A null passed for a value-typed property throws
            // NullReferenceException.
            switch (propertyId.InternalValue)
            {
                case DAPropertyIds.Value:
                    // Value is the only property stored as given, with no cast or null check.
                    Value = value;
                    break;
                case DAPropertyIds.DataType:
                    // The value may arrive as a VarType, or as a boxed short that is then converted to VarType.
                    DataType = value is VarType varType ? varType : (VarType) (short) value;
                    break;
                case DAPropertyIds.Quality:
                    // Quality may also arrive as a DAQuality, or as a boxed short.
                    Quality = value is DAQuality quality ? quality : (DAQuality) (short) value;
                    break;
                case DAPropertyIds.Timestamp:
                    Timestamp = (DateTime) value;
                    break;
                case DAPropertyIds.AccessRights:
                    // Access rights arrive as a boxed int, which is then converted to
                    // DAAccessRight.
                    AccessRights = value is DAAccessRight accessRight ? accessRight : (DAAccessRight) (int) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.ScanRate:
                    ScanRate = (float) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.EUType:
                    EUType = (int) value;
                    break;
                case DAPropertyIds.EUInfo:
                    // A null array is allowed here, but a null element is rejected by the setter.
                    EUInfo = (string[]) value;
                    break;
                case DAPropertyIds.EUUnits:
                    // A null string passes the cast and is then rejected by the property setter
                    // with ArgumentNullException.
                    EUUnits = (string) value;
                    break;
                case DAPropertyIds.Description:
                    Description = (string) value;
                    break;
                case DAPropertyIds.HighEU:
                    HighEU = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.LowEU:
                    LowEU = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.HighIR:
                    HighIR = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.LowIR:
                    LowIR = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.CloseLabel:
                    CloseLabel = (string) value;
                    break;
                case DAPropertyIds.OpenLabel:
                    OpenLabel = (string) value;
                    break;
                case DAPropertyIds.TimeZone:
                    TimeZone = (int) value;
                    break;
                case DAPropertyIds.ConditionStatus:
                    ConditionStatus = (string) value;
                    break;
                case DAPropertyIds.AlarmQuickHelp:
                    AlarmQuickHelp = (string) value;
                    break;
                case DAPropertyIds.AlarmAreaList:
                    // The setter rejects both a null array and any null element.
                    AlarmAreaList = (string[]) value;
                    break;
                case DAPropertyIds.PrimaryAlarmArea:
                    PrimaryAlarmArea = (string) value;
                    break;
                case DAPropertyIds.ConditionLogic:
                    ConditionLogic = (string) value;
                    break;
                case DAPropertyIds.LimitExceeded:
                    LimitExceeded = (string) value;
                    break;
                case DAPropertyIds.DeadbandEU:
                    // The DeadbandEU ID maps to the Deadband property.
                    Deadband = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.HighLimit:
                    HighLimit = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.LowLimit:
                    LowLimit = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.HighHighLimit:
                    HighHighLimit = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.LowLowLimit:
                    LowLowLimit = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.ChangeRateLimit:
                    ChangeRateLimit = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.DeviationLimit:
                    DeviationLimit = (double) value /* value may be typecast-converted */;
                    break;
                case DAPropertyIds.SoundFile:
                    SoundFile = (string) value;
                    break;
                default:
                    // An unrecognized ID leaves the record unchanged, because no case has assigned
                    // anything.
                    throw new ArgumentException($"Property ID {propertyId} is not known when putting a property into the OPC-DA item property record.", nameof(propertyId));
            }
        }

        /// <summary>
        /// Attempts to get a property value given the property ID.
        /// </summary>
        /// <param name="propertyId">
        /// Property ID.
        /// </param>
        /// <param name="value">
        /// When the method succeeds, it contains the property value; when it fails, it contains null.
        /// </param>
        /// <returns>
        /// True when the method succeeds, false when it fails.
        /// </returns>
        /// <remarks>
        /// When the property identified in <paramref name="propertyId"/> is
        /// known and recognized by this class, its corresponding value is returned in <paramref name="value"/> and
        /// the method succeeds (returning true). When at least one of these conditions is not met, the method fails
        /// (returns false) and <paramref name="value"/> contains null.
        /// </remarks>
        public virtual bool TryGetProperty([NotNull] DAPropertyId propertyId, [CanBeNull] out object value)
        {
            Always.RequiresNotNull(propertyId, nameof(propertyId));

            // Value-typed properties are returned boxed. The set of cases must match the cases in
            // PutProperty so that a get followed by a put works for every ID.
            switch (propertyId.InternalValue)
            {
                case DAPropertyIds.Value:
                    value = Value;
                    break;
                case DAPropertyIds.DataType:
                    value = DataType;
                    break;
                case DAPropertyIds.Quality:
                    value = Quality;
                    break;
                case DAPropertyIds.Timestamp:
                    value = Timestamp;
                    break;
                case DAPropertyIds.AccessRights:
                    value = AccessRights;
                    break;
                case DAPropertyIds.ScanRate:
                    value = ScanRate;
                    break;
                case DAPropertyIds.EUType:
                    value = EUType;
                    break;
                case DAPropertyIds.EUInfo:
                    value = EUInfo;
                    break;
                case DAPropertyIds.EUUnits:
                    value = EUUnits;
                    break;
                case DAPropertyIds.Description:
                    value = Description;
                    break;
                case DAPropertyIds.HighEU:
                    value = HighEU;
                    break;
                case DAPropertyIds.LowEU:
                    value = LowEU;
                    break;
                case DAPropertyIds.HighIR:
                    value = HighIR;
                    break;
                case DAPropertyIds.LowIR:
                    value = LowIR;
                    break;
                case DAPropertyIds.CloseLabel:
                    value = CloseLabel;
                    break;
                case DAPropertyIds.OpenLabel:
                    value = OpenLabel;
                    break;
                case DAPropertyIds.TimeZone:
                    value = TimeZone;
                    break;
                case DAPropertyIds.ConditionStatus:
                    value = ConditionStatus;
                    break;
                case DAPropertyIds.AlarmQuickHelp:
                    value = AlarmQuickHelp;
                    break;
                case DAPropertyIds.AlarmAreaList:
                    value = AlarmAreaList;
                    break;
                case DAPropertyIds.PrimaryAlarmArea:
                    value = PrimaryAlarmArea;
                    break;
                case DAPropertyIds.ConditionLogic:
                    value = ConditionLogic;
                    break;
                case DAPropertyIds.LimitExceeded:
                    value = LimitExceeded;
                    break;
                case DAPropertyIds.DeadbandEU:
                    // The DeadbandEU ID reads the Deadband property, which mirrors the mapping in
                    // PutProperty.
                    value = Deadband;
                    break;
                case DAPropertyIds.HighLimit:
                    value = HighLimit;
                    break;
                case DAPropertyIds.LowLimit:
                    value = LowLimit;
                    break;
                case DAPropertyIds.HighHighLimit:
                    value = HighHighLimit;
                    break;
                case DAPropertyIds.LowLowLimit:
                    value = LowLowLimit;
                    break;
                case DAPropertyIds.ChangeRateLimit:
                    value = ChangeRateLimit;
                    break;
                case DAPropertyIds.DeviationLimit:
                    value = DeviationLimit;
                    break;
                case DAPropertyIds.SoundFile:
                    value = SoundFile;
                    break;
                default:
                    // The out parameter must be assigned even on failure, so it is set to null.
                    value = null;
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">
        /// Another object to compare to.
        /// </param>
        /// <returns>
        /// True if other and this instance are the same type and represent the same value; otherwise, false.
        /// </returns>
        protected bool Equals([NotNull] DAItemPropertyRecord other)
        {
            // Callers pass a record whose exact type has already been checked, as Equals(object)
            // does.
            Always.RequiresNotNull(other, nameof(other));
            // Compare properties.
            foreach (DAPropertyId propertyId in PropertyIds)
            {
                // Goes through GetProperty so that an override of TryGetProperty in a derived
                // class takes part in the comparison.
                object thisValue = GetProperty(propertyId);
                object otherValue = other.GetProperty(propertyId);
                // The comparison is by value, so two arrays with the same elements count as equal
                // even when they are different instances.
                if (!ObjectUtilities.ValueEquals(thisValue, otherValue))
                    return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, propertyId.GetName());
            }

            return true;
        }

        /// <summary>
        /// Initializes the object properties.
        /// </summary>
        private void Construct()
        {
            // Every reference-typed property is assigned through its setter, so each default also
            // passes the setter's null check.
            AccessRights = (DAAccessRight) DAAccessRights.None;
            // An empty array keeps the NotNull and ElementsNotNull contracts without holding any
            // elements.
            AlarmAreaList = Array.Empty<string>();
            AlarmQuickHelp = string.Empty;
            CloseLabel = string.Empty;
            ConditionLogic = string.Empty;
            ConditionStatus = string.Empty;
            DataType = (VarType) VarTypes.Empty;
            Description = string.Empty;
            EUUnits = string.Empty;
            LimitExceeded = string.Empty;
            OpenLabel = string.Empty;
            PrimaryAlarmArea = string.Empty;
            // Quality starts at 0, cast directly to DAQuality.
            Quality = (DAQuality) 0;
            SoundFile = string.Empty;
        }

        /// <summary>
        /// Defines invariants for this type.
        /// </summary>
        [UsedImplicitly]
        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Operator overload equals
        /// </summary>
        public static bool operator ==([CanBeNull] DAItemPropertyRecord itemPropertyRecord1, [CanBeNull] DAItemPropertyRecord itemPropertyRecord2)
        {
            // Covers both the same instance and the case where both sides are null.
            if (ReferenceEquals(itemPropertyRecord1, itemPropertyRecord2))
            {
                return true;
            }
            // Exactly one side is null at this point, because the case where both are null
            // returned above.
            if (itemPropertyRecord1 is null || itemPropertyRecord2 is null)
            {
                return false;
            }
            // The cast selects Equals(object), so the exact-type check also applies to the
            // operator.
            return itemPropertyRecord1.Equals((object) itemPropertyRecord2);
        }

        /// <summary>
        /// Operator overload not-equals
        /// </summary>
        public static bool operator !=([CanBeNull] DAItemPropertyRecord conditionElement1, [CanBeNull] DAItemPropertyRecord conditionElement2)
        {
            // Defined through the equality operator, so the null handling and type rules stay the
            // same for both operators.
            return !(conditionElement1 == conditionElement2);
        }
    }
}
