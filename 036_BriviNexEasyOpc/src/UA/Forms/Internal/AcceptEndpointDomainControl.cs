/*
 * Shows a prompt asking the user to accept an endpoint URL and its domain names, with a button to
 * view the related certificate and a box to remember the choice. The host fills EndpointUrl,
 * Domains, Certificate and Remember before showing it and reads Remember back afterwards. Yes and
 * No set the result of a modal host form.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    [ToolboxItem(false)]
    internal class AcceptEndpointDomainControl : UserControl
    {
        [NotNull]
        private TextBox endpointUrlTextBox;
        [CanBeNull]
        private IContainer components;
        [NotNull]
        private TextBox domainsTextBox;
        [NotNull]
        private CheckBox rememberCheckBox;
        [NotNull]
        private Button viewCertificateButton;
        [NotNull]
        private Label topLabel;


        public AcceptEndpointDomainControl()
        {
            InitializeComponent();
        }


        private static void ViewCertificate([NotNull] X509Certificate2 certificate, IntPtr hwndParent)
        {
            X509Certificate2UI.DisplayCertificate(certificate, hwndParent);
        }


        /// <summary>
        /// Unlike the certificate prompt, setting this leaves the view button enabled, so a click
        /// while it is null does nothing.
        /// </summary>
        [CanBeNull]
        public X509Certificate2 Certificate { get; set; }


        [NotNull, InvalidValue(null, typeof (ArgumentNullException))]
        public string Domains
        {
            get => domainsTextBox.Text ?? "";
            set => domainsTextBox.Text = value;
        }


        [NotNull, InvalidValue(null, typeof (ArgumentNullException))]
        public string EndpointUrl
        {
            get => endpointUrlTextBox.Text ?? "";
            set => endpointUrlTextBox.Text = value;
        }


        /// <summary>
        /// Starts true, because InitializeComponent checks the box, until a caller clears it.
        /// </summary>
        public bool Remember
        {
            get => rememberCheckBox.Checked;
            set => rememberCheckBox.Checked = value;
        }


        [UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }


        private void viewCertificateButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            X509Certificate2 certificate = Certificate;
            if (certificate != null)
            {
                ViewCertificate(certificate);
            }
        }


        private void ViewCertificate([NotNull] X509Certificate2 certificate)
        {
            // The handle is read here on the UI thread because Control.Handle must not be read
            // from the new thread. The dialog is then owned by this control's window.
            IntPtr hwndParent = this.Handle;

            new Thread(() => ViewCertificate(certificate, hwndParent)).Start();
        }


        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof (AcceptEndpointDomainControl));
            endpointUrlTextBox = new TextBox();
            domainsTextBox = new TextBox();
            rememberCheckBox = new CheckBox();
            viewCertificateButton = new Button();
            topLabel = new Label();
            var yesButton = new Button();
            var endpointUrlLabel = new Label();
            var domainNamesLabel = new Label();
            var bottomTextBox = new TextBox();
            var noButton = new Button();
            SuspendLayout();

            resources.ApplyResources(yesButton, "yesButton");
            yesButton.DialogResult = DialogResult.Yes;
            yesButton.Name = "yesButton";
            yesButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(endpointUrlLabel, "endpointUrlLabel");
            endpointUrlLabel.Name = "endpointUrlLabel";

            resources.ApplyResources(domainNamesLabel, "domainNamesLabel");
            domainNamesLabel.Name = "domainNamesLabel";

            resources.ApplyResources(bottomTextBox, "bottomTextBox");
            bottomTextBox.BorderStyle = BorderStyle.None;
            bottomTextBox.Name = "bottomTextBox";
            bottomTextBox.ReadOnly = true;
            bottomTextBox.TabStop = false;

            resources.ApplyResources(noButton, "noButton");
            noButton.DialogResult = DialogResult.No;
            noButton.Name = "noButton";
            noButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(endpointUrlTextBox, "endpointUrlTextBox");
            endpointUrlTextBox.Name = "endpointUrlTextBox";
            endpointUrlTextBox.ReadOnly = true;

            resources.ApplyResources(domainsTextBox, "domainsTextBox");
            domainsTextBox.Name = "domainsTextBox";
            domainsTextBox.ReadOnly = true;

            resources.ApplyResources(rememberCheckBox, "rememberCheckBox");
            rememberCheckBox.Checked = true;
            rememberCheckBox.CheckState = CheckState.Checked;
            rememberCheckBox.Name = "rememberCheckBox";
            rememberCheckBox.UseVisualStyleBackColor = true;

            resources.ApplyResources(viewCertificateButton, "viewCertificateButton");
            viewCertificateButton.Name = "viewCertificateButton";
            viewCertificateButton.UseVisualStyleBackColor = true;
            viewCertificateButton.Click += viewCertificateButton_Click;

            topLabel.BackColor = System.Drawing.Color.Gold;
            resources.ApplyResources(topLabel, "topLabel");
            topLabel.Name = "topLabel";

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(topLabel);
            Controls.Add(viewCertificateButton);
            Controls.Add(rememberCheckBox);
            Controls.Add(bottomTextBox);
            Controls.Add(domainsTextBox);
            Controls.Add(domainNamesLabel);
            Controls.Add(endpointUrlTextBox);
            Controls.Add(endpointUrlLabel);
            Controls.Add(noButton);
            Controls.Add(yesButton);
            Name = "AcceptEndpointDomainControl";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
