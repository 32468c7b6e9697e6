/*
 * Watches reads that ask for a value age inside a configured range, keeps per-item read
 * statistics, and from a periodic timer turns those reads into subscriptions on the wrapped
 * client. The timer runs only while at least one item is being monitored. On each tick it derives
 * a requested update rate from the smallest recent value age, subscribes the item or changes its
 * rate subject to hysteresis, and unsubscribes items whose reads have stopped. Entries marked
 * abandoned are then removed. The entry collection and timer are guarded by one lock, and
 * subscription changes also run under the inner client's state lock.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Algorithms;
using BriviNex.BaseLib.Algorithms.Extensions;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;

// ReSharper disable SwitchStatementMissingSomeEnumCasesNoDefault
namespace BriviNex.EasyOpc.DataAccess.Optimization.Implementation
{
    internal class AutoSubscribingEasyDAClient : ForwardingEasyDAClient
	{
		// construction and destruction

		public AutoSubscribingEasyDAClient([NotNull] IEasyDAClient innerClient, [NotNull] ITiming timing)
			: base(new DataAccess.Implementation.StateLockingEasyDAClient(Check.PassThroughNonNull(innerClient, nameof(innerClient))))
		{
			// The state-locking service comes from the StateLockingEasyDAClient that the base
			// constructor wraps around the given client.
			this._stateLocking = (IStateLocking?)InnerClient.GetService(typeof(IStateLocking));
			_timing = timing;
		}

		#region Public properties
		#region Parameters

		///<summary>
		/// Parameters of the automatic subscribing.
		///</summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public DAAutoSubscribingParameters Parameters
		{
			get { return _parameters; }
			set { _parameters = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private DAAutoSubscribingParameters _parameters = new();

		#endregion
		#endregion

		#region Public methods

		public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
		{
			if (argumentsArray.Length == 0)
				return Array.Empty<DAVtqResult>();

			var clientBeginReadTick = _timing.GetTickCount64();
			// One tick is taken before the batch, so every item in this call records the same read
			// start time.
			argumentsArray.ForAll(arguments => MonitorItemRead(clientBeginReadTick, arguments));
			return base.ReadMultipleItems(argumentsArray);
		}

		#endregion

		#region Protected methods

		protected override void Dispose(bool disposing)
		{
			// Base method just exits and returns, so we do not have to translate this check to outer object disposed.
			if (!_disposed)
			{
				// The timer exists only while entries exist, so it is stopped only when it is
				// present.
				if (disposing && (_autoAdjustorTimer != null))
					StopAutoAdjustorTimer();
				// Indicate that the instance has been disposed.
				_disposed = true;
			}
			// Call Dispose on your base class.
			base.Dispose(disposing);
		}

		protected override void InnerClientOnItemChanged(object? sender, EasyDAItemChangedEventArgs itemChangedEventArgs)
		{
			// Notifications from subscriptions this client created carry its own
			// ReadMonitoringEntry as state and are not forwarded; any other change is.
			if (itemChangedEventArgs.Arguments.State is ReadMonitoringEntry entry &&
				ReferenceEquals(entry.AutoSubscribingClient, this))
				return;

			base.InnerClientOnItemChanged(sender, itemChangedEventArgs);
		}

		#endregion

		private void AddReadMonitoringEntry([NotNull] ReadMonitoringEntry readMonitoringEntry)
		{
			lock (_serialize)
			{
				// The timer starts when the collection goes from empty to one entry, so a second
				// entry does not create a second timer.
				_readMonitoringEntryCollection.AddNew(readMonitoringEntry);
				if (_readMonitoringEntryCollection.Count == 1)
					StartAutoAdjustorTimer();
			}
		}

		private void AdjustUpdateRate(long beginAdjustUpdateRatesTick, [NotNull] ReadMonitoringEntry readMonitoringEntry)
		{
			// A non-null handle means the item is already subscribed, so it is checked for
			// abandonment before any rate change.
			var itemSubscriptionHandle = readMonitoringEntry.NullableItemSubscriptionHandle;
			if (itemSubscriptionHandle != null)
			{
				// Is there a matching normal read in the recent history?
				if (readMonitoringEntry.TryGetReadIntervalAggregate(out var recentReadIntervalAggregate))
				{
					var timeSinceLastRead = beginAdjustUpdateRatesTick - readMonitoringEntry.LastReadTick;
					// For example, an average read interval of 1000 with a multiplier of 3 gives
					// 3000, unless AbandonIntervalMinimum is larger.
					var abandonInterval = recentReadIntervalAggregate * _parameters.AbandonRateMultiplier;
					abandonInterval = Math.Max(_parameters.AbandonIntervalMinimum, abandonInterval);
					if (timeSinceLastRead >= abandonInterval)
					{
						// Clearing the handle also sets Abandoned, so the CollectGarbage call in
						// the same timer callback removes the entry.
						readMonitoringEntry.ClearItemSubscriptionHandle();
						this.UnsubscribeItem(itemSubscriptionHandle.Value);
						return;
					}
				}
			}

			// Is there enough data to adjust this read?
			if (!readMonitoringEntry.TryGetValueAgeAggregate(out var valueAgeAggregate))
				return;

			// For example, a minimum value age of 2000 with a factor of 0.5 gives 1000, which is
			// then limited to the fastest and slowest automatic rates and rounded.
			var newRequestedUpdateRate = (int)Math.Round(
				MathUtilities.Limit(valueAgeAggregate * _parameters.RequestedUpdateRateFactor,
				_parameters.FastestAutomaticUpdateRate, _parameters.SlowestAutomaticUpdateRate));
			if (itemSubscriptionHandle != null)
			{
				ModifyRequestedUpdateRate(itemSubscriptionHandle.Value, newRequestedUpdateRate);
			}
			else
			{
				// The entry is passed as State, so InnerClientOnItemChanged can recognise this
				// subscription's notifications and suppress them.
				var subscriptionArguments = new DAItemGroupArguments(readMonitoringEntry.ItemArguments)
				{
					GroupParameters = { RequestedUpdateRate = newRequestedUpdateRate },
					State = readMonitoringEntry,
				};
				var newItemSubscriptionHandle = this.SubscribeItem(subscriptionArguments);
				readMonitoringEntry.SetItemSubscriptionHandle(newItemSubscriptionHandle);
			}
		}

		private void AdjustUpdateRates()
		{
			// The tick is taken before waiting for the locks, so every entry in this pass is
			// measured against the same instant.
			var beginAdjustUpdateRatesTick = _timing.GetTickCount64();
			lock (_serialize)
			{
				// The inner state lock is held for the whole pass, so all subscribe, unsubscribe
				// and change calls for the entries happen inside it.
				_stateLocking.LockState();
				try
				{
					// ReSharper disable once PossibleNullReferenceException
					_readMonitoringEntryCollection.ForAll(entry => AdjustUpdateRate(beginAdjustUpdateRatesTick, entry));
				}
				finally
				{
					_stateLocking.UnlockState();
				}
			}
		}

		private void AutoAdjustorTimerCallback([CanBeNull] object? state)
		{
			// Rates are adjusted first, so entries abandoned in this pass are collected in the
			// same callback.
			AdjustUpdateRates();
			CollectGarbage();
        }

		private void CollectGarbage()
		{
			lock (_serialize)
			{
				// Nothing-to-do shortcut
				if (_readMonitoringEntryCollection.Count == 0)
					return;

				// Find entries that are not needed.
				var abandonedEntries = new List<ReadMonitoringEntry>();
				foreach (var entry in _readMonitoringEntryCollection)
				{
					if (entry.Abandoned)
						abandonedEntries.Add(entry);
				}
				// Entries are gathered first and removed afterwards, so the collection is not
				// changed while it is enumerated; removing the last one stops the timer.
				abandonedEntries.ForEach(entry => RemoveReadMonitoringEntry(entry.ItemArguments));
			}
		}

		private void ModifyRequestedUpdateRate(int itemSubscriptionHandle, int newRequestedUpdateRate)
		{
			var itemSubscriptionArguments = this.GetItemSubscriptionArguments(itemSubscriptionHandle);
			var oldRequestedUpdateRate = itemSubscriptionArguments.GroupParameters.RequestedUpdateRate;
            // Nothing-to-do shortcut
            if (newRequestedUpdateRate == oldRequestedUpdateRate)
                return;
			// Check hysteresis
			if ((oldRequestedUpdateRate != -1) && (newRequestedUpdateRate != -1))
			{
				if (newRequestedUpdateRate < oldRequestedUpdateRate)
				{
					// For example, an old rate of 1000 with 25% negative hysteresis gives 800: a
					// new rate of 900 is discarded, while 700 is applied.
					var hysteresisValue = oldRequestedUpdateRate / (1f + _parameters.UpdateRateNegativeHysteresis / 100.0f);
					if (newRequestedUpdateRate > hysteresisValue)
						return; // Discard
				}
				if (newRequestedUpdateRate > oldRequestedUpdateRate)
				{
					// For example, an old rate of 1000 with 25% positive hysteresis gives 1250: a
					// new rate of 1200 is discarded, while 1300 is applied.
					var hysteresisValue = oldRequestedUpdateRate * (1f + _parameters.UpdateRatePositiveHysteresis / 100.0f);
					if (newRequestedUpdateRate < hysteresisValue)
						return; // Discard
				}
			}
			// Do it
			var newGroupParameters = new DAGroupParameters(itemSubscriptionArguments.GroupParameters)
			{
				RequestedUpdateRate = newRequestedUpdateRate,
			};
			var handleGroupArguments = new DAHandleGroupArguments(itemSubscriptionHandle, newGroupParameters);
			this.ChangeItemSubscription(itemSubscriptionHandle, newGroupParameters);
		}

		private void MonitorItemRead(long clientBeginReadTick, [NotNull] DAReadItemArguments readItemArguments)
		{
			// Eligibility check
			var effectiveValueAge = readItemArguments.ReadParameters.EffectiveValueAge;
			// Reads with a value age of -1, or with one outside the configured range, are not
			// monitored at all.
			if ((effectiveValueAge == -1) ||
			    (effectiveValueAge < _parameters.MinimumEffectiveValueAge)
			    || (effectiveValueAge > _parameters.MaximumEffectiveValueAge))
				return;

			// The copy drops the caller's State, so the collection key and any subscription built
			// from it carry no caller state.
			var itemArguments = new DAItemArguments(readItemArguments) { State = null };
			lock (_serialize)
			{
				if (!_readMonitoringEntryCollection.TryGetValue(itemArguments, out var entry))
				{
					entry = new ReadMonitoringEntry(this, itemArguments);
					// The lock is already held here; the nested lock inside AddReadMonitoringEntry
					// re-enters it on the same thread.
					AddReadMonitoringEntry(entry);
				}

				entry.RecordRead(clientBeginReadTick, readItemArguments.ReadParameters);
			}
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		private void RemoveReadMonitoringEntry([NotNull] DAItemArguments itemArguments)
		{
			lock (_serialize)
			{
				// RemoveExisting takes the item arguments as the key; the timer stops once the
				// last entry is gone.
				_readMonitoringEntryCollection.RemoveExisting(itemArguments);
				if (_readMonitoringEntryCollection.Count == 0)
					StopAutoAdjustorTimer();
			}
		}

		private void StartAutoAdjustorTimer()
		{
			// The due time is 0 and the period is AutoAdjustmentPeriod, read at the moment the
			// timer is created.
			_autoAdjustorTimer = _timing.CreateTimer(AutoAdjustorTimerCallback, null, 0, _parameters.AutoAdjustmentPeriod);
		}

		private void StopAutoAdjustorTimer()
		{
			// Callers reach this only while a timer exists, because the timer is created with the
			// first entry and cleared here.
			_autoAdjustorTimer!.Dispose();
			_autoAdjustorTimer = null;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CanBeNull]
		private ITimerAbstraction? _autoAdjustorTimer;

		private bool _disposed;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private readonly IStateLocking _stateLocking;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly ITiming _timing;

        /// <summary>
        /// Entries are keyed by their ItemArguments, so each distinct item has at most one entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[ItemNotNull]
		[NotNull]
		private readonly SelectorDefinedKeyedCollection<DAItemArguments, ReadMonitoringEntry> _readMonitoringEntryCollection =
            new(entry => entry.ItemArguments);

        /// <summary>
        /// This lock serialises access to the entry collection and the timer from reads, timer
        /// callbacks and garbage collection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

		/// <summary>
		/// Holds the statistics and subscription handle for one monitored item.
		/// </summary>
		private class ReadMonitoringEntry
		{
			[NotNull]
			private readonly ISequenceAggregator<double, VoidObject, double> _valueAgeAggregator;

			[NotNull]
			private readonly ISequenceAggregator<double, VoidObject, double> _readIntervalAggregator;

			/// <summary>
			/// -1 means no read has been recorded yet, so the first read adds no interval.
			/// </summary>
			public long LastReadTick { get; private set; } = -1;

			public ReadMonitoringEntry(
				[NotNull] AutoSubscribingEasyDAClient autoSubscribingClient,
				[NotNull] DAItemArguments itemArguments)
			{
				AutoSubscribingClient = autoSubscribingClient;
				var parameters = autoSubscribingClient.Parameters;
				// Tracks the smallest value age over a moving window, and yields no aggregate
				// until the configured minimum number of values has been recorded.
				_valueAgeAggregator = new MovingMinimumAggregator(
					parameters.ValueAgeAggregateWindowSize, parameters.ValueAgeAggregateMinimumValues);
				ItemArguments = itemArguments;
				// Averages the intervals between consecutive reads over a moving window, with its
				// own minimum number of values.
				_readIntervalAggregator = new SimpleMovingAverageAggregator(
					parameters.ReadIntervalAggregateWindowSize, parameters.ReadIntervalAggregateMinimumValues);
			}

			public void RecordRead(long clientBeginReadTick, [NotNull] DAReadParameters readParameters)
			{
				var valueAge = readParameters.EffectiveValueAge;
				_valueAgeAggregator.OnNext(valueAge);

				if (LastReadTick >= 0)
				{
					// For example, reads starting at ticks 5000 and 5400 add an interval of 400.
					var readInterval = clientBeginReadTick - LastReadTick;
					_readIntervalAggregator.OnNext(readInterval);
				}

				LastReadTick = clientBeginReadTick;
			}

			public bool Abandoned { get; private set; }
			[NotNull]
			public AutoSubscribingEasyDAClient AutoSubscribingClient { get; }
			[NotNull]
			public DAItemArguments ItemArguments { get; }

			public int? NullableItemSubscriptionHandle { get; private set; }

			public void ClearItemSubscriptionHandle()
			{
				NullableItemSubscriptionHandle = null;
				Abandoned = true;
			}

			public bool TryGetReadIntervalAggregate(out double readIntervalAggregate)
			{
				bool hasAggregate = _readIntervalAggregator.HasAggregate;
				// When there is no aggregate yet, the out value is 0 and the caller must ignore
				// it.
				readIntervalAggregate = hasAggregate ? _readIntervalAggregator.GetAggregate() : default(double);
				return hasAggregate;
			}

			public bool TryGetValueAgeAggregate(out double valueAgeAggregate)
			{
				bool hasAggregate = _valueAgeAggregator.HasAggregate;
				valueAgeAggregate = hasAggregate ? _valueAgeAggregator.GetAggregate() : default(double);
				return hasAggregate;
			}

			[MustUseReturnValue]
			public override string ToString()
			{
				return $"{ItemArguments}";
			}

			public void SetItemSubscriptionHandle(int itemSubscriptionHandle)
			{
				NullableItemSubscriptionHandle = itemSubscriptionHandle;
				// Resubscribing clears the abandoned mark, so the entry is no longer removed by
				// CollectGarbage.
				Abandoned = false;
			}
		}
	}
}
