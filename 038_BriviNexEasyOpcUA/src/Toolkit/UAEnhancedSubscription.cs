/*
 * Client subscription that keeps a typed reference to its session. Whenever the base class reports
 * a session change, the current session is cast to the enhanced session type and cached in
 * EnhancedSession.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System.Security;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.EasyOpc.UA.Subscriptions;

	[SecuritySafeCritical]
	internal class UAEnhancedSubscription : UAClientSubscription
	{
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public UAEnhancedSubscription([NotNull] UASubscriptionParameters subscriptionParameters)
			: base(subscriptionParameters)
		{
			ContractUtils.RequiresNotNull(subscriptionParameters, "subscriptionParameters");
		}

		[CanBeNull]
		public UAEnhancedSession EnhancedSession { get; private set; }

		[SecuritySafeCritical]
		protected override void OnSessionChange([CanBeNull] UASession oldValue)
		{
			base.OnSessionChange(oldValue);

			// A null session leaves EnhancedSession null, while a non-null session of any other
			// type makes this explicit cast throw InvalidCastException.
			this.EnhancedSession = ((UAEnhancedSession)(this.Session));
		}
	}
}
