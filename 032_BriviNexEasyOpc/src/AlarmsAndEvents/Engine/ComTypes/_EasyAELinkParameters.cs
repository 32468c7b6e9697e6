using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    /// <summary>
    /// Contains parameters that influence operations that target a specific OPC item.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(EasyAELinkParametersContract))]
    [Description("Contains parameters that influence operations that target a specific OPC item.")]
    [Guid("776CD206-1C58-4E31-A753-CFE977A3FC57")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AdaptableParameters)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _EasyAELinkParameters
    {
        /// <summary>
        /// Gets the Type of the current Link.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current Link.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // Dispatch ID zero makes this the default member for late-bound COM callers.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter never returns null; empty means no standard name.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Link retrial delay. Number of milliseconds.
        /// </summary>
        int LinkRetrialDelay
        {
            // Milliseconds to wait before a failed link is retried.
            [Description("Link retrial delay. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Subscription buffer size.
        /// </summary>
        int BufferSize
        {
            // A count of buffered entries for the subscription.
            [Description("Subscription buffer size.")]
            get;
            set;
        }

        /// <summary>
        /// Fastest notification rate. Number of milliseconds.
        /// </summary>
        int FastestNotificationRate
        {
            // Milliseconds; this is meant as the lower end of the rate range, though no contract
            // shown enforces fastest ≤ slowest.
            [Description("Fastest notification rate. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Slowest notification rate. Number of milliseconds.
        /// </summary>
        int SlowestNotificationRate
        {
            // Milliseconds; this is meant as the upper end of the rate range, paired with the
            // fastest rate.
            [Description("Slowest notification rate. Number of milliseconds.")]
            get;
            set;
        }
    }
}
