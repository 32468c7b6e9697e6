/*
 * Keeps a view's list of PKI certificates and its command states in step with the certificate
 * stores of the current client-server application. Setting ClientServerApplication moves the
 * CertificatesChanged subscription to the new application and rebuilds the whole list through
 * UpdateControls. The Trusted, Issuer and Rejected toggles, and Delete, call one store-group
 * operation on a single certificate; RefreshCertificate then replaces just that entry and raises
 * StoreContentsChanged. Import and RefreshTrustLists let the view do the work, and on success call
 * UpdateView, which reopens all stores and rebuilds while the view keeps its position and sorting.
 * Most operations do nothing and return false while no store group is loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Extensions.Caching;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
	internal partial class UAManageTrustedCertificatesPresenter
	{
		// ReSharper disable once InconsistentNaming
		public static class CommandNames
		{
			/// <summary>
			/// Each constant equals its own identifier, so Delete is "Delete". The view passes
			/// these strings to GetCommandChecked and GetCommandEnabled, so renaming a constant
			/// changes the string it must send.
			/// </summary>
			public const string Delete = nameof(Delete);
			public const string ImportIssuer = nameof(ImportIssuer);
			public const string ImportTrusted = nameof(ImportTrusted);
			public const string Inspect = nameof(Inspect);
			public const string Issuer = nameof(Issuer);
			public const string Rejected = nameof(Rejected);
			public const string RefreshTrustLists = nameof(RefreshTrustLists);
			public const string Trusted = nameof(Trusted);
			public const string View = nameof(View);
		}

		/// <summary>
		/// The choice returned by the view's delete prompt; Delete handles each value, and any
		/// other value counts as Cancel.
		/// </summary>
		public enum DeleteAction
		{
			Cancel,
			Remove,
			Reject,
		}

		/// <summary>
		/// Null when no application is set; RefreshTrustLists needs it, and GetCommandEnabled uses
		/// it to enable that command.
		/// </summary>
		[CanBeNull]
		private UAEndpointDescriptor GdsEndpointDescriptor =>
			ClientServerApplication?.CertificateRequestParameters.GdsEndpointDescriptor;

		//--- Fields ------------------------------------

		[CanBeNull]
		private IEasyUAClientServerApplication _clientServerApplication;

		/// <summary>
		/// Assigned only in UpdateControls, from the application's instance group, so it stays null
		/// until an application is set. Most operations return early while it is null.
		/// </summary>
		[CanBeNull]
		private IPkiCommunicationStoreGroup _pkiCommunicationStoreGroup;

		[NotNull]
		private readonly IUAManageTrustedCertificatesView _view;

		/// <summary>
		/// The list shared with the view. It is owned by the caller; the presenter clears it,
		/// refills it, removes items and replaces them in place.
		/// </summary>
		[ItemNotNull]
		[NotNull]
		private readonly Collection<TrustedCertificateInfo> _trustedCertificateInfoCollection;

		/// <summary>
		/// Nothing is loaded here; the list stays empty until ClientServerApplication is set.
		/// </summary>
		public UAManageTrustedCertificatesPresenter([NotNull] IUAManageTrustedCertificatesView view,
			[ItemNotNull] [NotNull] Collection<TrustedCertificateInfo> trustedCertificateInfoCollection)
		{
			_trustedCertificateInfoCollection = trustedCertificateInfoCollection;
			_view = view;
		}

		[CanBeNull]
		public IEasyUAClientServerApplication ClientServerApplication
		{
			get { return _clientServerApplication; }
			set
			{
				// Assigning the same instance again is a no-op, so events are not subscribed twice
				// and the list is not rebuilt needlessly.
				if (ReferenceEquals(value, _clientServerApplication)) return;
				IEasyUAClientServerApplication oldValue = _clientServerApplication;
				_clientServerApplication = value;
				// The old value is passed on so that its event handler can be detached.
				OnClientServerApplicationChanged(oldValue);
			}
		}

		public bool Delete([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			// The program's own certificates are never deleted. Returns true only when the
			// certificate was actually removed.
			if (trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Own) ||
				_pkiCommunicationStoreGroup == null) return false;
			// A rejected certificate tells the prompt that the certificate is already in the
			// rejected store.
			bool stored = trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Rejected);
			DeleteAction action = _view.PromptForDeleteAction(stored,
				trustedCertificateInfo.SubjectSimpleName ?? "");
			switch (action)
			{
				case DeleteAction.Cancel:
					return false;
				case DeleteAction.Reject:
					// Rejecting moves the certificate instead of deleting it, and the entry is
					// refreshed in place rather than removed.
					return RejectCertificate(trustedCertificateInfo);
				case DeleteAction.Remove:
					// TryCryptographicAction returns the failure instead of throwing, so the error
					// can be shown and false returned.
					Exception exception = CryptographyUtilities.TryCryptographicAction(() =>
						_pkiCommunicationStoreGroup.RemovePeerOrIssuerCertificate(
							trustedCertificateInfo.Certificate));
					if (exception != null)
					{
						_view.ShowError("Error Deleting PKI Certificate", exception);
						return false;
					}

					// Only this entry is removed; the list is not rebuilt.
					_trustedCertificateInfoCollection.Remove(trustedCertificateInfo);

					StoreContentsChanged?.Invoke(this, EventArgs.Empty);
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Reports whether a toggle shows checked, taken straight from the trust flags. A null
		/// certificate or any other command name gives false.
		/// </summary>
		public bool GetCommandChecked([CanBeNull] TrustedCertificateInfo trustedCertificateInfo,
			[NotNull] string commandName)
		{
			bool isChecked;
			switch (commandName)
			{
				case CommandNames.Trusted:
					if (trustedCertificateInfo == null) return false;
					isChecked = trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Trusted);
					break;
				case CommandNames.Issuer:
					if (trustedCertificateInfo == null) return false;
					isChecked = trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Issuer);
					break;
				case CommandNames.Rejected:
					if (trustedCertificateInfo == null) return false;
					isChecked = trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Rejected);
					break;
				default:
					return false;
			}

			return isChecked;
		}

		/// <summary>
		/// A certificate flagged Own and Trusted, with all stores present, gives Delete false,
		/// Issuer false and Trusted true. Store-based commands also need the matching store. Import
		/// commands are always enabled.
		/// </summary>
		public bool GetCommandEnabled([CanBeNull] TrustedCertificateInfo trustedCertificateInfo,
			[NotNull] string commandName)
		{
			switch (commandName)
			{
				case CommandNames.ImportTrusted:
				case CommandNames.ImportIssuer:
					return true;
				case CommandNames.Inspect:
				case CommandNames.View:
					return trustedCertificateInfo != null;
				case CommandNames.Delete:
					if (trustedCertificateInfo == null) return false;
					return !trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Own);
				case CommandNames.Issuer:
					return _pkiCommunicationStoreGroup?.IssuerStore != null && trustedCertificateInfo != null &&
						   !trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Own) &&
						   !trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Revoked);
				case CommandNames.Rejected:
					return _pkiCommunicationStoreGroup?.RejectedStore != null && trustedCertificateInfo != null;
				case CommandNames.RefreshTrustLists:
					// A null descriptor makes the comparison false, so the command is disabled.
					return GdsEndpointDescriptor?.IsNull == false;
				case CommandNames.Trusted:
					return _pkiCommunicationStoreGroup?.TrustedStore != null && trustedCertificateInfo != null &&
						   !trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Revoked);
				default:
					return false;
			}
		}

		public void ImportIssuer()
		{
			// The result is discarded; with no store group, or no issuer store, nothing happens.
			Import(_pkiCommunicationStoreGroup?.IssuerStore).Ignore();
		}

		public void ImportTrusted()
		{
			Import(_pkiCommunicationStoreGroup?.TrustedStore).Ignore();
		}

		/// <summary>
		/// Toggles issuer trust: a certificate that is an issuer is untrusted as one, any other is
		/// trusted as one. The stale check returns early when the flag and the checked state
		/// differ.
		/// </summary>
		public void Issuer([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			// Determine the current state, based on real data
			bool state = trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Issuer);

			// Determine whether the request (event) is stale
			bool isStale = state != GetCommandChecked(trustedCertificateInfo, CommandNames.Issuer);
			if (isStale)
				return;

			// Process the request
			if (state)
				UntrustIssuerCertificate(trustedCertificateInfo).Ignore();
			else
				TrustIssuerCertificate(trustedCertificateInfo).Ignore();
		}

		/// <summary>
		/// Gathers the open failure of every store and passes the list to the view, even when it is
		/// empty.
		/// </summary>
		public void More()
		{
			if (_pkiCommunicationStoreGroup == null)
				return;
			List<Exception> exceptions = _pkiCommunicationStoreGroup.StoreDictionary.Values
				.Select(store => store.OpenException)
				.Where(exception => exception != null)
				.ToList();
			_view.ShowExceptionList(exceptions);
		}

		/// <summary>
		/// Needs both a GDS endpoint and an application. The view carries out the refresh, and only
		/// a true result rebuilds the list and raises StoreContentsChanged.
		/// </summary>
		public bool RefreshTrustLists()
		{
			UAEndpointDescriptor gdsEndpointDescriptor = GdsEndpointDescriptor;
			if (gdsEndpointDescriptor == null)
				return false;
			IEasyUAClientServerApplication clientServerApplication = ClientServerApplication;
			if (clientServerApplication == null)
				return false;
			bool updated = _view.RefreshTrustLists(clientServerApplication, gdsEndpointDescriptor);
			if (updated)
			{
				UpdateView();
				StoreContentsChanged?.Invoke(this, EventArgs.Empty);
			}
			return updated;
		}

		/// <summary>
		/// A rejected certificate is trusted as a peer; any other certificate is rejected.
		/// </summary>
		public void Rejected([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			// Determine the current state, based on real data
			bool state = trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Rejected);

			// Determine whether the request (event) is stale
			bool isStale = state != GetCommandChecked(trustedCertificateInfo, CommandNames.Rejected);
			if (isStale)
				return;

			// Process the request
			if (state)
				TrustPeerCertificate(trustedCertificateInfo).Ignore();
			else
				RejectCertificate(trustedCertificateInfo).Ignore();
		}

		public void SelectionChanged([CanBeNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			_view.RefreshCommands(trustedCertificateInfo);
		}

		/// <summary>
		/// Untrusting a certificate that is also an issuer removes only its peer trust, so it stays
		/// an issuer; otherwise it is rejected. An untrusted certificate becomes a trusted peer.
		/// </summary>
		public void Trusted([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			// Determine the current state, based on real data
			bool state = trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Trusted);

			// Determine whether the request (event) is stale
			bool isStale = state != GetCommandChecked(trustedCertificateInfo, CommandNames.Trusted);
			if (isStale)
				return;

			// Process the request
			if (state)
			{
				if (trustedCertificateInfo.TrustStatus.HasFlag(CertificateTrustStatus.Issuer))
					UntrustPeerCertificate(trustedCertificateInfo).Ignore();
				else
					RejectCertificate(trustedCertificateInfo).Ignore();
			}
			else
			{
				TrustPeerCertificate(trustedCertificateInfo).Ignore();
			}
		}

		/// <summary>
		/// Raised after a successful delete, import or trust-list refresh, and after each in-place
		/// certificate refresh.
		/// </summary>
		[field: NonSerialized]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Description("Occurs when the store contents has changed.")]
		[System.ComponentModel.DisplayName("Store Contents Changed")]
		public event EventHandler StoreContentsChanged;

		private void ClientServerApplicationOnCertificatesChanged([NotNull] object sender,
			[NotNull] UACertificatesChangedEventArgs e)
		{
			// Rebuilds only when trust lists or own certificates changed. UpdateView is run
			// through the view's Synchronize rather than called directly.
			if (e.TrustListsChanged || e.OwnCertificatesChangedSubIdSet.Count > 0)
			{
				_view.Synchronize(UpdateView);
			}
		}

		/// <summary>
		/// A null store returns false without asking the view. The list is rebuilt only when the
		/// view reports an import.
		/// </summary>
		private bool Import([CanBeNull] IPkiStore pkiStore)
		{
			if (pkiStore == null)
				return false;
			bool updated = _view.ImportCertificate(pkiStore);
			if (updated)
			{
				UpdateView();
				StoreContentsChanged?.Invoke(this, EventArgs.Empty);
			}
			return updated;
		}

		private void OnClientServerApplicationChanged([CanBeNull] IEasyUAClientServerApplication oldValue)
		{
			// Detaching from the old application before attaching to the new one means only the
			// current application's changes trigger rebuilds.
			if (oldValue != null)
				oldValue.CertificatesChanged -= ClientServerApplicationOnCertificatesChanged;
			if (_clientServerApplication != null)
				_clientServerApplication.CertificatesChanged += ClientServerApplicationOnCertificatesChanged;

			// Rebuilds for the new application, or clears the list when it is null.
			UpdateControls();
		}

		/// <summary>
		/// Re-reads every certificate and picks the one with the same thumbprint, ignoring case. If
		/// no store holds it any longer, a copy with status None is used. A UAException leaves the
		/// list unchanged, and so does an entry no longer in the list; neither raises the event.
		/// </summary>
		private void RefreshCertificate([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			if (ClientServerApplication == null || _pkiCommunicationStoreGroup == null)
				return;
			TrustedCertificateInfo newTrustedCertificateInfo;
			try
			{
				// The current info of the certificate, with no trust status when no store holds it any longer.
				newTrustedCertificateInfo =
					GetTrustedCertificateInfos(ClientServerApplication, _pkiCommunicationStoreGroup)
						.FirstOrDefault(info => string.Equals(info.Thumbprint, trustedCertificateInfo.Thumbprint,
							StringComparison.OrdinalIgnoreCase)) ??
					new TrustedCertificateInfo(trustedCertificateInfo.Certificate, CertificateTrustStatus.None, false);
			}
			catch (UAException)
			{
				return;
			}
			int index = _trustedCertificateInfoCollection.IndexOf(trustedCertificateInfo);
			if (index < 0)
				return;
			// Replaces the entry in place, so the list keeps its order and no full rebuild is
			// needed.
			_trustedCertificateInfoCollection[index] = newTrustedCertificateInfo;
			// Commands are refreshed only when the replaced entry is the one the view reports as
			// current.
			if (ReferenceEquals(newTrustedCertificateInfo, _view.CurrentTrustedCertificateInfo))
				_view.RefreshCommands(newTrustedCertificateInfo);
			StoreContentsChanged?.Invoke(this, EventArgs.Empty);
		}

		private bool RejectCertificate([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			if (_pkiCommunicationStoreGroup == null)
				return false;
			Exception exception = CryptographyUtilities.TryCryptographicAction(() =>
				_pkiCommunicationStoreGroup.RejectCertificate(trustedCertificateInfo.Certificate));
			// Runs before the error check, so the entry shows the real store state even when the
			// operation failed.
			RefreshCertificate(trustedCertificateInfo);
			if (exception != null)
			{
				_view.ShowError("Error Rejecting PKI Certificate", exception);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clears the application's cache when it offers ICacheControl, so the rebuild reads fresh
		/// data.
		/// </summary>
		public void Refresh()
		{
			var clientServerApplication = ClientServerApplication;
			if (clientServerApplication != null)
				clientServerApplication.GetService<ICacheControl>()?.InvalidateCache();
			UpdateView();
		}

		private bool TrustIssuerCertificate([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			if (_pkiCommunicationStoreGroup == null)
				return false;
			// Same pattern as RejectCertificate: run the store operation, refresh the entry, then
			// report any error.
			Exception exception = CryptographyUtilities.TryCryptographicAction(() =>
				_pkiCommunicationStoreGroup.TrustIssuerCertificate(trustedCertificateInfo.Certificate));
			RefreshCertificate(trustedCertificateInfo);
			if (exception != null)
			{
				_view.ShowError("Error Trusting Issuer PKI Certificate", exception);
				return false;
			}

			return true;
		}

		private bool TrustPeerCertificate([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			if (_pkiCommunicationStoreGroup == null)
				return false;
			// Same pattern, for peer trust.
			Exception exception = CryptographyUtilities.TryCryptographicAction(() =>
				_pkiCommunicationStoreGroup.TrustPeerCertificate(trustedCertificateInfo.Certificate));
			RefreshCertificate(trustedCertificateInfo);
			if (exception != null)
			{
				_view.ShowError("Error Trusting Peer PKI Certificate", exception);
				return false;
			}

			return true;
		}

		private bool UntrustIssuerCertificate([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			if (_pkiCommunicationStoreGroup == null)
				return false;
			// Same pattern, removing issuer trust.
			Exception exception = CryptographyUtilities.TryCryptographicAction(() =>
				_pkiCommunicationStoreGroup.UntrustIssuerCertificate(trustedCertificateInfo.Certificate));
			RefreshCertificate(trustedCertificateInfo);
			if (exception != null)
			{
				_view.ShowError("Error Untrusting Issuer PKI Certificate", exception);
				return false;
			}

			return true;
		}

		private bool UntrustPeerCertificate([NotNull] TrustedCertificateInfo trustedCertificateInfo)
		{
			if (_pkiCommunicationStoreGroup == null)
				return false;
			// Same pattern, removing only peer trust.
			Exception exception = CryptographyUtilities.TryCryptographicAction(() =>
				_pkiCommunicationStoreGroup.UntrustPeerCertificate(trustedCertificateInfo.Certificate));
			RefreshCertificate(trustedCertificateInfo);
			if (exception != null)
			{
				_view.ShowError("Error Untrusting Peer PKI Certificate", exception);
				return false;
			}

			return true;
		}

		private void UpdateControls()
		{
			// Cleared first, so every early return below leaves an empty list.
			_trustedCertificateInfoCollection.Clear();

			if (ClientServerApplication == null)
			{
				_view.RefreshCommands(null);
				return;
			}

			// The only place where the store group is chosen; every command uses this value.
			_pkiCommunicationStoreGroup = ClientServerApplication.ApplicationStoreGroup.InstanceGroup;
			string sharedStores = "";
			string sharedStoresInstruction = null;
			if (_pkiCommunicationStoreGroup != null)
			{
				var isShared = _pkiCommunicationStoreGroup.IsShared();
				// Switch maps the three sharing states, in this order, to the three texts.
				sharedStores = isShared.Switch("Yes", "No", "Mixed");
				sharedStoresInstruction = isShared.Switch(
					"Using the communication stores shared with other OPC UA programs on the computer.",
					"Using communication stores dedicated to just this OPC UA program.",
					"Some communication stores are shared with other OPC UA programs on the computer.");
				// Appends the location of each store to the instruction text.
				sharedStoresInstruction +=
					"\n\n" + $"Trusted store: {_pkiCommunicationStoreGroup.TrustedStore}\n" +
					$"Issuer store: {_pkiCommunicationStoreGroup.IssuerStore}\n" +
					$"Rejected store: {_pkiCommunicationStoreGroup.RejectedStore}\n" +
					$"Own store: {_pkiCommunicationStoreGroup.OwnStore}";
			}
			_view.SharedStores = sharedStores;
			_view.SharedStoresInstruction = sharedStoresInstruction;
			if (_pkiCommunicationStoreGroup == null)
			{
				_view.RefreshCommands(null);
				return;
			}
			// Pairs each store's key with its open failure, keeping only stores that failed to
			// open.
			List<KeyValuePair<string, Exception>> details = _pkiCommunicationStoreGroup.StoreDictionary
				.Select(pair => new KeyValuePair<string, Exception>(pair.Key, pair.Value.OpenException))
				.Where(pair => pair.Value != null)
				.ToList();
			if (details.Count == 0)
			{
				_view.RefreshViewError = null;
				_view.MoreVisible = false;
			}
			else
			{
				// Produces one line per failed store, as the key, a colon and the failure's
				// message.
				string viewError = string.Join("\n",
					details.Select(pair => pair.Key + ": " + pair.Value.Message));
				_view.RefreshViewError = viewError;
				_view.MoreVisible = true;
			}
			// A UAException while reading certificates is swallowed, so the error text and store
			// details above still reach the view.
			try
			{
				IEnumerable<TrustedCertificateInfo> collection =
					GetTrustedCertificateInfos(ClientServerApplication, _pkiCommunicationStoreGroup);
				_trustedCertificateInfoCollection.AddRange(collection);
			}
			catch (UAException)
			{
				// Ignore
			}
			if (_trustedCertificateInfoCollection.Count == 0)
			{
				// With an empty list no item is selected, so the commands that need a selection
				// are disabled.
				_view.RefreshCommands(null);
			}

			// Called on every path that reaches the end of the method.
			_view.AfterUpdateControls();
		}

		private void UpdateView()
		{
			_view.TryPreservePosition(() =>
			{
				// Stores are reopened before the rebuild, so their contents and open failures are
				// current when UpdateControls reads them.
				_pkiCommunicationStoreGroup?.ReopenAllStores();
				_view.PreserveSorting(UpdateControls);
			});
		}
	}
}
