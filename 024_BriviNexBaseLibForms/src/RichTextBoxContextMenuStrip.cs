using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms
{
	/// <summary>
	/// Utility class <br/>
	/// An extended version of system ContextMenuStrip for a RichTextBox control,
	/// with all main commands on one shelf.
	/// </summary>
	[ToolboxItem(false)]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[Designable]
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
	public class RichTextBoxContextMenuStrip : ContextMenuStrip
	{
		/// <summary>
		/// Bit flags so one value can carry any set of enabled commands; each command needs its own
		/// distinct bit for the masks in the opening handler to work.
		/// </summary>
		[Flags]
		private enum Commands
		{
			None      = 0x00,
			Cut       = 0x01,
			Copy      = 0x02,
			Paste     = 0x04,
			Delete    = 0x08,
			SelectAll = 0x10
		}

		/// <summary>
		/// Cached root of the design surface or the host set by code; read through
		/// HostingContainerControl, which can fill it in at design time.
		/// </summary>
		[CanBeNull]
		private ContainerControl _hostingContainerControl;

		#region Construction

		public RichTextBoxContextMenuStrip()
		{
			Initialize();
		}

		/// <summary>
		/// Checks for null before anything else, so a rejected container leaves nothing registered
		/// with it.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public RichTextBoxContextMenuStrip([NotNull] IContainer container)
		{
			if (container == null)
				throw new ArgumentNullException(nameof(container));
			Contract.EndContractBlock();

			Initialize();
			// Registered last, so the container only receives a fully initialized menu and
			// disposes it along with its own components.
			container.Add(this);
		}

		#endregion

		/// <summary>
		/// Gets or sets a value indicating whether Cut item is visible.
		/// </summary>
		[Description("Gets or sets a value indicating whether Cut item is visible.")]
		[DefaultValue(true)]
		public bool ShowCutItem { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Copy item is visible.
		/// </summary>
		[Description("Gets or sets a value indicating whether Copy item is visible.")]
		[DefaultValue(true)]
		public bool ShowCopyItem { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Paste item is visible.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether Paste item is visible.")]
		public bool ShowPasteItem { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Delete item is visible.
		/// </summary>
		[Description("Gets or sets a value indicating whether Delete item is visible.")]
		[DefaultValue(true)]
		public bool ShowDeleteItem { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether Select All item is visible.
		/// </summary>
		[Description("Gets or sets a value indicating whether Select All item is visible.")]
		[DefaultValue(true)]
		public bool ShowSelectAllItem { get; set; }

		/// <summary>
		/// Top-most control that this ContextMenuStrip is hosting.<br/>
		/// Needed for visual inheritance.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA2204:Literals should be spelled correctly", MessageId = "HostingContainerControl")]
		[Browsable(false)]
		[CanBeNull]
		[DefaultValue((string) null)]
		public ContainerControl HostingContainerControl
		{
			get
			{
				// Only in the designer, and only while nothing has been set, is the root component
				// taken from the designer host; at run time a null field stays null.
				if ((_hostingContainerControl == null) && DesignMode && (Site != null))
				{
					// Sometimes we need to obtain it on our own in the designer environment
					var idh = Site.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
					if (idh != null)
						_hostingContainerControl = idh.RootComponent as ContainerControl;
				}
				return _hostingContainerControl;
			}
			set
			{
				// At run time the host may be set once, and set again only to the same instance;
				// replacing an existing host throws.
				if ((!DesignMode) && (_hostingContainerControl != null) && (!ReferenceEquals(_hostingContainerControl, value)))
					throw new InvalidOperationException("Can't set HostingContainerControl at run time.");
				_hostingContainerControl = value;
			}
		}

		/// <summary>
		/// Returns the RichTextBox control that this menu is presently associated with.
		/// </summary>
		[CanBeNull]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Control ActiveControl
		{
			get
			{
				var sourceControl = SourceControl;
				// A menu opened from a control uses that control; otherwise it falls back to the
				// control that has focus inside the hosting container, and returns null when there
				// is no host.
				if (sourceControl == null)
				{
					var hostingContainerControl = HostingContainerControl;
					if (hostingContainerControl == null)
						return null;
					sourceControl = hostingContainerControl.ActiveControl;
				}
				return sourceControl;
			}
		}

		private void Initialize()
		{
			// Property defaults are applied before the items are built, so every Show flag starts
			// true, as its DefaultValue says.
			this.ResetPropertiesUsingDefaultAttributes(suspendLayout: false);
			InitializeComponent();
			Opening += OnOpening;
		}

		/// <summary>
		/// Rules for what is enabled: cut and delete need an editable box and a non-empty
		/// selection, paste needs only an editable box, copy needs only a selection, and select all
		/// needs text that is not already fully selected. A null box enables nothing.
		/// </summary>
		private static Commands GetEnabledCommnads([CanBeNull] RichTextBox richTextBox)
		{
			Commands commands = Commands.None;
			if (richTextBox != null)
			{
				bool SelectedTextNotEmpty = !string.IsNullOrEmpty(richTextBox.SelectedText);
				if (!richTextBox.ReadOnly && SelectedTextNotEmpty)
					commands |= Commands.Cut;
				if (SelectedTextNotEmpty)
					commands |= Commands.Copy;
				if (!richTextBox.ReadOnly)
					commands |= Commands.Paste;
				if (!richTextBox.ReadOnly && SelectedTextNotEmpty)
					commands |= Commands.Delete;
				// An empty box with no selection compares equal here, so select all stays
				// disabled.
				if (!string.Equals(richTextBox.Text, richTextBox.SelectedText))
					commands |= Commands.SelectAll;
			}
			return commands;
		}

		private void OnOpening([NotNull] object sender, [NotNull] CancelEventArgs cancelEventArgs)
		{
			// Based on availability
			cutToolStripMenuItem.Visible = ShowCutItem;
			copyToolStripMenuItem.Visible = ShowCopyItem;
			pasteToolStripMenuItem.Visible = ShowPasteItem;
			deleteToolStripMenuItem.Visible = ShowDeleteItem;
			// The separator only shows when select all and at least one of the items above it are
			// both visible, so it never ends up first or alone.
			copySelectToolStripSeparator.Visible = (ShowCutItem || ShowCopyItem || ShowPasteItem || ShowDeleteItem) && ShowSelectAllItem;
			selectAllToolStripMenuItem.Visible = ShowSelectAllItem;
			// Based on enabling/disabling
			var enabledCommnads = GetEnabledCommnads(ActiveControl as RichTextBox);
			cutToolStripMenuItem.Enabled = ((enabledCommnads & Commands.Cut) != 0);
			copyToolStripMenuItem.Enabled = ((enabledCommnads & Commands.Copy) != 0);
			pasteToolStripMenuItem.Enabled = ((enabledCommnads & Commands.Paste) != 0);
			deleteToolStripMenuItem.Enabled = ((enabledCommnads & Commands.Delete) != 0);
			selectAllToolStripMenuItem.Enabled = ((enabledCommnads & Commands.SelectAll) != 0);
			// All items are hidden?
			cancelEventArgs.Cancel = (!ShowCutItem && !ShowCopyItem && !ShowPasteItem && !ShowDeleteItem && !ShowSelectAllItem);
			// Focus on source control
			if (!cancelEventArgs.Cancel)
			{
				var sourceControl = ActiveControl;
				// Focus goes back to the source control so that its selection stays live while the
				// menu is open.
				if ((sourceControl != null) && sourceControl.CanFocus && (!sourceControl.Focused))
					sourceControl.Focus();
			}
		}

		private void cutToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Every handler checks its own command again at click time, because the text or
			// selection can change between opening the menu and the click.
			var richTextBox = ActiveControl as RichTextBox;
			if ((richTextBox != null) && ((GetEnabledCommnads(richTextBox) & Commands.Cut) != 0))
			{
				// The text goes to the clipboard before the selection is cleared, so a failed
				// clipboard write does not lose the text.
				ClipboardNoSTA.SetText(richTextBox.SelectedText);
				richTextBox.SelectedText = "";
			}
		}

		private void copyToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var richTextBox = ActiveControl as RichTextBox;
			if ((richTextBox != null) && ((GetEnabledCommnads(richTextBox) & Commands.Copy) != 0))
				ClipboardNoSTA.SetText(richTextBox.SelectedText);
		}

		private void pasteToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var richTextBox = ActiveControl as RichTextBox;
			if ((richTextBox != null) && ((GetEnabledCommnads(richTextBox) & Commands.Paste) != 0))
				richTextBox.SelectedText = ClipboardNoSTA.GetText();
		}

		private void deleteToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var richTextBox = ActiveControl as RichTextBox;
			if ((richTextBox != null) && ((GetEnabledCommnads(richTextBox) & Commands.Delete) != 0))
				richTextBox.SelectedText = "";
		}

		private void selectAllToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
		{
			var richTextBox = ActiveControl as RichTextBox;
			if ((richTextBox != null) && ((GetEnabledCommnads(richTextBox) & Commands.SelectAll) != 0))
			{
				richTextBox.SelectAll();
				// Focus is restored after the selection so the highlight shows in the box.
				richTextBox.Focus();
			}
		}


		#region Component Designer generated code

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		///   Required method for Designer support - do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			var resources = new ComponentResourceManager(typeof(RichTextBoxContextMenuStrip));
			this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copySelectToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

			this.SuspendLayout();

			// 
			// cutToolStripMenuItem
			// 
			this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
			resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
			this.cutToolStripMenuItem.Click += this.cutToolStripMenuItem_Click;
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
			this.copyToolStripMenuItem.Click += this.copyToolStripMenuItem_Click;
			// 
			// pasteToolStripMenuItem
			// 
			this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
			resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
			this.pasteToolStripMenuItem.Click += this.pasteToolStripMenuItem_Click;
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
			this.deleteToolStripMenuItem.Click += this.deleteToolStripMenuItem_Click;
			// 
			// copySelectToolStripSeparator
			// 
			this.copySelectToolStripSeparator.Name = "copySelectToolStripSeparator";
			resources.ApplyResources(this.copySelectToolStripSeparator, "copySelectToolStripSeparator");
			// 
			// selectAllToolStripMenuItem
			// 
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
			this.selectAllToolStripMenuItem.Click += this.selectAllToolStripMenuItem_Click;
			// 
			// this
			// 
			this.Items.AddRange(
				new System.Windows.Forms.ToolStripItem[]
				{
					this.cutToolStripMenuItem,
					this.copyToolStripMenuItem,
					this.pasteToolStripMenuItem,
					this.deleteToolStripMenuItem,
					this.copySelectToolStripSeparator,
					this.selectAllToolStripMenuItem
				});
			resources.ApplyResources(this, "$this");

			this.ResumeLayout(false);
		}

		[NotNull]
		private ToolStripMenuItem cutToolStripMenuItem;
		[NotNull]
		private ToolStripMenuItem copyToolStripMenuItem;
		[NotNull]
		private ToolStripMenuItem pasteToolStripMenuItem;
		[NotNull]
		private ToolStripMenuItem deleteToolStripMenuItem;
		[NotNull]
		private ToolStripSeparator copySelectToolStripSeparator;
		[NotNull]
		private ToolStripMenuItem selectAllToolStripMenuItem;

		/// <summary>
		///   Required designer variable.
		/// </summary>
		[CanBeNull] private System.ComponentModel.IContainer components;

		#endregion
	}
}
