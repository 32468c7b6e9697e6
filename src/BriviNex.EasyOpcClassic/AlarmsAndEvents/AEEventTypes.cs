using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// OPC-A&amp;E event types, as flags.
    /// </summary>
    [Flags]
    [ComVisible(true)]
    [Description("OPC-A&E event types.")]
    public enum AEEventTypes
    {
        /// <summary>No event type.</summary>
        None = 0,

        /// <summary>Simple events.</summary>
        Simple = 1,

        /// <summary>Tracking events.</summary>
        Tracking = 2,

        /// <summary>Condition events.</summary>
        Condition = 4,

        /// <summary>All event types.</summary>
        All = Simple | Tracking | Condition,
    }
}
