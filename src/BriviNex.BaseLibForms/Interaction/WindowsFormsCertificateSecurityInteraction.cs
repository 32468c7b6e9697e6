using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Forms.Internal;

namespace BriviNex.BaseLib.Forms.Interaction
{
    /// <summary>
    /// Windows-Forms certificate interaction on the client.
    /// </summary>
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class WindowsFormsCertificateSecurityInteraction : WindowsFormsInteractionBase, ICertificateSecurityInteraction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsCertificateSecurityInteraction" /> class.
        /// </summary>
        /// <param name="windowsFormsInteractionProvider">The Windows Forms interaction provider. Must not be <c>null</c>.</param>
        public WindowsFormsCertificateSecurityInteraction([NotNull] WindowsFormsInteractionProvider windowsFormsInteractionProvider)
            : base(Always.PassThroughNonNull(windowsFormsInteractionProvider, nameof(windowsFormsInteractionProvider)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsCertificateSecurityInteraction"/> class.
        /// </summary>
        /// <param name="windowsFormsCertificateSecurityInteraction">The Windows-Forms certificate security interaction to use as a template. Must not be <c>null</c>.</param>
        /// <exception cref="System.ArgumentNullException">windowsFormsCertificateSecurityInteraction</exception>
        public WindowsFormsCertificateSecurityInteraction(
            [NotNull] WindowsFormsCertificateSecurityInteraction windowsFormsCertificateSecurityInteraction)
            : base(Always.PassThroughNonNull(windowsFormsCertificateSecurityInteraction, nameof(windowsFormsCertificateSecurityInteraction)))
        {
        }

        /// <summary>
        /// Ascertains if the connection to the server is allowable based on the server certificate or server certificate chain.
        /// </summary>
        /// <param name="serviceProvider">Service provider. Must not be <c>null</c>.</param>
        /// <param name="caption">The caption in a dialog box if needed. Must not be <c>null</c>.</param>
        /// <param name="target">The description of the target to be accessed by the application. Must not be <c>null</c>.</param>
        /// <param name="certificate">The certificate received from the remote party. Must not be <c>null</c>.</param>
        /// <param name="chain">The chain of certificates to scrutinize. Must not be <c>null</c>.</param>
        /// <param name="transportPolicyErrors">The policy errors.</param>
        /// <param name="defaultAccept"><c>true</c> to accept the server by default, <c>false</c> otherwise.</param>
        /// <param name="millisecondsTimeout">The timeout in ms.</param>
        /// <returns>
        /// Returns <c>true</c> if the client should return <c>true</c> to the certificate validation callback.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// serviceProvider
        /// or
        /// caption
        /// or
        /// certificate
        /// or
        /// chain
        /// </exception>
        public bool AcceptRemoteCertificate(
            IServiceProvider serviceProvider, string caption, object target, IPkiCertificate certificate,
            PkiChain chain, TransportPolicyErrors transportPolicyErrors, bool defaultAccept, int millisecondsTimeout)
        {
            // Arguments are checked in order, so only the first null one is reported.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(caption, nameof(caption));
            Always.RequiresNotNull(target, nameof(target));
            Always.RequiresNotNull(certificate, nameof(certificate));
            Always.RequiresNotNull(chain, nameof(chain));

            // CRLF is used because the text is shown in a multiline TextBox, which breaks lines
            // only on \r\n. For example: "Target: server\r\nAssociated status:
            // summary\r\n\r\noverview".
            string information =
                String.Format(CultureInfo.CurrentCulture, "Target: {0}\r\nAssociated status: {1}\r\n\r\n{2}", target,
                    transportPolicyErrors.GetSummary(), IPkiCertificateExtension.SafeGetOverviewString(certificate));

            // The defaultAccept flag decides which button is the default one.
            DialogResult defaultButton = (defaultAccept ? DialogResult.Yes : DialogResult.No);

            // Only DialogResult.Yes accepts the certificate; No and every other result count as
            // rejection.
            bool result =
                (WindowsFormsInteractionProvider.ShowNotificationAndWait(
                    () =>
                    {
                        AcceptCertificateControl? acceptCertificateControl = null;
                        try
                        {
                            // The certificate is non-null here, so setting it enables the view
                            // button.
                            acceptCertificateControl = new AcceptCertificateControl {Information = information, Certificate = certificate};
                            return acceptCertificateControl;
                        }
                        catch (Exception)
                        {
                            acceptCertificateControl?.Dispose();
                            throw;
                        }
                    },
                    RetrieveResultsAction, defaultButton,
                    millisecondsTimeout, caption, MessageBoxIcon.Exclamation, null) == DialogResult.Yes);

            return result;

            // Reads nothing from the control. The answer comes only from the returned
            // DialogResult, so the check box state is never consulted.
            void RetrieveResultsAction(AcceptCertificateControl acceptCertificateControl, DialogResult dialogResult)
            {
            }
        }

        /// <summary>
        /// Supplies the collection of local certificates from which the client certificate will be selected.
        /// </summary>
        /// <param name="serviceProvider">Service provider. Must not be <c>null</c>.</param>
        /// <param name="caption">The caption in a dialog box if needed. Must not be <c>null</c>.</param>
        /// <param name="target">The description of the target. Must not be <c>null</c>.</param>
        /// <param name="defaultCertificates">The default client certificates. Must not be <c>null</c>, and all items in the collection must not be <c>null</c>.</param>
        /// <param name="millisecondsTimeout">The timeout in ms.</param>
        /// <returns>
        /// Returns a <c>null</c> to signal that the call by default searches the certificates in the certificate store.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">
        /// serviceProvider
        /// or
        /// caption
        /// or
        /// target
        /// or
        /// defaultCertificates
        /// </exception>
        /// <exception cref="System.ArgumentException">defaultCertificates</exception>
        public PkiCertificateCollection? SupplyLocalCertificates(IServiceProvider serviceProvider, string caption,
            object target, PkiCertificateCollection defaultCertificates, int millisecondsTimeout)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(caption, nameof(caption));
            Always.RequiresNotNull(target, nameof(target));
            // Checks the collection and each of its items; a null item raises ArgumentException.
            Always.RequiresAllNotNull(defaultCertificates, nameof(defaultCertificates));

            // Null tells the caller to fall back to searching the certificate store; no dialog is
            // shown.
            return null;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of the current instance.</returns>
        public virtual object Clone()
        {
            // The copy goes through this type's constructor, so a derived class that does not
            // override Clone gets a base-type instance back.
            return DeepClone();
        }

        /// <summary>Deep clone.</summary>
        /// <returns>
        /// New instance that is a deep clone of this instance.
        /// </returns>
        [NotNull]
        private WindowsFormsCertificateSecurityInteraction DeepClone()
        {
            return new WindowsFormsCertificateSecurityInteraction(this);
        }
    }
}
