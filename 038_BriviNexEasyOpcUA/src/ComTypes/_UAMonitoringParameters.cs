/*
 * Declares the COM-visible interface for the settings of one monitored item. These cover how often
 * the server samples the item, how many notifications it may queue, and an optional filter that
 * decides which data changes or events are reported. Both filter properties may be null, in which
 * case no filter of that kind is set. StandardName gives a symbolic name when the current
 * combination of values has one. Contracts live in the class named by ContractClass.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA;

#endregion

// ReSharper disable InconsistentNaming
namespace BriviNex.EasyOpc.UA.ComTypes
{
    /// <summary>
    /// Contains monitoring parameters. (Sampling interval, and optional filter).
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains monitoring parameters (such as the sampling interval, and optional data change or event filter).")]
    [Guid("2037F99C-D57F-46B9-A7D1-6EFFCAA6A2C8")]
    [InterfaceKind(ComInterfaceKind.Wrapper)]
    [MembersFrom(typeof(_Parameters))]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    // ReSharper restore InconsistentNaming
    [ContractClass(typeof(_UAMonitoringParametersContract))]
    // ReSharper disable once InconsistentNaming
    public interface _UAMonitoringParameters
    {
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        Type GetType();

        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The setter accepts null, but the getter is annotated never null. An empty string, not
        /// null, signals that the combination has no standard name.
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
        /// Applies to data change monitoring, and EventFilter is its counterpart for event
        /// monitoring. Both filter properties are nullable and carry no null rule on their setters.
        /// </summary>
        [CanBeNull]
        UADataChangeFilter DataChangeFilter
        {
            [Description("Optional data change filter. Defines the conditions under which a data change notification should be reported.")]
            get;
            set;
        }

        [CanBeNull]
        UAEventFilter EventFilter
        {
            [Description("Optional event filter. Defines the conditions under which an event notification should be reported.")]
            get;
            set;
        }

        /// <summary>
        /// A requested size. In OPC UA the server may revise the queue size it actually uses.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MonitoredItem")]
        int QueueSize
        {
            [Description("The requested size of the MonitoredItem queue.")]
            get;
            set;
        }

        /// <summary>
        /// In milliseconds: 1000 asks for sampling at most once per second, and 250 asks for four
        /// times a second.
        /// </summary>
        int SamplingInterval
        {
            [Description("The fastest rate at which the monitored items should be accessed and evaluated (in milliseconds).")]
            get;
            set;
        }
    }
}
