/*
 * Manages an application's own OPC UA certificates, or its whole certificate pack, through a view
 * and a companion UAViewOwnCertificatePresenter. It reads the pack, plus the single certificate
 * when CertificateTypeId is set, and hands them to the companion presenter for examination. The
 * examination results come back through three events and become enabled commands, a status and fix
 * actions. User commands first check whether the current certificates are ready, may prompt for a
 * generate action or a password, and then let the view create, obtain, import, export, protect or
 * remove. Changes to the application, sub-id or type id all funnel into RefreshView, and the GDS
 * certificate type list is loaded on a FIFO worker with a five-second fallback to built-in types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Specialized.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Extensions;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Examination;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <preliminary/>
    internal class UAManageOwnCertificatePresenter
    {
        #region Declarations

        /// <summary>
        /// The answer a user gives when the current certificates cannot simply be recreated or
        /// reobtained. Cancel aborts. Normal keeps the current password path. The other two values
        /// generate with SetNewPassword true, either with the default empty password or with a new
        /// password entered by the user.
        /// </summary>
        [DesignableAttribute]
        [DisplayName2("Generate Action")]
        public enum GenerateAction
        {
            Cancel,
            Normal,
            /// <summary>
            /// Leads to a create or obtain call with SetNewPassword true and an empty new password.
            /// </summary>
            NoPrivateKeyPasswordProtection,
            /// <summary>
            /// Leads to a password prompt, or uses a password already entered in a remedy dialog,
            /// before creating or obtaining with that password set.
            /// </summary>
            ProtectPrivateKeyWithNewPassword
        }

        /// <summary>
        /// Seeds the view's RSA minimum and replaces a stored application minimum of 0 in
        /// RefreshView. RegenerateCertificates also uses it as a floor, so an application minimum
        /// of 1024 still asks for 2048.
        /// </summary>
        public const int DefaultNonZeroMinimumKeySizeForRsa = 2048;

        #endregion

        /// <summary>
        /// Subscribes to the companion presenter's examination, severity and certificate events, so
        /// that its results drive commands, StatusInfo and HasCertificate from then on. It then
        /// seeds the view with 60 months and 2048 bits and with the choice lists. No application is
        /// set yet, so no certificates are read until ClientServerApplication is assigned.
        /// </summary>
        public UAManageOwnCertificatePresenter(
            [NotNull] IUAManageOwnCertificateView view, [NotNull] UAViewOwnCertificatePresenter viewOwnCertificatePresenter)
        {
            _view = view;
            _viewOwnCertificatePresenter = viewOwnCertificatePresenter;
            _viewOwnCertificatePresenter.ExaminationElementSetChanged += viewOwnCertificatePresenter_ExaminationElementSetChanged;
            _viewOwnCertificatePresenter.ExaminationSeverityChanged += viewOwnCertificatePresenter_ExaminationSeverityChanged;
            _viewOwnCertificatePresenter.HasCertificateChanged += viewOwnCertificatePresenter_HasCertificateChanged;
            _view.ValidityPeriodInMonths = 60;
            // The choice lists come from well-known values declared by attribute on the
            // CertificateGenerationParameters properties, so the offered choices follow that type.
            _view.ValidityPeriodInMonthsItems = WellKnownValueAttribute.GetValuesForProperty<int>(
                typeof(CertificateGenerationParameters), nameof(CertificateGenerationParameters.ValidityPeriodInMonths));
            _view.MinimumKeySizeForRsa = Math.Max(0, DefaultNonZeroMinimumKeySizeForRsa);
            _view.MinimumKeySizeForRsaItems = WellKnownValueAttribute.GetValuesForProperty<int>(
                typeof(CertificateGenerationParameters), nameof(CertificateGenerationParameters.MinimumKeySizeForRsa));
        }

        #region Private Static Methods

        /// <summary>
        /// Turns a readiness failure into the instruction line of the generate-action prompt. An
        /// IncorrectPasswordException, or an aggregate made only of them, gets the password
        /// message; any other exception gets the generic one. A null exception is rejected by the
        /// check.
        /// </summary>
        [NotNull]
        private static string GetInstruction([NotNull] Exception exception)
        {
            if (!Check.PassThroughNonNull(exception, nameof(exception)).IsOfTypeOrHomogenousAggregate<IncorrectPasswordException>())
                return "Error obtaining or validating the current certificate(s).";
            return "The current private key password is incorrect.";
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Defaults to true. A change re-evaluates whether create and obtain are enabled and shows
        /// or hides the password controls. Password fix actions read it only when the examination
        /// set next changes.
        /// </summary>
        public bool AllowChangePrivateKeyPassword
        {
            get { return _allowChangePrivateKeyPassword; }
            set
            {
                // An unchanged value returns early, so the change handler runs only on real
                // changes; the other setters here follow the same pattern.
                if (value == _allowChangePrivateKeyPassword)
                    return;
                _allowChangePrivateKeyPassword = value;
                OnAllowChangePrivateKeyPasswordChanged();
            }
        } private bool _allowChangePrivateKeyPassword = true;

        /// <summary>
        /// Defaults to true. It toggles the visibility of the obtain command. When false,
        /// AddFixActions offers no CA-signed remedies and RefreshCertificateTypes does not query
        /// types.
        /// </summary>
        public bool AllowPullCertificateManagement
        {
            get { return _allowPullCertificateManagement; }
            set
            {
                if (value == _allowPullCertificateManagement)
                    return;
                _allowPullCertificateManagement = value;
                OnAllowPullCertificateManagementChanged();
            }
        } private bool _allowPullCertificateManagement = true;

        /// <summary>
        /// A new sub-id is copied to the companion presenter and then triggers a full RefreshView,
        /// which rereads the pack and the password state.
        /// ClientServerApplicationOnCertificatesChanged also uses this value to filter certificate
        /// events.
        /// </summary>
        [Description("The sub-id of the certificate. Normally an empty string.")]
        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        public string CertificateSubId
        {
            get { return _certificateSubId; }
            set
            {
                if (value == _certificateSubId)
                    return;
                _certificateSubId = value;
                _viewOwnCertificatePresenter.CertificateSubId = value;
                OnClientServerApplicationOrContentsChanged();
            }
        } [NotNull] private string _certificateSubId = "";

        /// <summary>
        /// Null means the whole pack is managed. A value narrows reading, validation, creation and
        /// removal to that one type. Like the sub-id, a change is copied to the companion presenter
        /// and runs RefreshView.
        /// </summary>
        [CanBeNull]
        public UANodeId CertificateTypeId
        {
            get { return _certificateTypeId; }
            set
            {
                if (value == _certificateTypeId)
                    return;
                _certificateTypeId = value;
                _viewOwnCertificatePresenter.CertificateTypeId = value;
                OnClientServerApplicationOrContentsChanged();
            }
        } [CanBeNull] private UANodeId _certificateTypeId;

        /// <summary>
        /// Reassigning the same instance does nothing. A different instance moves the
        /// CertificatesChanged subscription before the view is refreshed. Null is allowed: most
        /// commands then return false, and RefreshView skips the fields derived from the
        /// application.
        /// </summary>
        [CanBeNull]
        public IEasyUAClientServerApplication ClientServerApplication
        {
            get { return _clientServerApplication; }
            set
            {
                if (ReferenceEquals(value, _clientServerApplication)) // For performance
                    return;
                // The old value is kept so that OnClientServerApplicationChanged can unsubscribe
                // from it after the field has been replaced.
                var oldValue = _clientServerApplication;
                _clientServerApplication = value;
                OnClientServerApplicationChanged(oldValue);
            }
        } [CanBeNull] private IEasyUAClientServerApplication _clientServerApplication;

        /// <summary>
        /// Mirrors the companion presenter and is only updated from its HasCertificateChanged
        /// event; each real change raises this class's own HasCertificateChanged.
        /// </summary>
        public bool HasCertificate
        {
            get { return _hasCertificate; }
            private set
            {
                if (value == _hasCertificate)
                    return;
                _hasCertificate = value;
                OnHasCertificateChanged();
            }
        }
        private bool _hasCertificate;

        /// <summary>
        /// Set from the companion presenter's examination severity; each new value raises
        /// StatusInfoChanged.
        /// </summary>
        public StatusInfo StatusInfo
        {
            get { return _statusInfo; }
            private set
            {
                if (value == _statusInfo)
                    return;
                _statusInfo = value;
                OnStatusInfoChanged();
            }
        } private StatusInfo _statusInfo;

        #endregion

        #region Private Properties

        /// <summary>
        /// Builds a fresh object on every read from the two values currently in the view, so a
        /// create uses whatever the user, RefreshCertificateControls or RegenerateCertificates last
        /// put there. The other fields are left as the parameterless constructor sets them.
        /// </summary>
        [NotNull]
        private CertificateGenerationParameters CertificateGenerationParameters
        {
            get
            {
                return new CertificateGenerationParameters
                {
                    MinimumKeySizeForRsa = _view.MinimumKeySizeForRsa,
                    ValidityPeriodInMonths = _view.ValidityPeriodInMonths
                };
            }
        }

        /// <summary>
        /// A null GDS endpoint in the view is replaced with UAEndpointDescriptor.Null, so the
        /// request parameters always receive a descriptor object.
        /// </summary>
        [NotNull]
        private UACertificateRequestParameters CertificateRequestParameters
        {
            get { return new UACertificateRequestParameters(_view.GdsEndpointDescriptor ?? UAEndpointDescriptor.Null); }
        }

        /// <summary>
        /// A type selected in the GDS type list wins. With no selection this falls back to
        /// CertificateTypeId, which may itself be null.
        /// </summary>
        [CanBeNull]
        private UANodeId GdsCertificateTypeId
        {
            get { return _view.GdsCertificateTypeElement?.CertificateTypeId ?? CertificateTypeId; }
        }

        /// <summary>
        /// Null means unknown, for example when no application is set. Each change is mirrored to
        /// the view. The password reset command is enabled only when the value is true.
        /// </summary>
        private bool? HasPrivateKeyPasswordNullable
        {
            get { return _hasPrivateKeyPasswordNullable; }
            set
            {
                if (value == _hasPrivateKeyPasswordNullable)
                    return;
                _hasPrivateKeyPasswordNullable = value;
                _view.HasPrivateKeyPasswordNullable = value;
                _view.ResetPrivateKeyPasswordEnabled = HasPrivateKeyPasswordNullable ?? false;
            }
        } private bool? _hasPrivateKeyPasswordNullable;

        /// <summary>
        /// False when no application is set, which disables the GDS remedies and the type loading.
        /// </summary>
        private bool IsLicensedForGds
        {
            get { return ClientServerApplication?.SupportsGds ?? false; }
        }

        /// <summary>
        /// The last read of the certificate pack, replaced by each RefreshCertificateControls.
        /// Readiness checks and RefreshCertificateTypes use it instead of reading again. It starts
        /// as a success with a null value, which counts as no certificates, and its setter rejects
        /// null.
        /// </summary>
        [NotNull]
        private ValueResult<UANodeIdPkiCertificateDictionary> PkiCertificateDictionaryResult
        {
            get { return _pkiCertificateDictionaryResult; }
            set { _pkiCertificateDictionaryResult = Check.PassThroughNonNull(value, nameof(value)); }
        } [NotNull] private ValueResult<UANodeIdPkiCertificateDictionary> _pkiCertificateDictionaryResult =
            ValueResult.Success<UANodeIdPkiCertificateDictionary>(null);

        /// <summary>
        /// The last read of the certificate of CertificateTypeId. It is only reassigned while a
        /// type id is set, and it is only consulted in that case.
        /// </summary>
        [NotNull]
        private ValueResult<IPkiCertificate> PkiCertificateResult
        {
            get { return _pkiCertificateResult; }
            set { _pkiCertificateResult = Check.PassThroughNonNull(value, nameof(value)); }
        } [NotNull] private ValueResult<IPkiCertificate> _pkiCertificateResult = ValueResult.Success<IPkiCertificate>(null);

        #endregion

        #region Public Methods

        /// <summary>
        /// Checks readiness requiring only a correct password, not full validity. If nothing needs
        /// remedying it creates with the current password. Otherwise the user picks a generate
        /// action. Cancel and any unknown value return false.
        /// </summary>
        public bool CreateOwnCertificates()
        {
            switch (SelectGenerateAction(true, "Recreate Own OPC UA Certificate(s)",
                "The certificate(s) therefore cannot be recreated (with the same password) at this time. Fix the current private key password and retry.\n\n" +
                "You can also create own certificate(s) from scratch, with private key and:",
                "BriviNex.{C5CDA726}"))
            {
            case GenerateAction.Normal:
                return PerformCreateOwnCertificates();

            case GenerateAction.NoPrivateKeyPasswordProtection:
                return CreateOwnCertificatesWithNoPrivateKeyPasswordProtection();

            case GenerateAction.ProtectPrivateKeyWithNewPassword:
                return CreateOwnCertificatesAndProtectPrivateKeyByNewPassword();

            case GenerateAction.Cancel:
            default:
                return false;
            }
        }

        /// <summary>
        /// Cancelling the password prompt returns false and creates nothing.
        /// </summary>
        public bool CreateOwnCertificatesAndProtectPrivateKeyByNewPassword()
        {
            if (!PromptForNewPrivateKeyPassword(out var newPrivateKeyPassword))
                return false;
            return PerformCreateOwnCertificates(true, newPrivateKeyPassword);
        }

        /// <summary>
        /// Passes SetNewPassword true together with the default empty password.
        /// </summary>
        public bool CreateOwnCertificatesWithNoPrivateKeyPasswordProtection()
        {
            return PerformCreateOwnCertificates(true);
        }

        /// <summary>
        /// Returns false without calling the view when no application is set. The false flag is the
        /// only difference from ExportOwnCertificatesWithPrivateKey.
        /// </summary>
        public bool ExportOwnCertificates()
        {
            return ClientServerApplication != null &&
                   _view.ExportOwnCertificateOrCertificatePack(ClientServerApplication, CertificateTypeId, false);
        }

        public bool ExportOwnCertificatesWithPrivateKey()
        {
            return ClientServerApplication != null &&
                   _view.ExportOwnCertificateOrCertificatePack(ClientServerApplication, CertificateTypeId, true);
        }

        /// <summary>
        /// Obtain is enabled only for a descriptor that is present and not Null. Comparing the
        /// null-conditional result with false also disables obtain when the descriptor is missing.
        /// The instruction is cleared when obtain is enabled, and the certificate types are then
        /// reloaded for the new endpoint.
        /// </summary>
        public void GdsEndpointDescriptorChanged()
        {
            var hasGdsEndpointDescriptor = _view.GdsEndpointDescriptor?.IsNull == false;
            _view.ObtainNewCertificateEnabled = hasGdsEndpointDescriptor;
            var instruction = hasGdsEndpointDescriptor
                ? null
                : "In order to enable this command, enter or select the GDS endpoint first.";
            _view.ObtainNewCertificateInstruction = instruction;
            RefreshCertificateTypes();
        }

        /// <summary>
        /// Does nothing without an application. Whatever the view's import reports is not passed
        /// back.
        /// </summary>
        public void ImportOwnCertificates()
        {
            if (ClientServerApplication == null)
                return;
            _view.ImportOwnCertificateOrCertificatePack(ClientServerApplication, CertificateTypeId);
        }

        /// <summary>
        /// Unlike CreateOwnCertificates, this requires full validity, so any validation error leads
        /// to the generate-action prompt, not just a wrong password. Both alternative paths pass
        /// false, so certificates with an incorrect or empty-in-use password are removed without a
        /// further confirmation.
        /// </summary>
        public bool ObtainNewCertificates()
        {
            switch (SelectGenerateAction(false, "Reobtain New OPC UA Certificate(s)",
                "The certificate(s) therefore cannot be reobtained (with the same password) at this time. Fix the current private key password and retry.\n\n" +
                "You can also obtain new certificate(s) from scratch, with private key and:",
                "BriviNex.{FEC8280B}"))
            {
            case GenerateAction.Normal:
                return PerformObtainNewCertificates();

            case GenerateAction.NoPrivateKeyPasswordProtection:
                return ObtainNewCertificatesWithNoPrivateKeyPasswordProtection(false);

            case GenerateAction.ProtectPrivateKeyWithNewPassword:
                return ObtainNewCertificatesAndProtectPrivateKeyByNewPassword(false, null);

            case GenerateAction.Cancel:
            default:
                return false;
            }
        }

        /// <summary>
        /// When the examination shows IncorrectPassword or UseEmptyPassword, the current
        /// certificates are removed first; a refusal or a failed removal stops here. A null
        /// password triggers a prompt. A non-null one, such as the one from the remedy dialog, is
        /// used as given.
        /// </summary>
        public bool ObtainNewCertificatesAndProtectPrivateKeyByNewPassword(bool askForCertificateRemovalConfirmation, [CanBeNull] string newPrivateKeyPassword)
        {
            if (!RemoveOwnCertificatesIfWeDoNotHavePassword(askForCertificateRemovalConfirmation))
                return false;
            // The order matters: the removal happens before the prompt, so cancelling the prompt
            // can leave the certificates already removed.
            if (newPrivateKeyPassword == null && !PromptForNewPrivateKeyPassword(out newPrivateKeyPassword))
                return false;
            return PerformObtainNewCertificates(true, newPrivateKeyPassword);
        }

        /// <summary>
        /// Same removal step as above, then obtains with SetNewPassword true and an empty password.
        /// </summary>
        public bool ObtainNewCertificatesWithNoPrivateKeyPasswordProtection(bool askForCertificateRemovalConfirmation)
        {
            if (!RemoveOwnCertificatesIfWeDoNotHavePassword(askForCertificateRemovalConfirmation))
                return false;
            return PerformObtainNewCertificates(true);
        }

        /// <summary>
        /// The password is asked for before the application is checked, so with no application the
        /// user is still prompted and then gets false.
        /// </summary>
        public bool PerformProtectCertificates()
        {
            if (!PromptForNewPrivateKeyPassword(out var newPrivateKeyPassword))
                return false;
            if (ClientServerApplication == null)
                return false;
            return _view.ProtectOwnCertificateOrCertificatePack(ClientServerApplication, CertificateSubId, CertificateTypeId, newPrivateKeyPassword);
        }

        /// <summary>
        /// Only a null reference is rejected here. A Null descriptor is passed on to the view as it
        /// is.
        /// </summary>
        public bool PerformRefreshTrustLists()
        {
            var gdsEndpointDescriptor = _view.GdsEndpointDescriptor;
            if (gdsEndpointDescriptor == null)
                return false;
            if (ClientServerApplication == null)
                return false;
            return _view.RefreshTrustLists(ClientServerApplication, gdsEndpointDescriptor);
        }

        /// <summary>
        /// Removes the certificate of CertificateTypeId, or the whole pack when it is null. The
        /// view reports the result.
        /// </summary>
        public bool PerformRemoveOwnCertificates()
        {
            if (ClientServerApplication == null)
                return false;
            return _view.RemoveOwnCertificateOrCertificatePack(ClientServerApplication, CertificateSubId, CertificateTypeId);
        }

        public bool PerformUnprotectCertificates()
        {
            if (ClientServerApplication == null)
                return false;
            return _view.UnprotectOwnCertificateOrCertificatePack(ClientServerApplication, CertificateSubId, CertificateTypeId);
        }

        /// <summary>
        /// Confirmation is asked for only when the examination holds neither NoCurrentCertificate
        /// nor UseEmptyPassword; in those two cases the reset runs directly. The reset sets the
        /// password to an empty string.
        /// </summary>
        public bool ResetPrivateKeyPassword()
        {
            if (!_viewOwnCertificatePresenter.ExaminationElementSet.Contains(UACertificateExaminationElement.NoCurrentCertificate) &&
                !_viewOwnCertificatePresenter.ExaminationElementSet.Contains(UACertificateExaminationElement.UseEmptyPassword) &&
                !_view.ShowWarningYesNo(
                    "Do you want to reset the password used to access the private key of the certificates (to an empty string)?\n\n" +
                    "If you do not know the current password, this action cannot be reversed.",
                    "Confirm Private Key Password Reset"))
                return false;
            return PerformSetOrResetPrivateKeyPassword("");
        }

        /// <summary>
        /// The central refresh, run on every change of application, sub-id or type id. With an
        /// application it copies host names, generation parameters and GDS settings into the view.
        /// Host names are shown only when the effective manifest includes the Server flag. The
        /// password state and the certificate controls are refreshed even with no application.
        /// </summary>
        public void RefreshView()
        {
            var application = ClientServerApplication;
            if (application != null)
            {
                _view.HostNames = application.HostNames.FormatList();
                var visible = application.GetEffectiveApplicationManifest().ApplicationType.HasFlag(UAApplicationTypes.Server);
                _view.HostNamesVisible = visible;
                _view.ValidityPeriodInMonths = application.CertificateGenerationParameters.ValidityPeriodInMonths;
                // A stored minimum of 0 is shown as 2048. Any other value, for example 3072, is
                // shown unchanged.
                _view.MinimumKeySizeForRsa = application.CertificateGenerationParameters.MinimumKeySizeForRsa == 0
                    ? DefaultNonZeroMinimumKeySizeForRsa
                    : application.CertificateGenerationParameters.MinimumKeySizeForRsa;
                // Key size matters only for non-ECC types. In pack mode the field is shown unless
                // every pack type is ECC; an empty type list makes All true and hides it. With a
                // type id, the field is shown unless that type is ECC.
                _view.MinimumKeySizeForRsaVisible =
                    CertificateTypeId == null
                        ? !application.PackCertificateTypeIds.All(UACertificateTypeIds.IsEcc)
                        : !UACertificateTypeIds.IsEcc(CertificateTypeId);
                _view.GdsOperationsEnabled = IsLicensedForGds;
                _view.GdsOperationsInstruction = IsLicensedForGds ? null : "The product is not licensed for GDS and CM operations.";
                // The view gets a new descriptor built from the application's GDS endpoint, not
                // the application's own object.
                _view.GdsEndpointDescriptor = new UAEndpointDescriptor(application.CertificateRequestParameters.GdsEndpointDescriptor);
                // The GDS type picker applies only to a single type. In pack mode any earlier
                // selection is cleared, so GdsCertificateTypeId stays null.
                _view.GdsCertificateTypeVisible = CertificateTypeId != null;
                if (CertificateTypeId == null)
                    _view.GdsCertificateTypeElement = null;
            }
            // With no application the password state becomes null, meaning unknown.
            OnPrivateKeyPasswordChanged();
            RefreshCertificateControls();
        }

        /// <summary>
        /// The prompt starts from an empty string. Unless it is cancelled, whatever was entered is
        /// set, which may itself be empty.
        /// </summary>
        public bool SetPrivateKeyPassword()
        {
            var noCertificate = _viewOwnCertificatePresenter.ExaminationElementSet.Contains(UACertificateExaminationElement.NoCurrentCertificate);
            // Without a certificate, the prompt uses New mode and caption. Otherwise it
            // uses Set mode.
            var passwordAction = noCertificate ? PasswordAction.New : PasswordAction.Set;
            var caption = noCertificate ? "New Private Key Password" : "Set Private Key Password";
            var newPrivateKeyPassword = "";
            if (!_view.PromptForPassword(passwordAction, caption, ref newPrivateKeyPassword))
                return false;
            return PerformSetOrResetPrivateKeyPassword(newPrivateKeyPassword);
        }

        /// <summary>
        /// The type list is reloaded only when the view's endpoint differs from the one recorded
        /// when a list was last applied.
        /// </summary>
        public void UpdateCertificateTypes()
        {
            if (_view.GdsEndpointDescriptor == _certificateTypesGdsEndpointDescriptor)
                return; // Already up-to-date
            RefreshCertificateTypes();
        }

        #endregion

        #region Public Events

        [field: NonSerialized] // ReSharper disable once EventNeverSubscribedTo.Global
        public event EventHandler HasCertificateChanged;

        [field: NonSerialized] // ReSharper disable once EventNeverSubscribedTo.Global
        public event EventHandler StatusInfoChanged;

        #endregion

        #region Private Methods

        /// <summary>
        /// Translates the companion presenter's examination set into fix actions registered on it.
        /// Each flag adds at most one action, in this order: password remedy, empty-password reset,
        /// regenerate, assure, trust list refresh, protect. Password actions need
        /// AllowChangePrivateKeyPassword, and CA-signed remedies need pull management and a GDS
        /// licence.
        /// </summary>
        private void AddFixActions()
        {
            var examinationElementSet = _viewOwnCertificatePresenter.ExaminationElementSet;

            var isSelfSigned = examinationElementSet.Contains(UACertificateExaminationElement.SelfSigned);
            var isCASigned = examinationElementSet.Contains(UACertificateExaminationElement.CASigned);

            var password = false;
            var regenerate = false;
            var refresh = false;
            var protect = false;
            var assure = false;
            var changePassword = false;
            var preventEarlyExpiration = false;
            var repairKeySize = false;

            if (examinationElementSet.Contains(UACertificateExaminationElement.UseEmptyPassword) && AllowChangePrivateKeyPassword)
                password = true;

            if (examinationElementSet.Contains(UACertificateExaminationElement.IncorrectPassword) && AllowChangePrivateKeyPassword)
                changePassword = true;

            if (examinationElementSet.Contains(UACertificateExaminationElement.NoPassword) && AllowChangePrivateKeyPassword)
                protect = true;

            // A missing certificate or private key asks for assure, unless a validity problem
            // below replaces it with regenerate.
            if (examinationElementSet.Contains(UACertificateExaminationElement.NoCurrentCertificate) ||
                examinationElementSet.Contains(UACertificateExaminationElement.PrivateKeyMissing))
                assure = true;

            // An expiring CA-signed certificate also gets a trust list refresh, but only when pull
            // management is allowed and GDS is licensed.
            if (examinationElementSet.Contains(UACertificateExaminationElement.ExpiresSoon))
            {
                if (isCASigned && AllowPullCertificateManagement && IsLicensedForGds)
                    refresh = true;
            }

            // Any of these problems turns assure off. A self-signed certificate can always be
            // regenerated; a CA-signed one only under the GDS conditions, otherwise it ends with
            // neither action. For example, self-signed with ExpiresSoon gets regenerate with
            // preventEarlyExpiration, while AlreadyExpired gets regenerate alone.
            if (examinationElementSet.Contains(UACertificateExaminationElement.AlreadyExpired) ||
                examinationElementSet.Contains(UACertificateExaminationElement.ExpiresSoon) ||
                examinationElementSet.Contains(UACertificateExaminationElement.ValidationFailed) ||
                examinationElementSet.Contains(UACertificateExaminationElement.SubjectMismatch) ||
                examinationElementSet.Contains(UACertificateExaminationElement.UriMismatch) ||
                examinationElementSet.Contains(UACertificateExaminationElement.NotYetValid))
            {
                assure = false;
                if (isSelfSigned || (isCASigned && AllowPullCertificateManagement && IsLicensedForGds))
                {
                    regenerate = true;
                    if (examinationElementSet.Contains(UACertificateExaminationElement.ExpiresSoon))
                        preventEarlyExpiration = true;
                }
            }

            // A small or insufficient key asks for regeneration with key size repair. A set that
            // is both self-signed and CA-signed meets both ifs with the same result.
            if (examinationElementSet.Contains(UACertificateExaminationElement.InsufficientKeySize) ||
                examinationElementSet.Contains(UACertificateExaminationElement.SmallKeySize))
            {
                if (isSelfSigned)
                {
                    regenerate = true;
                    repairKeySize = true;
                }
                if (isCASigned && AllowPullCertificateManagement && IsLicensedForGds)
                {
                    regenerate = true;
                    repairKeySize = true;
                }
            }

            // Each action discards its bool result with Ignore. The signing flags are captured now
            // and are not read again when the action runs.
            if (changePassword)
                _viewOwnCertificatePresenter.AddFixAction(() => OfferIncorrectPasswordRemedyChoices(isSelfSigned, isCASigned).Ignore());
            if (password)
                _viewOwnCertificatePresenter.AddFixAction(() => PerformSetOrResetPrivateKeyPassword("").Ignore());
            if (regenerate)
                _viewOwnCertificatePresenter.AddFixAction(() => RegenerateCertificates(isSelfSigned, isCASigned, preventEarlyExpiration, repairKeySize).Ignore());
            if (assure)
                _viewOwnCertificatePresenter.AddFixAction(() => PerformAssureOwnCertificates().Ignore());
            // The refresh action first makes sure a GDS endpoint is known, prompting for one when
            // the view has none.
            if (refresh)
                _viewOwnCertificatePresenter.AddFixAction(() =>
                {
                    if (AssureGdsEndpointDescriptor())
                        PerformRefreshTrustLists().Ignore();
                });
            if (protect)
                _viewOwnCertificatePresenter.AddFixAction(() => PerformProtectCertificates().Ignore());
        }

        /// <summary>
        /// Returns true at once when the view holds an endpoint that is not Null. Otherwise it
        /// prompts, starting from Null, and stores the chosen endpoint in the view. Cancelling
        /// returns false and leaves the view unchanged.
        /// </summary>
        private bool AssureGdsEndpointDescriptor()
        {
            var endpointDescriptor = _view.GdsEndpointDescriptor ?? UAEndpointDescriptor.Null;
            if (!endpointDescriptor.IsNull)
                return true;
            // We need to show the selection user interface.
            if (!_view.PromptForHostAndEndpoint("Browse for OPC UA GDS Endpoint Descriptor", ref endpointDescriptor))
                return false;
            _view.GdsEndpointDescriptor = endpointDescriptor;
            return true;
        }

        /// <summary>
        /// The lookup is wrapped in a ValueResult, so its outcome is available later through Value
        /// or Exception, as TryCheckReadinessForCreationOrRecreation reads it. With no application
        /// the operation yields null.
        /// </summary>
        [NotNull]
        private ValueResult<IPkiCertificate> FindCertificate([NotNull] UANodeId certificateTypeId)
        {
            return ValueResult.PerformOperation(()
                => ClientServerApplication?.FindOwnCertificate(CertificateSubId, certificateTypeId)
            );
        }

        /// <summary>
        /// Picks, from the last applied type list, the type with the smallest MinimumRsaKeySize
        /// that still meets the request. With types at 1024, 2048 and 4096 and a request of 2048,
        /// it returns the 2048 type. It returns null when none qualifies, which includes an empty
        /// list.
        /// </summary>
        [CanBeNull]
        private UACertificateTypeElement FindCertificateTypeElementSatisfyingDesiredKeySize(int desiredKeySize)
        {
            return _certificateTypeElementCollection.Where(element => element.MinimumRsaKeySize >= desiredKeySize)
                .OrderBy(element => element.MinimumRsaKeySize).FirstOrDefault();
        }

        /// <summary>
        /// Reads the pack for the current sub-id inside a ValueResult. With no application the
        /// operation yields null, which RefreshCertificateControls treats as no certificates.
        /// </summary>
        [NotNull]
        private ValueResult<UANodeIdPkiCertificateDictionary> GetCertificatePack()
        {
            return ValueResult.PerformOperation(()
                => ClientServerApplication?.GetOwnCertificatePack(CertificateSubId, true));
        }

        /// <summary>
        /// Lets the user fix a wrong private key password, either by setting the password entered
        /// in the dialog (Normal) or by replacing the certificates. Self-signed certificates are
        /// recreated locally and CA-signed ones are obtained again. The self-signed check comes
        /// first, so the CA branch is reached only when it is false. Neither flag, or a cancelled
        /// dialog, returns false.
        /// </summary>
        private bool OfferIncorrectPasswordRemedyChoices(bool isSelfSigned, bool isCASigned)
        {
            if (isSelfSigned)
            {
                var generateAction = GenerateAction.Normal;
                if (!_view.SelectIncorrectPasswordRemedyChoice(true, false, "Self-Signed Certificate Incorrect Password Remedy Choice", ref generateAction, out var password, out var newPassword))
                    return false;
                switch (generateAction)
                {
                case GenerateAction.Normal:
                    return PerformSetOrResetPrivateKeyPassword(password);
                case GenerateAction.NoPrivateKeyPasswordProtection:
                    return CreateOwnCertificatesWithNoPrivateKeyPasswordProtection();
                case GenerateAction.ProtectPrivateKeyWithNewPassword:
                    // The new password from the dialog is used directly.
                    // CreateOwnCertificatesAndProtectPrivateKeyByNewPassword would prompt a second
                    // time.
                    return PerformCreateOwnCertificates(true, newPassword);
                case GenerateAction.Cancel:
                default:
                    return false;
                }
            }
            if (isCASigned)
            {
                var generateAction = GenerateAction.Normal;
                if (!_view.SelectIncorrectPasswordRemedyChoice(false, true, "CA-Signed Certificate Incorrect Password Remedy Choice", ref generateAction, out var password, out var newPassword))
                    return false;
                switch (generateAction)
                {
                case GenerateAction.Normal:
                    return PerformSetOrResetPrivateKeyPassword(password);
                case GenerateAction.NoPrivateKeyPasswordProtection:
                    // False means the certificates are removed without another confirmation,
                    // because the user has just chosen this remedy.
                    return ObtainNewCertificatesWithNoPrivateKeyPasswordProtection(false);
                case GenerateAction.ProtectPrivateKeyWithNewPassword:
                    return ObtainNewCertificatesAndProtectPrivateKeyByNewPassword(false, newPassword);
                case GenerateAction.Cancel:
                    return false;
                }
            }
            return false;
        }

        #region Event Handlers

        /// <summary>
        /// The permission affects both the create and obtain enable state and whether the password
        /// controls are shown.
        /// </summary>
        private void OnAllowChangePrivateKeyPasswordChanged()
        {
            RefreshCreateAndObtainCommands();
            _view.PasswordChangeOperationsVisible = AllowChangePrivateKeyPassword;
        }

        private void OnAllowPullCertificateManagementChanged()
        {
            _view.ObtainNewCertificateVisible = AllowPullCertificateManagement;
        }

        /// <summary>
        /// The handler is removed from the old instance before it is added to the new one, so
        /// events from an application no longer shown do not refresh this view.
        /// </summary>
        private void OnClientServerApplicationChanged([CanBeNull] IEasyUAClientServerApplication oldValue)
        {
            if (oldValue != null)
                oldValue.CertificatesChanged -= ClientServerApplicationOnCertificatesChanged;
            if (_clientServerApplication != null)
                _clientServerApplication.CertificatesChanged += ClientServerApplicationOnCertificatesChanged;
            OnClientServerApplicationOrContentsChanged();
        }

        private void OnClientServerApplicationOrContentsChanged()
        {
            RefreshView();
        }

        /// <summary>
        /// Work is passed through the view's Synchronize rather than run directly. Certificate
        /// changes for other sub-ids are ignored unless trust lists changed. A single event can run
        /// both handlers.
        /// </summary>
        private void ClientServerApplicationOnCertificatesChanged([NotNull] object sender, [NotNull] UACertificatesChangedEventArgs e)
        {
            if (e.OwnCertificatesChangedSubIdSet.Contains(CertificateSubId) || e.TrustListsChanged)
                _view.Synchronize(OnCertificatesOrTrustListsChanged);
            if (e.PrivateKeyPasswordChangedSubIdSet.Contains(CertificateSubId))
                _view.Synchronize(OnPrivateKeyPasswordChanged);
        }

        private void OnCertificatesOrTrustListsChanged()
        {
            RefreshCertificateControls();
        }

        /// <summary>
        /// Asks the application whether the sub-id's private key has a password, inside a
        /// ValueResult. With no application the state becomes null, meaning unknown.
        /// </summary>
        private void OnPrivateKeyPasswordChanged()
        {
            var hasPrivateKeyPasswordResult = ClientServerApplication == null ? null :
                ValueResult.PerformOperation(()
                    => ClientServerApplication.HasPrivateKeyPassword(CertificateSubId));
            HasPrivateKeyPasswordNullable = hasPrivateKeyPasswordResult?.Value;
        }

        private void OnHasCertificateChanged()
        {
            HasCertificateChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnStatusInfoChanged()
        {
            StatusInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// Uses the application's own generation parameters, not the values edited in the view as
        /// PerformCreateOwnCertificates does.
        /// </summary>
        private bool PerformAssureOwnCertificates()
        {
            if (ClientServerApplication == null)
                return false;

            var assureCertificateArguments = new UAAssureCertificateArguments
            {
                CertificateSubId = CertificateSubId,
                CertificateTypeId = CertificateTypeId,
                Parameters = ClientServerApplication.CertificateGenerationParameters,
            };
            return _view.AssureOwnCertificateOrCertificatePack(ClientServerApplication, assureCertificateArguments);
        }

        /// <summary>
        /// The shared create path. Host names come from the view text, and a UAException while
        /// resolving them returns false with nothing created. MustNotExist false allows existing
        /// certificates to be replaced. By default the flag is false and the empty password is
        /// passed along with it.
        /// </summary>
        private bool PerformCreateOwnCertificates(bool setNewPassword = false, [NotNull] string privateKeyPassword = "")
        {
            // The property is read once, so the same instance is used for resolving host names and
            // for creation.
            var clientServerApplication = ClientServerApplication;
            if (clientServerApplication == null)
                return false;
            var hostNames = PerformGetEffectiveHostNames(clientServerApplication);
            if (hostNames == null)
                return false;

            var createCertificateArguments = new UACreateCertificateArguments
            {
                CertificateSubId = CertificateSubId,
                CertificateTypeId = CertificateTypeId,
                HostNames = hostNames,
                MustNotExist = false,
                Parameters = CertificateGenerationParameters,
                NewPrivateKeyPassword = privateKeyPassword,
                SetNewPassword = setNewPassword,
            };
            return _view.CreateOwnCertificateOrCertificatePack(clientServerApplication, createCertificateArguments);
        }

        /// <summary>
        /// Parses the view's host name text into a list, which the application turns into effective
        /// host names. Null reports a UAException from that step, and callers treat null as
        /// failure. Other exception types propagate.
        /// </summary>
        [CanBeNull, ItemNotNull]
        private StringCollection PerformGetEffectiveHostNames([NotNull] IEasyUAClientServerApplication clientServerApplication)
        {
            var hostNames = new StringCollection();
            hostNames.ParseList(_view.HostNames);
            try { return clientServerApplication.GetEffectiveHostNames(hostNames); }
            catch (UAException) { return null; }
        }

        /// <summary>
        /// The GDS obtain path. It needs an application and a non-null endpoint and resolves host
        /// names as create does. It requests GdsCertificateTypeId, so a type picked in the GDS list
        /// takes precedence. The last argument tells the view whether the whole pack is managed.
        /// </summary>
        private bool PerformObtainNewCertificates(bool setNewPassword = false, [NotNull] string newPrivateKeyPassword = "")
        {
            var clientServerApplication = ClientServerApplication;
            if (clientServerApplication == null)
                return false;
            var gdsEndpointDescriptor = _view.GdsEndpointDescriptor;
            if (gdsEndpointDescriptor == null)
                return false;

            var hostNames = PerformGetEffectiveHostNames(clientServerApplication);
            if (hostNames == null)
                return false;

            var obtainCertificateArguments = new UAObtainCertificateArguments
            {
                CertificateSubId = CertificateSubId,
                CertificateTypeId = GdsCertificateTypeId,
                HostNames = hostNames,
                Parameters = CertificateRequestParameters,
                SetNewPassword = setNewPassword,
                NewPrivateKeyPassword = newPrivateKeyPassword,
            };
            return _view.ObtainNewCertificateOrCertificatePack(clientServerApplication, obtainCertificateArguments, CertificateTypeId == null);
        }

        /// <summary>
        /// Used by the set, reset and remedy flows; an empty string is what reset passes.
        /// </summary>
        private bool PerformSetOrResetPrivateKeyPassword([NotNull] string privateKeyPassword)
        {
            if (ClientServerApplication == null)
                return false;
            return _view.SetPrivateKeyPassword(ClientServerApplication, CertificateSubId, privateKeyPassword);
        }

        /// <summary>
        /// The out value starts empty, so it is defined even when the prompt is cancelled.
        /// </summary>
        private bool PromptForNewPrivateKeyPassword([NotNull] out string newPrivateKeyPassword)
        {
            newPrivateKeyPassword = "";
            return _view.PromptForPassword(PasswordAction.New, "New Private Key Password", ref newPrivateKeyPassword);
        }

        /// <summary>
        /// Rereads the certificates and only ever raises the view's validity and key size to what
        /// existing certificates already have. Each certificate counts the larger of its full span
        /// and the months left. Valid from month 0 to 36 and read at month 30, it gives max(36, 6)
        /// = 36, so a view at 24 becomes 36. Export and remove need at least one certificate.
        /// </summary>
        private void RefreshCertificateControls()
        {
            PkiCertificateDictionaryResult = GetCertificatePack();

            if (CertificateTypeId != null)
                PkiCertificateResult = FindCertificate(CertificateTypeId);

            IEnumerable<IPkiCertificate> pkiCertificates;
            // With a type id only that certificate counts, although the pack was read as well. A
            // null entry is dropped by the filter below.
            if (CertificateTypeId != null)
                pkiCertificates = new[] { PkiCertificateResult.Value };
            else
                pkiCertificates = PkiCertificateDictionaryResult.Value?.Values;
            var pkiCertificateList = pkiCertificates?.Where(certificate => certificate != null).ToList();

            var maxStillValidInMonths = 0;
            var maxKeySize = 0;
            foreach (var pkiCertificate in pkiCertificateList ?? (IEnumerable<IPkiCertificate>)Array.Empty<IPkiCertificate>())
            {
                var notAfter = pkiCertificate.SafeGetNotAfter();
                maxStillValidInMonths = Math.Max(maxStillValidInMonths,
                    Math.Max(pkiCertificate.SafeGetNotBefore().MonthsTo(notAfter), DateTime.Now.MonthsTo(notAfter)));
                // A key size that cannot be read counts as 0, so it never raises the view's
                // minimum.
                maxKeySize = Math.Max(maxKeySize, pkiCertificate.SafeGetPublicKey()?.SafeGetKey()?.KeySize ?? 0);
            }

            // The value is never lowered: a view at 60 months with certificates spanning 36 stays
            // at 60.
            _view.ValidityPeriodInMonths = Math.Max(_view.ValidityPeriodInMonths, maxStillValidInMonths);
            _view.MinimumKeySizeForRsa = Math.Max(_view.MinimumKeySizeForRsa, maxKeySize);

            _view.ExportOwnCertificatesEnabled = (pkiCertificateList?.Count ?? 0) != 0;
            _view.RemoveOwnCertificatesEnabled = (pkiCertificateList?.Count ?? 0) != 0;

            RefreshCertificatePresenter();
            RefreshCertificateTypes();
        }

        /// <summary>
        /// Refreshes the view presenter once, handing it the certificates that <see cref="RefreshCertificateControls"/>
        /// has just read, so that it does not read them again.
        /// </summary>
        private void RefreshCertificatePresenter()
        {
            // Sub-id and application are pushed before Refresh, so the companion presenter
            // examines the certificates against the same context they were read with.
            _viewOwnCertificatePresenter.CertificateSubId = CertificateSubId;
            _viewOwnCertificatePresenter.ClientServerApplication = ClientServerApplication;
            // The view presenter's type is the one given to CertificateTypeId, or null (the pack) while none was given.
            // The pack is read in any case, and the certificate of a given type is read along with it.
            var certificatesResult = _viewOwnCertificatePresenter.CertificateTypeId == null
                ? PkiCertificateDictionaryResult.SelectValue(pack => NonNullCertificates(pack?.Values))
                : PkiCertificateResult.SelectValue(certificate => NonNullCertificates(new[] {certificate}));
            _viewOwnCertificatePresenter.Refresh(certificatesResult);
        }

        /// <summary>
        /// Null input gives an empty list; a pack with the values A, null and B gives A and B.
        /// </summary>
        [NotNull, ItemNotNull]
        private static IReadOnlyList<IPkiCertificate> NonNullCertificates([CanBeNull] IEnumerable<IPkiCertificate> certificates)
        {
            return (certificates ?? Enumerable.Empty<IPkiCertificate>()).Where(certificate => certificate != null).ToList();
        }

        /// <summary>
        /// Loads the certificate types offered for GDS requests, returning early as the checks
        /// below describe. When the pack is missing or has a null entry, built-in types are used.
        /// Otherwise the GDS query is queued on the FIFO worker and a five-second wait is
        /// registered. If the queue call returns an arguments object, that object's wait handle is
        /// closed.
        /// </summary>
        private void RefreshCertificateTypes()
        {
            var application = ClientServerApplication;
            var gdsEndpointDescriptor = _view.GdsEndpointDescriptor;
            if (application == null || gdsEndpointDescriptor == null)
                return;

            // We cannot retrieve certificate types at this stage if there is insufficient license or updating is blocked.
            if (!IsLicensedForGds || !AllowPullCertificateManagement)
                return;

            // If there is no certificate type specified, we're lenient and allow... well, everything (so this will not pose problem right away)
            if (CertificateTypeId == null)
                return;

            // This is the pack read by the latest RefreshCertificateControls, not a fresh read.
            var pkiCertificateDictionary = PkiCertificateDictionaryResult.Value;
            if (pkiCertificateDictionary == null || pkiCertificateDictionary.Values.Any(certificate => certificate == null))
            {
                // There is either no certificate or one of the certificates is missing. Do not access the GDS in this variant.
                UpdateCertificateTypesFromBuiltIn(application, gdsEndpointDescriptor, "Updating certificate types from the GDS would interfere with the own application certificates being currently managed.");
                return;
            }

            // There seem to be complete set of certificates, we can freely connect to the GDS.
            var eventWaitHandle = new ManualResetEvent(false);
            ((UpdateCertificateTypesFromGdsArguments)_updateCertificateTypesFifoExecution.QueueUserWorkItem(UpdateCertificateTypesFromGds,
                new UpdateCertificateTypesFromGdsArguments(application, new UAEndpointDescriptor(gdsEndpointDescriptor), eventWaitHandle)))?
                .EventWaitHandle.Close();
            // The callback runs once, when the worker signals the handle or after five seconds,
            // and acts only on the timeout by applying built-in types. A GDS result that arrives
            // later can still be applied, because UpdateCertificateTypes checks only that the
            // endpoint is still current.
            ThreadPool.RegisterWaitForSingleObject(
                eventWaitHandle, (_, timedOut) =>
                {
                    if (timedOut)
                        UpdateCertificateTypesFromBuiltIn(application, gdsEndpointDescriptor, "GDS access timeout.");
                },
                null, TimeSpan.FromSeconds(5), true
                );
        }

        /// <summary>
        /// Create and obtain stay enabled while password changes are allowed. Otherwise an
        /// IncorrectPassword or UseEmptyPassword examination disables both, since those paths would
        /// have to change the password.
        /// </summary>
        private void RefreshCreateAndObtainCommands()
        {
            var examinationElementSet = _viewOwnCertificatePresenter.ExaminationElementSet;
            var enable = AllowChangePrivateKeyPassword ||
                         (!examinationElementSet.Contains(UACertificateExaminationElement.IncorrectPassword) &&
                          !examinationElementSet.Contains(UACertificateExaminationElement.UseEmptyPassword));
            _view.CreateOwnCertificatesEnabled = enable;
            _view.ObtainNewCertificateEnabled = enable;
        }

        /// <summary>
        /// Any of the four listed examination elements disables the protection operations.
        /// Unprotect additionally needs PasswordProtected or NoPassword to be present.
        /// </summary>
        private void RefreshProtectAndUnprotectOperations()
        {
            var examinationElementSet = _viewOwnCertificatePresenter.ExaminationElementSet;
            var enable = !examinationElementSet.Contains(UACertificateExaminationElement.FailureGettingCertificate) && !examinationElementSet.Contains(UACertificateExaminationElement.NoCurrentCertificate) &&
                         !examinationElementSet.Contains(UACertificateExaminationElement.UseEmptyPassword) &&
                         !examinationElementSet.Contains(UACertificateExaminationElement.IncorrectPassword);
            _view.PasswordProtectionOperationsEnabled = enable;
            var unprotect = enable && (examinationElementSet.Contains(UACertificateExaminationElement.PasswordProtected) ||
                                       examinationElementSet.Contains(UACertificateExaminationElement.NoPassword));
            _view.UnprotectCertificatesEnabled = unprotect;
        }

        /// <summary>
        /// Adjusts view settings and then runs the normal create or obtain command. Key size repair
        /// targets the larger of 2048 and the application minimum: an application minimum of 4096
        /// raises a self-signed view minimum of 2048 to 4096. For CA-signed certificates it picks
        /// the best GDS type instead and fails with an error text when none qualifies. Self-signed
        /// takes precedence when both flags are set.
        /// </summary>
        private bool RegenerateCertificates(bool isSelfSigned, bool isCASigned, bool preventEarlyExpiration, bool repairKeySize)
        {
            if (preventEarlyExpiration)
            {
                if (isSelfSigned)
                {
                    if (!_view.ShowWarningYesNo(
                        "We can create new self-signed certificate(s) with longer validity. Because the new certificate(s) will be different, other OPC UA applications may not trust them immediately.\n\n" +
                        "You may have to reestablish the trust. Do you want to proceed?",
                        "Confirm Self-Signed Certificate Recreation"))
                        return false;
                    // For example, a view at 1 month becomes 2, while a view at 60 stays at 60.
                    _view.ValidityPeriodInMonths = Math.Max(_view.ValidityPeriodInMonths, 2);
                }
            }
            if (repairKeySize)
            {
                var desiredKeySize = Math.Max(DefaultNonZeroMinimumKeySizeForRsa, ClientServerApplication?.CertificateGenerationParameters.MinimumKeySizeForRsa ?? 0);
                if (isSelfSigned)
                    _view.MinimumKeySizeForRsa = Math.Max(_view.MinimumKeySizeForRsa, desiredKeySize);
                if (isCASigned)
                {
                    var bestCertificateTypeElement = FindCertificateTypeElementSatisfyingDesiredKeySize(desiredKeySize);
                    if (bestCertificateTypeElement == null)
                    {
                        _view.ShowErrorText("No Satisfying OPC UA Certificate Type", $"We could not find a certificate type in the GDS with guaranteed RSA Key size of {desiredKeySize} bits.");
                        return false;
                    }
                    // A current selection with a larger guaranteed size is kept: a selected 4096
                    // type and a best match of 2048 leave 4096 selected.
                    if (_view.GdsCertificateTypeElement == null || bestCertificateTypeElement.MinimumRsaKeySize > _view.GdsCertificateTypeElement.MinimumRsaKeySize)
                        _view.GdsCertificateTypeElement = bestCertificateTypeElement;
                }
            }
            // These run the full commands, so their readiness check and generate-action prompt
            // still apply.
            if (isSelfSigned)
                return CreateOwnCertificates();
            if (isCASigned)
            {
                if (!AssureGdsEndpointDescriptor())
                    return false;
                return ObtainNewCertificates();
            }
            return false;
        }

        /// <summary>
        /// Returns true without any change unless the examination shows IncorrectPassword or
        /// UseEmptyPassword. In those cases it can ask for confirmation and then returns the result
        /// of removing the certificates.
        /// </summary>
        private bool RemoveOwnCertificatesIfWeDoNotHavePassword(bool askForConfirmation)
        {
            var examinationElementSet = _viewOwnCertificatePresenter.ExaminationElementSet;
            if (!examinationElementSet.Contains(UACertificateExaminationElement.IncorrectPassword) &&
                !examinationElementSet.Contains(UACertificateExaminationElement.UseEmptyPassword))
                return true;
            if (askForConfirmation &&
                !_view.ShowErrorOKCancel(
                    "You do not have the correct password to the own certificate private key. " +
                    "The current own certificate(s) has/have to be deleted and recreated so that a connection to the GDS can be made. " +
                    "This may result in a need for the application to be reapproved in the Certificate Manager. Do you want to proceed?",
                    "Confirm Own Certificate Removal"))
                return false;
            return PerformRemoveOwnCertificates();
        }

        /// <summary>
        /// Returns Normal when readiness finds nothing to remedy. Otherwise the view prompts with
        /// the caption, the text, the prompt id and an instruction derived from the error, and the
        /// user's choice is returned.
        /// </summary>
        private GenerateAction SelectGenerateAction(bool requireCorrectPasswordButNotFullValidity, [NotNull] string caption,
            [NotNull] string text, [NotNull] string promptId)
        {
            var exception = TryCheckReadinessForCreationOrRecreation(requireCorrectPasswordButNotFullValidity);
            if (exception != null)
                return _view.PromptForGenerateAction(caption, text, promptId, GetInstruction(exception));
            return GenerateAction.Normal;
        }

        /// <summary>
        /// The order matters. A failure reading the certificates is returned first; then no
        /// certificates means ready; only then is validation run. In pack mode only non-null
        /// entries count, so a pack of nulls is ready. With the flag set, only password errors are
        /// returned: an expired certificate with a correct password gives null.
        /// </summary>
        [CanBeNull]
        private Exception TryCheckReadinessForCreationOrRecreation(bool requireCorrectPasswordButNotFullValidity)
        {
            Exception errorThatNeedsToBeRemedied;
            int count;
            if (CertificateTypeId == null)
            {
                errorThatNeedsToBeRemedied = PkiCertificateDictionaryResult.Exception;
                count = PkiCertificateDictionaryResult.Value?.Values.Count(certificate => certificate != null) ?? 0;
            }
            else
            {
                errorThatNeedsToBeRemedied = PkiCertificateResult.Exception;
                count = PkiCertificateResult.Value != null ? 1 : 0;
            }
            if (errorThatNeedsToBeRemedied != null)
                return errorThatNeedsToBeRemedied;
            if (count == 0)
                return null; // There are no certificates, so there is no problem
            errorThatNeedsToBeRemedied = TryValidateCertificates();
            if (errorThatNeedsToBeRemedied != null && requireCorrectPasswordButNotFullValidity &&
                !errorThatNeedsToBeRemedied.IsOfTypeOrHomogenousAggregate<IncorrectPasswordException>())
                return null; // Do not require full validity -- only bother about correct password
            return errorThatNeedsToBeRemedied;
        }

        /// <summary>
        /// Validates with the application's generation parameters, or the defaults when there is no
        /// application, in a new object with user interaction turned off. It returns the exception
        /// raised by the validation, or null on success.
        /// </summary>
        [CanBeNull]
        private Exception TryValidateCertificates()
        {
            var parameters = ClientServerApplication?.CertificateGenerationParameters ?? CertificateGenerationParameters.Default;
            parameters = new CertificateGenerationParameters(parameters)
            {
                AllowUserInteraction = false
            };
            var validateCertificateArguments = new UAValidateCertificateArguments
            {
                CertificateSubId = CertificateSubId,
                CertificateTypeId = CertificateTypeId,
                Parameters = parameters,
            };
            return OperationException.PerformOperation(
                () => ClientServerApplication?.ValidateOwnCertificateOrCertificatePack(validateCertificateArguments));
        }

        /// <summary>
        /// Keeps CertificateTypeId and every type that has it among its ancestors; with A, a child
        /// B and an unrelated C, requesting A keeps A and B. The list is applied through the view's
        /// Synchronize, and only while the view still shows the endpoint it was fetched for, so a
        /// late result cannot overwrite the list of a newer endpoint.
        /// </summary>
        private void UpdateCertificateTypes(
            [NotNull][ItemNotNull] UACertificateTypeElementCollection certificateTypeElementCollection, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [CanBeNull] string warning)
        {
            // Note that certificateTypeElementCollection can be empty when a connection had problems.
            // We make compound certificate type collection that consists of selected parent certificate types (if any), but adds the certificates in
            //  the collection.
            var reducedCertificateTypeElementCollection = new UACertificateTypeElementCollection(certificateTypeElementCollection
                .Where(element => element.CertificateTypeId == CertificateTypeId || certificateTypeElementCollection.GetAncestors(element).Any(e => e.CertificateTypeId == CertificateTypeId)));

            _view.Synchronize(()
                =>
            {
                if (gdsEndpointDescriptor != _view.GdsEndpointDescriptor)
                    return;
                _certificateTypeElementCollection = reducedCertificateTypeElementCollection;
                _view.GdsCertificateTypeItems = reducedCertificateTypeElementCollection;
                _view.GdsCertificateTypeWarning = warning;
                // Recording the endpoint lets UpdateCertificateTypes skip a reload while the same
                // endpoint stays selected.
                _certificateTypesGdsEndpointDescriptor = new UAEndpointDescriptor(gdsEndpointDescriptor);
            });
        }

        /// <summary>
        /// Lists the application's built-in types by passing a null endpoint; a null result becomes
        /// an empty collection. They are applied with a warning that carries the reason.
        /// </summary>
        private void UpdateCertificateTypesFromBuiltIn([NotNull] IEasyUAClientServerApplication application, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
            [NotNull] string reason)
        {
            var certificateTypeElementCollection = ValueResult.PerformOperation(()
                    => application.ListCertificateTypeElements(null))
                .Value ?? UACertificateTypeElementCollection.Empty;
            UpdateCertificateTypes(certificateTypeElementCollection, gdsEndpointDescriptor,
                $"Certificate types could not be obtained from the GDS, showing built-in certificate types instead.\nReason: {reason}");
        }

        /// <summary>
        /// Runs on the FIFO worker with its arguments passed as the state object. A Null endpoint
        /// applies an empty list without a warning. A failed GDS query falls back to built-in types
        /// with the brief error message as the reason. The handle is set once either branch has
        /// run, which stops the five-second wait from falling back as well.
        /// </summary>
        private void UpdateCertificateTypesFromGds([NotNull] object state)
        {
            var arguments = (UpdateCertificateTypesFromGdsArguments)state;
            var gdsEndpointDescriptor = arguments.GdsEndpointDescriptor;
            if (gdsEndpointDescriptor.IsNull)
            {
                // Cannot connect to empty endpoint
                UpdateCertificateTypes(UACertificateTypeElementCollection.Empty, gdsEndpointDescriptor, null);
            }
            else
            {
                // Connecting to endpoint
                var result = ValueResult.PerformOperation(()
                    => arguments.ClientServerApplication.ListCertificateTypeElements(gdsEndpointDescriptor));
                if (result.Succeeded)
                {
                    var certificateTypeElementCollection = result.Value;
                    UpdateCertificateTypes(certificateTypeElementCollection, gdsEndpointDescriptor, null);
                }
                else
                {
                    UpdateCertificateTypesFromBuiltIn(arguments.ClientServerApplication, gdsEndpointDescriptor, result.ErrorMessageBrief);
                }
            }
            arguments.EventWaitHandle.SafeSet();
        }

        /// <summary>
        /// An examination change re-evaluates command availability and then rebuilds the fix
        /// actions from the new set.
        /// </summary>
        private void viewOwnCertificatePresenter_ExaminationElementSetChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            RefreshCreateAndObtainCommands();
            RefreshProtectAndUnprotectOperations();
            AddFixActions();
        }

        private void viewOwnCertificatePresenter_ExaminationSeverityChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The severity is converted so that hosts only need to follow StatusInfoChanged.
            StatusInfo = _viewOwnCertificatePresenter.ExaminationSeverity.ToStatusInfo();
        }

        private void viewOwnCertificatePresenter_HasCertificateChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            HasCertificate = _viewOwnCertificatePresenter.HasCertificate;
        }

        /// <summary>
        /// Asserts in debug builds that the type list field is never null; every assignment stores
        /// a collection that has just been built.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(_certificateTypeElementCollection != null);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// The endpoint the current type list was applied for; null until the first list has been
        /// applied.
        /// </summary>
        [CanBeNull] private UAEndpointDescriptor _certificateTypesGdsEndpointDescriptor;

        [NotNull] private readonly IUAManageOwnCertificateView _view;

        /// <summary>
        /// The companion presenter that examines the certificates. This class feeds it the
        /// certificates and reacts to its events.
        /// </summary>
        [NotNull] private readonly UAViewOwnCertificatePresenter _viewOwnCertificatePresenter;

        /// <summary>
        /// The type list last applied from the GDS or from built-in types, already narrowed to
        /// CertificateTypeId; key size repair picks from it.
        /// </summary>
        [NotNull, ItemNotNull] private UACertificateTypeElementCollection _certificateTypeElementCollection = UACertificateTypeElementCollection.Empty;

        /// <summary>
        /// The queue through which RefreshCertificateTypes runs its GDS type queries.
        /// </summary>
        [NotNull] private readonly FifoExecution _updateCertificateTypesFifoExecution = new FifoExecution(1);

        #endregion

        #region Private Declarations

        /// <summary>
        /// Carries the application, the endpoint and the wait handle to the queued worker, which
        /// receives them as its object state.
        /// </summary>
        private class UpdateCertificateTypesFromGdsArguments
        {
            public UpdateCertificateTypesFromGdsArguments([NotNull] IEasyUAClientServerApplication clientServerApplication, [NotNull] UAEndpointDescriptor gdsEndpointDescriptor,
                [NotNull] EventWaitHandle eventWaitHandle)
            {
                ClientServerApplication = clientServerApplication;
                EventWaitHandle = eventWaitHandle;
                GdsEndpointDescriptor = gdsEndpointDescriptor;
            }
            [NotNull]
            public IEasyUAClientServerApplication ClientServerApplication { get; }
            [NotNull]
            public EventWaitHandle EventWaitHandle { get; }
            [NotNull]
            public UAEndpointDescriptor GdsEndpointDescriptor { get; }
        }

        #endregion
    }
}
