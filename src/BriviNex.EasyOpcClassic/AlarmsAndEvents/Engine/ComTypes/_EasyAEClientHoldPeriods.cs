using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    /// <summary>
    /// Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should they be soon needed again.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [ContractClass(typeof(EasyAEClientHoldPeriodsContract))]
    [Description("Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should they be soon needed again.")]
    [Guid("ED4F692D-BAAB-468A-AF06-7A645E0C4513")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.AdaptableParameters)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_Parameters))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _EasyAEClientHoldPeriods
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
            // Dispatch ID zero makes this the default member, so late-bound COM callers that use
            // the object as a value get this string.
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
            // A setter that changes the combination may leave this name stale, so implementations
            // decide whether a match still holds.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // Null is accepted here even though the getter is marked never to return null.
            [param: CanBeNull]
            set;
        }

        /// <summary>
        /// After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.
        /// </summary>
        int ServerDetach
        {
            // The value is an int whose unit is not stated here; zero or negative values are not
            // rejected by any contract shown.
            [Description("After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")]
            get;
            set;
        }
    }
}
