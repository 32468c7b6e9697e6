/*
 * Shows the effective application manifest of an IEasyUAClientServerApplication value and reports
 * a status for it. SetControlValue stores the application and asks it for its effective manifest
 * inside OperationException.PerformOperation. It then hands the result, or null, to the embedded
 * UAApplicationManifestControl and shows an overlay label carrying any error text. StatusInfo
 * changes either from that failure or from the child's ExaminationSeverityChanged event, and each
 * actual change raises StatusInfoChanged.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Forms.Implementation;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Displays or edits effective configuration options of an application.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [ComVisible(false)]
    [DesignableAttribute(false)]
    [DisplayName("OPC-UA Manage Application Manifest Control")]
    public class UAManageApplicationManifestControl : UserValueControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Constructor. 
        /// </summary>
        public UAManageApplicationManifestControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Current status information.
        /// </summary>
        [DefaultValue(StatusInfo.Unknown)]
        [DisplayName("Status Info")]
        public StatusInfo StatusInfo
        {
            get { return this._statusInfo; }
            // The setter is private, so only this control changes the status, and the event fires
            // only when the value actually differs.
            private set
            {
                if (value == this._statusInfo)
                    return;
                this._statusInfo = value;
                this.OnStatusInfoChanged();
            }
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StatusInfo _statusInfo;

        /// <summary>
        /// Event that reports a change of the status info.
        /// </summary>
        [DisplayName("Status Info Changed")]
        [Description("Occurs when the status info has changed.")]
        [Browsable(true)]
        [field: NonSerialized]
        public event EventHandler StatusInfoChanged;

        /// <summary>
        /// Get whether the null value is a valid value for the control.
        /// </summary>
        public override bool IsNullable
        {
            get { return false; }
        }

        /// <summary>
        /// Get whether the control is polymorphic; that is, whether it can display values of different types coherently and conveniently.
        /// </summary>
        public override bool IsPolymorphic
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Get the current value.
        /// </summary>
        public override Object GetControlValue()
        {
            // Returns the application last given to SetControlValue, not the manifest shown.
            return this._application;
        }

        /// <summary>
        /// Set the current value.
        /// </summary>
        public override void SetControlValue(Object value)
        {
            // The cast throws InvalidCastException for any other type. Null passes the cast and
            // yields a null manifest without calling anything.
            this._application = (IEasyUAClientServerApplication) value;
            IUAReadOnlyApplicationManifest applicationManifest = null;
            // The returned exception, null when the call completed or there was no application,
            // drives the error handling below.
            Exception exception = OperationException.PerformOperation(() =>
            {
                applicationManifest = this._application?.GetEffectiveApplicationManifest();
            });

            // The child receives null as well, after a failure or for a null application. The
            // Error status is assigned after this call, so it takes precedence over any status the
            // child reports during it. On success StatusInfo is left to the child's
            // ExaminationSeverityChanged event.
            this.applicationManifestControl1.SetControlValue(applicationManifest);

            // Handle unsuccessful operation
            if (exception != null)
                this.StatusInfo = StatusInfo.Error;

            // Common part
            this.overlayMessageLabel.Text = (exception == null) ? "" : "Error:\n" + exception.Message;
            // Shows red error text on failure, otherwise empty text in the normal colour.
            this.overlayMessageLabel.ForeColor = (exception == null) ? SystemColors.ControlText : Color.Red;
            // Visible whenever no manifest was obtained. With a null application and no error, it
            // covers the manifest with a blank label.
            this.overlayMessageLabel.Visible = (applicationManifest == null);
        }

        #region Event Handlers

        private void applicationManifestControl1_ExaminationSeverityChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Translates the child's examination severity into StatusInfo through ToStatusInfo. A
            // result equal to the current status raises no event.
            this.StatusInfo = this.applicationManifestControl1.ExaminationSeverity.ToStatusInfo();
        }

        private void OnStatusInfoChanged()
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call cannot cause a NullReferenceException.
            var tmpEvent = this.StatusInfoChanged;
            tmpEvent?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// overlayMessageLabel is added first, so it is frontmost over applicationManifestControl1,
        /// which fills the same area. label1 and the 3-pixel panel1 are added last and dock at the
        /// top above both, in that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.applicationManifestControl1 = new UAApplicationManifestControl();
            this.overlayMessageLabel = new Label();
            this.panel1 = new Panel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Top;
            this.label1.Location = new Point(0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new Size(305, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Values displayed in the manifest are resolved (effective) values.";
            // 
            // applicationManifestControl1
            // 
            this.applicationManifestControl1.Dock = DockStyle.Fill;
            this.applicationManifestControl1.Location = new Point(0, 19);
            this.applicationManifestControl1.Name = "applicationManifestControl1";
            this.applicationManifestControl1.RequestReadWrite = false;
            this.applicationManifestControl1.Size = new Size(800, 481);
            this.applicationManifestControl1.TabIndex = 0;
            this.applicationManifestControl1.ExaminationSeverityChanged += new EventHandler(this.applicationManifestControl1_ExaminationSeverityChanged);
            // 
            // overlayMessageLabel
            // 
            this.overlayMessageLabel.BackColor = SystemColors.Window;
            this.overlayMessageLabel.Dock = DockStyle.Fill;
            this.overlayMessageLabel.Location = new Point(0, 19);
            this.overlayMessageLabel.Name = "overlayMessageLabel";
            this.overlayMessageLabel.Size = new Size(800, 481);
            this.overlayMessageLabel.TabIndex = 2;
            // 
            // panel1
            // 
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(800, 3);
            this.panel1.TabIndex = 3;
            // 
            // UAManageApplicationManifestControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.overlayMessageLabel);
            this.Controls.Add(this.applicationManifestControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Name = "UAManageApplicationManifestControl";
            this.Padding = new Padding(0, 3, 0, 0);
            this.Size = new Size(800, 500);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Private Fields
        /// <summary>
        /// Holds the value returned by GetControlValue, which may be null.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEasyUAClientServerApplication _application;
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.ComponentModel.IContainer components;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAApplicationManifestControl applicationManifestControl1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Label label1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Label overlayMessageLabel;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Panel panel1;
        #endregion

    }
}
