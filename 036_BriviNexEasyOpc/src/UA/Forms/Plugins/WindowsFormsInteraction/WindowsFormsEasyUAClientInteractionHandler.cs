namespace BriviNex.EasyOpc.UA.Forms.Plugins.WindowsFormsInteraction
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.Forms.Common.Extensions;
    using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions;
    using BriviNex.EasyOpc.UA.Interaction;
    using BriviNex.EasyOpc.UA.Plugins.WindowsFormsInteraction;
    using Implementation;

    #endregion

    /// <summary>
    /// A class providing user interaction through Windows Forms notifications.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class forwards the interaction with the user to an <see cref="INotifier"/> implementation.
    /// The notification area of the notifier is sized to 375x300 pixels.
    /// </para>
    /// </remarks>
    internal class WindowsFormsEasyUAClientInteractionHandler : IEasyUAClientInteractionHandler
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsEasyUAClientInteractionHandler"/> class.
        /// </summary>
        /// <param name="parameters">parameters controlling the interaction handler</param>
        public WindowsFormsEasyUAClientInteractionHandler([NotNull] UAWindowsFormsInteractionPluginParameters parameters)
        {
            // The notifier and its window resources are created on first use, not on construction,
            // which keeps a handler that never interacts free of UI objects. Lazy's default mode
            // also makes this creation thread-safe.
            _lazyNotifier = new Lazy<INotifier>(() => CreateNotifier(parameters.UseParallelNotifier));
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Both notifier kinds are sized by this one value, so changing it resizes every
        /// notification this handler shows.
        /// </summary>
        private static Size NotifierControlAreaSize
        {
            get { return new Size(375, 300); }
        }

        #endregion

        #region Standard Overrides

        /// <summary>
        /// Returns the default textual representation of this object instance.
        /// </summary>
        [NotNull]
        public override string ToString()
        {
            return "Windows Forms";
        }

        #endregion

        #region IEasyUAClientInteractionHandler Members

        /// <summary>
        /// Determines whether the current interaction handler can interact with the user.
        /// </summary>
        public bool CanInteract()
        {
            // In a non-interactive session, such as a service, no notification can be shown, so
            // callers are told not to interact.
            return Environment.UserInteractive;
        }

        /// <summary>
        /// When set, causes that on an attempt to open another OPC connection from the
        /// same process, the console (if any) is closed and further interaction is disabled.
        /// </summary>
        public bool SilenceOtherConsole
        {
            // Returning true lets the console be closed and silenced when another connection is
            // opened from the same process.
            get { return true; }
        }

        /// <summary>
        /// When set, causes that on an attempt to open another OPC connection from the
        /// same process, the GUI of any interaction handler that supports GUI
        /// is suppressed.
        /// </summary>
        public bool SilenceOtherWindows
        {
            get { return false; } // This is presently unsupported.
        }

        /// <summary>
        /// Called when there remain permitted domains for the endpoint URL, but the
        /// certificate domains do not match.
        /// </summary>
        /// <param name="endpointUrl">The endpoint URL.</param>
        /// <param name="domains">Concatenated permitted endpoint domain names.</param>
        /// <param name="serverCertificate">The server's certificate.</param>
        /// <param name="defaultReply">The default reply, to be used in case the question
        /// can not or should not be asked.</param>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait for information.</param>
        public bool AllowEndpointDomain(string endpointUrl, string domains, X509Certificate2 serverCertificate, bool defaultReply,
            int millisecondsTimeout)
        {
            string choiceKey = endpointUrl + "|" + domains;

            bool answer;
            // A remembered choice is returned without showing any notification, so the timeout and
            // default reply are ignored for this key. Choices are kept only for the lifetime of
            // this handler instance.
            if (_userAllowEndpointDomainChoices.TryGetValue(choiceKey, out answer))
            {
                return answer;
            }

            DialogResult dialogResult = ShowNotificationAndWait(
                () => new AcceptEndpointDomainControl()
                {
                    EndpointUrl = endpointUrl,
                    Domains = domains,
                    Certificate = serverCertificate,
                },
            (allowEndpointDomainControl, dr) =>
                {
                    // The choice is stored only when the user ticked Remember on the control. The
                    // stored value is true only for Yes, so any other result is remembered as a
                    // refusal.
                    if (allowEndpointDomainControl.Remember)
                    {
                        _userAllowEndpointDomainChoices[choiceKey] = (dr == DialogResult.Yes);
                    }
                },
            (defaultReply ? DialogResult.Yes : DialogResult.No),
            millisecondsTimeout,
            Resource1.UAClientSessionBase_AllowEndpointDomainNotification_EndpointDomainMismatch,
            MessageBoxIcon.Warning,
            this);

            // Anything other than Yes counts as a refusal, including Cancel and a timeout that
            // resolves to No.
            bool value = (dialogResult == DialogResult.Yes);
            return value;
        }

        public bool CancelNotificationGroup(object cancellationGroup)
        {
            // Open notifications in the group are completed with Cancel, and both
            // AllowEndpointDomain and AcceptCertificate read that result as a refusal.
            return Notifier.CancelGroup(cancellationGroup, DialogResult.Cancel);
        }

        public Task GenericMessage(string message, int millisecondsTimeout)
        {
            // The result is discarded. The method returns only after the notification has closed
            // or timed out, and it hands back an already completed task.
            Notifier.ShowMessageAndWait(message, "Message",
                MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
                millisecondsTimeout);

            return System.Threading.Tasks.Task.FromResult(0);
        }

        public Task<bool> GenericYesNoQuestion(string question, bool defaultAnswer, int millisecondsTimeout)
        {
            DialogResult dialogResult = Notifier.ShowMessageAndWait(
                question, "Yes/No Question",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                (defaultAnswer ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2),
                millisecondsTimeout);

            // The call has already blocked until an answer or the timeout, so the task is always
            // completed when it is returned.
            return System.Threading.Tasks.Task.FromResult(dialogResult == DialogResult.Yes);
        }

        /// <summary>
        /// Ask the user whether he wants to accept the certificate.
        /// </summary>
        /// <param name="caption">The caption of the notification.</param>
        /// <param name="endpointUriString">The endpoint URI string.</param>
        /// <param name="validationErrorMessage">The validation error.</param>
        /// <param name="certificate">The certificate to be accepted or rejected.</param>
        /// <param name="defaultAccept">The default response.</param>
        /// <param name="millisecondsTimeout">The number of milliseconds to wait for information.</param>
        /// <param name="cancellationGroup">The cancellation group of the notification.</param>
        /// <returns><c>true</c> if the certificate has been accepted; otherwise, <c>false</c>.</returns>
        public bool AcceptCertificate(string caption, string endpointUriString, string validationErrorMessage,
            X509Certificate certificate, bool defaultAccept, int millisecondsTimeout, object cancellationGroup)
        {
            // certificate is dereferenced here, so a null certificate throws before any
            // notification is shown.
            string information = string.Format(CultureInfo.CurrentCulture,
                Resource1.UAClientEngineBase_UserAcceptCertificate_InformationFormat,
                endpointUriString, validationErrorMessage, certificate.GetOverviewString());

            DialogResult dialogResult = ShowNotificationAndWait(
                () => new AcceptCertificateControl()
                {
                    Information = information,
                    Certificate = certificate as X509Certificate2,
                },
                (acceptCertificateControl, dr) => { },
                (defaultAccept ? DialogResult.Yes : DialogResult.No),
                millisecondsTimeout,
                caption,
                MessageBoxIcon.Warning,
                cancellationGroup);

            if (dialogResult == DialogResult.Yes)
                return true;
            
            return false;
        }

        #endregion

        #region Private Properties

        [NotNull]
        private INotifier Notifier
        {
            get
            {
                INotifier value = _lazyNotifier.Value;
                return value;
            }
        }

        #endregion

        #region Private Methods

        [NotNull]
        private INotifier CreateNotifier(bool useParallelNotifier)
        {
            INotifier notifier;
            if (useParallelNotifier)
            {
                notifier = new ParallelNotifier(NotifierControlAreaSize);
            }
            else
            {
                notifier = new SimpleNotifier(NotifierControlAreaSize);
            }
            return notifier;
        }

        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode",
            Justification = "Object invariant is required by code verifier.")]
        private void ObjectInvariant()
        {
        }

        private DialogResult ShowNotificationAndWait<TControl>([NotNull] Func<TControl> createControlFunc,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction, DialogResult defaultResult, int millisecondsTimeout,
            [NotNull] [LocalizationRequired(true)] string description, MessageBoxIcon icon, [CanBeNull] object cancellationGroup)
            where TControl : Control
        {
            // The Show call is wrapped so that the notification belongs to cancellationGroup and
            // CancelNotificationGroup can close it. When the group is null, the notification is
            // not part of any group.
            DialogResult dialogResult = Notifier.ShowAndWaitInCancellationGroup(
                () => Notifier.Show(createControlFunc, retrieveResultsAction,
                    defaultResult, millisecondsTimeout, description, icon), cancellationGroup);
            
            return dialogResult;
        }

        #endregion

        #region Private Fields

        [NotNull]
        private readonly Lazy<INotifier> _lazyNotifier;

        /// <summary>
        /// Validation of endpoint domains provides a UI question to user to whether the domain shall be accepted.
        /// If this flag is checked by the user, this dictionary remembers the result for further questions.
        /// A key consists of endpoint URL and concatenated domain names.
        /// </summary>
        [NotNull]
        private readonly Dictionary<string, bool> _userAllowEndpointDomainChoices = new Dictionary<string, bool>();

        #endregion
    }
}
