using System;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms
{
	public partial class ParallelNotifierForm
	{
		[CanBeNull]
		private System.ComponentModel.IContainer components;
		[NotNull]
		private System.Windows.Forms.Panel customPanel;
		[NotNull]
		private ListViewNoFlicker notificationListView;
		[NotNull]
		private ColumnHeader descriptionColumnHeader;
		[NotNull]
		private ColumnHeader timeRemainingColumnHeader;
		[NotNull]
		private ImageList largeImageList;
		[NotNull]
		private ImageList smallImageList;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (ParallelNotifierForm));
			this.customPanel = new System.Windows.Forms.Panel();
			this.notificationListView = new BriviNex.BaseLib.Forms.ListViewNoFlicker();
			this.descriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.timeRemainingColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.largeImageList = new System.Windows.Forms.ImageList(this.components);
			this.smallImageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// customPanel
			// 
			resources.ApplyResources(this.customPanel, "customPanel");
			this.customPanel.Name = "customPanel";
			// 
			// notificationListView
			// 
			resources.ApplyResources(this.notificationListView, "notificationListView");
			this.notificationListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.descriptionColumnHeader,
            this.timeRemainingColumnHeader});
			this.notificationListView.FullRowSelect = true;
			this.notificationListView.GridLines = true;
			this.notificationListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.notificationListView.HideSelection = false;
			this.notificationListView.LargeImageList = this.largeImageList;
			this.notificationListView.MultiSelect = false;
			this.notificationListView.Name = "notificationListView";
			this.notificationListView.SmallImageList = this.smallImageList;
			this.notificationListView.UseCompatibleStateImageBehavior = false;
			this.notificationListView.View = System.Windows.Forms.View.Details;
			this.notificationListView.SelectedIndexChanged += new System.EventHandler(this.notificationListView_SelectedIndexChanged);
			this.notificationListView.SizeChanged += new System.EventHandler(this.notificationListView_SizeChanged);
			// 
			// descriptionColumnHeader
			// 
			resources.ApplyResources(this.descriptionColumnHeader, "descriptionColumnHeader");
			// 
			// timeRemainingColumnHeader
			// 
			resources.ApplyResources(this.timeRemainingColumnHeader, "timeRemainingColumnHeader");
			// 
			// largeImageList
			// 
			this.largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.largeImageList, "largeImageList");
			this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// smallImageList
			// 
			this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			resources.ApplyResources(this.smallImageList, "smallImageList");
			this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ParallelNotifierForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.notificationListView);
			this.Controls.Add(this.customPanel);
			this.Name = "ParallelNotifierForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParallelNotifierForm_FormClosing);
			this.VisibleChanged += new System.EventHandler(this.ParallelNotifierForm_VisibleChanged);
			this.ResumeLayout(false);
		}
	}
}
