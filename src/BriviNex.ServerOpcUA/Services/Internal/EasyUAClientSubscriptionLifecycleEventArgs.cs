/*
 * Describes a client subscription at a lifecycle point: its Id, the owning session Id, the
 * publishing interval and whether publishing is enabled. The Id is kept as a uint but exposed as a
 * long. Both the constructor and the setter limit it to the range 0 through UInt32.MaxValue, so
 * the narrowing cast never wraps. The publishing interval must be positive and finite; its setter
 * enforces this, and the constructor also goes through that setter.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;


namespace BriviNex.EasyOpc.UA.Services.Internal
{
    [ComVisible(false)]
    [ExceptionContractAnnotation(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EasyUAClientSubscriptionLifecycleEventArgs : EventArgs
    {
        [ValueLimits(0, UInt32.MaxValue)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _publishingInterval;

        [ValueLimits(0, UInt32.MaxValue)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private uint _subscriptionId;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UANodeId _sessionId = UANodeId.Null;

        [ThrowsNothing]
        public EasyUAClientSubscriptionLifecycleEventArgs()
        {
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ArgumentNullException))]
        public EasyUAClientSubscriptionLifecycleEventArgs([ValueLimits(0, UInt32.MaxValue)] long subscriptionId,
            [NotNull] UANodeId sessionId, [ValueLimits(Double.Epsilon, Double.MaxValue)] double publishingInterval,
            bool publishingEnabled)
        {
            // The range is checked on the long before the cast. For example, 4294967296 (one past
            // UInt32.MaxValue) throws ArgumentOutOfRangeException instead of wrapping to 0.
            Always.Requires<ArgumentOutOfRangeException>(subscriptionId >= 0 && subscriptionId <= UInt32.MaxValue, nameof(subscriptionId));
            Always.RequiresNotNull(sessionId, nameof(sessionId));

            _subscriptionId = (uint)subscriptionId;
            _sessionId = sessionId;
            // Assigned through the property, so the interval gets the same range check as later
            // writes. If the value is invalid, the constructor throws and the object is never
            // returned.
            PublishingInterval = publishingInterval;
            PublishingEnabled = publishingEnabled;
        }

        [ThrowsNothing]
        public bool PublishingEnabled { get; set; }

        [ValueLimits(Double.Epsilon, Double.MaxValue)]
        public double PublishingInterval
        {
            [ThrowsNothing]
            get => _publishingInterval;

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Double.Epsilon is the smallest positive double, so zero and negative values
                // fail. NaN fails both comparisons, and positive infinity exceeds Double.MaxValue,
                // so both are rejected as well.
                Always.Requires<ArgumentOutOfRangeException>(value >= Double.Epsilon && value <= Double.MaxValue, nameof(value));

                _publishingInterval = value;
            }
        }

        [ValueLimits(0, UInt32.MaxValue)]
        public long SubscriptionId
        {
            [ThrowsNothing]
            get => _subscriptionId;

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                Always.Requires<ArgumentOutOfRangeException>(value >= 0 && value <= UInt32.MaxValue, nameof(value));

                _subscriptionId = (uint)value;
            }
        }

        [Description("The OPC UA session Id.")]
        [DisplayName("Session Id")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public UANodeId SessionId
        {
            [ThrowsNothing]
            get => _sessionId;

            [Throws(typeof(ArgumentNullException))]
            set => _sessionId = Always.PassThroughNonNull(value, nameof(value));
        }

        [MustUseReturnValue]
        [ThrowsNothing]
        public override string ToString()
        {
            string enabledString = PublishingEnabled ? "enabled" : "disabled";
            // For Id 5, an interval of 1000 and publishing enabled, this gives "[5] 1000 enabled
            // (" followed by the session identifier and ")".
            return $"[{SubscriptionId}] {PublishingInterval} {enabledString} ({SessionId.Identifier})";
        }

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }
    }
}
