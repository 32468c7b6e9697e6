using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using System.Linq;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;

#nullable enable

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
	/// <summary>
	/// While the state lock is held, subscribe, change and unsubscribe requests are recorded
	/// locally and sent to the inner client as one batch when the last lock is released. Lock calls
	/// nest, so only the outermost unlock sends the batch.
	/// </summary>
	internal class StateLockingEasyDAClient: HandleMappingEasyDAClient, IStateLocking
	{
		/// <summary>
		/// The handle offset passed to the base keeps handles issued by this layer apart from the
		/// offsets used by the failing clients.
		/// </summary>
		public StateLockingEasyDAClient([NotNull] IEasyDAClient innerClient)
			:
			base(156000000, Check.PassThroughNonNull(innerClient, nameof(innerClient)))
		{
		}

		/// <summary>
		/// Changes the subscription (but not the states) of multiple items in one operation.
		/// </summary>
		/// <param name="argumentsArray">
		/// Array of arguments for individual items.
		/// Each element specifies the item by the handle obtained in
		/// <see cref="IEasyDAClient.SubscribeMultipleItems">SubscribeMultipleItems</see>,
		/// plus some parameters.
		/// </param>
		public override void ChangeMultipleItemSubscriptions(DAHandleGroupArguments[] argumentsArray)
		{
			lock (_serialize)
			{
				// Each public operation checks the lock state under the same monitor as LockState
				// and UnlockState, so a request cannot slip between the check and a concurrent
				// unlock.
				if (this.IsStateLocked)
				{
					this.LockedChangeMultipleItemSubscriptions(argumentsArray);
				}
				else
				{
					base.ChangeMultipleItemSubscriptions(argumentsArray);
				}
			}
		}

		/// <summary>
		/// Gets the OPC Data Access item subscription arguments.
		/// </summary>
		/// <param name="handle">The handle obtained previously from the
		/// <see cref="IEasyDAClient.SubscribeMultipleItems"/> method.</param>
		[Pure]
		public override EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
		{
			lock (_serialize)
			{
				return this.IsStateLocked
						? this.LockedGetItemSubscriptionArguments(handle)
						: base.GetItemSubscriptionArguments(handle);
			}
		}

		/// <summary>
		/// Determines whether this client is aware of the specified item subscription handle.
		/// </summary>
		/// <param name="handle">The handle to be tested.</param>
		[Pure]
		public override bool IsKnownItemSubscriptionHandle(int handle)
		{
			lock (_serialize)
			{
				return this.IsStateLocked ? this.LockedIsKnownItemSubscriptionHandle(handle) : base.IsKnownItemSubscriptionHandle(handle);
			}
		}

		/// <summary>
		/// Creates a subscription on a list of items values.
		/// </summary>
		/// <param name="itemSubscriptionArgumentsArray">Array of subscription arguments.</param>
		/// <returns>Array of handles corresponding to the elements of the input array.</returns>
		public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
		{
			lock (_serialize)
			{
				return this.IsStateLocked
						? this.LockedSubscribeMultipleItems(itemSubscriptionArgumentsArray)
						: base.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
			}
		}

		/// <summary>
		/// Releases the item subscription on all items.
		/// After performing this operation, you cannot use any of the item handles.
		/// </summary>
		public override void UnsubscribeAllItems()
		{
			lock (_serialize)
			{
				if (this.IsStateLocked)
				{
					this.LockedUnsubscribeAllItems();
				}
				else
				{
					base.UnsubscribeAllItems();
				}
			}
		}

		/// <summary>
		/// Releases the item subscription on a set of items.
		/// </summary>
		public override void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
		{
			lock (_serialize)
			{
				if (this.IsStateLocked)
				{
					this.LockedUnsubscribeMultipleItems(handlesToUnsubscribe);
				}
				else
				{
					base.UnsubscribeMultipleItems(handlesToUnsubscribe);
				}
			}
		}

		/// <summary>
		/// This counts the nesting depth of the lock. Each UnlockState call must pair with an
		/// earlier LockState call, because an unpaired unlock drives the count negative and
		/// IsStateLocked then reports locked.
		/// </summary>
		private int _stateLockCount;

		/// <summary>
		/// This holds subscriptions made while locked, keyed by the handle issued for them; none of
		/// them exist on the server yet.
		/// </summary>
		[NotNull]
		[ElementsNotNull]
		private readonly Dictionary<int, EasyDAItemSubscriptionArguments> _addSubscriptionArgumentsDictionary
				= new Dictionary<int, EasyDAItemSubscriptionArguments>();

		/// <summary>
		/// This holds pending group parameter changes, but only for handles that existed before the
		/// lock; changes to handles added while locked are written into their add entries instead.
		/// </summary>
		[NotNull]
		[ElementsNotNull]
		private readonly Dictionary<int, DAGroupParameters> _changeSubscriptionParametersDictionary
				= new Dictionary<int, DAGroupParameters>();

		/// <summary>
		/// This holds handles from before the lock that are to be unsubscribed at unlock.
		/// </summary>
		[NotNull]
		private readonly HashSet<int> _removeHandleSet = new HashSet<int>();

		[NotNull]
		private readonly object _serialize = new object();

		#region IStateLocking Members

		public bool IsStateLocked
		{
			get { return _stateLockCount != 0; }
		}

		public void LockState()
		{
			lock (_serialize)
			{
				_stateLockCount++;
				if (_stateLockCount == 1)
				{
					this.OnFirstLockState();
				}
			}
		}

		public void UnlockState()
		{
			lock (_serialize)
			{
				_stateLockCount--;
				// The batch is flushed only when the count drops from one to zero, so unlocks of
				// inner nested locks do nothing.
				if (_stateLockCount == 0)
				{
					this.OnLastUnlockState();
				}
			}
		}

		#endregion

		protected override object? GetService(Type serviceType)
		{
			if (serviceType == typeof(IStateLocking))
				return this;
			return base.GetService(serviceType);
		}

		private void LockedChangeItemSubscription([NotNull] DAHandleGroupArguments handleGroupArguments)
		{
			int oldHandle = handleGroupArguments.Handle;
			DAGroupParameters newSubscriptionParameters = handleGroupArguments.GroupParameters;

			// Check if the item subscription was added since the last IStateLocking.UnlockState was called.
			if (this._addSubscriptionArgumentsDictionary.TryGetValue(oldHandle, out var oldSubscriptionArguments))
			{
				// Yes, item subscription was added since the last IStateLocking.UnlockState was called.

				// Skip if subscription parameters did not change.
				if (oldSubscriptionArguments.GroupParameters == newSubscriptionParameters)
					return;

				// Change the add subscription arguments of this item.
				EasyDAItemSubscriptionArguments newSubscriptionArguments = new EasyDAItemSubscriptionArguments(oldSubscriptionArguments)
				{
					GroupParameters = new DAGroupParameters(newSubscriptionParameters)
				};
				this._addSubscriptionArgumentsDictionary.ReplaceExisting(oldHandle, newSubscriptionArguments);
			}
			else
			{
				// No, item subscription was not added since the last IStateLocking.UnlockState was called.

				// Get the original arguments from the server.
				oldSubscriptionArguments = base.GetItemSubscriptionArguments(oldHandle);

				// Check if subscription parameters equal the original ones.
				if (newSubscriptionParameters == oldSubscriptionArguments.GroupParameters)
				{
					// Yes, they equal. Remove the change entry for this item (if any).
					this._changeSubscriptionParametersDictionary.Remove(oldHandle);
				}
				else
				{
					// No. Create or replace the change entry for this item.
					this._changeSubscriptionParametersDictionary[oldHandle] = newSubscriptionParameters;
				}
			}
		}

		private void LockedChangeMultipleItemSubscriptions(
			[NotNull, ElementsNotNull] DAHandleGroupArguments[] argumentsArray)
		{
			// Test handles.
			for (int itemIndex = 0; itemIndex < argumentsArray.Length; itemIndex++)
			{
				var handle = argumentsArray[itemIndex].Handle;
				if (!this.LockedIsKnownItemSubscriptionHandle(handle))
				{
					throw new ArgumentException(
							$"Attempt to change an item subscription using an unknown handle {handle}" +
									$" at index {itemIndex} in state locking OPC Data Access client.");
				}
			}

			// Iterate input.
			argumentsArray.ForAll(this.LockedChangeItemSubscription);
		}

		[NotNull]
		private EasyDAItemSubscriptionArguments LockedGetItemSubscriptionArguments(int handle)
		{
			// This uses the public override, which re-enters the monitor; that works because C#
			// lock is reentrant, and while locked it resolves to
			// LockedIsKnownItemSubscriptionHandle.
			if (!this.IsKnownItemSubscriptionHandle(handle))
			{
				throw new ArgumentException($"Attempt to get item subscription arguments" +
						$" using an unknown handle {handle} in state locking OPC Data Access client.");
			}

			// Check if the item subscription was added since the last IStateLocking.UnlockState was called.
			if (this._addSubscriptionArgumentsDictionary.TryGetValue(handle, out var subscriptionArguments))
			{
				// Yes, item subscription was added since the last IStateLocking.UnlockState was called.
				return subscriptionArguments;
			}

			// No, item subscription was not added since the last IStateLocking.UnlockState was called.

			// Get the original arguments from the server.
			subscriptionArguments = base.GetItemSubscriptionArguments(handle);

			// Check whether the item group parameters changed in an operation since the last IStateLocking.UnlockState.
			if (this._changeSubscriptionParametersDictionary.TryGetValue(handle, out var changedItemGroupParameters))
			{
				// Yes, item group parameters changed.
				// Create new subscription arguments.

				subscriptionArguments = new EasyDAItemSubscriptionArguments(subscriptionArguments)
				{
					GroupParameters = new DAGroupParameters(changedItemGroupParameters)
				};
			}

			return subscriptionArguments;
		}

		private bool LockedIsKnownItemSubscriptionHandle(int handle)
		{
			// Added handles are checked first, then removals, so a handle unsubscribed while
			// locked counts as unknown even though the server still holds it.
			if (this._addSubscriptionArgumentsDictionary.ContainsKey(handle)) return true;
			if (this._removeHandleSet.Contains(handle)) return false;
			return base.IsKnownItemSubscriptionHandle(handle);
		}

		private void LockedSubscribeItem(
			[NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments, int newHandle)
		{
			// The arguments are copied so that the caller's object cannot alter the pending
			// subscription, and so that later changes replace the entry rather than mutating it.
			EasyDAItemSubscriptionArguments newSubscriptionArguments =
					new EasyDAItemSubscriptionArguments(itemSubscriptionArguments);
			this._addSubscriptionArgumentsDictionary.AddNew(newHandle, newSubscriptionArguments);
		}

		[NotNull]
		private int[] LockedSubscribeMultipleItems(
			[NotNull, ElementsNotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
		{
			int itemCount = itemSubscriptionArgumentsArray.Length;
			int[] result = new int[itemCount];
			for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
			{
				EasyDAItemSubscriptionArguments itemSubscriptionArguments = itemSubscriptionArgumentsArray[itemIndex];

				// Obtain new artificial handle.
				int newHandle = this.ObtainNewHandle();

				// Subscribe locally.
				this.LockedSubscribeItem(itemSubscriptionArguments, newHandle);

				result[itemIndex] = newHandle;
			}

			return result;
		}

		private void LockedUnsubscribeAllItems()
		{
			// All non-removed item handles:

			// - original ones:
			var originalHandles = this.GetItemSubscriptionHandles();

			// - minus removed ones:
			var nonRemovedOriginalHandles = originalHandles.Except(this._removeHandleSet);

			// - plus added ones:
			var nonRemovedAllHandles = nonRemovedOriginalHandles.Union(this._addSubscriptionArgumentsDictionary.Keys);

			this.LockedUnsubscribeMultipleItems(nonRemovedAllHandles);
		}

		private void LockedUnsubscribeMultipleItems([NotNull] IEnumerable<int> handlesToUnsubscribe)
		{
			// The handles are materialised once, so the validation pass and the apply pass see the
			// same sequence and enumerate it only one time.
			var handleList = handlesToUnsubscribe.ToList();

			// Test input.
			for (int handleIndex = 0; handleIndex < handleList.Count; handleIndex++)
			{
				var handle = handleList[handleIndex];
				if (!this.LockedIsKnownItemSubscriptionHandle(handle))
				{
					throw new ArgumentException($"Attempt to unsubscribe an item subscription using an unknown" +
							$" handle {handle} at index {handleIndex} in state locking OPC Data Access client.");
				}
			}

			// Iterate input.
			handleList.ForEach(LockedUnsubscribeItem);
		}

		private void LockedUnsubscribeItem(int oldHandle)
		{
			// Check whether the item was added since the last IStateLocking.UnlockState was called.
			if (this._addSubscriptionArgumentsDictionary.TryGetValue(oldHandle, out _))
			{
				// Yes, the item was added since the last IStateLocking.UnlockState was called.
				// Remove the add subscription arguments.
				this._addSubscriptionArgumentsDictionary.RemoveExisting(oldHandle);
			}
			else
			{
				// No, the item was not added since the last IStateLocking.UnlockState was called.
				// Ensure there is no change subscription arguments for this item.
				this._changeSubscriptionParametersDictionary.Remove(oldHandle);
				// Register the client handle for removal in the next IStateLocking.UnlockState.
				this._removeHandleSet.AddNew(oldHandle);
			}
		}

		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Invariant.Require(this._addSubscriptionArgumentsDictionary != null);
		}

		private void OnFirstLockState()
		{
		}

		private void OnLastUnlockState()
		{
			// Nothing to do when no operations were requested since the last unlock time.
			if (this._addSubscriptionArgumentsDictionary.Count == 0
					&& this._removeHandleSet.Count == 0
					&& this._changeSubscriptionParametersDictionary.Count == 0)
			{
				return;
			}

			// A list of handles that need to be unsubscribed on the server.
			var unsubscribeList = new List<int>();

			// Create "add", "remove" and "change" dictionaries such that we know
			// which subscription arguments we want to add, remove or change.

			// From arguments to a list of handles assigned for those arguments.
			var addArgumentsToHandleListDictionary =
					new Dictionary<EasyDAItemSubscriptionArguments, IList<int>>();
			// Added handles are grouped by their arguments, which relies on value equality of
			// EasyDAItemSubscriptionArguments. For example, two pending adds with equal arguments
			// give one key with a list of both handles.
			foreach (var item in this._addSubscriptionArgumentsDictionary)
			{
				int newHandle = item.Key;
				EasyDAItemSubscriptionArguments argument = item.Value;

				if (!addArgumentsToHandleListDictionary.TryGetValue(argument, out var handleList))
				{
					handleList = new List<int>();
					addArgumentsToHandleListDictionary.AddNew(argument, handleList);
				}

				handleList.Add(newHandle);
			}

			// A list of handles that were added and then removed (they will not need to be sent to the server).
			var forgetList = new List<int>();

			// Deal with the removes.
			foreach (var removedHandle in this._removeHandleSet)
			{
				// Get unchanged, original subscription arguments of the removed handle.
				EasyDAItemSubscriptionArguments removedArguments = base.GetItemSubscriptionArguments(removedHandle);

				// Check if item was newly added, then removed, without any changes in between.
				if (addArgumentsToHandleListDictionary.TryGetValue(removedArguments, out var handleList))
				{
					// Yes. Remove it from the add dictionary.

					// Get and remove one handle from the list.
					int unusedHandle = handleList[0];
					// Handles are taken in insertion order, and the list is pruned so that each
					// pending add is matched at most once.
					handleList.RemoveAt(0);

					// If the list is now empty, remove it from dictionary as well.
					if (handleList.Count == 0)
					{
						addArgumentsToHandleListDictionary.RemoveExisting(removedArguments);
					}

					// Create a mapping between the removed handle to the unused handle.
					this.RemapHandle(removedHandle, unusedHandle);

					// Register it to be removed from the removed dictionary.
					forgetList.Add(removedHandle);

					// Register new handle to be removed from the add dictionary.
					this._addSubscriptionArgumentsDictionary.RemoveExisting(unusedHandle);
				}
				else
				{
					// No. Register it to be unsubscribed.
					unsubscribeList.Add(removedHandle);
				}
			}

			// Perform the forgetting step.
			forgetList.ForEach(handle => this._removeHandleSet.RemoveExisting(handle));

			// Unsubscribe all items registered for unsubscription.
			if (unsubscribeList.Count != 0)
			{
				// Unsubscribes go out before changes and adds, so changes never target handles
				// that are about to be released.
				base.UnsubscribeMultipleItems(unsubscribeList);
			}

			// The set is cleared whether or not the server calls succeeded; if any of them throws,
			// the remaining pending state stays for the next unlock.
			this._removeHandleSet.Clear();

			// Change subscriptions in this._changeSubscriptionParametersDictionary.
			DAHandleGroupArguments[] changeSubscriptionParametersArgumentsArray =
					this._changeSubscriptionParametersDictionary.Select(pair =>
							new DAHandleGroupArguments(pair.Key, pair.Value)).ToArray();
			if (changeSubscriptionParametersArgumentsArray.Length != 0)
			{
				base.ChangeMultipleItemSubscriptions(changeSubscriptionParametersArgumentsArray);
			}

			this._changeSubscriptionParametersDictionary.Clear();

			// Subscribe all items registered in the mapped dictionary.
			this.MappedSubscribeMultipleItems(this._addSubscriptionArgumentsDictionary);
			this._addSubscriptionArgumentsDictionary.Clear();
		}
	}
}
