/*
 * Client session bound to an endpoint descriptor, holding an optional engine and a thread-safe set
 * of subscriptions. It exposes add, find and remove entry points for subscriptions, plus
 * AfterSubscriptionAdded and BeforeSubscriptionRemoved hooks for derived types. Reassigning the
 * engine calls OnEngineChange only when the reference changes. A per-session lock object,
 * Serialize, lets code serialize work on the session, and IsSerialized reports whether the current
 * thread holds that lock.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Threading;

	using JetBrains.Annotations;

	using BriviNex.BaseLib.Collections.Generic;
	using BriviNex.BaseLib.Collections.ThreadSafe;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.EasyOpc.UA.Configuration;

	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	internal class UASession
	{
		private UAEndpointDescriptor _endpointDescriptor;

		/// <summary>
		/// Uses reference equality, so two distinct subscription objects that compare equal by
		/// value are still kept as separate members.
		/// </summary>
		[NotNull]
		private readonly ThreadSafeSet<UASubscription> _subscriptions =
			new ThreadSafeSet<UASubscription>(ReferenceEqualityComparer<UASubscription>.Instance);

		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UAEngine _engineValue;

		public UASession([NotNull] UAEndpointDescriptor endpointDescriptor)
		{
			ContractUtils.RequiresNotNull(endpointDescriptor, "endpointDescriptor");
			_endpointDescriptor = endpointDescriptor;
			// Created once per session and only replaceable through its private setter, so every
			// lock taken on Serialize for this session uses the same object.
			this.Serialize = new object();
		}

		[NotNull]
		public UAEndpointDescriptor EndpointDescriptor
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _endpointDescriptor; }
			// This internal setter has no null check, yet the contract invariant requires the
			// descriptor to stay non-null, so code inside the assembly must never assign null
			// here.
			internal set { _endpointDescriptor = value; }
		}

		[CanBeNull]
		public UAEngine Engine
		{
			[System.Diagnostics.Contracts.Pure]
			[JetBrains.Annotations.Pure]
			get { return _engineValue; }
			internal set
			{
				var oldValue = _engineValue;
				_engineValue = value;
				// The comparison is by reference: reassigning the same engine does not call
				// OnEngineChange, while clearing it to null does, passing the previous engine.
				if (!ReferenceEquals(_engineValue, oldValue))
				{
					this.OnEngineChange(oldValue);
				}
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void AddSubscription([NotNull] UASubscription subscription)
		{
			ContractUtils.RequiresNotNull(subscription, "subscription");
		}

		[CanBeNull]
		public UASubscription FindSubscription([NotNull] Func<UASubscription, bool> predicate)
		{
			ContractUtils.RequiresNotNull(predicate, "predicate");
			return null;
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public void RemoveSubscription([NotNull] UASubscription subscription)
		{
			ContractUtils.RequiresNotNull(subscription, "subscription");
		}

		protected virtual void AfterSubscriptionAdded([NotNull] UASubscription subscription)
		{
			ContractUtils.RequiresNotNull(subscription, "subscription");
		}

		protected virtual void BeforeSubscriptionRemoved([NotNull] UASubscription subscription)
		{
			ContractUtils.RequiresNotNull(subscription, "subscription");
		}

		protected virtual void OnEngineChange([CanBeNull] UAEngine oldValue)
		{
		}

		/// <summary>
		///   Synchronized critical section resource.
		/// </summary>
		[NotNull]
		protected internal object Serialize { get; private set; }

		[JetBrains.Annotations.Pure]
		[System.Diagnostics.Contracts.Pure]
		protected internal bool IsSerialized()
		{
			// Monitor.IsEntered is true only when the calling thread holds the lock, so a lock
			// held by another thread gives false. This makes it usable as a check in code that
			// must run inside lock(Serialize).
			return Monitor.IsEntered(this.Serialize);
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			Contract.Invariant(_subscriptions != null);
			Contract.Invariant(this.EndpointDescriptor != null);
			Contract.Invariant(this.Serialize != null);
		}
	}
}
