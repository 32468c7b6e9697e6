#pragma warning disable 1591

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    partial class EventsPropertyGridPanel
    {
        /// <summary>
        /// Release used resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                _eventListView.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// This method is required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsPropertyGridPanel));
            this.eventButtonsPanel = new System.Windows.Forms.Panel();
            this.numericUpDownMaximumEvents = new System.Windows.Forms.NumericUpDown();
            this.labelMaximumEvents = new System.Windows.Forms.Label();
            this.clearEventsButton = new System.Windows.Forms.Button();
            this.viewEventButton = new System.Windows.Forms.Button();
            this.eventsPanel = new System.Windows.Forms.Panel();
            this.eventsPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.eventsTopPanel = new System.Windows.Forms.Panel();
            this.followLastEventCheckBox = new System.Windows.Forms.CheckBox();
            this.followLastEventLabel = new System.Windows.Forms.Label();
            this.eventsLabel = new System.Windows.Forms.Label();
            this.manageEventsCheckBox = new System.Windows.Forms.CheckBox();
            this.image18x10List = new System.Windows.Forms.ImageList(this.components);
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.eventButtonsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaximumEvents)).BeginInit();
            this.eventsPanel.SuspendLayout();
            this.eventsTopPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // eventButtonsPanel
            //
            this.eventButtonsPanel.Controls.Add(this.numericUpDownMaximumEvents);
            this.eventButtonsPanel.Controls.Add(this.labelMaximumEvents);
            this.eventButtonsPanel.Controls.Add(this.clearEventsButton);
            this.eventButtonsPanel.Controls.Add(this.viewEventButton);
            resources.ApplyResources(this.eventButtonsPanel, "eventButtonsPanel");
            this.eventButtonsPanel.Name = "eventButtonsPanel";
            //
            // numericUpDownMaximumEvents
            //
            resources.ApplyResources(this.numericUpDownMaximumEvents, "numericUpDownMaximumEvents");
            this.numericUpDownMaximumEvents.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownMaximumEvents.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaximumEvents.Name = "numericUpDownMaximumEvents";
            this.numericUpDownMaximumEvents.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            //
            // labelMaximumEvents
            //
            resources.ApplyResources(this.labelMaximumEvents, "labelMaximumEvents");
            this.labelMaximumEvents.Name = "labelMaximumEvents";
            //
            // clearEventsButton
            //
            resources.ApplyResources(this.clearEventsButton, "clearEventsButton");
            this.clearEventsButton.Name = "clearEventsButton";
            this.clearEventsButton.UseVisualStyleBackColor = true;
            this.clearEventsButton.Click += new System.EventHandler(this.clearEventsButton_Click);
            //
            // viewEventButton
            //
            resources.ApplyResources(this.viewEventButton, "viewEventButton");
            this.viewEventButton.Name = "viewEventButton";
            this.viewEventButton.UseVisualStyleBackColor = true;
            this.viewEventButton.Click += new System.EventHandler(this.viewEventButton_Click);
            //
            // eventsPanel
            //
            this.eventsPanel.Controls.Add(this.eventsPropertyGrid);
            this.eventsPanel.Controls.Add(this.eventsTopPanel);
            resources.ApplyResources(this.eventsPanel, "eventsPanel");
            this.eventsPanel.Name = "eventsPanel";
            //
            // eventsPropertyGrid
            //
            this.eventsPropertyGrid.CategoryForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            resources.ApplyResources(this.eventsPropertyGrid, "eventsPropertyGrid");
            this.eventsPropertyGrid.Name = "eventsPropertyGrid";
            this.eventsPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.eventsPropertyGrid.ToolbarVisible = false;
            this.eventsPropertyGrid.SelectedGridItemChanged += new System.Windows.Forms.SelectedGridItemChangedEventHandler(this.eventsPropertyGrid_SelectedGridItemChanged);
            //
            // eventsTopPanel
            //
            this.eventsTopPanel.Controls.Add(this.followLastEventCheckBox);
            this.eventsTopPanel.Controls.Add(this.followLastEventLabel);
            this.eventsTopPanel.Controls.Add(this.eventsLabel);
            this.eventsTopPanel.Controls.Add(this.manageEventsCheckBox);
            resources.ApplyResources(this.eventsTopPanel, "eventsTopPanel");
            this.eventsTopPanel.Name = "eventsTopPanel";
            //
            // followLastEventCheckBox
            //
            resources.ApplyResources(this.followLastEventCheckBox, "followLastEventCheckBox");
            this.followLastEventCheckBox.Checked = true;
            this.followLastEventCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.followLastEventCheckBox.Name = "followLastEventCheckBox";
            this.followLastEventCheckBox.UseVisualStyleBackColor = true;
            //
            // followLastEventLabel
            //
            resources.ApplyResources(this.followLastEventLabel, "followLastEventLabel");
            this.followLastEventLabel.Name = "followLastEventLabel";
            this.followLastEventLabel.Click += new System.EventHandler(this.followLastEventLabel_Click);
            //
            // eventsLabel
            //
            resources.ApplyResources(this.eventsLabel, "eventsLabel");
            this.eventsLabel.Name = "eventsLabel";
            //
            // manageEventsCheckBox
            //
            resources.ApplyResources(this.manageEventsCheckBox, "manageEventsCheckBox");
            this.manageEventsCheckBox.AutoCheck = false;
            this.manageEventsCheckBox.ImageList = this.image18x10List;
            this.manageEventsCheckBox.Name = "manageEventsCheckBox";
            this.manageEventsCheckBox.ThreeState = true;
            this.manageEventsCheckBox.UseVisualStyleBackColor = true;
            this.manageEventsCheckBox.Click += new System.EventHandler(this.manageEventsCheckBox_Click);
            //
            // image18x10List
            //
            this.image18x10List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image18x10List.ImageStream")));
            this.image18x10List.TransparentColor = System.Drawing.Color.Magenta;
            this.image18x10List.Images.SetKeyName(0, "ManageEvents18x10");
            //
            // smallImageList
            //
            this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.smallImageList, "smallImageList");
            this.smallImageList.TransparentColor = System.Drawing.Color.Magenta;
            //
            // EventsPropertyGridPanel
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.eventsPanel);
            this.Controls.Add(this.eventButtonsPanel);
            this.Name = "EventsPropertyGridPanel";
            this.Load += new System.EventHandler(this.EventsPropertyGridPanel_Load);
            this.eventButtonsPanel.ResumeLayout(false);
            this.eventButtonsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaximumEvents)).EndInit();
            this.eventsPanel.ResumeLayout(false);
            this.eventsTopPanel.ResumeLayout(false);
            this.eventsTopPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private System.Windows.Forms.Panel eventButtonsPanel;
        [NotNull]
        private System.Windows.Forms.NumericUpDown numericUpDownMaximumEvents;
        [NotNull]
        private System.Windows.Forms.Label labelMaximumEvents;
        [NotNull]
        private System.Windows.Forms.Button clearEventsButton;
        [NotNull]
        private System.Windows.Forms.Button viewEventButton;
        [NotNull]
        private System.Windows.Forms.Panel eventsPanel;
        [NotNull]
        private System.Windows.Forms.PropertyGrid eventsPropertyGrid;
        [NotNull]
        private System.Windows.Forms.Panel eventsTopPanel;
        [NotNull]
        private System.Windows.Forms.CheckBox followLastEventCheckBox;
        [NotNull]
        private System.Windows.Forms.Label followLastEventLabel;
        [NotNull]
        private System.Windows.Forms.Label eventsLabel;
        [NotNull]
        private System.Windows.Forms.CheckBox manageEventsCheckBox;
        [NotNull]
        private System.Windows.Forms.ImageList image18x10List;
        [NotNull]
        private System.Windows.Forms.ImageList smallImageList;
        [NotNull]
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
