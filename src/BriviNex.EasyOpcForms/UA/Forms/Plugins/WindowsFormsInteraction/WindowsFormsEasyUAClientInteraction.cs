using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.Utilities;
using BriviNex.BaseLib.Forms.Internal;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Forms.Implementation;
using BriviNex.EasyOpc.UA.Interaction;

namespace BriviNex.EasyOpc.UA.Forms.Plugins.WindowsFormsInteraction
{
	/// <summary>
	/// A Windows Forms implementation of <see cref="IEasyUAClientServerInteraction"/>.
	/// </summary>
	class WindowsFormsEasyUAClientInteraction : BaseLib.Forms.Interaction.WindowsFormsInteraction, IEasyUAClientServerInteraction
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="windowsFormsInteractionProvider">The <see cref="WindowsFormsInteractionProvider"/>
		/// to be used.</param>
		public WindowsFormsEasyUAClientInteraction([NotNull] WindowsFormsInteractionProvider windowsFormsInteractionProvider)
			: base(Check.PassThroughNonNull(windowsFormsInteractionProvider, nameof(windowsFormsInteractionProvider)))
		{
		}

		#region 'UAInteraction' properties and methods

		/// <summary>
		/// Returns a string representation of the object.
		/// </summary>
		/// <returns>Always "Windows Forms"</returns>
		public override string ToString()
		{
			return "Windows Forms";
		}

		#endregion

		#region 'EasyUAClientInteraction' properties and methods

		/// <summary>
		/// Ensures that the URL Domain of an endpoint matches one of the domain names in its certificate.
		/// </summary>
		/// <param name="serviceProvider">The service provider to be used.</param>
		/// <param name="endpointUrl">The server endpoint URL (scheme, host, path).</param>
		/// <param name="domains">A comma-separated string containing the list of domains (host names 
		/// and/or IP addresses) in the certificate's Subject Alternate Name certificate extension.</param>
		/// <param name="serverCertificate">The server's certificate.</param>
		/// <param name="defaultReply">If <c>true</c>, a default reply is automatically used
		/// instead of asking the user. Otherwise user's reply is requested.</param>
		/// <param name="millisecondsTimeout">The number of milliseconds to wait before automatically assuming 
		/// the default reply. <see cref="System.Threading.Timeout.Infinite"/> makes the computer wait
		/// until the user replies.</param>
		/// <returns><c>true</c> if the server certificate shall be accepted; <c>false</c> otherwise.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public bool AllowEndpointDomain(IServiceProvider serviceProvider, string endpointUrl, string domains,
			IPkiCertificate serverCertificate, bool defaultReply, int millisecondsTimeout)
		{
			string choiceKey = endpointUrl + "|" + domains;
			// A remembered answer is returned without showing anything, so defaultReply and
			// millisecondsTimeout have no effect once a choice is stored.
			if (_userAllowEndpointDomainChoices.TryGetValue(choiceKey, out var userAllowEndpointDomain))
				return userAllowEndpointDomain;

			// The interaction itself is passed as the cancellation group.
			// CancelNotificationGroup(this) therefore cancels every pending domain prompt of this
			// instance.
			userAllowEndpointDomain = InteractionProvider.ShowNotificationAndWait(
				() =>
				{
					var allowEndpointDomainControl = new AcceptEndpointDomainControl
						{
							Certificate = serverCertificate,
							Domains = domains,
							EndpointUrl = endpointUrl
						};
					// The lifetime of the notification content object is controlled 
					// by the notification infrastructure, so no "using" here.
					return allowEndpointDomainControl;
				},
				(allowEndpointDomainControl, dialogResult) =>
				{
					// Runs on the reply path, and writes happen outside any lock. Callers on
					// several threads share one dictionary that has no synchronization.
					if (allowEndpointDomainControl.Remember)
					{
						// The choice is stored only when the user ticks Remember. The stored value
						// is whatever reply came back, so any reply other than Yes is remembered
						// as a refusal.
						_userAllowEndpointDomainChoices[choiceKey] = (dialogResult == DialogResult.Yes);
					}
				},
				defaultReply ? DialogResult.Yes : DialogResult.No,
				millisecondsTimeout, 
				"OPC-UA Endpoint Domain Mismatch", 
				MessageBoxIcon.Exclamation, 
				this) == DialogResult.Yes;
			return userAllowEndpointDomain;
		}

		/// <summary>
		/// Cancels notifications of a given group.
		/// </summary>
		/// <param name="serviceProvider">The service provider to be used.</param>
		/// <param name="cancellationGroup">The object that groups the notifications.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
			MessageId = "1")]
		public bool CancelNotificationGroup(IServiceProvider serviceProvider, object cancellationGroup)
		{
			// Cancelled notifications complete with Cancel. Because Cancel is not Yes, waiting
			// callers of both prompts get false.
			return InteractionProvider.Notifier.CancelGroup(cancellationGroup, DialogResult.Cancel);
		}

		/// <summary>
		/// Requests the user to accept a certificate.
		/// </summary>
		/// <param name="serviceProvider">The service provider to be used.</param>
		/// <param name="caption">The notification caption.</param>
		/// <param name="endpointUriString">The endpoint URI string.</param>
		/// <param name="validationErrorMessage">The validation error message.</param>
		/// <param name="certificate">The certificate.</param>
		/// <param name="pkiCommunicationStoreGroup">The store isolation logic context.</param>
		/// <param name="defaultAccept">if set to <c>true</c>, the default button will be "Yes"; otherwise "No".</param>
		/// <param name="millisecondsTimeout">The number of milliseconds for the notification to be shown.</param>
		/// <param name="cancellationGroup">The cancellation group.</param>
		/// <returns>
		/// <c>true</c> if the user accepts; otherwise <c>false</c>.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
			MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", 
			MessageId = "5")]
		public bool AcceptCertificate(IServiceProvider serviceProvider, string caption, string endpointUriString, 
			string validationErrorMessage, IPkiCertificate certificate, 
			IPkiCommunicationStoreGroup pkiCommunicationStoreGroup, bool defaultAccept, int millisecondsTimeout, 
			object cancellationGroup)
		{
			// The caller must pass a non-null certificate, because it is dereferenced here before
			// any prompt is shown.
			string information = String.Format(CultureInfo.CurrentCulture,
				"Server endpoint: {0}\r\nValidation errors: {1}\r\n\r\n{2}",
				endpointUriString, validationErrorMessage, certificate.SafeGetOverviewString());

			// Permanent trust is offered only when there is a store to put the certificate into.
			// Otherwise the checkbox is hidden.
			bool enableTrustPermanently = (pkiCommunicationStoreGroup != null);

			// Starts out false so the checkbox is initially unchecked. It also stays false if the
			// reply callback never sets it.
			bool trustPermanently = false;
			var defaultButton = (defaultAccept ? DialogResult.Yes : DialogResult.No);

			bool accepted = InteractionProvider.ShowNotificationAndWait(
				() =>
				{
					var ableTrustCertificateControl = new AcceptCertificateControl
						{
							Certificate = certificate,
							CheckBoxChecked = trustPermanently,
							CheckBoxVisible = enableTrustPermanently,
							Information = information,
							SubTopText = "The remote OPC UA server could not be authenticated due to problems with the certificate it provided. It may be unsafe to proceed.",
							TopText = "The identity of the remote OPC UA server cannot be verified. Do you want to connect anyway?",
						};
					// The lifetime of the notification content object is controlled 
					// by the notification infrastructure, so no "using" here.
					return ableTrustCertificateControl;
				},
				(ableTrustCertificateControl, dialogResult) =>
				{
					// Runs when the reply comes back, before ShowNotificationAndWait returns, so
					// trustPermanently holds the user's checkbox state by the time it is read
					// below.
					trustPermanently = ableTrustCertificateControl.CheckBoxChecked;
				},
				defaultButton, millisecondsTimeout, caption, MessageBoxIcon.Exclamation, cancellationGroup)
				== DialogResult.Yes;

			if (accepted)
			{
				if (trustPermanently)
				{
					// This check repeats the one above. It keeps the call guarded even if the
					// checkbox state was set without the box being shown.
					if (pkiCommunicationStoreGroup != null)
					{
						// Take a risk here - all necessary conditions are checked earlier. Anyway, failure
						// to trust the certificate permanently is not a security concern.
						Exception exception = CryptographyUtilities.TryCryptographicAction(
							() => { pkiCommunicationStoreGroup.TrustPeerCertificate(certificate); });
						// A failure to store the certificate is reported but does not undo the
						// acceptance. The connection is still allowed for this session.
						if (exception != null)
						{
							// The error notice uses the same timeout as the prompt, so it clears
							// itself when the prompt would have.
							InteractionProvider.ShowFaultNotification(millisecondsTimeout, "OPC UA certificate permanent trust error", exception);
						}
					}
				}

				return true;
			}

			return false;
		}
		#endregion

		#region Private Instance Fields

		/// <summary>
		/// Holds the remembered domain decisions for the lifetime of this instance. There is no way
		/// to clear entries other than replacing the instance.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		readonly Dictionary<string, bool> _userAllowEndpointDomainChoices = new Dictionary<string, bool>();
		#endregion
		#region DEBUG

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}
		#endregion
	}
}
