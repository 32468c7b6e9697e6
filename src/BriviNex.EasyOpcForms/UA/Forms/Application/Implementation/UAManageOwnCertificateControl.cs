using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Examination;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Forms.Browsing;
using BriviNex.EasyOpc.UA.Gds.AddressSpace;
using PasswordBox = BriviNex.BaseLib.Forms.Common.PasswordBox;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Manages one own certificate (or, with no certificate type, the whole own certificate pack) of an OPC UA
    /// application: shows it and the outcome of its examination, and offers the certificate and private key password
    /// commands. The work is done by <see cref="UAManageOwnCertificatePresenter"/> and
    /// <see cref="UAViewOwnCertificatePresenter"/>; this control is their view.
    /// </summary>
    [DisplayName("OPC-UA Manage Own Certificate Control")]
    internal class UAManageOwnCertificateControl : UserControl, IUAManageOwnCertificateView, IUAViewOwnCertificateView
    {
        public UAManageOwnCertificateControl()
        {
            InitializeComponent();
            _viewPresenter = new UAViewOwnCertificatePresenter(this);
            _presenter = new UAManageOwnCertificatePresenter(this, _viewPresenter);
            _presenter.HasCertificateChanged += (_, _) => HasCertificateChanged?.Invoke(this, EventArgs.Empty);
            _presenter.StatusInfoChanged += (_, _) => StatusInfoChanged?.Invoke(this, EventArgs.Empty);
        }

        #region Public Properties and Events

        [DefaultValue(true)]
        public bool AllowChangePrivateKeyPassword
        {
            get => _presenter.AllowChangePrivateKeyPassword;
            set => _presenter.AllowChangePrivateKeyPassword = value;
        }

        [DefaultValue(true)]
        public bool AllowPullCertificateManagement
        {
            get => _presenter.AllowPullCertificateManagement;
            set => _presenter.AllowPullCertificateManagement = value;
        }

        [NotNull]
        public string CertificateSubId
        {
            get => _presenter.CertificateSubId;
            set => _presenter.CertificateSubId = value;
        }

        /// <summary>
        /// Null manages the whole certificate pack.
        /// </summary>
        [CanBeNull]
        public UANodeId CertificateTypeId
        {
            get => _presenter.CertificateTypeId;
            set => _presenter.CertificateTypeId = value;
        }

        public bool HasCertificate => _presenter.HasCertificate;

        public StatusInfo StatusInfo => _presenter.StatusInfo;

        [CanBeNull]
        public IEasyUAClientServerApplication Value
        {
            get => _presenter.ClientServerApplication;
            set => _presenter.ClientServerApplication = value;
        }

        public void RefreshControls() => _presenter.RefreshView();

        public event EventHandler HasCertificateChanged;

        public event EventHandler StatusInfoChanged;

        #endregion

        #region IUAManageOwnCertificateView

        UACertificateTypeElement IUAManageOwnCertificateView.GdsCertificateTypeElement
        {
            get => _gdsCertificateTypeComboBox.SelectedItem as UACertificateTypeElement;
            set => _gdsCertificateTypeComboBox.SelectedItem = value;
        }

        IReadOnlyList<UACertificateTypeElement> IUAManageOwnCertificateView.GdsCertificateTypeItems
        {
            set
            {
                _gdsCertificateTypeComboBox.Items.Clear();
                _gdsCertificateTypeComboBox.Items.AddRange(value.Cast<object>().ToArray());
            }
        }

        bool IUAManageOwnCertificateView.GdsCertificateTypeVisible
        {
            set => _gdsCertificateTypeComboBox.Visible = _gdsCertificateTypeLabel.Visible = value;
        }

        string IUAManageOwnCertificateView.GdsCertificateTypeWarning
        {
            set => _toolTip.SetToolTip(_gdsCertificateTypeComboBox, value);
        }

        int IUAManageOwnCertificateView.MinimumKeySizeForRsa
        {
            get => int.TryParse(_minimumKeySizeComboBox.Text, out var value) ? value : 0;
            set => _minimumKeySizeComboBox.Text = value.ToString();
        }

        IReadOnlyList<int> IUAManageOwnCertificateView.MinimumKeySizeForRsaItems
        {
            set => SetItems(_minimumKeySizeComboBox, value);
        }

        bool IUAManageOwnCertificateView.MinimumKeySizeForRsaVisible
        {
            set => _minimumKeySizeComboBox.Visible = _minimumKeySizeLabel.Visible = value;
        }

        int IUAManageOwnCertificateView.ValidityPeriodInMonths
        {
            get => int.TryParse(_validityComboBox.Text, out var value) ? value : 0;
            set => _validityComboBox.Text = value.ToString();
        }

        IReadOnlyList<int> IUAManageOwnCertificateView.ValidityPeriodInMonthsItems
        {
            set => SetItems(_validityComboBox, value);
        }

        string IUAManageOwnCertificateView.HostNames
        {
            get => _hostNamesTextBox.Text;
            set => _hostNamesTextBox.Text = value;
        }

        bool IUAManageOwnCertificateView.HostNamesVisible
        {
            set => _hostNamesTextBox.Visible = _hostNamesLabel.Visible = value;
        }

        UAEndpointDescriptor IUAManageOwnCertificateView.GdsEndpointDescriptor
        {
            get => _gdsEndpointDescriptor;
            set
            {
                _gdsEndpointDescriptor = value;
                _gdsEndpointTextBox.Text = value?.ToString() ?? "";
            }
        }

        bool IUAManageOwnCertificateView.GdsOperationsEnabled
        {
            set => _gdsEndpointButton.Enabled = _refreshTrustListsButton.Enabled = value;
        }

        bool IUAManageOwnCertificateView.AssureOwnCertificateOrCertificatePack(IEasyUAClientServerApplication application,
            UAAssureCertificateArguments assureCertificateArguments) =>
            application.UIAssureOwnCertificateOrCertificatePack(this, assureCertificateArguments);

        bool IUAManageOwnCertificateView.CreateOwnCertificateOrCertificatePack(IEasyUAClientServerApplication application,
            UACreateCertificateArguments createCertificateArguments) =>
            application.UICreateOwnCertificateOrCertificatePack(this, createCertificateArguments, true);

        bool IUAManageOwnCertificateView.ExportOwnCertificateOrCertificatePack(IEasyUAClientServerApplication application,
            UANodeId certificateTypeId, bool withPrivateKey) =>
            application.UIExportOwnCertificateOrCertificatePack(this, certificateTypeId, withPrivateKey);

        bool IUAManageOwnCertificateView.ImportOwnCertificateOrCertificatePack(IEasyUAClientServerApplication application,
            UANodeId certificateTypeId) =>
            application.UIImportOwnCertificateOrCertificatePack(this, certificateTypeId);

        bool IUAManageOwnCertificateView.ProtectOwnCertificateOrCertificatePack(IEasyUAClientServerApplication application,
            string certificateSubId, UANodeId certificateTypeId, string newPrivateKeyPassword) =>
            application.UIProtectOwnCertificateOrCertificatePack(this, certificateSubId, certificateTypeId, newPrivateKeyPassword);

        bool IUAManageOwnCertificateView.RemoveOwnCertificateOrCertificatePack(IEasyUAClientServerApplication application,
            string certificateSubId, UANodeId certificateTypeId) =>
            application.UIRemoveOwnCertificateOrCertificatePack(this, certificateSubId, certificateTypeId, true, true);

        bool IUAManageOwnCertificateView.SetPrivateKeyPassword(IEasyUAClientServerApplication application,
            string certificateSubId, string privateKeyPassword) =>
            application.UISetPrivateKeyPassword(this, certificateSubId, privateKeyPassword);

        bool IUAManageOwnCertificateView.UnprotectOwnCertificateOrCertificatePack(IEasyUAClientServerApplication application,
            string certificateSubId, UANodeId certificateTypeId) =>
            application.UIUnprotectOwnCertificateOrCertificatePack(this, certificateSubId, certificateTypeId);

        bool IUAManageOwnCertificateView.ObtainNewCertificateOrCertificatePack(IEasyUAClientServerApplication application,
            UAObtainCertificateArguments obtainCertificateArguments, bool reportSuccess)
        {
            var serviceContainer = new ServiceContainer();
            serviceContainer.AddService(typeof(IWin32Window), this);
            return application.UIObtainNewCertificateOrCertificatePack(serviceContainer, obtainCertificateArguments, true, reportSuccess);
        }

        bool IUAManageOwnCertificateView.RefreshTrustLists(IEasyUAClientServerApplication application,
            UAEndpointDescriptor gdsEndpointDescriptor) =>
            application.UIRefreshTrustLists(this, gdsEndpointDescriptor, true, true);

        bool IUAManageOwnCertificateView.CreateOwnCertificatesEnabled
        {
            set => _createButton.Enabled = value;
        }

        bool IUAManageOwnCertificateView.ExportOwnCertificatesEnabled
        {
            set => _exportButton.Enabled = _exportWithPrivateKeyButton.Enabled = value;
        }

        bool? IUAManageOwnCertificateView.HasPrivateKeyPasswordNullable
        {
            set => _passwordLabel.Text = "Private key password: " + (value == null ? "unknown" : value.Value ? "set" : "none");
        }

        bool IUAManageOwnCertificateView.ObtainNewCertificateEnabled
        {
            set => _obtainNewButton.Enabled = value;
        }

        bool IUAManageOwnCertificateView.PasswordChangeOperationsVisible
        {
            set => _setPasswordButton.Visible = _resetPasswordButton.Visible = _protectButton.Visible = _unprotectButton.Visible = value;
        }

        bool IUAManageOwnCertificateView.PasswordProtectionOperationsEnabled
        {
            set => _protectButton.Enabled = value;
        }

        bool IUAManageOwnCertificateView.RemoveOwnCertificatesEnabled
        {
            set => _removeButton.Enabled = value;
        }

        bool IUAManageOwnCertificateView.ResetPrivateKeyPasswordEnabled
        {
            set => _resetPasswordButton.Enabled = value;
        }

        bool IUAManageOwnCertificateView.UnprotectCertificatesEnabled
        {
            set => _unprotectButton.Enabled = value;
        }

        bool IUAManageOwnCertificateView.ObtainNewCertificateVisible
        {
            set => _obtainNewButton.Visible = _gdsEndpointLabel.Visible = _gdsEndpointTextBox.Visible = _gdsEndpointButton.Visible = value;
        }

        string IUAManageOwnCertificateView.ObtainNewCertificateInstruction
        {
            set => _toolTip.SetToolTip(_obtainNewButton, value);
        }

        string IUAManageOwnCertificateView.GdsOperationsInstruction
        {
            set => _toolTip.SetToolTip(_refreshTrustListsButton, value);
        }

        bool IUAManageOwnCertificateView.PromptForHostAndEndpoint(string caption, ref UAEndpointDescriptor endpointDescriptor)
        {
            using var dialog = new UAHostAndEndpointDialog {EndpointDescriptor = endpointDescriptor};
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return false;
            endpointDescriptor = dialog.EndpointDescriptor;
            return true;
        }

        bool IUAManageOwnCertificateView.PromptForPassword(PasswordAction passwordAction, string title, ref string password) =>
            PasswordBox.Show(this, passwordAction, title, ref password);

        UAManageOwnCertificatePresenter.GenerateAction IUAManageOwnCertificateView.PromptForGenerateAction(string caption,
            string text, string promptId, string instruction)
        {
            var generateAction = UAManageOwnCertificatePresenter.GenerateAction.Cancel;
            var noPasswordCommand = new KryptonTaskDialogCommand {Text = "No private key password protection"};
            noPasswordCommand.Execute += (_, _) => generateAction = UAManageOwnCertificatePresenter.GenerateAction.NoPrivateKeyPasswordProtection;
            var newPasswordCommand = new KryptonTaskDialogCommand {Text = "Protect the private key with a new password"};
            newPasswordCommand.Execute += (_, _) => generateAction = UAManageOwnCertificatePresenter.GenerateAction.ProtectPrivateKeyWithNewPassword;
            using (var dialog = new KryptonTaskDialog
            {
                AllowDialogClose = true,
                CommandButtons = {noPasswordCommand, newPasswordCommand},
                CommonButtons = TaskDialogButtons.Cancel,
                Content = text,
                FooterText = "Prompt Id: " + promptId,
                Icon = MessageBoxIcon.Warning,
                MainInstruction = instruction,
                WindowTitle = caption,
            })
                dialog.ShowDialog(this);
            return generateAction;
        }

        bool IUAManageOwnCertificateView.ShowErrorOKCancel(string text, string caption) =>
            RtlAwareMessageBox.Show(this, text, caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK;

        void IUAManageOwnCertificateView.ShowErrorText(string title, string text) => ErrorBox.ShowText(this, title, text);

        bool IUAManageOwnCertificateView.ShowWarningYesNo(string text, string caption) =>
            RtlAwareMessageBox.Show(this, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;

        bool IUAManageOwnCertificateView.SelectIncorrectPasswordRemedyChoice(bool isSelfSigned, bool isCASigned, string title,
            ref UAManageOwnCertificatePresenter.GenerateAction generateAction, out string privateKeyPassword,
            out string newPrivateKeyPassword)
        {
            privateKeyPassword = null;
            newPrivateKeyPassword = null;
            var choicesControl = new UAIncorrectPasswordRemedyChoicesControl
            {
                GenerateAction = generateAction, IsCASigned = isCASigned, IsSelfSigned = isSelfSigned,
            };
            Form dialogForm = null;
            try
            {
                if (choicesControl.ShowInDialog(this, title, new[] {DialogResult.OK, DialogResult.Cancel}, DialogResult.OK,
                        form => dialogForm = form) != DialogResult.OK)
                    return false;
                generateAction = choicesControl.GenerateAction;
                privateKeyPassword = choicesControl.PrivateKeyPassword;
                newPrivateKeyPassword = choicesControl.NewPrivateKeyPassword;
                return true;
            }
            finally
            {
                // Disposing the dialog form disposes the choices control in it as well.
                dialogForm?.Dispose();
            }
        }

        void IUAManageOwnCertificateView.Synchronize(Action action) => ((ISynchronizeInvoke) this).InvokeIfRequired(action);

        #endregion

        #region IUAViewOwnCertificateView

        string IUAViewOwnCertificateView.ExaminationBrief
        {
            set => _briefLabel.Text = value;
        }

        string IUAViewOwnCertificateView.ExaminationInstruction
        {
            set => _instructionLabel.Text = value ?? "";
        }

        ExaminationSeverity IUAViewOwnCertificateView.ExaminationSeverity
        {
            set
            {
                _severityLabel.Text = value.ToString();
                _severityLabel.ForeColor = value >= ExaminationSeverity.Error ? Color.Red
                    : value >= ExaminationSeverity.Warning ? Color.DarkOrange : SystemColors.ControlText;
            }
        }

        PkiCertificateInfo IUAViewOwnCertificateView.PkiCertificateInfo
        {
            // The presenter sets the property it does not use to null before it sets the one it uses, so a null info
            // may clear the list: a list of certificates, if one is to be shown, is set right after.
            set => ShowCertificateInfos(value == null ? Array.Empty<PkiCertificateInfo>() : new[] {value});
        }

        IReadOnlyList<PkiCertificateInfo> IUAViewOwnCertificateView.PkiCertificateInfoList
        {
            set
            {
                if (value != null)
                    ShowCertificateInfos(value);
            }
        }

        string IUAViewOwnCertificateView.StatusMessage
        {
            set => _statusLabel.Text = value;
        }

        bool IUAViewOwnCertificateView.StatusMessageIsError
        {
            set => _statusLabel.ForeColor = value ? Color.Red : SystemColors.ControlText;
        }

        bool IUAViewOwnCertificateView.StatusMessageVisible
        {
            set => _statusLabel.Visible = value;
        }

        bool IUAViewOwnCertificateView.ViewEnabled
        {
            set => _certificateListView.Enabled = _viewButton.Enabled = value;
        }

        bool IUAViewOwnCertificateView.ViewVisible
        {
            set => _certificateListView.Visible = _viewButton.Visible = value;
        }

        void IUAViewOwnCertificateView.SetCommands(bool moreVisible, bool fixVisible)
        {
            _moreButton.Visible = moreVisible;
            _fixButton.Visible = fixVisible;
        }

        void IUAViewOwnCertificateView.ShowExceptionOrAggregate(Exception exception) =>
            ExceptionBox.ShowOne(this, exception, "Own Certificate Examination");

        void IUAViewOwnCertificateView.Synchronize(Action action) => ((ISynchronizeInvoke) this).InvokeIfRequired(action);

        void IUAViewOwnCertificateView.View(IPkiCertificate pkiCertificate)
        {
            var serviceContainer = new ServiceContainer();
            serviceContainer.AddService(typeof(IWin32Window), this);
            WindowsFormsInteractionProvider.UserDriven.ViewValue(serviceContainer, new PkiCertificateInfo(pkiCertificate),
                "OPC UA Application Instance Certificate", false);
        }

        #endregion

        #region Private Methods

        private static void SetItems([NotNull] ComboBox comboBox, [NotNull] IReadOnlyList<int> items)
        {
            var text = comboBox.Text;
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items.Cast<object>().ToArray());
            comboBox.Text = text;
        }

        private void ShowCertificateInfos([NotNull, ItemNotNull] IEnumerable<PkiCertificateInfo> pkiCertificateInfos)
        {
            _certificateListView.Items.Clear();
            foreach (var info in pkiCertificateInfos)
                _certificateListView.Items.Add(new ListViewItem(new[]
                {
                    info.SubjectSimpleName ?? "", info.IssuerSimpleName ?? "", info.PublicKeyTypeString,
                    info.NotAfter.ToString("d"), info.Thumbprint,
                }) {Tag = info});
        }

        [NotNull]
        private Button AddCommand([NotNull] FlowLayoutPanel panel, [NotNull] string text, [NotNull] Action action)
        {
            var button = new Button {AutoSize = true, Text = text};
            button.Click += (_, _) => action();
            panel.Controls.Add(button);
            return button;
        }

        private void InitializeComponent()
        {
            _toolTip = new ToolTip();
            SuspendLayout();

            // Examination outcome, with its commands.
            var examinationPanel = new FlowLayoutPanel {AutoSize = true, Dock = DockStyle.Top, WrapContents = true};
            _severityLabel = new Label {AutoSize = true, Font = new Font(Font, FontStyle.Bold)};
            _briefLabel = new Label {AutoSize = true, Font = new Font(Font, FontStyle.Bold)};
            examinationPanel.Controls.AddRange(new Control[] {_severityLabel, _briefLabel});
            _moreButton = AddCommand(examinationPanel, "&More...", () => _viewPresenter.More());
            _fixButton = AddCommand(examinationPanel, "&Fix", () => _viewPresenter.Fix());
            _moreButton.Visible = _fixButton.Visible = false;
            _instructionLabel = new Label {AutoSize = true, Dock = DockStyle.Top, MaximumSize = new Size(800, 0)};
            _statusLabel = new Label {AutoSize = true, Dock = DockStyle.Top, Visible = false};

            // The certificate(s).
            _certificateListView = new ListView
            {
                Dock = DockStyle.Fill, FullRowSelect = true, HideSelection = false, MultiSelect = false, View = System.Windows.Forms.View.Details,
            };
            _certificateListView.Columns.Add("Subject", 180);
            _certificateListView.Columns.Add("Issuer", 180);
            _certificateListView.Columns.Add("Public Key Type", 100);
            _certificateListView.Columns.Add("Valid To", 90);
            _certificateListView.Columns.Add("Thumbprint", 280);

            // Parameters for creating or obtaining certificates.
            var parametersPanel = new TableLayoutPanel {AutoSize = true, ColumnCount = 3, Dock = DockStyle.Bottom};
            _hostNamesLabel = new Label {AutoSize = true, Text = "Host names:"};
            _hostNamesTextBox = new TextBox {Width = 300};
            _validityComboBox = new ComboBox {Width = 80};
            _minimumKeySizeLabel = new Label {AutoSize = true, Text = "Minimum RSA key size:"};
            _minimumKeySizeComboBox = new ComboBox {Width = 80};
            _gdsEndpointLabel = new Label {AutoSize = true, Text = "GDS endpoint:"};
            _gdsEndpointTextBox = new TextBox {ReadOnly = true, Width = 300};
            _gdsEndpointButton = new Button {AutoSize = true, Text = "&Browse..."};
            _gdsEndpointButton.Click += (_, _) => BrowseGdsEndpoint();
            _gdsCertificateTypeLabel = new Label {AutoSize = true, Text = "GDS certificate type:"};
            _gdsCertificateTypeComboBox = new ComboBox {DropDownStyle = ComboBoxStyle.DropDownList, Width = 300};
            _passwordLabel = new Label {AutoSize = true};
            parametersPanel.Controls.Add(_hostNamesLabel, 0, 0);
            parametersPanel.Controls.Add(_hostNamesTextBox, 1, 0);
            parametersPanel.Controls.Add(new Label {AutoSize = true, Text = "Validity period (months):"}, 0, 1);
            parametersPanel.Controls.Add(_validityComboBox, 1, 1);
            parametersPanel.Controls.Add(_minimumKeySizeLabel, 0, 2);
            parametersPanel.Controls.Add(_minimumKeySizeComboBox, 1, 2);
            parametersPanel.Controls.Add(_gdsEndpointLabel, 0, 3);
            parametersPanel.Controls.Add(_gdsEndpointTextBox, 1, 3);
            parametersPanel.Controls.Add(_gdsEndpointButton, 2, 3);
            parametersPanel.Controls.Add(_gdsCertificateTypeLabel, 0, 4);
            parametersPanel.Controls.Add(_gdsCertificateTypeComboBox, 1, 4);
            parametersPanel.Controls.Add(_passwordLabel, 0, 5);

            // Commands.
            var commandPanel = new FlowLayoutPanel {AutoSize = true, Dock = DockStyle.Bottom, WrapContents = true};
            _viewButton = AddCommand(commandPanel, "&View...", () => _viewPresenter.ViewCertificate());
            _createButton = AddCommand(commandPanel, "&Create", () => _presenter.CreateOwnCertificates());
            AddCommand(commandPanel, "&Import...", () => _presenter.ImportOwnCertificates());
            _exportButton = AddCommand(commandPanel, "&Export...", () => _presenter.ExportOwnCertificates());
            _exportWithPrivateKeyButton = AddCommand(commandPanel, "Export With &Private Key...", () => _presenter.ExportOwnCertificatesWithPrivateKey());
            _removeButton = AddCommand(commandPanel, "&Remove", () => _presenter.PerformRemoveOwnCertificates());
            _protectButton = AddCommand(commandPanel, "Pro&tect...", () => _presenter.PerformProtectCertificates());
            _unprotectButton = AddCommand(commandPanel, "&Unprotect", () => _presenter.PerformUnprotectCertificates());
            _setPasswordButton = AddCommand(commandPanel, "&Set Password...", () => _presenter.SetPrivateKeyPassword());
            _resetPasswordButton = AddCommand(commandPanel, "Rese&t Password", () => _presenter.ResetPrivateKeyPassword());
            _obtainNewButton = AddCommand(commandPanel, "&Obtain New...", () => _presenter.ObtainNewCertificates());
            _refreshTrustListsButton = AddCommand(commandPanel, "Refresh Trust &Lists", () => _presenter.PerformRefreshTrustLists());

            Controls.Add(_certificateListView);
            Controls.Add(_statusLabel);
            Controls.Add(_instructionLabel);
            Controls.Add(examinationPanel);
            Controls.Add(parametersPanel);
            Controls.Add(commandPanel);
            Name = "UAManageOwnCertificateControl";
            Size = new Size(850, 500);
            ResumeLayout(false);
            PerformLayout();
        }

        private void BrowseGdsEndpoint()
        {
            IUAManageOwnCertificateView view = this;
            var endpointDescriptor = view.GdsEndpointDescriptor ?? UAEndpointDescriptor.Null;
            if (!view.PromptForHostAndEndpoint("Browse for OPC UA GDS Endpoint Descriptor", ref endpointDescriptor))
                return;
            view.GdsEndpointDescriptor = endpointDescriptor;
            _presenter.GdsEndpointDescriptorChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _toolTip.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Private Fields

        [NotNull] private readonly UAManageOwnCertificatePresenter _presenter;
        [NotNull] private readonly UAViewOwnCertificatePresenter _viewPresenter;
        [CanBeNull] private UAEndpointDescriptor _gdsEndpointDescriptor;

        private ToolTip _toolTip;
        private Label _severityLabel;
        private Label _briefLabel;
        private Label _instructionLabel;
        private Label _statusLabel;
        private Button _moreButton;
        private Button _fixButton;
        private ListView _certificateListView;
        private Label _hostNamesLabel;
        private TextBox _hostNamesTextBox;
        private ComboBox _validityComboBox;
        private Label _minimumKeySizeLabel;
        private ComboBox _minimumKeySizeComboBox;
        private Label _gdsEndpointLabel;
        private TextBox _gdsEndpointTextBox;
        private Button _gdsEndpointButton;
        private Label _gdsCertificateTypeLabel;
        private ComboBox _gdsCertificateTypeComboBox;
        private Label _passwordLabel;
        private Button _viewButton;
        private Button _createButton;
        private Button _exportButton;
        private Button _exportWithPrivateKeyButton;
        private Button _removeButton;
        private Button _protectButton;
        private Button _unprotectButton;
        private Button _setPasswordButton;
        private Button _resetPasswordButton;
        private Button _obtainNewButton;
        private Button _refreshTrustListsButton;

        #endregion
    }
}
