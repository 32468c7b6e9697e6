/*
 * Selectable levels of conformance to the UA message specification, ordered by numeric value from
 * 1.04 up to the 1.05.01 release candidate. The Designable and DisplayName2 attributes give the
 * display text.
 */
using System.ComponentModel;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.UAPubSubJson.Internal;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
    /// <summary>
    /// Specifies a level of conformance to the UA message specification.
    /// </summary>
    [PublicAPI]
    [Designable]
    [DisplayName2("JSON Message Specification Level")]
    public enum JsonMessageSpecificationLevel
    {
        [DisplayName2("Version 1.04")]
        Version_1_04 = 0,

        [DisplayName2("Version 1.04.2")]
        Version_1_04_2 = 1,

        [DisplayName2("Version 1.04.10")]
        Version_1_04_10 = 2,

        [DisplayName2("*Version 1.05.01 RC1")]
#pragma warning disable S2342 // Some of the enum members don't follow the naming conventions
        Version_1_05_01_RC1 = 3,
#pragma warning restore S2342

        /// <summary>
        /// This is an alias with the same value as Version_1_04_10, so the two compare equal. It is
        /// hidden from property browsing so that the list does not show two entries for one value.
        /// </summary>
        [Browsable(false)]
        [DisplayName2("Latest Released Version")]
        LatestReleasedVersion = Version_1_04_10,
    }
}
