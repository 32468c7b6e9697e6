using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Data;

using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// A status code that describes the result of a service or operation.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("4B00D336-5728-47D1-B3CE-585C09DBE8E5")]
    [ComVisible(true)]
    [MembersFrom(typeof(_Info))]
    [InterfaceKind(ComInterfaceKind.Interface)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    [ContractClass(typeof(_UAStatusCodeContract))]
    public interface _UAStatusCode
    {
        /// <summary>
        /// The code bits of the status code.
        /// </summary>
        int CodeBits { get; set; }

        /// <summary>
        /// The condition code contained in the status code.
        /// </summary>
        short Condition { get; set; }

        /// <summary>
        /// The flag bits of the status code.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag")]
        int FlagBits { get; set; }

        /// <summary>
        /// Indicates that the status code contains info bits are associated with a data value returned from the Server.
        /// </summary>
        bool HasDataValueInfo { get; }

        /// <summary>
        /// The type of information contained in the info bits.
        /// </summary>
        UAInfoType InfoType { get; set; }

        /// <summary>
        /// The numerical (integer) value of the status code.
        /// </summary>
        int InternalValue { get; set; }

        /// <summary>
        /// Determines whether the status code is bad.
        /// </summary>
        bool IsBad { get; }

        /// <summary>
        /// Determines whether the status code is good.
        /// </summary>
        bool IsGood { get; }

        /// <summary>
        /// Determines whether the status code is uncertain.
        /// </summary>
        bool IsUncertain { get; }

        /// <summary>
        /// The limit bits associated with the data value.
        /// </summary>
        UALimitInfo LimitInfo { get; set; }

        /// <summary>
        /// Indicates that not every detected change has been returned since the Server’s queue buffer
        /// for the MonitoredItem reached its limit and had to purge out data.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MonitoredItem")]
        bool Overflow { get; set; }

        /// <summary>
        /// Indicates whether the StatusCode represents a good, bad or uncertain condition.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_StatusCode")]
        UASeverity Severity { get; set; }

        /// <summary>
        /// Indicates that the semantics of the associated data value have changed.
        /// </summary>
        bool SemanticsChanged { get; set; }

        /// <summary>
        /// Status information.
        /// </summary>
        StatusInfo StatusInfo { get; }

        /// <summary>
        /// Indicates that the structure of the associated data value has changed since the last Notification.
        /// </summary>
        bool StructureChanged { get; set; }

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
