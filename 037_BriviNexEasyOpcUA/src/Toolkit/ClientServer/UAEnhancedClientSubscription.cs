using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    internal class UAEnhancedClientSubscription : UAClientSubscription
    {
        public UAEnhancedClientSubscription([NotNull] UASubscriptionParameters subscriptionParameters)
            : base(Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)))
        {
        }

        /// <summary>
        /// Current enhanced client session reference.
        /// This reference is never transient, it is the actual manager.
        /// </summary>
        [CanBeNull]
        public UAEnhancedClientSession EnhancedClientSession { get; private set; }

        /// <summary>
        /// The base handler runs first so that Session already holds the new value.
        /// </summary>
        protected override void OnSessionChange([CanBeNull] UASession oldValue)
        {
            base.OnSessionChange(oldValue);
            // A null Session gives a null EnhancedClientSession. A non-null session of any other
            // type makes the cast throw.
            EnhancedClientSession = (UAEnhancedClientSession)Session;
        }
    }
}
