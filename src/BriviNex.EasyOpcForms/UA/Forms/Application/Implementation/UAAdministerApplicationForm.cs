using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Application;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Administers an OPC UA application: its own certificates (and certificate pack), the certificates it trusts, and
    /// its application manifest, each on a tab.
    /// </summary>
    internal class UAAdministerApplicationForm : Form
    {
        public UAAdministerApplicationForm([NotNull] IEasyUAClientServerApplication application,
            bool allowPullCertificateManagement, bool allowChangePrivateKeyPassword)
        {
            OwnCertificatePackControl = new UAManageOwnCertificatePackControl
            {
                AllowChangePrivateKeyPassword = allowChangePrivateKeyPassword,
                AllowPullCertificateManagement = allowPullCertificateManagement,
                Dock = DockStyle.Fill,
                Value = application,
            };
            TrustedCertificatesControl = new UAManageTrustedCertificatesControl {Dock = DockStyle.Fill, Value = application};
            ApplicationManifestControl = new UAManageApplicationManifestControl {Dock = DockStyle.Fill};
            ApplicationManifestControl.SetControlValue(application);

            var tabControl = new TabControl {Dock = DockStyle.Fill};
            tabControl.TabPages.Add(CreateTabPage("Own Certificates", OwnCertificatePackControl));
            tabControl.TabPages.Add(CreateTabPage("Trusted Certificates", TrustedCertificatesControl));
            tabControl.TabPages.Add(CreateTabPage("Application Manifest", ApplicationManifestControl));

            var closeButton = new Button {Anchor = AnchorStyles.Right, DialogResult = DialogResult.Cancel, Text = "Close"};
            var buttonPanel = new FlowLayoutPanel {Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36};
            buttonPanel.Controls.Add(closeButton);

            Controls.Add(tabControl);
            Controls.Add(buttonPanel);
            CancelButton = closeButton;
            ClientSize = new Size(900, 640);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Administer OPC UA Application";
        }

        [NotNull]
        internal UAManageOwnCertificatePackControl OwnCertificatePackControl { get; }

        [NotNull]
        internal UAManageTrustedCertificatesControl TrustedCertificatesControl { get; }

        [NotNull]
        internal UAManageApplicationManifestControl ApplicationManifestControl { get; }

        [NotNull]
        private static TabPage CreateTabPage([NotNull] string text, [NotNull] Control control)
        {
            var tabPage = new TabPage(text);
            tabPage.Controls.Add(control);
            return tabPage;
        }
    }
}
