using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.CommandRouting;

namespace BriviNex.BaseLib.Forms.Connectivity.Data
{
    partial class LivePointDataView
    {
        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private System.Windows.Forms.DataGridView dataGridView;
        [NotNull]
        private UICommandTarget uiCommandTarget1;
        [NotNull]
        [UISourceObject]
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem readToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem onlineToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem selectNoneToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem writeToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem releaseToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.ToolStripMenuItem releaseAllToolStripMenuItem;
        [NotNull]
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        [NotNull]
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        [NotNull]
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        [NotNull]
        private System.Windows.Forms.StatusStrip statusStrip1;
        [NotNull]
        private System.Windows.Forms.ToolStripStatusLabel pointCountToolStripStatusLabel;
        [NotNull]
        private System.Windows.Forms.OpenFileDialog insertFromFileDialog;

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.FileDialog.set_Title(System.String)")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.Control.set_Text(System.String)")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.readToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releaseAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.onlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectNoneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.pointCountToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.uiCommandTarget1 = new UICommandTarget(this.components);
            this.insertFromFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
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
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.Location = new System.Drawing.Point(0, 0);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersWidth = 24;
            this.dataGridView.RowTemplate.Height = 20;
            this.dataGridView.Size = new System.Drawing.Size(600, 128);
            this.dataGridView.TabIndex = 0;
            this.dataGridView.VirtualMode = true;
            this.dataGridView.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView_CellBeginEdit);
            this.dataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView_CellFormatting);
            this.dataGridView.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.dataGridView_CellToolTipTextNeeded);
            this.dataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView_CellValueNeeded);
            this.dataGridView.ColumnDisplayIndexChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView_ColumnDisplayIndexChanged);
            this.dataGridView.CurrentCellChanged += new System.EventHandler(this.dataGridView_CurrentCellChanged);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dataGridView_KeyPress);
            this.dataGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseDown);
            this.dataGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseMove);
            this.dataGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseUp);
            //
            // contextMenuStrip1
            //
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.readToolStripMenuItem,
                this.writeToolStripMenuItem,
                this.releaseToolStripMenuItem,
                this.releaseAllToolStripMenuItem,
                this.toolStripSeparator1,
                this.onlineToolStripMenuItem,
                this.toolStripSeparator2,
                this.copyToolStripMenuItem,
                this.deleteToolStripMenuItem,
                this.toolStripSeparator3,
                this.selectAllToolStripMenuItem,
                this.selectNoneToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(171, 220);
            //
            // readToolStripMenuItem
            //
            this.readToolStripMenuItem.BackColor = System.Drawing.Color.LightBlue;
            this.readToolStripMenuItem.Name = "readToolStripMenuItem";
            this.readToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            this.readToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.readToolStripMenuItem.Tag = "Read";
            this.readToolStripMenuItem.Text = "&Read";
            //
            // writeToolStripMenuItem
            //
            this.writeToolStripMenuItem.BackColor = System.Drawing.Color.FromArgb(255, 204, 153);
            this.writeToolStripMenuItem.Name = "writeToolStripMenuItem";
            this.writeToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control;
            this.writeToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.writeToolStripMenuItem.Tag = "Write";
            this.writeToolStripMenuItem.Text = "&Write";
            //
            // releaseToolStripMenuItem
            //
            this.releaseToolStripMenuItem.Name = "releaseToolStripMenuItem";
            this.releaseToolStripMenuItem.ShortcutKeyDisplayString = "(Esc)";
            this.releaseToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.releaseToolStripMenuItem.Tag = "Release";
            this.releaseToolStripMenuItem.Text = "Re&lease";
            //
            // releaseAllToolStripMenuItem
            //
            this.releaseAllToolStripMenuItem.Name = "releaseAllToolStripMenuItem";
            this.releaseAllToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control;
            this.releaseAllToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.releaseAllToolStripMenuItem.Tag = "ReleaseAll";
            this.releaseAllToolStripMenuItem.Text = "Release All";
            //
            // toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            //
            // onlineToolStripMenuItem
            //
            this.onlineToolStripMenuItem.BackColor = System.Drawing.Color.LightYellow;
            this.onlineToolStripMenuItem.CheckOnClick = true;
            this.onlineToolStripMenuItem.Name = "onlineToolStripMenuItem";
            this.onlineToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.L | System.Windows.Forms.Keys.Control;
            this.onlineToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.onlineToolStripMenuItem.Tag = "Online";
            this.onlineToolStripMenuItem.Text = "&Online";
            //
            // toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(167, 6);
            //
            // copyToolStripMenuItem
            //
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.copyToolStripMenuItem.Tag = "EditCopy";
            this.copyToolStripMenuItem.Text = "&Copy";
            //
            // deleteToolStripMenuItem
            //
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.deleteToolStripMenuItem.Tag = "EditDelete";
            this.deleteToolStripMenuItem.Text = "&Delete";
            //
            // toolStripSeparator3
            //
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(167, 6);
            //
            // selectAllToolStripMenuItem
            //
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.selectAllToolStripMenuItem.Tag = "EditSelectAll";
            this.selectAllToolStripMenuItem.Text = "Select &All";
            //
            // selectNoneToolStripMenuItem
            //
            this.selectNoneToolStripMenuItem.Name = "selectNoneToolStripMenuItem";
            this.selectNoneToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            this.selectNoneToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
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
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.pointCountToolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip1.Size = new System.Drawing.Size(600, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            //
            // pointCountToolStripStatusLabel
            //
            this.pointCountToolStripStatusLabel.Name = "pointCountToolStripStatusLabel";
            this.pointCountToolStripStatusLabel.Size = new System.Drawing.Size(0, 17);
            //
            // toolStripContainer1
            //
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainer1.ContentPanel.AutoScroll = true;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.dataGridView);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(600, 128);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(600, 150);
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
            // LivePointDataView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStripContainer1);
            this.DoubleBuffered = true;
            this.Name = "LivePointDataView";
            this.Size = new System.Drawing.Size(600, 150);
            this.Load += new System.EventHandler(this.LivePointDataView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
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
    }
}
