using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
    public partial class DialogControl
    {
        // Control Members

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(cancelButton != null);
            Contract.Invariant(customPanel != null);
            Contract.Invariant(okButton != null);
        }

        /// <summary>
        /// Core implementation of control disposal.
        /// </summary>
        /// <param name="disposing">
        ///   <b>true</b> if the method is called from <see cref="Component.Dispose()"/>;
        ///   <b>false</b> if it is called by the garbage collector's finalization mechanism.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogControl));
            this.customPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.Name = "customPanel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.customPanel);
            this.Name = "DialogControl";
            this.ResumeLayout(false);

        }
        #endregion

        #region Private fields

        private readonly Size _initialPanelSize;

        [CanBeNull]
        private System.ComponentModel.IContainer components;

        [NotNull]
        private Panel customPanel;
        [NotNull]
        private Button cancelButton;
        [NotNull]
        private Button okButton;

        #endregion
    }
}
