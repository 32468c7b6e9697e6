using System;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Forms.Internal
{
    /// <summary>
    /// Control that can be used for asking the user to accept a certificate by clicking "Yes" or "No".
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class AcceptCertificateControl : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Null is allowed here; the Certificate setter keeps the view button enabled only while
        /// this field is non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private IPkiCertificate _certificate;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        #endregion

        #region Private Invariants

        /// <summary>
        /// Holds no checks; nothing in this class calls it, and the attribute keeps it from being
        /// reported as unused.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// DisplayCertificate is modal to the window given by hwndParent; passing IntPtr.Zero gives
        /// the viewer no owner window.
        /// </summary>
        private static void ViewCertificate([NotNull] X509Certificate2 certificate, IntPtr hwndParent)
        {
            X509Certificate2UI.DisplayCertificate(certificate, hwndParent);
        }

        #endregion

        /// <summary>
        /// Creates the designer-generated part of the instance.
        /// </summary>
        public AcceptCertificateControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Handles the ViewCertificateButton "Click" event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void viewCertificateButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Only X509Certificate2 instances can be shown. A certificate of another
            // IPkiCertificate type leaves the click without effect, although the button is enabled
            // for any non-null certificate.
            if (Certificate is X509Certificate2 x509Certificate2)
            {
                ViewCertificate(x509Certificate2);
            }
        }

        /// <summary>
        /// Displays the certificate on a background thread.
        /// </summary>
        /// <param name="certificate">The certificate to display.</param>
        private void ViewCertificate([NotNull] X509Certificate2 certificate)
        {
            // With no owner handle, the viewer does not block the dialog that hosts this control,
            // so Yes and No stay usable while it is open.
            IntPtr handle = IntPtr.Zero; // hWndParent

            // The modal viewer runs on its own thread so that this control's UI thread keeps
            // pumping messages while the viewer is open.
            var thread = ThreadFactory.Instance.Create(() => ViewCertificate(certificate, handle));
            thread.InitializeSpawnedFrom(Thread.CurrentThread, "BriviNex.AcceptCertificateControl.ViewCertificate");
            // A background thread does not keep the process alive if the viewer is still open when
            // the foreground threads end.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Gets or sets the bottom text.
        /// </summary>
        /// <value>
        /// The bottom text.
        /// </value>
        /// <exception cref="System.ArgumentNullException">value</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string? BottomText
        {
            // Never returns null; a null label text reads as an empty string. The same rule holds
            // for the other text properties.
            get => bottomLabel.Text ?? "";
            set
            {
                // Null is rejected with ArgumentNullException, as the InvalidValue attribute
                // declares; an empty string is accepted.
                Always.RequiresNotNull(value, nameof(value));

                bottomLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the certificate.
        /// </summary>
        [CanBeNull]
        public IPkiCertificate Certificate
        {
            get => _certificate;
            set
            {
                _certificate = value;
                // Note that not having the certificate is not a problem. We just won't be able to view it then.
                viewCertificateButton.Enabled = (_certificate != null);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="CheckBox"/>.
        /// </summary>
        /// <value><c>true</c> if the <see cref="CheckBox"/> is checked.</value>
        [System.ComponentModel.DefaultValue(false)]
        public bool CheckBoxChecked
        {
            // Reads the live check box state, so callers can query it after the dialog has closed,
            // as long as the control is not disposed.
            get => checkBox1.Checked;
            set => checkBox1.Checked = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="CheckBox"/> is displayed.
        /// </summary>
        /// <value><c>true</c> if the <see cref="CheckBox"/> is displayed.</value>
        [System.ComponentModel.DefaultValue(false)]
        public bool CheckBoxVisible
        {
            get => checkBox1.Visible;
            set => checkBox1.Visible = value;
        }

        /// <summary>
        /// Gets or sets the information.
        /// </summary>
        /// <value>
        /// The information.
        /// </value>
        /// <exception cref="System.ArgumentNullException">value</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string? Information
        {
            get => informationTextBox.Text ?? "";
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                informationTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text that is displayed below the top text.
        /// </summary>
        /// <value>
        /// The sub-top text.
        /// </value>
        /// <exception cref="System.ArgumentNullException">value</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string? SubTopText
        {
            get => subTopLabel.Text ?? "";
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                subTopLabel.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the top text, that is displayed at the top in a highlighted manner.
        /// </summary>
        /// <value>
        /// The top text.
        /// </value>
        /// <exception cref="System.ArgumentNullException">value</exception>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string? TopText
        {
            get => topLabel.Text ?? "";
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                topLabel.Text = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // With disposing false, the call comes from the finalizer path, so managed components
            // are left alone.
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcceptCertificateControl));
            this.informationTextBox = new System.Windows.Forms.TextBox();
            this.viewCertificateButton = new System.Windows.Forms.Button();
            this.bottomLabel = new System.Windows.Forms.Label();
            this.subTopLabel = new System.Windows.Forms.Label();
            this.topLabel = new System.Windows.Forms.Label();
            this.informationGroupBox = new System.Windows.Forms.GroupBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Button yesButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Button noButton = new System.Windows.Forms.Button();
            this.informationGroupBox.SuspendLayout();
            this.SuspendLayout();
            // yesButton
            resources.ApplyResources(yesButton, "yesButton");
            yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            yesButton.Name = "yesButton";
            yesButton.UseVisualStyleBackColor = true;
            // noButton
            resources.ApplyResources(noButton, "noButton");
            noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            noButton.Name = "noButton";
            noButton.UseVisualStyleBackColor = true;
            // informationTextBox
            resources.ApplyResources(this.informationTextBox, "informationTextBox");
            this.informationTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.informationTextBox.Name = "informationTextBox";
            this.informationTextBox.ReadOnly = true;
            // viewCertificateButton
            resources.ApplyResources(this.viewCertificateButton, "viewCertificateButton");
            this.viewCertificateButton.Name = "viewCertificateButton";
            this.viewCertificateButton.UseVisualStyleBackColor = true;
            this.viewCertificateButton.Click += new System.EventHandler(this.viewCertificateButton_Click);
            // bottomLabel
            resources.ApplyResources(this.bottomLabel, "bottomLabel");
            this.bottomLabel.Name = "bottomLabel";
            // subTopLabel
            resources.ApplyResources(this.subTopLabel, "subTopLabel");
            this.subTopLabel.Name = "subTopLabel";
            // topLabel
            this.topLabel.BackColor = System.Drawing.Color.Gold;
            resources.ApplyResources(this.topLabel, "topLabel");
            this.topLabel.Name = "topLabel";
            // informationGroupBox
            this.informationGroupBox.Controls.Add(this.informationTextBox);
            resources.ApplyResources(this.informationGroupBox, "informationGroupBox");
            this.informationGroupBox.Name = "informationGroupBox";
            this.informationGroupBox.TabStop = false;
            // checkBox1
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // AcceptCertificateControl
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox1);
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

        /// <summary>
        /// These designer fields are assigned in InitializeComponent, which the constructor always
        /// runs; that is what makes the NotNull annotations hold.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.TextBox informationTextBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Button viewCertificateButton;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label bottomLabel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label subTopLabel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private System.Windows.Forms.Label topLabel;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private GroupBox informationGroupBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CheckBox checkBox1;
    }
}
