/*
 * Client subscription that also exposes its session typed as UAEnhancedClientSession, refreshed
 * each time the session changes.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    internal class UAEnhancedClientSubscription : UAClientSubscription
    {
        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once PublicMethodWithoutTestCoverage
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        public UAEnhancedClientSubscription([NotNull] UASubscriptionParameters subscriptionParameters)
            : base(Check.PassThroughNonNull(subscriptionParameters, nameof(subscriptionParameters)))
        {
        }

        [CanBeNull]
        public UAEnhancedClientSession? EnhancedClientSession { get; private set; }

        protected override void OnSessionChange(UASession? oldValue)
        {
            base.OnSessionChange(oldValue);
            // The explicit cast passes a null session through as null but throws
            // InvalidCastException if the session is of another type.
            EnhancedClientSession = (UAEnhancedClientSession?)Session;
        }
    }
}
