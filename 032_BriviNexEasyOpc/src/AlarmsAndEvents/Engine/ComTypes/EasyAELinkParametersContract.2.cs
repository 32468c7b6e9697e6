/*
 * Contract class for _EasyAELinkParameters; every member is abstract, so implementations receive
 * the retrial delay, buffer size and notification rates without validation.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.EasyOpc.Engine.ComTypes;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    // ReSharper disable once InconsistentNaming
    [ContractClassFor(typeof(_EasyAELinkParameters))]
    [CLSCompliant(false)]
    abstract class EasyAELinkParametersContract : _EasyAELinkParameters
    {
        public abstract string DisplayString { get; }

        public abstract object Clone();

        public abstract string StandardName { get; set; }

        public abstract int LinkRetrialDelay { get; set; }

        public abstract int BufferSize { get; set; }

        /// <summary>
        /// No ordering between the fastest and slowest rates is required here.
        /// </summary>
        public abstract int FastestNotificationRate { get; set; }

        public abstract int SlowestNotificationRate { get; set; }
    }
}
