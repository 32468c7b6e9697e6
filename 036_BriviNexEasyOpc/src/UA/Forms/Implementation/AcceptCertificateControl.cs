/*
 * Shows a prompt asking whether to accept a certificate, with fixed labels, a read-only
 * information box and Yes and No buttons whose DialogResult values pass the answer to the hosting
 * form. Callers set Certificate and Information before showing the control. Setting Certificate
 * also switches the view button on or off. Clicking that button opens the system certificate
 * dialog on a separate thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms.Implementation
{
    [ToolboxItem(false)]
    internal class AcceptCertificateControl : UserControl
    {
        /// <summary>
        /// Certificate shown by the view button; null leaves that button disabled through the
        /// Certificate setter.
        /// </summary>
        [CanBeNull]
        private X509Certificate2 _certificate;

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private Button viewCertificateButton;

        [NotNull]
        private Label bottomLabel;

        [NotNull]
        private Label subTopLabel;

        [NotNull]
        private Label topLabel;

        [NotNull]
        private TextBox informationTextBox;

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
            get { return _certificate; }
            set
            {
                _certificate = value;
                viewCertificateButton.Enabled = (_certificate != null);
            }
        }

        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string Information
        {
            get
            {
                // Falls back to an empty string so the getter keeps its non-null contract.
                return informationTextBox.Text ?? "";
            }
            set { informationTextBox.Text = value; }
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        private void viewCertificateButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Reads the property once so the null check and the call see the same value.
            X509Certificate2 certificate = Certificate;
            if (certificate != null)
                ViewCertificate(certificate);
        }

        private void ViewCertificate([NotNull] X509Certificate2 certificate)
        {
            // A zero handle gives the certificate dialog no owner window.
            IntPtr hwndParent = IntPtr.Zero;
            // Running the modal dialog on its own thread leaves the control's UI thread free, and
            // each click starts another thread, so several dialogs can be open at once.
            new Thread(delegate() { ViewCertificate(certificate, hwndParent); }).Start();
        }

        #region Finalization and disposal

        /// <summary>
        /// Releases the unmanaged resources used by the control, and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on explicit disposal, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Initializes the control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AcceptCertificateControl));
            this.informationTextBox = new TextBox();
            this.viewCertificateButton = new Button();
            this.bottomLabel = new Label();
            this.subTopLabel = new Label();
            this.topLabel = new Label();
            this.informationGroupBox = new GroupBox();
            Button yesButton = new Button();
            Button noButton = new Button();
            this.informationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // yesButton
            // 
            resources.ApplyResources(yesButton, "yesButton");
            yesButton.DialogResult = DialogResult.Yes;
            yesButton.Name = "yesButton";
            yesButton.UseVisualStyleBackColor = true;
            //
            // noButton
            //
            resources.ApplyResources(noButton, "noButton");
            noButton.DialogResult = DialogResult.No;
            noButton.Name = "noButton";
            noButton.UseVisualStyleBackColor = true;
            // 
            // informationTextBox
            // 
            resources.ApplyResources(this.informationTextBox, "informationTextBox");
            this.informationTextBox.BorderStyle = BorderStyle.None;
            this.informationTextBox.Name = "informationTextBox";
            this.informationTextBox.ReadOnly = true;
            // 
            // viewCertificateButton
            // 
            resources.ApplyResources(this.viewCertificateButton, "viewCertificateButton");
            this.viewCertificateButton.Name = "viewCertificateButton";
            this.viewCertificateButton.UseVisualStyleBackColor = true;
            this.viewCertificateButton.Click += new EventHandler(this.viewCertificateButton_Click);
            // 
            // bottomLabel
            // 
            resources.ApplyResources(this.bottomLabel, "bottomLabel");
            this.bottomLabel.Name = "bottomLabel";
            // 
            // subTopLabel
            // 
            resources.ApplyResources(this.subTopLabel, "subTopLabel");
            this.subTopLabel.Name = "subTopLabel";
            // 
            // topLabel
            // 
            this.topLabel.BackColor = Color.Gold;
            resources.ApplyResources(this.topLabel, "topLabel");
            this.topLabel.Name = "topLabel";
            // 
            // informationGroupBox
            // 
            this.informationGroupBox.Controls.Add(this.informationTextBox);
            resources.ApplyResources(this.informationGroupBox, "informationGroupBox");
            this.informationGroupBox.Name = "informationGroupBox";
            this.informationGroupBox.TabStop = false;
            // 
            // AcceptCertificateControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.topLabel);
            this.Controls.Add(this.subTopLabel);
            this.Controls.Add(this.bottomLabel);
            this.Controls.Add(this.viewCertificateButton);
            this.Controls.Add(noButton);
            this.Controls.Add(yesButton);
            this.Controls.Add(this.informationGroupBox);
            this.Name = "AcceptCertificateControl";
            this.informationGroupBox.ResumeLayout(false);
            this.informationGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
