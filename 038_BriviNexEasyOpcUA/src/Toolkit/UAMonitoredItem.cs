/*
 * Pairs a required monitoring entry with an optional owning subscription. The entry is supplied at
 * construction and kept non-null by the contract invariant. The subscription can only be assigned
 * from within the assembly, and each assignment that changes the reference calls the virtual
 * OnSubscriptionChange hook with the previous value. OnMonitoringEntryChange is a second hook for
 * derived types and requires a non-null old entry.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.Contracts;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.Testing;

	internal class UAMonitoredItem
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private UASubscription _subscriptionValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private UAMonitoringEntry _monitoringEntry;

		public UAMonitoredItem([NotNull] UAMonitoringEntry monitoringEntry)
		{
			ContractUtils.RequiresNotNull(monitoringEntry, "monitoringEntry");
			// Assigned directly to the field, bypassing the property setter, so
			// OnMonitoringEntryChange is not raised for the initial entry.
			_monitoringEntry = monitoringEntry;
		}

		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public UAMonitoringEntry MonitoringEntry
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<UAMonitoringEntry>();
				return null;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
			}
		}

		[CanBeNull]
		public UASubscription Subscription
		{
			get { return _subscriptionValue; }
			internal set
			{
				var oldValue = _subscriptionValue;
				_subscriptionValue = value;
				// The comparison is by reference, so assigning the same subscription again does
				// not fire the hook even if the type overrides Equals, while changing from a
				// subscription to null does fire it.
				if (!ReferenceEquals(_subscriptionValue, oldValue))
				{
					this.OnSubscriptionChange(oldValue);
				}
			}
		}

		protected virtual void OnMonitoringEntryChange([NotNull] UAMonitoringEntry oldValue)
		{
			ContractUtils.RequiresNotNull(oldValue, "oldValue");
		}

		protected virtual void OnSubscriptionChange([CanBeNull] UASubscription oldValue)
		{
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_monitoringEntry != null);
		}
	}
}
