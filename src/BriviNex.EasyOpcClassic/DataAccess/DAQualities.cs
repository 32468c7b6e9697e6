/*
 * Names complete OPC quality byte values, each combining a quality choice with a substatus. Every
 * member is a multiple of 4, so its two lowest bits are zero. The top two bits hold the
 * DAQualityChoice value and the four bits between them hold the substatus. For example,
 * LocalOverride 0xd8 is binary 11011000: top bits 11 give 3 (Good) and middle bits 0110 give
 * substatus 6. Each member equals the DAStatusChoice member of the same name times 4. The enum is
 * not a flags type, so a byte with nonzero low bits, such as 0x51, casts to a value that no member
 * names.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.DataAccess
{
#pragma warning disable CS1591

/// <summary>
/// Contains pre-defined constants of DAQuality internal values.
/// </summary>
[ComVisible(true)]
[CLSCompliant(true)]
[Description("Contains pre-defined constants of DAQuality internal values.")]
[Designable]
[DisplayName2("OPC-DA Qualities")]
[Guid("3F2386B1-D140-455F-918A-50B25D0F98CF")]
[SuppressMessage("Microsoft.Maintainability", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "'DAQualities' is the OPC specification name.")]
public enum DAQualities
{
    /// <summary>
    /// All bits are zero, giving quality choice 0 (Bad) and substatus 0. This is also the enum's
    /// default, so an unset DAQualities field reads as this member.
    /// </summary>
    [Description("Non-specific. Substatus for BAD Quality: The value is bad but no specific reason is known.")]
    BadNonspecific = 0x00,
    /// <summary>
    /// 0x40 is binary 01000000: quality choice 1 (Uncertain), substatus 0.
    /// </summary>
    [Description("Non-specific. Substatus for UNCERTAIN Quality: There is no specific reason why the value is uncertain.")]
    UncertainNonspecific = 0x40,
    /// <summary>
    /// 0xc0 is binary 11000000: quality choice 3 (Good), substatus 0.
    /// </summary>
    [Description("Non-specific. Substatus for GOOD Quality: The value is good. There are no special conditions.")]
    GoodNonspecific = 0xc0,
    /// <summary>
    /// 0x04 &gt;&gt; 2 = 1, so this is Bad substatus 1. The same substatus under Uncertain is 0x44,
    /// LastUsable.
    /// </summary>
    [Description("Configuration Error. Substatus for BAD Quality: There is some server specific problem with the configuration. For example the item in question has been deleted from the configuration.")]
    ConfigError = 0x04,
    /// <summary>
    /// Bad substatus 2 (0x08 = 2 × 4).
    /// </summary>
    [Description("Not Connected. Substatus for BAD Quality: The input is required to be logically connected to something but is not. This quality may reflect that no value is available at this time, for reasons like the value may have not been provided by the data source.")]
    NotConnected = 0x08,
    /// <summary>
    /// Bad substatus 3 (0x0c = 3 × 4).
    /// </summary>
    [Description("Device Failure. Substatus for BAD Quality: A device failure has been detected.")]
    DeviceFailure = 0x0c,
    /// <summary>
    /// Bad substatus 4. Under Uncertain, substatus 4 is SensorCal, 0x50.
    /// </summary>
    [Description("Sensor Failure. Substatus for BAD Quality: A sensor failure had been detected (the ’Limits’ field can provide additional diagnostic information in some situations).")]
    SensorFailure = 0x10,
    /// <summary>
    /// 0x14 &gt;&gt; 2 = 5, the Bad substatus 5 that the LastUsable description refers to.
    /// </summary>
    [Description("Last Known Value. Substatus for BAD Quality: Communications have failed. However, the last known value is available. Remark: The ‘age’ of the value may be determined from the TIMESTAMP in the OPCITEMSTATE.")]
    LastKnown = 0x14,
    /// <summary>
    /// Bad substatus 6. 0x18 differs from Subnormal 0x58 and LocalOverride 0xd8 only in the two top
    /// bits.
    /// </summary>
    [Description("Comm Failure. Substatus for BAD Quality: Communications have failed. There is no last known value is available.")]
    CommFailure = 0x18,
    /// <summary>
    /// 0x1c &gt;&gt; 2 = 7, Bad substatus 7.
    /// </summary>
    [Description("Out of Service. Substatus for BAD Quality: The block is off scan or otherwise locked. This quality is also used when the active state of the item or the group containing the item is InActive.")]
    OutOfService = 0x1c,
    /// <summary>
    /// 0x20 &gt;&gt; 2 = 8, the largest Bad substatus named here. Any byte from 0x00 to 0x3f has
    /// quality choice Bad.
    /// </summary>
    [Description("Waiting for Initial Data. Substatus for BAD Quality: After Items are added to a group, it may take some time for the server to actually obtain values for these items. In such cases the client might perform a read (from cache), or establish a ConnectionPoint based subscription and/or execute a Refresh on such a subscription before the values are available. This substatus is only available from OPC DA 3.0 or newer servers.")]
    WaitingForInitialData = 0x20,
    /// <summary>
    /// 0x44 is binary 01000100: top bits 01 (Uncertain), middle bits 0001, substatus 1.
    /// </summary>
    [Description("Last Usable Value. Substatus for UNCERTAIN Quality: Whatever was writing this value has stopped doing so. The returned value should be regarded as ‘stale’. Remark: This differs from a BAD value with Substatus 5 (Last Known Value). That status is associated specifically with a detectable communications error on a ‘fetched’ value. This error is associated with the failure of some external source to ‘put’ something into the value within an acceptable period of time. Remark: The ‘age’ of the value can be determined from the TIMESTAMP in OPCITEMSTATE.")]
    LastUsable = 0x44,
    /// <summary>
    /// 0x50 is binary 01010000: Uncertain, substatus 4.
    /// </summary>
    [Description("Sensor Not Accurate. Substatus for UNCERTAIN Quality: Either the value has ‘pegged’ at one of the sensor limits (in which case the limit field should be set to 1 or 2) or the sensor is otherwise known to be out of calibration via some form of internal diagnostics (in which case the limit field should be 0).")]
    SensorCal = 0x50,
    /// <summary>
    /// 0x54 is Uncertain, substatus 5; 0x54 &gt;&gt; 2 = 0x15, the matching DAStatusChoice value.
    /// </summary>
    [Description("Engineering Units Exceeded. Substatus for UNCERTAIN Quality: The returned value is outside the limits defined for this parameter. Remark: In this case (per the Fieldbus Specification) the ‘Limits’ field indicates which limit has been exceeded but does NOT necessarily imply that the value cannot move farther out of range.")]
    EguExceeded = 0x54,
    /// <summary>
    /// 0x58 is Uncertain, substatus 6.
    /// </summary>
    [Description("Sub-Normal. Substatus for UNCERTAIN Quality: The value is derived from multiple sources and has less than the required number of Good sources.")]
    Subnormal = 0x58,
    /// <summary>
    /// 0xd8 is Good, substatus 6, the only Good substatus other than 0 named here.
    /// </summary>
    [Description("Local Override. Substatus for GOOD Quality: The value has been Overridden. Typically this is means the input has been disconnected and a manually entered value has been ‘forced’.")]
    LocalOverride = 0xd8,
}

#pragma warning restore CS1591
}
