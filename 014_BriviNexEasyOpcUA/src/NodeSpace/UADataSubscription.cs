using System;
using System.ComponentModel;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.NodeSpace
{
    /// <summary>
    /// Subscription to data.
    /// </summary>
    [ExceptionContractAnnotation(true)]
    public class UADataSubscription : ISink<UAAttributeData>
    {
        /// <summary>
        /// Set once by the constructor and never reassigned, so every value received over the
        /// subscription's lifetime goes to the same callback.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Action<UAAttributeData> _onNextAction;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _samplingInterval;

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        internal UADataSubscription([NotNull] Action<UAAttributeData> onNextAction, int samplingInterval)
        {
            _onNextAction = onNextAction;
            // Assigned through the property rather than the field; no range check is made, so zero
            // or negative intervals are stored as given.
            SamplingInterval = samplingInterval;
        }

        /// <summary>
        /// Method called when a value has been received.
        /// </summary>
        [ThrowsNothing]
        public void OnNext(UAAttributeData value)
        {
            // Null values are dropped here, so the callback only ever sees non-null data; removing
            // this check would pass nulls through to every subscriber.
            if (value != null)
                _onNextAction(value);
        }

        /// <summary>
        /// The rate at which the monitored item should be accessed and evaluated (in ms).
        /// </summary>
        [Unit("ms")]
        [PropertyBehavior(true)]
        [DisplayName("Sampling Interval")]
        [Description("The rate at which the monitored item should be accessed and evaluated (in milliseconds).")]
        public int SamplingInterval
        {
            [ThrowsNothing]
            get { return _samplingInterval; }

            // Only code in this assembly can change the interval; external callers can read it but
            // not set it.
            [ThrowsNothing]
            internal set { _samplingInterval = value; }
        }

        /// <summary>
        /// An arbitrary object associated with the data subscription.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [DisplayName("State")]
        [Description("An arbitrary object associated with the data subscription.")]
        [ThrowsNothing]
        public object State { get; set; }
    }
}
