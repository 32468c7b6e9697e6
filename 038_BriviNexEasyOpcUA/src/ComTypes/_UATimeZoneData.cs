using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// Defines the local time that may or may not take daylight saving time into account.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("00C84025-D680-4152-8E77-11F7C7807E06")]
    [ComVisible(true)]
    [MembersFrom(typeof(_Info))]
    [InterfaceKind(ComInterfaceKind.Interface)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ContractClass(typeof(UATimeZoneDataContract))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _UATimeZoneData
    {
        /// <summary>
        /// The offset in minutes from UtcTime.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UtcTime")]
        short Offset { get; set; }

        /// <summary>
        /// If TRUE, then daylight saving time (DST) is in effect and offset includes the DST correction.
        /// If FALSE then the offset does not include the DST correction and DST may or may not have been in effect.
        /// </summary>
        bool DaylightSavingInOffset { get; set; }

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        string DisplayString { get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [NotNull]
        object Clone();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();
    }
}
