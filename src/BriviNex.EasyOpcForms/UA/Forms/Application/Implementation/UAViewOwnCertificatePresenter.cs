using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Examination;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Shows the own certificate (or certificate pack) of an application and the outcome of its examination, and offers
    /// the fix actions that the owner registers for the examination elements found.
    /// </summary>
    internal class UAViewOwnCertificatePresenter
    {
        public UAViewOwnCertificatePresenter([NotNull] IUAViewOwnCertificateView view)
        {
            _view = view;
        }

        #region Public Properties

        /// <summary>
        /// Setting it only stores it; <see cref="Refresh"/> shows it.
        /// </summary>
        [NotNull]
        public string CertificateSubId { get; set; } = "";

        /// <summary>
        /// Null selects the whole certificate pack. Setting it only stores it; <see cref="Refresh"/> shows it.
        /// </summary>
        [CanBeNull]
        public UANodeId CertificateTypeId { get; set; }

        /// <summary>
        /// Setting it only stores it; <see cref="Refresh"/> shows it.
        /// </summary>
        [CanBeNull]
        public IEasyUAClientServerApplication ClientServerApplication { get; set; }

        /// <summary>
        /// The elements of the last examination.
        /// </summary>
        [NotNull]
        public ISet<UACertificateExaminationElement> ExaminationElementSet { get; private set; } =
            new HashSet<UACertificateExaminationElement>();

        public ExaminationSeverity ExaminationSeverity { get; private set; }

        public bool HasCertificate { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Registers an action that fixes an element of the current examination. The actions are dropped when the
        /// examination is redone; <see cref="Fix"/> performs the first one registered.
        /// </summary>
        public void AddFixAction([NotNull] Action fixAction)
        {
            _fixActions.Add(fixAction);
            _view.SetCommands(_examinationException != null, true);
        }

        public void Fix()
        {
            _fixActions.FirstOrDefault()?.Invoke();
        }

        /// <summary>
        /// Shows the exception that the examination met.
        /// </summary>
        public void More()
        {
            if (_examinationException != null)
                _view.ShowExceptionOrAggregate(_examinationException);
        }

        /// <summary>
        /// Examines the own certificate (or pack) again and shows it, together with the certificates in
        /// <paramref name="certificatesResult"/>: the outcome of reading the (non-null) certificates of
        /// <see cref="ClientServerApplication"/> for <see cref="CertificateSubId"/> and <see cref="CertificateTypeId"/>,
        /// which the caller has just done. It is not consulted without an application.
        /// </summary>
        public void Refresh([NotNull] ValueResult<IReadOnlyList<IPkiCertificate>> certificatesResult)
        {
            var application = ClientServerApplication;
            _view.ViewVisible = true;
            _view.ViewEnabled = application != null;
            _fixActions.Clear();

            ExaminationSummary<UACertificateExaminationElement> summary;
            IReadOnlyList<IPkiCertificate> certificates;
            if (application == null)
            {
                summary = ExaminationUtilities.Summarize(Enumerable.Empty<ExaminationEntry<UACertificateExaminationElement>>());
                certificates = Array.Empty<IPkiCertificate>();
                _view.StatusMessageVisible = false;
            }
            else
            {
                summary = new UAOwnCertificateExaminer(application, CertificateSubId, CertificateTypeId)
                    {PrivateKeyPasswordChangeFeasible = true}.ExamineAndSummarize();
                certificates = certificatesResult.Value ?? (IReadOnlyList<IPkiCertificate>)Array.Empty<IPkiCertificate>();
                _view.StatusMessage = certificatesResult.Succeeded
                    ? (certificates.Count == 0 ? "There is no own certificate." : "")
                    : certificatesResult.ErrorMessageBrief;
                _view.StatusMessageIsError = !certificatesResult.Succeeded;
                _view.StatusMessageVisible = !certificatesResult.Succeeded || certificates.Count == 0;
            }
            _certificate = certificates.FirstOrDefault();
            _examinationException = summary.InspectableException;

            if (CertificateTypeId == null)
            {
                _view.PkiCertificateInfo = null;
                _view.PkiCertificateInfoList = certificates.Select(certificate => new PkiCertificateInfo(certificate)).ToList();
            }
            else
            {
                _view.PkiCertificateInfoList = null;
                _view.PkiCertificateInfo = _certificate == null ? null : new PkiCertificateInfo(_certificate);
            }
            _view.ExaminationBrief = summary.Brief;
            _view.ExaminationInstruction = summary.Instruction;
            _view.ExaminationSeverity = summary.Severity;
            _view.SetCommands(_examinationException != null, false);

            var hasCertificate = certificates.Count != 0;
            if (hasCertificate != HasCertificate)
            {
                HasCertificate = hasCertificate;
                HasCertificateChanged?.Invoke(this, EventArgs.Empty);
            }
            if (summary.Severity != ExaminationSeverity)
            {
                ExaminationSeverity = summary.Severity;
                ExaminationSeverityChanged?.Invoke(this, EventArgs.Empty);
            }
            // Raised on each examination: the owner registers the fix actions for the elements found.
            ExaminationElementSet = summary.ElementSet;
            ExaminationElementSetChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the certificate (the first of the pack) in the certificate viewer.
        /// </summary>
        public void ViewCertificate()
        {
            if (_certificate != null)
                _view.View(_certificate);
        }

        #endregion

        #region Public Events

        public event EventHandler ExaminationElementSetChanged;

        public event EventHandler ExaminationSeverityChanged;

        public event EventHandler HasCertificateChanged;

        #endregion

        #region Private Fields

        [NotNull] private readonly IUAViewOwnCertificateView _view;

        [NotNull, ItemNotNull] private readonly List<Action> _fixActions = new List<Action>();

        [CanBeNull] private IPkiCertificate _certificate;

        [CanBeNull] private Exception _examinationException;

        #endregion
    }
}
