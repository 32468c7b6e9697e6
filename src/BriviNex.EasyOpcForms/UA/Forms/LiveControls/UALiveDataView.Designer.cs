using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.LiveControls
{
    partial class UALiveDataView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            Online = false;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewNoFlicker = new BriviNex.BaseLib.Forms.Common.ListView2();
            this.easyUAClient = new BriviNex.EasyOpc.UA.EasyUAClient(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tooltipHidingTimer = new System.Windows.Forms.Timer(this.components);
            this.tooltipShowTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // listViewNoFlicker
            // 
            this.listViewNoFlicker.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewNoFlicker.Location = new System.Drawing.Point(0, 0);
            this.listViewNoFlicker.Name = "listViewNoFlicker";
            this.listViewNoFlicker.ShowItemToolTips = true;
            this.listViewNoFlicker.Size = new System.Drawing.Size(600, 150);
            this.listViewNoFlicker.TabIndex = 0;
            this.listViewNoFlicker.UseCompatibleStateImageBehavior = false;
            this.listViewNoFlicker.View = System.Windows.Forms.View.Details;
            this.listViewNoFlicker.VirtualMode = true;
            this.listViewNoFlicker.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listViewNoFlicker_RetrieveVirtualItem);
            this.listViewNoFlicker.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewNoFlicker_MouseMove);
            // 
            // toolTip1
            // 
            this.toolTip1.ShowAlways = true;
            // 
            // tooltipHidingTimer
            // 
            this.tooltipHidingTimer.Tick += new System.EventHandler(this.tooltipHidingTimer_Tick);
            // 
            // tooltipShowTimer
            // 
            this.tooltipShowTimer.Tick += new System.EventHandler(this.tooltipShowTimer_Tick);
            // 
            // UALiveDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listViewNoFlicker);
            this.DoubleBuffered = true;
            this.Name = "UALiveDataView";
            this.Size = new System.Drawing.Size(600, 150);
            this.ResumeLayout(false);
        }
        #endregion

        [NotNull]
        private BriviNex.BaseLib.Forms.Common.ListView2 listViewNoFlicker;

        [NotNull]
        private BriviNex.EasyOpc.UA.EasyUAClient easyUAClient;

        [NotNull]
        private System.Windows.Forms.ToolTip toolTip1;

        [NotNull]
        private System.Windows.Forms.Timer tooltipHidingTimer;

        [NotNull]
        private System.Windows.Forms.Timer tooltipShowTimer;
    }
}
