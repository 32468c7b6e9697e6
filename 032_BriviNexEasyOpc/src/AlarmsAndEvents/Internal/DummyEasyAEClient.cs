/*
 * Implements a client with nothing behind it: it offers no services, claims no handle ranges and
 * supports no OPC technologies. It still declares both events, so callers can subscribe to them.
 */
using BriviNex.BaseLib;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
    /// <summary>
    /// Represents a dummy OPC client, not targeted to any specific server.
    /// </summary>
    internal partial class DummyEasyAEClient : IEasyAEClient, IServiceProvider
    {
        [CanBeNull]
        public object GetService([NotNull] Type serviceType)
        {
            NoContract.RequiresNotNull(serviceType, nameof(serviceType));

            // Every non-null service type gets null, IEasyAEClient included, so service lookups
            // through this object find nothing.
            return null;
        }

        public IEnumerable<Int32Range> HandleRanges
        {
            // An empty sequence, so no subscription handle falls within this client's ranges.
            get { return Enumerable.Empty<Int32Range>(); }
        }

        public OpcTechnologies SupportedTechnologies
        {
            get { return OpcTechnologies.None; }
        }

        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [field: NonSerialized]
        public event FailureEventHandler EventingFailure;
        [field: NonSerialized]
        public event EasyAENotificationEventHandler Notification;
    }
}
