/*
 * Declares the COM-visible, IUnknown-based interface to the tuning settings of an OPC-DA client
 * that subscribes automatically. The settings cover the update-rate bounds and hysteresis, when to
 * abandon a subscription, the value-age range that qualifies a read, and the windows and minimum
 * counts of two aggregates. Each setting is a readable and writable property. Only StandardName
 * names the combination of settings as a whole. Because COM binds by vtable order under the fixed
 * Guid, new settings cannot be inserted between existing ones or reordered without breaking
 * existing COM clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Optimization.ComTypes
{
#region Interface _DAAutoSubscribingParameters

/// <summary>
/// Contains parameters for OPC-DA auto-subscribing client.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains parameters for OPC-DA auto-subscribing client.")]
[Guid("77FF5051-2D61-4944-8E8C-165C9251E930")]
[InterfaceKind(ComInterfaceKind.PublicInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _DAAutoSubscribingParameters
{
    /// <summary>
    /// Object's members are listed so COM clients can compare, hash and describe a parameter set
    /// through this interface.
    /// </summary>
    [CanBeNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [CanBeNull]
    [Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    Type GetType();

    /// <summary>
    /// DispId(0) marks DisplayString as the default member in COM type information. The attribute
    /// names Object.ToString as its source.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [Description("The display string for the current object.")]
        get;
    }

    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// The getter is NotNull but the setter is CanBeNull, so null may be assigned while reads never
    /// return null. Per the description, a set of values with no standard name reads back as empty.
    /// </summary>
    [NotNull]
    string StandardName
    {
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        [CanBeNull]
        set;
    }

    /// <summary>
    /// AbandonIntervalMinimum is in milliseconds. AbandonRateMultiplier below is a plain factor
    /// with a floor of 1.0, so 1.5 is valid and 0.5 is not.
    /// </summary>
    int AbandonIntervalMinimum
    {
        [Description("Abandon interval minimum. Number of milliseconds.")]
        get;
        set;
    }

    float AbandonRateMultiplier
    {
        [Description("Abandon rate multiplier. Must be greater than or equal to 1.0.")]
        get;
        set;
    }

    /// <summary>
    /// AutoAdjustmentPeriod is in milliseconds.
    /// </summary>
    int AutoAdjustmentPeriod
    {
        [Description("Auto adjustment period. Number of milliseconds.")]
        get;
        set;
    }

    /// <summary>
    /// These update rates are periods in milliseconds, so the fastest rate is the smaller number.
    /// For example, 100 ms is faster than 10000 ms.
    /// </summary>
    int FastestAutomaticUpdateRate
    {
        [Description("Fastest automatic update rate. Number of milliseconds.")]
        get;
        set;
    }

    /// <summary>
    /// MaximumEffectiveValueAge and MinimumEffectiveValueAge are the two ends of a range of value
    /// ages in read requests, and only reads inside that range count for auto-subscribing. The
    /// descriptions give no unit for them.
    /// </summary>
    int MaximumEffectiveValueAge
    {
        [Description("The maximum effective value age in the Read request for it to be considered in auto-subscribing.")]
        get;
        set;
    }

    int MinimumEffectiveValueAge
    {
        [Description("The minimum effective value age in the Read request for it to be considered in auto-subscribing.")]
        get;
        set;
    }

    /// <summary>
    /// The read-interval aggregate is set by a minimum count of values and a window size. The
    /// value-age aggregate further down has the same two settings.
    /// </summary>
    int ReadIntervalAggregateMinimumValues
    {
        [Description("The minimum count of data values in the read interval aggregate.")]
        get;
        set;
    }

    int ReadIntervalAggregateWindowSize
    {
        [Description("The size of the window use by the read interval aggregate.")]
        get;
        set;
    }

    /// <summary>
    /// RequestedUpdateRateFactor is a float multiplier that the descriptions give no unit for,
    /// unlike the millisecond settings around it.
    /// </summary>
    float RequestedUpdateRateFactor
    {
        [Description("The factor used to calculate the requested update rate from the value age aggregate.")]
        get;
        set;
    }

    int SlowestAutomaticUpdateRate
    {
        [Description("Slowest automatic update rate. Number of milliseconds.")]
        get;
        set;
    }

    /// <summary>
    /// The hysteresis values are percentages rather than fractions, so ten percent is written as
    /// 10.0, not 0.1. The valid range is 0.0 to 100.0.
    /// </summary>
    float UpdateRateNegativeHysteresis
    {
        [Description("Hysteresis for negative update rate changes. In percent, between 0.0 and 100.0.")]
        get;
        set;
    }

    float UpdateRatePositiveHysteresis
    {
        [Description("Hysteresis for positive update rate changes. In percent, between 0.0 and 100.0.")]
        get;
        set;
    }

    /// <summary>
    /// ValueAgeAggregateMinimumValues and ValueAgeAggregateWindowSize are the value-age
    /// counterparts of the read-interval pair above.
    /// </summary>
    int ValueAgeAggregateMinimumValues
    {
        [Description("The minimum count of data values in the value age aggregate.")]
        get;
        set;
    }

    int ValueAgeAggregateWindowSize
    {
        [Description("The size of the window use by the value age aggregate.")]
        get;
        set;
    }
}

#endregion

};
