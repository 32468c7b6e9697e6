namespace BriviNex.BaseLib.Forms.Common
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using Res = Resource1;

    partial class MemberInput
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(MemberInput));
            toolStrip1 = new ToolStrip();
            categorizedStripButton = new ToolStripButton();
            alphabeticalToolStripButton = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            propertiesToolStripButton = new ToolStripButton();
            eventsToolStripButton = new ToolStripButton();
            methodsToolStripButton = new ToolStripButton();
            fieldsToolStripButton = new ToolStripButton();
            othersToolStripButton = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            selectDefaultMemberToolStripButton = new ToolStripButton();
            memberListView = new ListView();
            nameColumnHeader1 = new ColumnHeader();
            topPanel = new Panel();
            buttonsPanel = new Panel();
            cancelButton = new Button();
            image10List = new ImageList(components);
            acceptButton = new Button();
            toolTip1 = new ToolTip(components);
            toolStrip1.SuspendLayout();
            topPanel.SuspendLayout();
            buttonsPanel.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip1
            // 
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                categorizedStripButton,
                alphabeticalToolStripButton,
                toolStripSeparator1,
                propertiesToolStripButton,
                eventsToolStripButton,
                methodsToolStripButton,
                fieldsToolStripButton,
                othersToolStripButton,
                toolStripSeparator2,
                selectDefaultMemberToolStripButton});
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Name = "toolStrip1";
            toolStrip1.TabStop = true;
            // 
            // categorizedStripButton
            // 
            categorizedStripButton.Checked = true;
            categorizedStripButton.CheckState = CheckState.Checked;
            categorizedStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            categorizedStripButton.Image = Res.categorized;
            resources.ApplyResources(categorizedStripButton, "categorizedStripButton");
            categorizedStripButton.Name = "categorizedStripButton";
            categorizedStripButton.Click += categorizedStripButton_Click;
            // 
            // alphabeticalToolStripButton
            // 
            alphabeticalToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            alphabeticalToolStripButton.Image = Res.aplhabetical;
            resources.ApplyResources(alphabeticalToolStripButton, "alphabeticalToolStripButton");
            alphabeticalToolStripButton.Name = "alphabeticalToolStripButton";
            alphabeticalToolStripButton.Click += alphabeticalToolStripButton_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            // 
            // propertiesToolStripButton
            // 
            propertiesToolStripButton.Checked = true;
            propertiesToolStripButton.CheckOnClick = true;
            propertiesToolStripButton.CheckState = CheckState.Checked;
            propertiesToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            propertiesToolStripButton.Image = Res.propertyMemberType;
            resources.ApplyResources(propertiesToolStripButton, "propertiesToolStripButton");
            propertiesToolStripButton.Name = "propertiesToolStripButton";
            propertiesToolStripButton.Click += propertiesToolStripButton_Click;
            // 
            // eventsToolStripButton
            // 
            eventsToolStripButton.Checked = true;
            eventsToolStripButton.CheckOnClick = true;
            eventsToolStripButton.CheckState = CheckState.Checked;
            eventsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            eventsToolStripButton.Image = Res.eventMemberType;
            resources.ApplyResources(eventsToolStripButton, "eventsToolStripButton");
            eventsToolStripButton.Name = "eventsToolStripButton";
            eventsToolStripButton.Click += eventsToolStripButton_Click;
            // 
            // methodsToolStripButton
            // 
            methodsToolStripButton.Checked = true;
            methodsToolStripButton.CheckOnClick = true;
            methodsToolStripButton.CheckState = CheckState.Checked;
            methodsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            methodsToolStripButton.Image = Res.methodMemberType;
            resources.ApplyResources(methodsToolStripButton, "methodsToolStripButton");
            methodsToolStripButton.Name = "methodsToolStripButton";
            methodsToolStripButton.Click += methodsToolStripButton_Click;
            // 
            // fieldsToolStripButton
            // 
            fieldsToolStripButton.Checked = true;
            fieldsToolStripButton.CheckOnClick = true;
            fieldsToolStripButton.CheckState = CheckState.Checked;
            fieldsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            fieldsToolStripButton.Image = Res.fieldMemberType;
            resources.ApplyResources(fieldsToolStripButton, "fieldsToolStripButton");
            fieldsToolStripButton.Name = "fieldsToolStripButton";
            fieldsToolStripButton.Click += fieldsToolStripButton_Click;
            // 
            // othersToolStripButton
            // 
            othersToolStripButton.Checked = true;
            othersToolStripButton.CheckOnClick = true;
            othersToolStripButton.CheckState = CheckState.Checked;
            othersToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            othersToolStripButton.Image = Res.othersMemberType;
            resources.ApplyResources(othersToolStripButton, "othersToolStripButton");
            othersToolStripButton.Name = "othersToolStripButton";
            othersToolStripButton.Click += othersToolStripButton_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            // 
            // selectDefaultMemberToolStripButton
            // 
            selectDefaultMemberToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(selectDefaultMemberToolStripButton, "selectDefaultMemberToolStripButton");
            selectDefaultMemberToolStripButton.Image = Res.defaultMember;
            selectDefaultMemberToolStripButton.Name = "selectDefaultMemberToolStripButton";
            selectDefaultMemberToolStripButton.Click += selectDefaultMemberToolStripButton_Click;
            // 
            // memberListView
            // 
            memberListView.BorderStyle = BorderStyle.None;
            memberListView.Columns.AddRange(new ColumnHeader[] {
                nameColumnHeader1});
            resources.ApplyResources(memberListView, "memberListView");
            memberListView.FullRowSelect = true;
            memberListView.HeaderStyle = ColumnHeaderStyle.None;
            memberListView.HideSelection = false;
            memberListView.MultiSelect = false;
            memberListView.Name = "memberListView";
            memberListView.ShowItemToolTips = true;
            memberListView.UseCompatibleStateImageBehavior = false;
            memberListView.View = View.Details;
            memberListView.ItemSelectionChanged += memberListView_ItemSelectionChanged;
            memberListView.SelectedIndexChanged += memberListView_SelectedIndexChanged;
            memberListView.MouseDoubleClick += memberListView_MouseDoubleClick;
            // 
            // nameColumnHeader1
            // 
            resources.ApplyResources(nameColumnHeader1, "nameColumnHeader1");
            // 
            // topPanel
            // 
            resources.ApplyResources(topPanel, "topPanel");
            topPanel.Controls.Add(buttonsPanel);
            topPanel.Controls.Add(toolStrip1);
            topPanel.Name = "topPanel";
            // 
            // buttonsPanel
            // 
            resources.ApplyResources(buttonsPanel, "buttonsPanel");
            buttonsPanel.Controls.Add(cancelButton);
            buttonsPanel.Controls.Add(acceptButton);
            buttonsPanel.Name = "buttonsPanel";
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.ImageList = image10List;
            cancelButton.Name = "cancelButton";
            toolTip1.SetToolTip(cancelButton, resources.GetString("cancelButton.ToolTip"));
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            // 
            // image10List
            // 
            image10List.ImageStream = ((ImageListStreamer)(resources.GetObject("image10List.ImageStream")));
            image10List.TransparentColor = Color.Magenta;
            image10List.Images.SetKeyName(0, "Apply10.bmp");
            image10List.Images.SetKeyName(1, "Close10.bmp");
            // 
            // acceptButton
            // 
            resources.ApplyResources(acceptButton, "acceptButton");
            acceptButton.ImageList = image10List;
            acceptButton.Name = "acceptButton";
            toolTip1.SetToolTip(acceptButton, resources.GetString("acceptButton.ToolTip"));
            acceptButton.UseVisualStyleBackColor = true;
            acceptButton.Click += acceptButton_Click;
            // 
            // MemberInput
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(memberListView);
            Controls.Add(topPanel);
            Name = "MemberInput";
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            topPanel.ResumeLayout(false);
            topPanel.PerformLayout();
            buttonsPanel.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        [NotNull]
        private ToolStrip toolStrip1;
        [NotNull]
        private ListView memberListView;
        [NotNull]
        private ColumnHeader nameColumnHeader1;
        [NotNull]
        private ToolStripButton categorizedStripButton;
        [NotNull]
        private ToolStripButton alphabeticalToolStripButton;
        [NotNull]
        private ToolStripSeparator toolStripSeparator1;
        [NotNull]
        private ToolStripButton propertiesToolStripButton;
        [NotNull]
        private ToolStripButton eventsToolStripButton;
        [NotNull]
        private ToolStripButton methodsToolStripButton;
        [NotNull]
        private ToolStripButton fieldsToolStripButton;
        [NotNull]
        private ToolStripButton othersToolStripButton;
        [NotNull]
        private Panel topPanel;
        [NotNull]
        private Panel buttonsPanel;
        [NotNull]
        private Button acceptButton;
        [NotNull]
        private Button cancelButton;
        [NotNull]
        private ToolStripSeparator toolStripSeparator2;
        [NotNull]
        private ToolStripButton selectDefaultMemberToolStripButton;
        [NotNull]
        private ImageList image10List;
        [NotNull]
        private ToolTip toolTip1;
    }
}
