using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    /// <summary>
    /// Contains parameters that are perpetually shared among all instances of the OPC Alarms&amp;Events client object.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(EasyAEEngineParametersContract))]
    [Description("Contains parameters that are perpetually shared among all instances of the OPC Alarms&Events client object.")]
    [Guid("CA789341-2F42-4D8B-9BBD-26BCB78722D7")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AdaptableParameters)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_EasyEngineParameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _EasyAEEngineParameters
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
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
            // The getter never returns null; an empty string means no standard name.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// Auto adjustment period. Number of milliseconds.
        /// </summary>
        int AutoAdjustmentPeriod
        {
            // Milliseconds; all of these engine values apply to every client instance at once.
            [Description("Auto adjustment period. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Garbage collection period. Number of milliseconds.
        /// </summary>
        int GarbageCollectionPeriod
        {
            // Milliseconds between collection passes.
            [Description("Garbage collection period. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Worker sleep delay. Number of milliseconds.
        /// </summary>
        int WorkerSleepDelay
        {
            // Milliseconds a worker sleeps between loops; very small values mean more frequent
            // wakeups.
            [Description("Worker sleep delay. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Default event queue size.
        /// </summary>
        int DefaultEventQueueSize
        {
            // This is a count of events, used when no other size is given.
            [Description("Default event queue size.")]
            get;
            set;
        }

        /// <summary>
        /// Maximum client age. Number of milliseconds.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        int MaxClientAge
        {
            // Milliseconds; a value of 60000 is one minute.
            [Description("Maximum client age. Number of milliseconds.")]
            get;
            set;
        }

        /// <summary>
        /// Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.
        /// </summary>
        int ClientLruSize
        {
            // With a size of 10, connecting to an eleventh server goes beyond the stated maximum
            // number of simultaneous connections.
            [Description("Client LRU size. Maximum number of OPC servers the engine can be connected to at a same time.")]
            get;
            set;
        }
    }
}
