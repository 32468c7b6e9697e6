/*
 * Context menu offering Cut, Copy, Paste, Delete and Select All for the RichTextBox that opened
 * it. When the menu opens, it shows or hides each item from its Show flag. It then enables each
 * item from the command flags that GetEnabledCommands computes for ActiveControl. ActiveControl is
 * the control that opened the menu, or failing that the hosting container's active control, which
 * is found from the designer host at design time. The three items suffixed "2" share the click
 * handlers of Cut, Copy and Paste, but their Visible and Enabled states are never set when the
 * menu opens. Every click handler checks the command flags again before acting on the box.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary />
    [ComVisible(false)]
    [ToolboxItem(false)]
    [BaseLib.Annotations.Designable]
    [DisplayName("Rich Text Box Context Menu Strip")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class RichTextBoxContextMenuStrip : ContextMenuStrip
    {
        /// <summary />
        [JetBrains.Annotations.CanBeNull]
        private ContainerControl _hostingContainerControl;

        /// <summary />
        [JetBrains.Annotations.CanBeNull]
        private LayoutSettings _initialLayoutSettings;

        /// <summary />
        [JetBrains.Annotations.CanBeNull]
        private IContainer components;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripMenuItem cutToolStripMenuItem;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripMenuItem copyToolStripMenuItem;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripMenuItem pasteToolStripMenuItem;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripMenuItem deleteToolStripMenuItem;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripSeparator copySelectToolStripSeparator;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripMenuItem selectAllToolStripMenuItem;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripMenuItem copy2ToolStripMenuItem;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripMenuItem paste2ToolStripMenuItem;

        /// <summary />
        [JetBrains.Annotations.NotNull]
        private ToolStripMenuItem cut2ToolStripMenuItem;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RichTextBoxContextMenuStrip()
        {
            // Both constructors share Initialize, so default property values, component setup and
            // the Opening handler are identical whichever is used.
            Initialize();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public RichTextBoxContextMenuStrip([JetBrains.Annotations.NotNull] IContainer container)
        {
            // The container is checked before Initialize, so a null argument fails before any
            // component setup; the strip is added to the container only after setup completes.
            Always.RequiresNotNull(container, nameof(container));
            Initialize();
            // Required for Windows.Forms Class Designer support
            container.Add(this);
        }

        #region Public Properties

        /// <summary />
        [Browsable(false)]
        [JetBrains.Annotations.CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public new LayoutSettings LayoutSettings
        {
            // Hiding the inherited property from the property grid and serializer keeps it out of
            // designer code; Reset and ShouldSerialize below compare it against the snapshot taken
            // in Initialize.
            get { return base.LayoutSettings; }
            set { base.LayoutSettings = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether Cut item is visible.
        /// </summary>
        [Description("Gets or sets a value indicating whether Cut item is visible.")]
        [DisplayName("Show Cut Item")]
        [DefaultValue(true)]
        public bool ShowCutItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Copy item is visible.
        /// </summary>
        [Description("Gets or sets a value indicating whether Copy item is visible.")]
        [DisplayName("Show Copy Item")]
        [DefaultValue(true)]
        public bool ShowCopyItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Paste item is visible.
        /// </summary>
        [Description("Gets or sets a value indicating whether Paste item is visible.")]
        [DisplayName("Show Paste Item")]
        [DefaultValue(true)]
        public bool ShowPasteItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Delete item is visible.
        /// </summary>
        [Description("Gets or sets a value indicating whether Delete item is visible.")]
        [DisplayName("Show Delete Item")]
        [DefaultValue(true)]
        public bool ShowDeleteItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Select All item is visible.
        /// </summary>
        [Description("Gets or sets a value indicating whether Select All item is visible.")]
        [DisplayName("Show Select All Item")]
        [DefaultValue(true)]
        public bool ShowSelectAllItem { get; set; }

        /// <summary />
        [Browsable(false)]
        [JetBrains.Annotations.CanBeNull]
        [DefaultValue(null)]
        public ContainerControl HostingContainerControl
        {
            get
            {
                // The root-component lookup is attempted only in design mode with a site, and its
                // result is cached in the field; at run time the getter returns whatever was
                // assigned.
                if (_hostingContainerControl == null && DesignMode && Site != null)
                {
                    var host = Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                    if (host != null)
                        _hostingContainerControl = host.RootComponent as ContainerControl;
                }

                return _hostingContainerControl;
            }
            set
            {
                // At run time the first assignment, or repeating the same reference, is accepted;
                // once a container is set, assigning a different one or null throws, while design
                // mode allows any change.
                if (!DesignMode && _hostingContainerControl != null && _hostingContainerControl != value)
                {
                    throw new InvalidOperationException("Can't set HostingContainerControl at run time.").SetErrorId("BriviNex.{6E52A93B}");
                }
                _hostingContainerControl = value;
            }
        }

        /// <summary />
        [Browsable(false)]
        [JetBrains.Annotations.CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Control ActiveControl
        {
            get
            {
                // SourceControl, the control the menu was opened on, wins; without one the
                // container's active control is used, and with no container the result is null.
                Control result = SourceControl;
                if (result == null)
                {
                    var containerControl = HostingContainerControl;
                    if (containerControl == null)
                        return null;
                    result = containerControl.ActiveControl;
                }
                return result;
            }
        }
        #endregion

        #region Protected Methods

        /// <summary />
        protected void ResetLayoutSettings()
        {
            // Restores the reference captured right after InitializeComponent.
            LayoutSettings = _initialLayoutSettings;
        }

        /// <summary />
        protected bool ShouldSerializeLayoutSettings()
        {
            // Reference comparison: only an assignment of a different LayoutSettings object makes
            // the property serialize.
            return LayoutSettings != _initialLayoutSettings;
        }
        #endregion

        #region Private Methods

        /// <summary />
        private void Initialize()
        {
            // This runs before InitializeComponent; the Show flags are auto-properties that start
            // out false, and OnOpening cancels the menu whenever all five are false.
            this.ResetPropertiesUsingDefaultAttributes(false);
            InitializeComponent();
            // The snapshot is taken after InitializeComponent so that anything the resource pass
            // sets on the strip counts as the baseline for ShouldSerializeLayoutSettings.
            _initialLayoutSettings = LayoutSettings;
            Opening += OnOpening;
        }

        /// <summary />
        [Flags]
        private enum Commands
        {
            /// <summary />
            None = 0,
            /// <summary />
            Cut = 1,
            /// <summary />
            Copy = 2,
            /// <summary />
            Paste = 4,
            /// <summary />
            Delete = 8,
            /// <summary />
            SelectAll = 16
        }

        /// <summary />
        private static Commands GetEnabledCommands([JetBrains.Annotations.CanBeNull] RichTextBox richTextBox)
        {
            // Example: an editable box with Text "abc" and "b" selected yields
            // Cut|Copy|Paste|Delete|SelectAll = 31; a read-only box with nothing selected yields
            // SelectAll = 16; a null or non-RichTextBox target yields None.
            var result = Commands.None;
            if (richTextBox != null)
            {
                var selectedTextDefined = !String.IsNullOrEmpty(richTextBox.SelectedText);
                if (!richTextBox.ReadOnly && selectedTextDefined)
                    result = result | Commands.Cut;
                if (selectedTextDefined)
                    result = result | Commands.Copy;
                if (!richTextBox.ReadOnly)
                    result = result | Commands.Paste;
                if ((!richTextBox.ReadOnly) && selectedTextDefined)
                    result = result | Commands.Delete;
                // Select All is offered only when something remains unselected; an empty box has
                // Text and SelectedText both "", so it gets no Select All either.
                if (!String.Equals(richTextBox.Text,richTextBox.SelectedText))
                    result = result | Commands.SelectAll;
            }
            return result;
        }

        /// <summary />
        private void OnOpening([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] CancelEventArgs cancelEventArgs)
        {
            cutToolStripMenuItem.Visible = ShowCutItem;
            copyToolStripMenuItem.Visible = ShowCopyItem;
            pasteToolStripMenuItem.Visible = ShowPasteItem;
            deleteToolStripMenuItem.Visible = ShowDeleteItem;
            // The separator appears only when Select All and at least one of the four items above
            // it are both shown, so it never sits at an edge of the menu.
            copySelectToolStripSeparator.Visible = (ShowCutItem || ShowCopyItem || ShowPasteItem || ShowDeleteItem) && ShowSelectAllItem;
            selectAllToolStripMenuItem.Visible = ShowSelectAllItem;
            // A target that is not a RichTextBox yields None, so all shown items appear disabled
            // rather than hidden.
            var enabledCommands = GetEnabledCommands(this.ActiveControl as RichTextBox);
            cutToolStripMenuItem.Enabled = (enabledCommands & Commands.Cut) != Commands.None;
            copyToolStripMenuItem.Enabled = (enabledCommands & Commands.Copy) != Commands.None;
            pasteToolStripMenuItem.Enabled = (enabledCommands & Commands.Paste) != Commands.None;
            deleteToolStripMenuItem.Enabled = (enabledCommands & Commands.Delete) != Commands.None;
            selectAllToolStripMenuItem.Enabled = (enabledCommands & Commands.SelectAll) != Commands.None;
            // With every item hidden, the opening is cancelled instead of showing an empty menu.
            cancelEventArgs.Cancel = !ShowCutItem && !ShowCopyItem && !ShowPasteItem && !ShowDeleteItem && !ShowSelectAllItem;
            if (!cancelEventArgs.Cancel)
            {
                var control = this.ActiveControl;
                // The target is given focus before the menu appears, but only if it can take focus
                // and does not already have it.
                if (control != null && control.CanFocus && !control.Focused)
                {
                    control.Focus();
                }
            }
        }

        /// <summary />
        private void cutToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
        {
            // Enabled was set when the menu opened, so each handler rechecks the target and its
            // command flags at click time and does nothing if the command is no longer allowed.
            if (!(this.ActiveControl is RichTextBox richTextBox))
                return;
            if ((GetEnabledCommands(richTextBox) & Commands.Cut) == Commands.None)
                return;
            richTextBox.Cut();
        }

        /// <summary />
        private void copyToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
        {
            if (!(this.ActiveControl is RichTextBox richTextBox))
                return;
            if ((GetEnabledCommands(richTextBox) & Commands.Copy) == Commands.None)
                return;
            richTextBox.Copy();
        }

        /// <summary />
        private void pasteToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
        {
            if (!(this.ActiveControl is RichTextBox richTextBox))
                return;
            if ((GetEnabledCommands(richTextBox) & Commands.Paste) == Commands.None)
                return;
            richTextBox.Paste();
        }

        /// <summary />
        private void deleteToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
        {
            if (!(this.ActiveControl is RichTextBox richTextBox))
                return;
            if ((GetEnabledCommands(richTextBox) & Commands.Delete) == Commands.None)
                return;
            // Delete replaces the selection with an empty string and leaves the clipboard
            // untouched, unlike Cut.
            richTextBox.SelectedText = "";
        }

        /// <summary />
        private void selectAllToolStripMenuItem_Click([JetBrains.Annotations.NotNull] object sender, [JetBrains.Annotations.NotNull] EventArgs e)
        {
            if (!(this.ActiveControl is RichTextBox richTextBox))
                return;
            if ((GetEnabledCommands(richTextBox) & Commands.SelectAll) == Commands.None)
                return;
            // Focus is set after selecting so the selection is shown in the box.
            richTextBox.SelectAll();
            richTextBox.Focus();
        }

        /// <summary />
        [JetBrains.Annotations.UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion

        #region Component Designer generated code
        
        /// <summary />
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary />
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(RichTextBoxContextMenuStrip));
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copySelectToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copy2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.paste2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cut2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            resources.ApplyResources(this.cutToolStripMenuItem, "cutToolStripMenuItem");
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(this.copyToolStripMenuItem, "copyToolStripMenuItem");
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(this.pasteToolStripMenuItem, "pasteToolStripMenuItem");
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(this.deleteToolStripMenuItem, "deleteToolStripMenuItem");
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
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
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // copy2ToolStripMenuItem
            // 
            this.copy2ToolStripMenuItem.Name = "copy2ToolStripMenuItem";
            resources.ApplyResources(this.copy2ToolStripMenuItem, "copy2ToolStripMenuItem");
            this.copy2ToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // paste2ToolStripMenuItem
            // 
            this.paste2ToolStripMenuItem.Name = "paste2ToolStripMenuItem";
            resources.ApplyResources(this.paste2ToolStripMenuItem, "paste2ToolStripMenuItem");
            this.paste2ToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // cut2ToolStripMenuItem
            // 
            this.cut2ToolStripMenuItem.Name = "cut2ToolStripMenuItem";
            resources.ApplyResources(this.cut2ToolStripMenuItem, "cut2ToolStripMenuItem");
            this.cut2ToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // RichTextBoxContextMenuStrip
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.cut2ToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.copy2ToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.paste2ToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.copySelectToolStripSeparator,
            this.selectAllToolStripMenuItem});
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }
        #endregion

    }
}
