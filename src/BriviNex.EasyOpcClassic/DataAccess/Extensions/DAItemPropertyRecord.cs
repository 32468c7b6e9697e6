using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.EasyOpc.DataAccess.Extensions;

/// <summary>
/// Represents a record of all OPC-DA item properties available at a specific moment in time.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DAItemPropertyRecord : Object2
{
    #region Private Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DAAccessRight _accessRights;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private VarType _dataType;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private DAQuality _quality;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    private string[] _alarmAreaList;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _alarmQuickHelp;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _closeLabel;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _conditionLogic;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _conditionStatus;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _description;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    [ItemCanBeNull]
    private string[] _euInfo;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _euUnits;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _limitExceeded;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _openLabel;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _primaryAlarmArea;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _soundFile;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private DateTime _timestamp;
    #endregion

    #region Public Static Properties
    /// <summary>
    /// Gets the set of property identifiers held by the record.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ItemNotNull]
    public static DAPropertyIdSet PropertyIds
    {
        // A single shared set drives copying, equality and hashing; adding an identifier here
        // without matching cases in GetProperty and PutProperty would make the copy constructor
        // and Equals throw.
        get
        {
            // OPC Foundation specification only requires standard OPC-DA item properties.
            return DAPropertyIdSet.OpcFoundationSet;
        }
    }
    #endregion

    #region Public Properties
    /// <summary>
    /// (Optional) Gets or sets the access rights for the OPC item.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public DAAccessRight AccessRights
    {
        get => _accessRights;
        // Null throws here instead of being stored, which keeps the non-null promise that
        // CanHaveNullValue makes for this property.
        set => _accessRights = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the list of alarm areas to which the item belongs.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [ItemNotNull]
    public string[] AlarmAreaList
    {
        get => _alarmAreaList;
        // The array and each of its elements must be non-null; an empty array is accepted and is
        // the default.
        set => _alarmAreaList = Always.PassThroughAllNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the alarm quick help topic.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string AlarmQuickHelp
    {
        get => _alarmQuickHelp;
        set => _alarmQuickHelp = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the close label.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string CloseLabel
    {
        get => _closeLabel;
        set => _closeLabel = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the permissible value of the rate of change of the item value
    /// that will be considered significant.
    /// </summary>
    public double ChangeRateLimit { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the condition logic.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string ConditionLogic
    {
        get => _conditionLogic;
        set => _conditionLogic = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the current condition status.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string ConditionStatus
    {
        get => _conditionStatus;
        set => _conditionStatus = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the data type of the OPC item.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public VarType DataType
    {
        get => _dataType;
        set => _dataType = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the value of an analog item at which the item
    /// is considered to be significantly different from its last significant value.
    /// </summary>
    public double Deadband { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the description.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string Description
    {
        get => _description;
        set => _description = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the deviation limit.
    /// </summary>
    public double DeviationLimit { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the engineering unit information for the OPC item.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    public string[] EUInfo
    {
        get => _euInfo;
        // Null is accepted for the whole array, but a non-null array must have no null elements.
        set => _euInfo = Always.PassThroughNullOrAllNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the engineering unit type for the OPC item.
    /// </summary>
    public int EUType { get; set; }

    /// <summary>
    /// (Optional) Gets or sets engineering units text.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string EUUnits
    {
        get => _euUnits;
        set => _euUnits = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the high engineering units.
    /// </summary>
    public double HighEU { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the <em>High High</em> limit.
    /// </summary>
    public double HighHighLimit { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the high operating range.
    /// </summary>
    public double HighIR { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the <em>High</em> limit.
    /// </summary>
    public double HighLimit { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the limit exceeded extension.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string LimitExceeded
    {
        get => _limitExceeded;
        set => _limitExceeded = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the low engineering units.
    /// </summary>
    public double LowEU { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the low operating range.
    /// </summary>
    public double LowIR { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the <em>Low</em> limit.
    /// </summary>
    public double LowLimit { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the <em>Low Low</em> limit.
    /// </summary>
    public double LowLowLimit { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the open label.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string OpenLabel
    {
        get => _openLabel;
        set => _openLabel = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the primary alarm area of the item.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string PrimaryAlarmArea
    {
        get => _primaryAlarmArea;
        set => _primaryAlarmArea = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the quality of the OPC item.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public DAQuality Quality
    {
        get => _quality;
        set => _quality = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the scan rate.
    /// </summary>
    public float ScanRate { get; set; }

    /// <summary>
    /// (Optional) Sound file associated with callbacks in high or low alarm states.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string SoundFile
    {
        get => _soundFile;
        set => _soundFile = Always.PassThroughNonNull(value);
    }

    /// <summary>
    /// (Optional) Gets or sets the timestamp of the last update of the item.
    /// </summary>
    public DateTime Timestamp
    {
        // Fix back the timestamp from UTC if it needs to
        get => DateTimeUtilities.WeakSpecifyKind(_timestamp, DateTimeKind.Utc);
        // Fix the timestamp to UTC if it needs to, and preserve the min. and max. limits.
        set => _timestamp = value.ToUniversalTimePreservingLimits();
    }

    /// <summary>
    /// (Optional) Gets or sets the time zone.
    /// </summary>
    public int TimeZone { get; set; }

    /// <summary>
    /// (Optional) Gets or sets the item value.
    /// </summary>
    [CanBeNull]
// ReSharper disable once TypeConverterIsMissing -- It's not missing, actually
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public object Value { get; set; }
    #endregion

    #region Construction
    /// <summary>
    /// Constructor.
    /// </summary>
    public DAItemPropertyRecord()
    {
        Construct();
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="itemPropertyRecord">Another record, whose content shall be copied to this one.</param>
    public DAItemPropertyRecord([NotNull] DAItemPropertyRecord itemPropertyRecord)
    {
        Always.RequiresNotNull(itemPropertyRecord);

        // Every non-null field is reset to its default before copying, so the record is in a valid
        // state even if a later PutProperty call throws part-way through.
        Construct();
        foreach (var propertyId in PropertyIds)
        {
            // Each value is copied through the boxed get/put path, so reference-typed values such
            // as the alarm area list, EU info array and Value are shared with the source record
            // rather than cloned.
            PutProperty(propertyId, itemPropertyRecord.GetProperty(propertyId));
        }
    }
    #endregion

    #region Operators
    /// <summary>
    /// Operator <c>==</c>.
    /// </summary>
    /// <param name="itemPropertyRecord1">Left side.</param>
    /// <param name="itemPropertyRecord2">Right side./</param>
    /// <returns>True if equal; false otherwise.</returns>
    public static bool operator ==
        ([CanBeNull] DAItemPropertyRecord itemPropertyRecord1, [CanBeNull] DAItemPropertyRecord itemPropertyRecord2)
    {
        // This check also covers both sides being null.
        if (ReferenceEquals(itemPropertyRecord1, itemPropertyRecord2))
        {
            return true;
        }

        if (itemPropertyRecord1 is null || itemPropertyRecord2 is null)
        {
            return false;
        }
        // The cast to object routes the call through the virtual type-checking Equals, so derived
        // overrides are respected.
        return itemPropertyRecord1.Equals((object)itemPropertyRecord2);
    }

    /// <summary>
    /// Operator <c>!=</c>.
    /// </summary>
    /// <param name="conditionElement1">Left side.</param>
    /// <param name="conditionElement2">Right side./</param>
    /// <returns>True if not equal; false otherwise.</returns>
    public static bool operator !=
        ([CanBeNull] DAItemPropertyRecord conditionElement1, [CanBeNull] DAItemPropertyRecord conditionElement2)
    {
        // Defined through == so that the two operators never disagree.
        return !(conditionElement1 == conditionElement2);
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Determines whether the record can hold a <b>null</b> value for a specified property.
    /// </summary>
    /// <param name="propertyId">Property identifying the property.</param>
    /// <returns>
    /// <c>True</c> if the record may have a <b>null</b> value in this property;
    /// <c>false</c> if the record may not have a <b>null</b> value in this property;
    /// it is guaranteed that the record has no <b>null</b> value in such properties.
    /// </returns>
    public virtual bool CanHaveNullValue([NotNull] DAPropertyId propertyId)
    {
        Always.RequiresNotNull(propertyId);

        // This mirrors the setters: every other reference-typed property rejects null, and the
        // numeric and timestamp properties are value types.
        return propertyId.InternalValue == DAPropertyIds.Value || propertyId.InternalValue == DAPropertyIds.EUInfo;
    }

    /// <summary>
    /// Determines whether the specified Object2 is equal to the current Object2.
    /// </summary>
    /// <param name="obj">The object to evaluate.</param>
    /// <returns>True, if the equality is positive; otherwise false.</returns>
    public override bool Equals([CanBeNull] object obj)
    {
        // The exact runtime type must match, so a derived record never equals a base record even
        // when every standard property agrees; this keeps the comparison symmetric.
        if (obj is null || GetType() != obj.GetType())
        {
            return false;
        }

        var other = (DAItemPropertyRecord)obj;
        // With a DAItemPropertyRecord argument this resolves to the protected overload, which
        // compares property by property, not back to this method.
        return Equals(other);
    }

    /// <summary>
    /// Returns a hash code for the current object.
    /// </summary>
    /// <returns>A hash code for the current object.</returns>
    public override int GetHashCode()
    {
        // XOR over value hash codes does not depend on the order of PropertyIds, and it stays
        // consistent with Equals because both use the same value-based helpers over the same
        // property set. Two equal properties cancel each other out, so collisions are more likely
        // than with a positional combine.
        var accumulator = PropertyIds.Select(GetProperty).Aggregate(0,
            (current, value) => current ^ ObjectUtilities.ValueHashCode(value));
        return accumulator;
    }

    /// <summary>
    /// Retrieves a property from record by its property identifier.
    /// </summary>
    /// <param name="propertyId">Property identifying the property to retrieve.</param>
    /// <returns>Property value.</returns>
    [CanBeNull]
    public object? GetProperty([NotNull] DAPropertyId propertyId)
    {
        Always.RequiresNotNull(propertyId);

        if (!TryGetProperty(propertyId, out var value))
        {
            // GetProperty throws where TryGetProperty would return false; the copy constructor and
            // the equality check rely on it for every identifier in PropertyIds.
            throw new ArgumentException($"Property ID {propertyId} is not known when getting a property from the OPC-DA item property record.", nameof(propertyId))
                .SetErrorId("BriviNex.{A29BD2D0}");
        }

        return value;
    }

    /// <summary>
    /// Determines whether a property with specified property identifier is available within the record.
    /// </summary>
    /// <param name="propertyId">Poroperty identified by its identifier.</param>
    /// <returns>True, when the property is available; false otherwise.</returns>
    public bool HasProperty([NotNull] DAPropertyId propertyId)
    {
        Always.RequiresNotNull(propertyId);

        // OPC Foundation specification only requires standard OPC-DA item properties.
        return PropertyIds.Contains(propertyId);
    }

    /// <summary>
    /// Puts a property into the record by its property identifier.
    /// </summary>
    /// <param name="propertyId">Property identifying the property to put.</param>
    /// <param name="value">Property value.</param>
    public virtual void PutProperty([NotNull] DAPropertyId propertyId, [CanBeNull] object? value)
    {
        Always.RequiresNotNull(propertyId);

        // OPC-DA
        switch (propertyId.InternalValue)
        {
            case DAPropertyIds.AccessRights:
                // Access rights arrive as a DAAccessRight or boxed as an int, and the data type and
                // quality as a VarType or DAQuality or boxed as a short. Because unboxing needs the
                // exact type, a value boxed as any other integer type, such as a long, throws
                // InvalidCastException instead of being converted.
                AccessRights = value is DAAccessRight accessRight ? accessRight : (DAAccessRight)(int)value!;
                break;

            case DAPropertyIds.AlarmAreaList:
                // ReSharper disable once RedundantCast
                AlarmAreaList = (string[])value!;
                break;

            case DAPropertyIds.AlarmQuickHelp:
                // ReSharper disable once RedundantCast
                AlarmQuickHelp = (string)value!;
                break;

            case DAPropertyIds.ChangeRateLimit:
                // Numeric properties must be boxed as exactly double, float or int; a null value
                // throws NullReferenceException here even though the null-forgiving operator
                // silences the compiler.
                ChangeRateLimit = (double)value!;
                break;

            case DAPropertyIds.CloseLabel:
                // ReSharper disable once RedundantCast
                CloseLabel = (string)value!;
                break;

            case DAPropertyIds.ConditionLogic:
                ConditionLogic = (string)value!;
                break;

            case DAPropertyIds.ConditionStatus:
                // ReSharper disable once RedundantCast
                ConditionStatus = (string)value!;
                break;

            case DAPropertyIds.DataType:
                DataType = value is VarType varType ? varType : (VarType)(short)value!;
                break;

            case DAPropertyIds.Deadband:
                Deadband = (double)value!;
                break;

            case DAPropertyIds.Description:
                Description = (string)value!;
                break;

            case DAPropertyIds.DeviationLimit:
                DeviationLimit = (double)value!;
                break;

            case DAPropertyIds.EUInfo:
                // EU info is the only array allowed to be null; the setter still rejects a
                // non-null array with a null element.
                EUInfo = (string[])value!;
                break;

            case DAPropertyIds.EUType:
                EUType = (int)value!;
                break;

            case DAPropertyIds.EUUnits:
                EUUnits = (string)value!;
                break;

            case DAPropertyIds.HighEU:
                HighEU = (double)value!;
                break;

            case DAPropertyIds.HighHighLimit:
                HighHighLimit = (double)value!;
                break;

            case DAPropertyIds.HighIR:
                HighIR = (double)value!;
                break;

            case DAPropertyIds.HighLimit:
                HighLimit = (double)value!;
                break;

            case DAPropertyIds.LimitExceeded:
                // ReSharper disable once RedundantCast
                LimitExceeded = (string)value!;
                break;

            case DAPropertyIds.LowEU:
                LowEU = (double)value!;
                break;

            case DAPropertyIds.LowIR:
                LowIR = (double)value!;
                break;

            case DAPropertyIds.LowLimit:
                LowLimit = (double)value!;
                break;

            case DAPropertyIds.LowLowLimit:
                LowLowLimit = (double)value!;
                break;

            case DAPropertyIds.OpenLabel:
                OpenLabel = (string)value!;
                break;

            case DAPropertyIds.PrimaryAlarmArea:
                PrimaryAlarmArea = (string)value!;
                break;

            case DAPropertyIds.Quality:
                Quality = value is DAQuality quality ? quality : (DAQuality)(short)value!;
                break;

            case DAPropertyIds.ScanRate:
                ScanRate = (float)value!;
                break;

            case DAPropertyIds.SoundFile:
                SoundFile = (string)value!;
                break;

            case DAPropertyIds.TimeZone:
                TimeZone = (int)value!;
                break;

            case DAPropertyIds.Timestamp:
                Timestamp = (DateTime)value!;
                break;

            case DAPropertyIds.Value:
                // Value is stored as given, including null, with no type check; it is one of only
                // two properties that CanHaveNullValue reports as nullable.
                Value = value;
                break;

            default:
                // An unknown identifier throws here, while TryGetProperty returns false for the
                // same identifier, so callers should check HasProperty before putting.
                throw new ArgumentException($"Property ID {propertyId} is not known when putting a property into the OPC-DA item property record.", nameof(propertyId))
                    .SetErrorId("BriviNex.{58ED7262}");
        }
    }

    /// <summary>
    /// Tries to retrieve a property from record by its property identifier.
    /// </summary>
    /// <param name="propertyId">Property identifying the property to retrieve.</param>
    /// <param name="value">Property value.</param>
    /// <returns>True, when the property is available; false otherwise.</returns>
    public virtual bool TryGetProperty([NotNull] DAPropertyId propertyId, [CanBeNull] out object? value)
    {
        Always.RequiresNotNull(propertyId);

        // OPC-DA
        switch (propertyId.InternalValue)
        {
            case DAPropertyIds.AccessRights:
                // Value-typed properties are boxed, so editing the returned object does not change
                // the record.
                value = AccessRights;
                break;

            case DAPropertyIds.AlarmAreaList:
                value = AlarmAreaList;
                break;

            case DAPropertyIds.AlarmQuickHelp:
                value = AlarmQuickHelp;
                break;

            case DAPropertyIds.ChangeRateLimit:
                value = ChangeRateLimit;
                break;

            case DAPropertyIds.CloseLabel:
                value = CloseLabel;
                break;

            case DAPropertyIds.ConditionLogic:
                value = ConditionLogic;
                break;

            case DAPropertyIds.ConditionStatus:
                value = ConditionStatus;
                break;

            case DAPropertyIds.DataType:
                value = DataType;
                break;

            case DAPropertyIds.Deadband:
                value = Deadband;
                break;

            case DAPropertyIds.Description:
                value = Description;
                break;

            case DAPropertyIds.DeviationLimit:
                value = DeviationLimit;
                break;

            case DAPropertyIds.EUInfo:
                value = EUInfo;
                break;

            case DAPropertyIds.EUType:
                value = EUType;
                break;

            case DAPropertyIds.EUUnits:
                value = EUUnits;
                break;

            case DAPropertyIds.HighEU:
                value = HighEU;
                break;

            case DAPropertyIds.HighHighLimit:
                value = HighHighLimit;
                break;

            case DAPropertyIds.HighIR:
                value = HighIR;
                break;

            case DAPropertyIds.HighLimit:
                value = HighLimit;
                break;

            case DAPropertyIds.LimitExceeded:
                value = LimitExceeded;
                break;

            case DAPropertyIds.LowEU:
                value = LowEU;
                break;

            case DAPropertyIds.LowIR:
                value = LowIR;
                break;

            case DAPropertyIds.LowLimit:
                value = LowLimit;
                break;

            case DAPropertyIds.LowLowLimit:
                value = LowLowLimit;
                break;

            case DAPropertyIds.OpenLabel:
                value = OpenLabel;
                break;

            case DAPropertyIds.PrimaryAlarmArea:
                value = PrimaryAlarmArea;
                break;

            case DAPropertyIds.Quality:
                value = Quality;
                break;

            case DAPropertyIds.ScanRate:
                value = ScanRate;
                break;

            case DAPropertyIds.SoundFile:
                value = SoundFile;
                break;

            case DAPropertyIds.TimeZone:
                value = TimeZone;
                break;

            case DAPropertyIds.Timestamp:
                value = Timestamp;
                break;

            case DAPropertyIds.Value:
                value = Value;
                break;

            default:
                // The out value is set to null only for unknown identifiers; a known property may
                // still yield null, which happens for Value and EUInfo.
                value = null;
                return false;
        }

        return true;
    }
    #endregion

    #region Protected Methods
    /// <summary>
    /// Implements equality of two items of this type.
    /// </summary>
    /// <param name="other">The other item of the same type.</param>
    /// <returns>True, if the equality is positive; otherwise false.</returns>
    protected bool Equals([NotNull] DAItemPropertyRecord other)
    {
        Always.RequiresNotNull(other);

        // Only the identifiers in PropertyIds are compared, so a property that a derived class
        // adds outside this set does not affect equality unless the derived class overrides the
        // comparison.
        foreach (var propertyId in PropertyIds)
        {
            var thisValue = GetProperty(propertyId);
            var otherValue = other.GetProperty(propertyId);
            if (!ObjectUtilities.ValueEquals(thisValue, otherValue))
            {
                // The first mismatching property ends the comparison, and its name is recorded for
                // diagnostics.
                return false.AnnotateWithMemberName(EqualsAnnotationList, propertyId.GetName());
            }
        }

        return true;
    }
    #endregion

    #region Private Methods
    private void Construct()
    {
        // Construct sets only the reference-typed properties, since their setters reject null;
        // numeric fields, the timestamp and Value keep their CLR defaults of zero,
        // DateTime.MinValue and null.
        AccessRights = (DAAccessRight)DAAccessRights.None;
        AlarmAreaList = Array.Empty<string>();
        AlarmQuickHelp = string.Empty;
        CloseLabel = string.Empty;
        ConditionLogic = string.Empty;
        ConditionStatus = string.Empty;
        DataType = (VarType)VarTypes.Empty;
        Description = string.Empty;
        EUUnits = string.Empty;
        LimitExceeded = string.Empty;
        OpenLabel = string.Empty;
        PrimaryAlarmArea = string.Empty;
        Quality = (DAQuality)0;
        SoundFile = string.Empty;
    }
    #endregion

    #region Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion
}
