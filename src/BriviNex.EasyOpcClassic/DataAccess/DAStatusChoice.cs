/*
 * Names the six-bit status, which packs a quality choice and a substatus as choice × 16 +
 * substatus. Each member is the DAQualities member of the same name divided by 4, which is the
 * quality byte without its two lowest bits. For example, GoodNonspecific 0xc0 / 4 = 0x30 = 3 × 16
 * + 0. Values 0x00–0x0f are Bad, 0x10–0x1f Uncertain and 0x30–0x3f Good; 0x20–0x2f would belong to
 * choice 2, which DAQualityChoice does not name. The same substatus number recurs under each
 * choice, so the high nibble decides its meaning.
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
/// Status is a combination of QualityChoice and Substatus. Which Substatus values can be used depend on QualityChoice.
/// </summary>
[ComVisible(true)]
[CLSCompliant(true)]
[Description("Status is a combination of QualityChoice and Substatus. Which Substatus values can be used depend on QualityChoice.")]
[Designable]
[DisplayName2("OPC-DA Status Choice")]
[Guid("A9388FAB-303E-4A80-AF81-CD0068909655")]
[SuppressMessage("Microsoft.Maintainability", "CA1717:OnlyFlagsEnumsShouldHavePluralNames", Justification = "'DAStatusChoice' is the OPC specification name.")]
public enum DAStatusChoice
{
    /// <summary>
    /// 0 × 16 + 0. This is also the enum's default value.
    /// </summary>
    [Description("Non-specific. Substatus for BAD Quality: The value is bad but no specific reason is known.")]
    BadNonspecific = 0x00,
    /// <summary>
    /// 1 × 16 + 0 = 0x10, which equals DAQualities 0x40 / 4.
    /// </summary>
    [Description("Non-specific. Substatus for UNCERTAIN Quality: There is no specific reason why the value is uncertain.")]
    UncertainNonspecific = 0x10,
    /// <summary>
    /// 3 × 16 + 0 = 0x30, which equals DAQualities 0xc0 / 4.
    /// </summary>
    [Description("Non-specific. Substatus for GOOD Quality: The value is good. There are no special conditions.")]
    GoodNonspecific = 0x30,
    /// <summary>
    /// Bad substatus 1; 0x01 × 4 = 0x04 in DAQualities.
    /// </summary>
    [Description("Configuration Error. Substatus for BAD Quality: There is some server specific problem with the configuration. For example the item in question has been deleted from the configuration.")]
    ConfigError = 0x01,
    /// <summary>
    /// Bad substatus 2, which is DAQualities 0x08 / 4.
    /// </summary>
    [Description("Not Connected. Substatus for BAD Quality: The input is required to be logically connected to something but is not. This quality may reflect that no value is available at this time, for reasons like the value may have not been provided by the data source.")]
    NotConnected = 0x02,
    /// <summary>
    /// Bad substatus 3, which is DAQualities 0x0c / 4.
    /// </summary>
    [Description("Device Failure. Substatus for BAD Quality: A device failure has been detected.")]
    DeviceFailure = 0x03,
    /// <summary>
    /// Bad substatus 4; it differs from SensorCal 0x14 only in the choice part.
    /// </summary>
    [Description("Sensor Failure. Substatus for BAD Quality: A sensor failure had been detected (the ’Limits’ field can provide additional diagnostic information in some situations).")]
    SensorFailure = 0x04,
    /// <summary>
    /// Bad substatus 5, the "Substatus 5" named in the LastUsable description.
    /// </summary>
    [Description("Last Known Value. Substatus for BAD Quality: Communications have failed. However, the last known value is available. Remark: The ‘age’ of the value may be determined from the TIMESTAMP in the OPCITEMSTATE.")]
    LastKnown = 0x05,
    /// <summary>
    /// Bad substatus 6. The same 6 is Subnormal 0x16 under Uncertain and LocalOverride 0x36 under
    /// Good.
    /// </summary>
    [Description("Comm Failure. Substatus for BAD Quality: Communications have failed. There is no last known value is available.")]
    CommFailure = 0x06,
    /// <summary>
    /// Bad substatus 7, which is DAQualities 0x1c / 4.
    /// </summary>
    [Description("Out of Service. Substatus for BAD Quality: The block is off scan or otherwise locked. This quality is also used when the active state of the item or the group containing the item is InActive.")]
    OutOfService = 0x07,
    /// <summary>
    /// Bad substatus 8, the largest Bad value this enum names.
    /// </summary>
    [Description("Waiting for Initial Data. Substatus for BAD Quality: After Items are added to a group, it may take some time for the server to actually obtain values for these items. In such cases the client might perform a read (from cache), or establish a ConnectionPoint based subscription and/or execute a Refresh on such a subscription before the values are available. This substatus is only available from OPC DA 3.0 or newer servers.")]
    WaitingForInitialData = 0x08,
    /// <summary>
    /// 1 × 16 + 1 = 0x11, which equals DAQualities 0x44 / 4.
    /// </summary>
    [Description("Last Usable Value. Substatus for UNCERTAIN Quality: Whatever was writing this value has stopped doing so. The returned value should be regarded as ‘stale’. Remark: This differs from a BAD value with Substatus 5 (Last Known Value). That status is associated specifically with a detectable communications error on a ‘fetched’ value. This error is associated with the failure of some external source to ‘put’ something into the value within an acceptable period of time. Remark: The ‘age’ of the value can be determined from the TIMESTAMP in OPCITEMSTATE.")]
    LastUsable = 0x11,
    /// <summary>
    /// 1 × 16 + 4 = 0x14. Here 0x14 means Uncertain substatus 4, while 0x14 in DAQualities is
    /// LastKnown, so a raw number must not be cast across the two enums.
    /// </summary>
    [Description("Sensor Not Accurate. Substatus for UNCERTAIN Quality: Either the value has ‘pegged’ at one of the sensor limits (in which case the limit field should be set to 1 or 2) or the sensor is otherwise known to be out of calibration via some form of internal diagnostics (in which case the limit field should be 0).")]
    SensorCal = 0x14,
    /// <summary>
    /// 1 × 16 + 5 = 0x15, which equals DAQualities 0x54 / 4.
    /// </summary>
    [Description("Engineering Units Exceeded. Substatus for UNCERTAIN Quality: The returned value is outside the limits defined for this parameter. Remark: In this case (per the Fieldbus Specification) the ‘Limits’ field indicates which limit has been exceeded but does NOT necessarily imply that the value cannot move farther out of range.")]
    EguExceeded = 0x15,
    /// <summary>
    /// 1 × 16 + 6 = 0x16, which equals DAQualities 0x58 / 4.
    /// </summary>
    [Description("Sub-Normal. Substatus for UNCERTAIN Quality: The value is derived from multiple sources and has less than the required number of Good sources.")]
    Subnormal = 0x16,
    /// <summary>
    /// 3 × 16 + 6 = 0x36, which equals DAQualities 0xd8 / 4.
    /// </summary>
    [Description("Local Override. Substatus for GOOD Quality: The value has been Overridden. Typically this is means the input has been disconnected and a manually entered value has been ‘forced’.")]
    LocalOverride = 0x36,
}

#pragma warning restore CS1591
}
