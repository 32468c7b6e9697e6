using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
	/// <summary>
	/// Provides a mechanism for receiving push-based event notifications from an alarm and event server
	/// via <see cref="EasyAEClient"/> class.
	/// </summary>
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	internal class AEEventsSubscription: IDisposable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AEEventsSubscription"/> class.
		/// </summary>
		public AEEventsSubscription([NotNull] AEReactive reactive, [NotNull] EasyAEClient client, [NotNull] IObserver<EasyAENotificationEventArgs> observer, [NotNull] IEnumerable<int> handles)
		{
			ContractUtils.RequiresNotNull(reactive, "reactive");
			ContractUtils.RequiresNotNull(client, "client");
			ContractUtils.RequiresNotNull(observer, "observer");
			ContractUtils.RequiresNotNull(handles, "handles");
			Reactive = reactive;
			Client = client;
			Observer = observer;
			Handles = handles;
		}

		/// <summary>
		/// Destroys this instance.
		/// </summary>
		~AEEventsSubscription()
		{
			// On finalization this does not call the client, the reactive object or the observer,
			// because Dispose(bool) checks disposing.
			Dispose(false);
		}

		/// <summary>
		/// Releases all resources used by this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// Once disposed deliberately, the finalizer is skipped, so the unsubscribe runs only
			// once on that path.
			GC.SuppressFinalize(this);
		}

		#region Properties

		/// <summary>
		/// The instance of <see cref="EasyAEClient"/> bound to this instance
		/// </summary>
		[NotNull]
		public EasyAEClient Client{ get; private set; }

		/// <summary>
		/// Subscription handles
		/// </summary>
		[NotNull]
		public IEnumerable<int> Handles{get; private set;}

		/// <summary>
		/// Observer
		/// </summary>
		[NotNull]
		public IObserver<EasyAENotificationEventArgs> Observer{ get; private set; }

		/// <summary>
		/// The instance of <see cref="AEReactive"/> that has created this instance of <see cref="AEEventsSubscription"/>.
		/// This instance is where the client will be returned when this instance will be disposed.
		/// </summary>
		[NotNull]
		public AEReactive Reactive{ get; private set; }

		#endregion

		#region Virtual methods

		/// <summary>
		/// Unsubscribes all subscriptions, return the client, tell the observer it has finished.
		/// </summary>
		/// <param name="disposing"><see langword="true" /> when disposing deliberately,
		///	<see langword="false" /> when finilizing</param>
		protected virtual void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls do nothing. It is set before the three
			// steps, so if one throws, a later call does not repeat them.
			if (disposing && !_disposed)
			{
				_disposed = true;
				// Unsubscribe subscription
				IEasyAEClientExtension2.UnsubscribeMultipleEvents(Client, Handles);
				// The order matters: unsubscribe while the client is still held, then return the
				// client, and only then tell the observer the stream has ended.
				Reactive.ReturnClient(Client);
				Observer.OnCompleted();
			}
		}

		#region Private fields

		private bool _disposed;

		#endregion

		#endregion

		#region ObjectInvariant

		// ReSharper disable AssignNullToNotNullAttribute
		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// These hold because the constructor rejects null and the setters are private.
			Contract.Invariant(Client != null);
			Contract.Invariant(Handles != null);
			Contract.Invariant(Observer != null);
			Contract.Invariant(Reactive != null);
		}
		// ReSharper restore AssignNullToNotNullAttribute

		#endregion
	}
}
