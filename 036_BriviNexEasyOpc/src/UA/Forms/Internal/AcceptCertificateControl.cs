/*
 * Shows a prompt asking the user to accept or reject a certificate, with an information text and a
 * button that opens the system certificate dialog. The host sets Certificate and Information. The
 * Yes and No buttons carry DialogResult values, so in a modal form a click closes it with Yes or
 * No.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    [ToolboxItem(false)]
    internal class AcceptCertificateControl : UserControl
    {
        [CanBeNull]
        private X509Certificate2 _certificate;

        [CanBeNull]
        private IContainer components;
        [NotNull]
        private TextBox informationTextBox;
        [NotNull]
        private Button viewCertificateButton;
        [NotNull]
        private Label bottomLabel;
        [NotNull]
        private Label subTopLabel;
        [NotNull]
        private Label topLabel;
        [NotNull]
        private GroupBox informationGroupBox;


        public AcceptCertificateControl()
        {
            InitializeComponent();
        }


        private static void ViewCertificate([NotNull] X509Certificate2 certificate, IntPtr hwndParent)
        {
            X509Certificate2UI.DisplayCertificate(certificate, hwndParent);
        }


        [CanBeNull]
        public X509Certificate2 Certificate
        {
            get => _certificate;
            // Setting null disables the view button, so the click handler only goes on while a
            // certificate is held.
            set
            {
                _certificate = value;
                viewCertificateButton.Enabled = (_certificate != null);
            }
        }


        [NotNull, InvalidValue(null, typeof(ArgumentNullException))]
        public string Information
        {
            get => informationTextBox.Text ?? "";
            set => informationTextBox.Text = value;
        }


        [UsedImplicitly]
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
            // A zero handle gives the certificate dialog no owner window. The dialog runs on its
            // own thread, so this handler returns at once instead of waiting for it.
            IntPtr hwndParent = IntPtr.Zero;

            new Thread(() => ViewCertificate(certificate, hwndParent)).Start();
        }


        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }


        /// <summary>
        /// Creates the child controls and takes their text, size and placement from the control's
        /// resources. The Yes and No buttons exist only as locals here and act through their
        /// DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(AcceptCertificateControl));
            informationTextBox = new TextBox();
            viewCertificateButton = new Button();
            bottomLabel = new Label();
            subTopLabel = new Label();
            topLabel = new Label();
            informationGroupBox = new GroupBox();
            var yesButton = new Button();
            var noButton = new Button();
            informationGroupBox.SuspendLayout();
            SuspendLayout();

            resources.ApplyResources(yesButton, "yesButton");
            yesButton.DialogResult = DialogResult.Yes;
            yesButton.Name = "yesButton";
            yesButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(noButton, "noButton");
            noButton.DialogResult = DialogResult.No;
            noButton.Name = "noButton";
            noButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(informationTextBox, "informationTextBox");
            informationTextBox.BorderStyle = BorderStyle.None;
            informationTextBox.Name = "informationTextBox";
            informationTextBox.ReadOnly = true;

            resources.ApplyResources(viewCertificateButton, "viewCertificateButton");
            viewCertificateButton.Name = "viewCertificateButton";
            viewCertificateButton.UseVisualStyleBackColor = true;
            viewCertificateButton.Click += viewCertificateButton_Click;

            resources.ApplyResources(bottomLabel, "bottomLabel");
            bottomLabel.Name = "bottomLabel";

            resources.ApplyResources(subTopLabel, "subTopLabel");
            subTopLabel.Name = "subTopLabel";

            topLabel.BackColor = Color.Gold;
            resources.ApplyResources(topLabel, "topLabel");
            topLabel.Name = "topLabel";

            informationGroupBox.Controls.Add(informationTextBox);
            resources.ApplyResources(informationGroupBox, "informationGroupBox");
            informationGroupBox.Name = "informationGroupBox";
            informationGroupBox.TabStop = false;

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(topLabel);
            Controls.Add(subTopLabel);
            Controls.Add(bottomLabel);
            Controls.Add(viewCertificateButton);
            Controls.Add(noButton);
            Controls.Add(yesButton);
            Controls.Add(informationGroupBox);
            Name = "AcceptCertificateControl";
            informationGroupBox.ResumeLayout(false);
            informationGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
