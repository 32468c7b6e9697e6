using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
   {
   /// <summary>
   /// A component that allows the user to select a MemberInfo.
   /// </summary>
   public partial class MemberInput
      {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private MemberTypes _memberTypeFilter = AllMemberTypes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private MemberTypes _allowedMemberTypes = AllMemberTypes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private bool _categorized = true;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private bool _disableUnusedFilterButtons = true;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private bool _showOverloadsCount = true;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [NotNull]
      private IEnumerable<MemberInfo> _members = Array.Empty<MemberInfo>();

      /// <summary>
      /// Required designer variable.
      /// </summary>
      [CanBeNull]
      private System.ComponentModel.IContainer? components;
      [NotNull]
      private ToolStrip toolStrip1;
      [NotNull]
      private ListView memberListView;
      [NotNull]
      private Panel topPanel;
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
      private ColumnHeader nameColumnHeader1;
      [NotNull]
      private ToolStripButton othersToolStripButton;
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

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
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
          this.components = new System.ComponentModel.Container();
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MemberInput));
          this.toolStrip1 = new System.Windows.Forms.ToolStrip();
          this.categorizedStripButton = new System.Windows.Forms.ToolStripButton();
          this.alphabeticalToolStripButton = new System.Windows.Forms.ToolStripButton();
          this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
          this.propertiesToolStripButton = new System.Windows.Forms.ToolStripButton();
          this.eventsToolStripButton = new System.Windows.Forms.ToolStripButton();
          this.methodsToolStripButton = new System.Windows.Forms.ToolStripButton();
          this.fieldsToolStripButton = new System.Windows.Forms.ToolStripButton();
          this.othersToolStripButton = new System.Windows.Forms.ToolStripButton();
          this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
          this.selectDefaultMemberToolStripButton = new System.Windows.Forms.ToolStripButton();
          this.memberListView = new System.Windows.Forms.ListView();
          this.nameColumnHeader1 = new System.Windows.Forms.ColumnHeader();
          this.topPanel = new System.Windows.Forms.Panel();
          this.buttonsPanel = new System.Windows.Forms.Panel();
          this.cancelButton = new System.Windows.Forms.Button();
          this.image10List = new System.Windows.Forms.ImageList(this.components);
          this.acceptButton = new System.Windows.Forms.Button();
          this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
          this.toolStrip1.SuspendLayout();
          this.topPanel.SuspendLayout();
          this.buttonsPanel.SuspendLayout();
          this.SuspendLayout();
          // 
          // toolStrip1
          // 
          this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
          this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.categorizedStripButton,
            this.alphabeticalToolStripButton,
            this.toolStripSeparator1,
            this.propertiesToolStripButton,
            this.eventsToolStripButton,
            this.methodsToolStripButton,
            this.fieldsToolStripButton,
            this.othersToolStripButton,
            this.toolStripSeparator2,
            this.selectDefaultMemberToolStripButton});
          resources.ApplyResources(this.toolStrip1, "toolStrip1");
          this.toolStrip1.Name = "toolStrip1";
          this.toolStrip1.TabStop = true;
          // 
          // categorizedStripButton
          // 
          this.categorizedStripButton.Checked = true;
          this.categorizedStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
          this.categorizedStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.categorizedStripButton.Image = global::BriviNex.BaseLib.Forms.Resource1.categorized;
          resources.ApplyResources(this.categorizedStripButton, "categorizedStripButton");
          this.categorizedStripButton.Name = "categorizedStripButton";
          this.categorizedStripButton.Click += new System.EventHandler(this.categorizedStripButton_Click);
          // 
          // alphabeticalToolStripButton
          // 
          this.alphabeticalToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.alphabeticalToolStripButton.Image = global::BriviNex.BaseLib.Forms.Resource1.alphabetical;
          resources.ApplyResources(this.alphabeticalToolStripButton, "alphabeticalToolStripButton");
          this.alphabeticalToolStripButton.Name = "alphabeticalToolStripButton";
          this.alphabeticalToolStripButton.Click += new System.EventHandler(this.alphabeticalToolStripButton_Click);
          // 
          // toolStripSeparator1
          // 
          this.toolStripSeparator1.Name = "toolStripSeparator1";
          resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
          // 
          // propertiesToolStripButton
          // 
          this.propertiesToolStripButton.Checked = true;
          this.propertiesToolStripButton.CheckOnClick = true;
          this.propertiesToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
          this.propertiesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.propertiesToolStripButton.Image = global::BriviNex.BaseLib.Forms.Resource1.propertyMemberType;
          resources.ApplyResources(this.propertiesToolStripButton, "propertiesToolStripButton");
          this.propertiesToolStripButton.Name = "propertiesToolStripButton";
          this.propertiesToolStripButton.Click += new System.EventHandler(this.propertiesToolStripButton_Click);
          // 
          // eventsToolStripButton
          // 
          this.eventsToolStripButton.Checked = true;
          this.eventsToolStripButton.CheckOnClick = true;
          this.eventsToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
          this.eventsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.eventsToolStripButton.Image = global::BriviNex.BaseLib.Forms.Resource1.eventMemberType;
          resources.ApplyResources(this.eventsToolStripButton, "eventsToolStripButton");
          this.eventsToolStripButton.Name = "eventsToolStripButton";
          this.eventsToolStripButton.Click += new System.EventHandler(this.eventsToolStripButton_Click);
          // 
          // methodsToolStripButton
          // 
          this.methodsToolStripButton.Checked = true;
          this.methodsToolStripButton.CheckOnClick = true;
          this.methodsToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
          this.methodsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.methodsToolStripButton.Image = global::BriviNex.BaseLib.Forms.Resource1.methodMemberType;
          resources.ApplyResources(this.methodsToolStripButton, "methodsToolStripButton");
          this.methodsToolStripButton.Name = "methodsToolStripButton";
          this.methodsToolStripButton.Click += new System.EventHandler(this.methodsToolStripButton_Click);
          // 
          // fieldsToolStripButton
          // 
          this.fieldsToolStripButton.Checked = true;
          this.fieldsToolStripButton.CheckOnClick = true;
          this.fieldsToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
          this.fieldsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.fieldsToolStripButton.Image = global::BriviNex.BaseLib.Forms.Resource1.fieldMemberType;
          resources.ApplyResources(this.fieldsToolStripButton, "fieldsToolStripButton");
          this.fieldsToolStripButton.Name = "fieldsToolStripButton";
          this.fieldsToolStripButton.Click += new System.EventHandler(this.fieldsToolStripButton_Click);
          // 
          // othersToolStripButton
          // 
          this.othersToolStripButton.Checked = true;
          this.othersToolStripButton.CheckOnClick = true;
          this.othersToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
          this.othersToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          this.othersToolStripButton.Image = global::BriviNex.BaseLib.Forms.Resource1.othersMemberType;
          resources.ApplyResources(this.othersToolStripButton, "othersToolStripButton");
          this.othersToolStripButton.Name = "othersToolStripButton";
          this.othersToolStripButton.Click += new System.EventHandler(this.othersToolStripButton_Click);
          // 
          // toolStripSeparator2
          // 
          this.toolStripSeparator2.Name = "toolStripSeparator2";
          resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
          // 
          // selectDefaultMemberToolStripButton
          // 
          this.selectDefaultMemberToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
          resources.ApplyResources(this.selectDefaultMemberToolStripButton, "selectDefaultMemberToolStripButton");
          this.selectDefaultMemberToolStripButton.Image = global::BriviNex.BaseLib.Forms.Resource1.defaultMember;
          this.selectDefaultMemberToolStripButton.Name = "selectDefaultMemberToolStripButton";
          this.selectDefaultMemberToolStripButton.Click += new System.EventHandler(this.selectDefaultMemberToolStripButton_Click);
          // 
          // memberListView
          // 
          this.memberListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
          this.memberListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader1});
          resources.ApplyResources(this.memberListView, "memberListView");
          this.memberListView.FullRowSelect = true;
          this.memberListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
          this.memberListView.HideSelection = false;
          this.memberListView.MultiSelect = false;
          this.memberListView.Name = "memberListView";
          this.memberListView.ShowItemToolTips = true;
          this.memberListView.UseCompatibleStateImageBehavior = false;
          this.memberListView.View = System.Windows.Forms.View.Details;
          this.memberListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.memberListView_ItemSelectionChanged);
          this.memberListView.SelectedIndexChanged += new System.EventHandler(this.memberListView_SelectedIndexChanged);
          this.memberListView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.memberListView_MouseDoubleClick);
          // 
          // nameColumnHeader1
          // 
          resources.ApplyResources(this.nameColumnHeader1, "nameColumnHeader1");
          // 
          // topPanel
          // 
          resources.ApplyResources(this.topPanel, "topPanel");
          this.topPanel.Controls.Add(this.buttonsPanel);
          this.topPanel.Controls.Add(this.toolStrip1);
          this.topPanel.Name = "topPanel";
          // 
          // buttonsPanel
          // 
          resources.ApplyResources(this.buttonsPanel, "buttonsPanel");
          this.buttonsPanel.Controls.Add(this.cancelButton);
          this.buttonsPanel.Controls.Add(this.acceptButton);
          this.buttonsPanel.Name = "buttonsPanel";
          // 
          // cancelButton
          // 
          resources.ApplyResources(this.cancelButton, "cancelButton");
          this.cancelButton.ImageList = this.image10List;
          this.cancelButton.Name = "cancelButton";
          this.toolTip1.SetToolTip(this.cancelButton, resources.GetString("cancelButton.ToolTip"));
          this.cancelButton.UseVisualStyleBackColor = true;
          this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
          // 
          // image10List
          // 
          this.image10List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("image10List.ImageStream")));
          this.image10List.TransparentColor = System.Drawing.Color.Magenta;
          this.image10List.Images.SetKeyName(0, "Apply10.bmp");
          this.image10List.Images.SetKeyName(1, "Close10.bmp");
          // 
          // acceptButton
          // 
          resources.ApplyResources(this.acceptButton, "acceptButton");
          this.acceptButton.ImageList = this.image10List;
          this.acceptButton.Name = "acceptButton";
          this.toolTip1.SetToolTip(this.acceptButton, resources.GetString("acceptButton.ToolTip"));
          this.acceptButton.UseVisualStyleBackColor = true;
          this.acceptButton.Click += new System.EventHandler(this.acceptButton_Click);
          // 
          // MemberInput
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.memberListView);
          this.Controls.Add(this.topPanel);
          this.Name = "MemberInput";
          this.toolStrip1.ResumeLayout(false);
          this.toolStrip1.PerformLayout();
          this.topPanel.ResumeLayout(false);
          this.topPanel.PerformLayout();
          this.buttonsPanel.ResumeLayout(false);
          this.ResumeLayout(false);
          this.PerformLayout();

         }
      #endregion
      }
   }
