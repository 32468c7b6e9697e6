using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// Standard OPC Data Access property IDs (OPC DA 2.05a and 3.0), with <see cref="Null"/> for "no property".
    /// </summary>
    /// <remarks>
    /// The numbers are those of the OPC DA specifications. A <see cref="DAPropertyId"/> holds any 32-bit property ID,
    /// vendor-specific ones included; this enumeration names the standard ones.
    /// </remarks>
    [ComVisible(true)]
    [Description("Standard OPC Data Access property IDs.")]
    public enum DAPropertyIds : long
    {
        /// <summary>No property (a null property ID).</summary>
        Null = -1,

        /// <summary>The property ID zero (not a valid property).</summary>
        None = 0,

        /// <summary>Item canonical data type.</summary>
        DataType = 1,

        /// <summary>Item value.</summary>
        Value = 2,

        /// <summary>Item quality.</summary>
        Quality = 3,

        /// <summary>Item timestamp.</summary>
        Timestamp = 4,

        /// <summary>Item access rights.</summary>
        AccessRights = 5,

        /// <summary>Server scan rate.</summary>
        ScanRate = 6,

        /// <summary>Item EU type.</summary>
        EUType = 7,

        /// <summary>Item EU info.</summary>
        EUInfo = 8,

        /// <summary>EU units.</summary>
        EUUnits = 100,

        /// <summary>Item description.</summary>
        Description = 101,

        /// <summary>High EU.</summary>
        HighEU = 102,

        /// <summary>Low EU.</summary>
        LowEU = 103,

        /// <summary>High instrument range.</summary>
        HighIR = 104,

        /// <summary>Low instrument range.</summary>
        LowIR = 105,

        /// <summary>Contact close label.</summary>
        CloseLabel = 106,

        /// <summary>Contact open label.</summary>
        OpenLabel = 107,

        /// <summary>Item timezone.</summary>
        TimeZone = 108,

        /// <summary>Minimum value.</summary>
        MinimumValue = 109,

        /// <summary>Maximum value.</summary>
        MaximumValue = 110,

        /// <summary>Value precision.</summary>
        ValuePrecision = 111,

        /// <summary>Condition status.</summary>
        ConditionStatus = 300,

        /// <summary>Alarm quick help.</summary>
        AlarmQuickHelp = 301,

        /// <summary>Alarm area list.</summary>
        AlarmAreaList = 302,

        /// <summary>Primary alarm area.</summary>
        PrimaryAlarmArea = 303,

        /// <summary>Condition logic.</summary>
        ConditionLogic = 304,

        /// <summary>Limit exceeded.</summary>
        LimitExceeded = 305,

        /// <summary>Deadband.</summary>
        Deadband = 306,

        /// <summary>HiHi limit.</summary>
        HighHighLimit = 307,

        /// <summary>Hi limit.</summary>
        HighLimit = 308,

        /// <summary>Lo limit.</summary>
        LowLimit = 309,

        /// <summary>LoLo limit.</summary>
        LowLowLimit = 310,

        /// <summary>Rate of change limit.</summary>
        ChangeRateLimit = 311,

        /// <summary>Deviation limit.</summary>
        DeviationLimit = 312,

        /// <summary>Sound file.</summary>
        SoundFile = 313,

        /// <summary>Type system ID.</summary>
        TypeSystemId = 600,

        /// <summary>Dictionary ID.</summary>
        DictionaryId = 601,

        /// <summary>Type ID.</summary>
        TypeId = 602,

        /// <summary>Dictionary.</summary>
        Dictionary = 603,

        /// <summary>Type description.</summary>
        TypeDescription = 604,

        /// <summary>Consistency window.</summary>
        ConsistencyWindow = 605,

        /// <summary>Write behavior.</summary>
        WriteBehavior = 606,

        /// <summary>Unconverted item ID.</summary>
        UnconvertedItemId = 607,

        /// <summary>Unfiltered item ID.</summary>
        UnfilteredItemId = 608,

        /// <summary>Data filter value.</summary>
        DataFilterValue = 609,
    }
}
