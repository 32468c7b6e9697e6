using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.CommandRouting;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
	public partial class LivePointDataView
	{
		[CanBeNull]
		private IContainer components;

		[NotNull]
		private DataGridView dataGridView;

		[NotNull]
		private UICommandTarget uiCommandTarget1;

		[NotNull]
		[UISourceObject]
		private ContextMenuStrip contextMenuStrip1;

		[NotNull]
		private ToolStripMenuItem readToolStripMenuItem;

		[NotNull]
		private ToolStripSeparator toolStripSeparator1;

		[NotNull]
		private ToolStripMenuItem onlineToolStripMenuItem;

		[NotNull]
		private ToolStripSeparator toolStripSeparator2;

		[NotNull]
		private ToolStripMenuItem copyToolStripMenuItem;

		[NotNull]
		private ToolStripMenuItem deleteToolStripMenuItem;

		[NotNull]
		private ToolStripSeparator toolStripSeparator3;

		[NotNull]
		private ToolStripMenuItem selectAllToolStripMenuItem;

		[NotNull]
		private ToolStripMenuItem selectNoneToolStripMenuItem;

		[NotNull]
		private ToolStripMenuItem writeToolStripMenuItem;

		[NotNull]
		private ToolStripMenuItem releaseToolStripMenuItem;

		[NotNull]
		private ToolStripMenuItem releaseAllToolStripMenuItem;

		[NotNull]
		private SaveFileDialog saveFileDialog1;

		[NotNull]
		private OpenFileDialog openFileDialog1;

		[NotNull]
		private ToolStripContainer toolStripContainer1;

		[NotNull]
		private StatusStrip statusStrip1;

		[NotNull]
		private ToolStripStatusLabel pointCountToolStripStatusLabel;

		[NotNull]
		private OpenFileDialog insertFromFileDialog;

		[NotNull]
		private ToolStripMenuItem viewArgumentsToolStripMenuItem;

		[NotNull]
		private ToolStripSeparator toolStripSeparator4;

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new Container();
			this.dataGridView = new DataGridView();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.readToolStripMenuItem = new ToolStripMenuItem();
			this.writeToolStripMenuItem = new ToolStripMenuItem();
			this.releaseToolStripMenuItem = new ToolStripMenuItem();
			this.releaseAllToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.onlineToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.copyToolStripMenuItem = new ToolStripMenuItem();
			this.deleteToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.selectAllToolStripMenuItem = new ToolStripMenuItem();
			this.selectNoneToolStripMenuItem = new ToolStripMenuItem();
			this.saveFileDialog1 = new SaveFileDialog();
			this.openFileDialog1 = new OpenFileDialog();
			this.statusStrip1 = new StatusStrip();
			this.pointCountToolStripStatusLabel = new ToolStripStatusLabel();
			this.toolStripContainer1 = new ToolStripContainer();
			this.uiCommandTarget1 = new UICommandTarget(this.components);
			this.insertFromFileDialog = new OpenFileDialog();
			this.viewArgumentsToolStripMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			((ISupportInitialize)(this.dataGridView)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
			this.toolStripContainer1.ContentPanel.SuspendLayout();
			this.toolStripContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGridView
			// 
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToOrderColumns = true;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.ContextMenuStrip = this.contextMenuStrip1;
			this.dataGridView.Dock = DockStyle.Fill;
			this.dataGridView.Location = new Point(0, 0);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.RowHeadersWidth = 24;
			this.dataGridView.RowTemplate.Height = 20;
			this.dataGridView.Size = new Size(600, 128);
			this.dataGridView.TabIndex = 0;
			this.dataGridView.VirtualMode = true;
			this.dataGridView.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridView_CellBeginEdit);
			this.dataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
			this.dataGridView.CellToolTipTextNeeded += new DataGridViewCellToolTipTextNeededEventHandler(this.dataGridView_CellToolTipTextNeeded);
			this.dataGridView.CellValidating += new DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
			this.dataGridView.CellValueNeeded += new DataGridViewCellValueEventHandler(this.dataGridView_CellValueNeeded);
			this.dataGridView.ColumnDisplayIndexChanged += new DataGridViewColumnEventHandler(this.dataGridView_ColumnDisplayIndexChanged);
			this.dataGridView.CurrentCellChanged += new System.EventHandler(this.dataGridView_CurrentCellChanged);
			this.dataGridView.RowContextMenuStripNeeded += new DataGridViewRowContextMenuStripNeededEventHandler(this.dataGridView_RowContextMenuStripNeeded);
			this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
			this.dataGridView.KeyPress += new KeyPressEventHandler(this.dataGridView_KeyPress);
			this.dataGridView.MouseDown += new MouseEventHandler(this.dataGridView_MouseDown);
			this.dataGridView.MouseMove += new MouseEventHandler(this.dataGridView_MouseMove);
			this.dataGridView.MouseUp += new MouseEventHandler(this.dataGridView_MouseUp);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
				this.readToolStripMenuItem,
				this.writeToolStripMenuItem,
				this.releaseToolStripMenuItem,
				this.releaseAllToolStripMenuItem,
				this.toolStripSeparator1,
				this.onlineToolStripMenuItem,
				this.toolStripSeparator2,
				this.viewArgumentsToolStripMenuItem,
				this.toolStripSeparator4,
				this.copyToolStripMenuItem,
				this.deleteToolStripMenuItem,
				this.toolStripSeparator3,
				this.selectAllToolStripMenuItem,
				this.selectNoneToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new Size(200, 270);
			// 
			// readToolStripMenuItem
			// 
			this.readToolStripMenuItem.BackColor = Color.LightBlue;
			this.readToolStripMenuItem.Name = "readToolStripMenuItem";
			this.readToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.R)));
			this.readToolStripMenuItem.Size = new Size(199, 22);
			this.readToolStripMenuItem.Tag = "Read";
			this.readToolStripMenuItem.Text = "&Read";
			// 
			// writeToolStripMenuItem
			// 
			this.writeToolStripMenuItem.BackColor = Color.FromArgb(255, 204, 153);
			this.writeToolStripMenuItem.Name = "writeToolStripMenuItem";
			this.writeToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.W)));
			this.writeToolStripMenuItem.Size = new Size(199, 22);
			this.writeToolStripMenuItem.Tag = "Write";
			this.writeToolStripMenuItem.Text = "&Write";
			// 
			// releaseToolStripMenuItem
			// 
			this.releaseToolStripMenuItem.Name = "releaseToolStripMenuItem";
			this.releaseToolStripMenuItem.ShortcutKeyDisplayString = "(Esc)";
			this.releaseToolStripMenuItem.Size = new Size(199, 22);
			this.releaseToolStripMenuItem.Tag = "Release";
			this.releaseToolStripMenuItem.Text = "Re&lease";
			// 
			// releaseAllToolStripMenuItem
			// 
			this.releaseAllToolStripMenuItem.Name = "releaseAllToolStripMenuItem";
			this.releaseAllToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.E)));
			this.releaseAllToolStripMenuItem.Size = new Size(199, 22);
			this.releaseAllToolStripMenuItem.Tag = "ReleaseAll";
			this.releaseAllToolStripMenuItem.Text = "Release All";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(196, 6);
			// 
			// onlineToolStripMenuItem
			// 
			this.onlineToolStripMenuItem.BackColor = Color.LightYellow;
			this.onlineToolStripMenuItem.CheckOnClick = true;
			this.onlineToolStripMenuItem.Name = "onlineToolStripMenuItem";
			this.onlineToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.L)));
			this.onlineToolStripMenuItem.Size = new Size(199, 22);
			this.onlineToolStripMenuItem.Tag = "Online";
			this.onlineToolStripMenuItem.Text = "&Online";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new Size(196, 6);
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
			this.copyToolStripMenuItem.Size = new Size(199, 22);
			this.copyToolStripMenuItem.Tag = "EditCopy";
			this.copyToolStripMenuItem.Text = "&Copy";
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.ShortcutKeys = Keys.Delete;
			this.deleteToolStripMenuItem.Size = new Size(199, 22);
			this.deleteToolStripMenuItem.Tag = "EditDelete";
			this.deleteToolStripMenuItem.Text = "&Delete";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new Size(196, 6);
			// 
			// selectAllToolStripMenuItem
			// 
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.A)));
			this.selectAllToolStripMenuItem.Size = new Size(199, 22);
			this.selectAllToolStripMenuItem.Tag = "EditSelectAll";
			this.selectAllToolStripMenuItem.Text = "Select &All";
			// 
			// selectNoneToolStripMenuItem
			// 
			this.selectNoneToolStripMenuItem.Name = "selectNoneToolStripMenuItem";
			this.selectNoneToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.N)));
			this.selectNoneToolStripMenuItem.Size = new Size(199, 22);
			this.selectNoneToolStripMenuItem.Tag = "EditSelectNone";
			this.selectNoneToolStripMenuItem.Text = "Select &None";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "xml";
			this.saveFileDialog1.Filter = "XML files|*.xml|All files|*.*";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.DefaultExt = "xml";
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "XML files|*.xml|All files|*.*";
			// 
			// statusStrip1
			// 
			this.statusStrip1.Dock = DockStyle.None;
			this.statusStrip1.Items.AddRange(new ToolStripItem[] {
				this.pointCountToolStripStatusLabel});
			this.statusStrip1.Location = new Point(0, 0);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.RenderMode = ToolStripRenderMode.Professional;
			this.statusStrip1.Size = new Size(600, 22);
			this.statusStrip1.SizingGrip = false;
			this.statusStrip1.TabIndex = 1;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// pointCountToolStripStatusLabel
			// 
			this.pointCountToolStripStatusLabel.Name = "pointCountToolStripStatusLabel";
			this.pointCountToolStripStatusLabel.Size = new Size(0, 17);
			// 
			// toolStripContainer1
			// 
			// 
			// toolStripContainer1.BottomToolStripPanel
			// 
			this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
			// 
			// toolStripContainer1.ContentPanel
			// 
			this.toolStripContainer1.ContentPanel.AutoScroll = true;
			this.toolStripContainer1.ContentPanel.Controls.Add(this.dataGridView);
			this.toolStripContainer1.ContentPanel.Size = new Size(600, 128);
			this.toolStripContainer1.Dock = DockStyle.Fill;
			this.toolStripContainer1.LeftToolStripPanelVisible = false;
			this.toolStripContainer1.Location = new Point(0, 0);
			this.toolStripContainer1.Name = "toolStripContainer1";
			this.toolStripContainer1.RightToolStripPanelVisible = false;
			this.toolStripContainer1.Size = new Size(600, 150);
			this.toolStripContainer1.TabIndex = 2;
			this.toolStripContainer1.Text = "toolStripContainer1";
			this.toolStripContainer1.TopToolStripPanelVisible = false;
			// 
			// uiCommandTarget1
			// 
			this.uiCommandTarget1.ContainerControl = this;
			this.uiCommandTarget1.ObservableControl = this;
			// 
			// insertFromFileDialog
			// 
			this.insertFromFileDialog.DefaultExt = "xml";
			this.insertFromFileDialog.FileName = "insertFromFileDialog";
			this.insertFromFileDialog.Filter = "XML files|*.xml|All files|*.*";
			this.insertFromFileDialog.Title = "Insert From";
			// 
			// viewArgumentsToolStripMenuItem
			// 
			this.viewArgumentsToolStripMenuItem.Name = "viewArgumentsToolStripMenuItem";
			this.viewArgumentsToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Alt | Keys.A)));
			this.viewArgumentsToolStripMenuItem.Size = new Size(199, 22);
			this.viewArgumentsToolStripMenuItem.Tag = "ViewArguments";
			this.viewArgumentsToolStripMenuItem.Text = "View &Arguments";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new Size(196, 6);
			// 
			// LivePointDataView
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.toolStripContainer1);
			this.DoubleBuffered = true;
			this.Name = "LivePointDataView";
			this.Size = new Size(600, 150);
			this.Load += new System.EventHandler(this.LivePointDataView_Load);
			((ISupportInitialize)(this.dataGridView)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
			this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
			this.toolStripContainer1.ContentPanel.ResumeLayout(false);
			this.toolStripContainer1.ResumeLayout(false);
			this.toolStripContainer1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
