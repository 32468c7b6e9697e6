/*
 * Hosts a set of value-editing child controls, each on its own tab, and keeps one object value
 * that they share. Controls added to InnerControls cause RefreshControl to rebuild the tabs. Tabs
 * are ordered by PageId, and those above 9999 are left out unless the More checkbox is checked.
 * When AutoSize is on, the control is resized to fit the largest child, and the stored value is
 * pushed into the selected tab. Leaving a tab in read-write mode reads that editor's value back
 * into the stored value, and entering a tab writes the stored value into it, so edits carry from
 * one tab to the next. A tab switch is cancelled when child validation fails, and
 * BeginInit/EndInit hold back rebuilds until setup is complete.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms.CommandRouting;
using BriviNex.BaseLib.Forms.Common.Utilities;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Control for editing objects, based on <see cref="ValueControl{T}"/>.
    /// </summary>
    [ComVisible(false)]
    [Designable(false)]
    [DisplayName("Object Editor Control")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class ObjectEditorControl : UserValueControl, ISupportInitialize
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ObjectEditorControl()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();

            // Any add, remove or replace in InnerControls triggers a full tab rebuild, except
            // between BeginInit and EndInit.
            this.InnerControls.CollectionChanged += this.InnerControlsOnCollectionChanged;

            // The following cannot refer to TabControl2.DefaultDisplayRectangleOffset, since
            // this may (because WPF/WFI problems) not be initialized yet (in the case of WPF hosting)
            _tabPageSizeDeltaX = this.Size.Width - this.tabControl1.TabPages[0].Size.Width;
            // These deltas are taken straight after InitializeComponent, while the designer's
            // placeholder page still exists. RefreshControl adds them to the largest child size so
            // that the whole control, including its tab strip and borders, fits around that child.
            _tabPageSizeDeltaY = this.Size.Height - this.tabControl1.TabPages[0].Size.Height;

            this.moreCheckBox.KeepToUpperRightOf(this.tabControl1);
        }

        // ReSharper disable UnusedMember.Local

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(true)]
        // ReSharper disable RedundantOverridenMember
        public new bool AutoSize
        {
            // Re-declared to carry DefaultValue(true), matching InitializeComponent, so the
            // designer treats true as the default. Reads and writes go directly to the base
            // property.
            get => base.AutoSize;
            set => base.AutoSize = value;
        }
        // ReSharper restore RedundantOverridenMember

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DefaultValue(false)]
        // ReSharper disable RedundantOverridenMember
        public new bool CausesValidation
        {
            // Re-declared to carry DefaultValue(false), matching the value InitializeComponent
            // assigns. The accessors just forward to the base property.
            get => base.CausesValidation;
            set => base.CausesValidation = value;
        }
        // ReSharper restore RedundantOverridenMember

        // ReSharper restore UnusedMember.Local


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _initializing;

        /// <summary>
        /// Page whose Enter event was last handled, so repeated Enter events on it are ignored.
        /// RefreshSelectedTab clears it so the next Enter loads the stored value again.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TabPage _lastEnteredTabPage;

        /// <summary>
        /// Width difference between the whole control and the first tab page at construction time,
        /// used by the auto-size calculation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _tabPageSizeDeltaX;
        /// <summary>
        /// Height difference between the whole control and the first tab page at construction time,
        /// used by the auto-size calculation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _tabPageSizeDeltaY;

        /// <summary>
        /// Padding given to every generated tab page: 3 pixels on top and on the right. Its
        /// Horizontal and Vertical sums, 3 each, also go into the auto-size calculation.
        /// </summary>
        private static readonly Padding TabPageOffset = new Padding(0, 3, 3, 0);

        /// <summary>
        /// Stored shared value. It is returned when no read-write generated tab is selected,
        /// replaced by SetControlValue, and refreshed from a tab's editor when that tab is left in
        /// read-write mode.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _value;

        /// <summary>
        /// Collection of child controls (tabs.)
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [ItemNotNull]
        public ObservableCollection<Control> InnerControls { get; } = new ObservableCollection<Control>();

        /// <summary>
        /// Maps each generated tab page to the child control it hosts, compared by reference. The
        /// designer's placeholder page never becomes a key, which is why callers check ContainsKey
        /// before using a selected page.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Dictionary<TabPage, Control> _controlDictionary = new Dictionary<TabPage, Control>(Collections.Generic.Internal.ReferenceEqualityComparer<TabPage>.Default);

        /// <summary>
        /// Control's string representation.
        /// </summary>
        [MustUseReturnValue]
        // ReSharper disable RedundantOverridenMember
        public override string ToString()
        {
            // For example, "ObjectEditorControl(3)" when three inner controls are registered.
            return $"{nameof(ObjectEditorControl)}({this.InnerControls.Count})";
        }
        // ReSharper restore RedundantOverridenMember

        #region ISupportInitialize Members

        /// <summary>
        /// Initializes the control.
        /// </summary>
        public void BeginInit()
        {
            // While this flag is set, changes to InnerControls are ignored; EndInit then performs
            // a single full rebuild.
            _initializing = true;
        }

        /// <summary>
        /// Finalizes the control initialization.
        /// </summary>
        public void EndInit()
        {
            _initializing = false;

            // In design mode no rebuild happens, so the designer's placeholder page stays visible.
            if (!this.DesignMode)
            {
                RefreshControl(null, null);
            }
        }

        #endregion

        #region IValueControl Members

        /// <summary>
        /// Value indicating whether value being edited may be <code>null</code>.
        /// </summary>
        /// <remarks>
        /// Usually this means whether this is a reference type.
        /// </remarks>
        public override bool IsNullable => this.InnerControls.Any(control => ((IValueControl) control).IsNullable);

        /// <summary>
        /// Value indicating whether this is a polymorphic control.
        /// </summary>
        /// <remarks>
        /// <para> A <i>polymorphic control</i>
        /// allows other data types than those represented natively (i.e. by its <see cref="IValueControl{T}.Value"/>
        /// property) by means of "decoration" in textual representation.
        /// </para>
        /// </remarks>
        public override bool IsPolymorphic => this.InnerControls.Any(control => ((IValueControl) control).IsPolymorphic);

        /// <summary>
        /// Gets or sets a value indicating whether this instance accepts any editing actions.
        /// If false, only viewing (and selection) is allowed.
        /// </summary>
        [DefaultValue(false)]
        [DisplayName("Is Read-Write")]
        public override bool IsReadWrite
        {
            // True if at least one inner control is read-write, and false when InnerControls is
            // empty.
            get => this.InnerControls.Any(control => ((IValueControl) control).IsReadWrite);
        }

        #endregion

        /// <summary>
        /// Value that is displayed and can be edited.
        /// </summary>
        [CanBeNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object Value
        {
            // Reading goes through GetControlValue, so it can include unsaved edits in the current
            // tab.
            get => GetControlValue();
            set => SetControlValue(value);
        }

        /// <summary>
        /// <code>-1</code>.
        /// </summary>
        public override int PageId => -1;

        /// <summary>
        /// Gets the value of the control.
        /// </summary>
        /// <returns>
        /// Current value of the control.
        /// </returns>
        public override object GetControlValue()
        {
            // A selected tab may be the designer placeholder, which has no editor, hence the
            // dictionary check below.
            var selectedTabPage = this.tabControl1.SelectedTab;
            if (this.IsReadWrite && (selectedTabPage != null) && _controlDictionary.ContainsKey(selectedTabPage))
            {
                // In read-write mode the live value is read from the visible editor instead of
                // _value, because _value is only updated when the tab is left.
                return GetValueFromTabPage(selectedTabPage);
            }

            return _value;
        }

        /// <summary>
        /// Sets the value of the control.
        /// </summary>
        /// <param name="value">
        /// New value of the control.
        /// </param>
        public override void SetControlValue(object value)
        {
            // Only the selected tab receives the value now; other tabs pick it up from _value when
            // they are entered.
            _value = value;
            RefreshSelectedTab();
        }

        [NotNull]
        protected virtual IEnumerable<(string title, Control control)> GetTitlesAndControls()
        {
            // With More unchecked, only PageIds up to 9999 are listed. For example, PageIds 3, 1
            // and 10000 give 1 then 3, and checking More gives 1, 3 and 10000.
            var maximumPageId = this.moreCheckBox.Checked ? Int32.MaxValue : 9999;
            // The query is lazy, so it is re-evaluated each time it is enumerated. Titles also
            // serve as tab page names, which are used later to match pages.
            return
                from valueControl in this.InnerControls.Cast<IValueControl>().Where(valueControl => valueControl.PageId <= maximumPageId)
                orderby valueControl.PageId
                select (title: ValueControlUtilities.GetValueControlIdDisplayName(valueControl.PageId, this.IsReadWrite), control: (Control) valueControl);
        }

        protected virtual bool ShowMoreCheckBox()
        {
            // True exactly when some control would be hidden while More is unchecked, that is, has
            // a PageId above 9999.
            return this.InnerControls.Cast<IValueControl>().Any(valueControl => valueControl.PageId > 9999);
        }

        private void EnterTabPage([NotNull] TabPage tabPage)
        {
            // Re-entering already entered tab page - ignore
            if (tabPage == _lastEnteredTabPage)
            {
                return;
            }

            // The stored value is written into the page's editor, so it shows edits made on the
            // previously left tab.
            _lastEnteredTabPage = tabPage;
            SetValueToTabPage(tabPage, _value);
        }

        private void LeaveTabPage([NotNull] TabPage tabPage)
        {
            // In read-only mode nothing is read back, so _value keeps its earlier content.
            if (this.IsReadWrite)
            {
                _value = GetValueFromTabPage(tabPage);
            }
        }

        [CanBeNull]
        private object GetValueFromTabPage([NotNull] TabPage tabPage)
        {
            // The indexer throws for pages not in the dictionary; only generated pages carry the
            // Enter/Leave handlers that lead here.
            return ((IValueControl) _controlDictionary[tabPage]).GetControlValue();
        }

        private void InnerControlsOnCollectionChanged([NotNull] object sender, [NotNull] NotifyCollectionChangedEventArgs e)
        {
            if (_initializing)
            {
                return;
            }

            // Passing null for both lists requests a full rebuild of all pages.
            RefreshControl(null, null);
        }

        private void moreCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Determine removed and added tab pages
            var oldTitleList = _controlDictionary.Keys.Select(page => page.Name).AsIReadOnlyList();
            // Old and new pages are compared by title. For example, with PageIds 1 and 10000,
            // checking More adds only the 10000 page and keeps the existing page as it is.
            var newTitlesAndControls = this.GetTitlesAndControls();

            // Removed titles are old ones that are NOT among new ones
            var removeTitleList = oldTitleList.Where(s => newTitlesAndControls.All(tuple => tuple.title != s));

            // Added titles and controls are new ones that are NOT among old ones
            var addTitleAndControlList = newTitlesAndControls.Where(tuple => oldTitleList.All(s => tuple.title != s));

            // Pages that are kept are not recreated, and added pages are appended after them.
            RefreshControl(removeTitleList.AsIReadOnlyList(), addTitleAndControlList.AsIReadOnlyList());
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// With both lists null, every page is rebuilt. With lists, only the named pages are
        /// removed and the given pages appended.
        /// </summary>
        private void RefreshControl([CanBeNull] [ItemNotNull] IReadOnlyList<string> removeTitleList, [CanBeNull] IReadOnlyList<(string title, Control control)> addTitleAndControlList)
        {
            if (addTitleAndControlList == null)
            {
                addTitleAndControlList = GetTitlesAndControls().AsIReadOnlyList();
            }

            if (this.AutoSize)
            {
                // For a full rebuild, the list starts empty because every control comes from the
                // add list. For a partial rebuild, it also holds the controls whose pages are
                // kept.
                var controlList = new List<Control>();
                if (removeTitleList != null)
                {
                    foreach(var keyValuePair in _controlDictionary)
                    {
                        if (!removeTitleList.Contains(keyValuePair.Key.Name))
                            controlList.Add(keyValuePair.Value);
                    }
                }
                controlList.AddRange(addTitleAndControlList.Select(tuple => tuple.control));
                var totalChildControlSize = new Size(0, 0);
                foreach(var childControl in controlList)
                {
                    totalChildControlSize.Width = Math.Max(totalChildControlSize.Width, childControl.Width);
                    totalChildControlSize.Height = Math.Max(totalChildControlSize.Height, childControl.Height);
                }
                // For example, children of 300×200 and 250×240 give a maximum of 300×240, and
                // adding 3 and 3 for TabPageOffset yields 303×243 plus the two deltas.
                this.Size = new Size(totalChildControlSize.Width + TabPageOffset.Horizontal + _tabPageSizeDeltaX, totalChildControlSize.Height + TabPageOffset.Vertical + _tabPageSizeDeltaY);
            }

            // Show "More" checkbox if necessary
            this.moreCheckBox.Visible = this.ShowMoreCheckBox();

            // Remember old selected tab text
            var oldSelectedTabPageText = this.tabControl1.SelectedTab?.Text;

            // Layout is held back while pages change, and the finally block ensures it is always
            // resumed.
            this.tabControl1.SuspendLayout();
            try
            {
                // Remove obsoleted tab pages
                if (removeTitleList == null)
                {
                    // A full clear also removes the designer's placeholder page.
                    this.tabControl1.TabPages.Clear();
                    _controlDictionary.Clear();
                }
                else
                {
                    // The matches are copied into a list first, because removing keys while
                    // enumerating the dictionary would throw InvalidOperationException.
                    foreach (var page in _controlDictionary.Keys.Where(page => removeTitleList.Contains(page.Name)).AsIReadOnlyList())
                    {
                        this.tabControl1.TabPages.Remove(page);
                        _controlDictionary.Remove(page);
                    }
                }

                // Add new tab pages
                foreach (var tuple in addTitleAndControlList)
                {
                    var title = tuple.title;
                    var control = tuple.control;

                    var containerControl = control as ContainerControl;
                    if (containerControl != null)
                    {
                        // Focus changes inside the child then do not validate on their own;
                        // validation runs from tabControl1_Deselecting before a tab switch.
                        containerControl.AutoValidate = AutoValidate.Disable;
                    }

                    control.Dock = DockStyle.Fill;
                    // Name is set to the title so that later More toggles can find this page by
                    // title.
                    var tabPage = new TabPage2(title)
                    {
                        Name = title,
                        Padding = TabPageOffset,
                    };
                    tabPage.Controls.Add(control);
                    tabPage.Enter += this.TabPage_Enter;
                    tabPage.Leave += this.TabPage_Leave;
                    // Entered before it is added: Mono selects and enters the first page added to an empty tab control.
                    _controlDictionary.AddNew(tabPage, control);
                    this.tabControl1.TabPages.Add(tabPage);
                }
            }
            finally
            {
                this.tabControl1.ResumeLayout();
            }

            // Restore old selected tab
            if (oldSelectedTabPageText != null)
            {
                // Pages may be new instances, so the previous selection is found again by its
                // text, taking the first match.
                var selected = this.tabControl1.TabPages.Cast<TabPage>().FirstOrDefault(page => (page.Text == oldSelectedTabPageText));
                if (selected != null)
                {
                    this.tabControl1.SelectTab(selected);
                }
            }

            // The value is pushed even when no Enter event fires for the selected page, for
            // example after it was re-created.
            RefreshSelectedTab();
        }

        private void RefreshSelectedTab()
        {
            if ((this.tabControl1.SelectedTab != null) && _controlDictionary.ContainsKey(this.tabControl1.SelectedTab))
            {
                // Clearing this makes the next Enter on the same page load _value again instead of
                // being ignored.
                _lastEnteredTabPage = null;
                SetValueToTabPage(this.tabControl1.SelectedTab, _value);
            }
        }

        private void SetValueToTabPage([NotNull] TabPage tabPage, [CanBeNull] object value)
        {
            ((IValueControl) _controlDictionary[tabPage]).SetControlValue(value);
        }

        private void tabControl1_Deselecting([NotNull] object sender, [NotNull] TabControlCancelEventArgs e)
        {
            // Validate current child control by this

            // The following method validates all child controls of the ObjectEditorControl, recursively.
            // Use this.tabControl1.ActiveControl to show closest control upon validation failure.
            // Use ValidateChildren(this.tabControl1.ActiveControl, ...) to validate just the visible one.
            if (!this.ValidateChildren())
            {
                // Cancelling keeps the current tab selected, so an invalid editor is never left
                // and its value is not read back.
                e.Cancel = true;
            }
        }

        private void TabPage_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The cast holds because this handler is only attached to generated TabPage2 pages.
            this.EnterTabPage((TabPage) sender);
        }

        private void TabPage_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.LeaveTabPage((TabPage) sender);
        }

        #region Designable Part

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The designer-created components container is disposed first, then the base class
            // cleans up.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The placeholder tabPage1 here is also what the constructor
        /// measures for the size deltas.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabControl1 = new TabControl2();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.uiCommandTarget1 = new global::BriviNex.BaseLib.Forms.CommandRouting.UICommandTarget(this.components);
            this.moreCheckBox = new System.Windows.Forms.CheckBox();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.ReservedSpaceByControl = this.moreCheckBox;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1012, 689);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.TransparentTabItemArea = true;
            this.tabControl1.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Deselecting);
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(1, 20);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1010, 668);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // uiCommandTarget1
            // 
            this.uiCommandTarget1.ContainerControl = this;
            this.uiCommandTarget1.ObservableControl = this;
            // 
            // moreCheckBox
            // 
            this.moreCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.moreCheckBox.AutoSize = true;
            this.moreCheckBox.Location = new System.Drawing.Point(935, 2);
            this.moreCheckBox.Name = "moreCheckBox";
            this.moreCheckBox.Size = new System.Drawing.Size(71, 17);
            this.moreCheckBox.TabIndex = 1;
            this.moreCheckBox.Text = ">>> &More";
            this.moreCheckBox.UseVisualStyleBackColor = true;
            this.moreCheckBox.CheckedChanged += new System.EventHandler(this.moreCheckBox_CheckedChanged);
            // 
            // ObjectEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CausesValidation = false;
            this.Controls.Add(this.moreCheckBox);
            this.Controls.Add(this.tabControl1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ObjectEditorControl";
            this.Size = new System.Drawing.Size(1012, 689);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        [CanBeNull]
        private System.ComponentModel.IContainer components;
        [NotNull]
        private TabControl2 tabControl1;
        [NotNull]
        private global::BriviNex.BaseLib.Forms.CommandRouting.UICommandTarget uiCommandTarget1;
        private System.Windows.Forms.TabPage tabPage1;
        [NotNull]
        private System.Windows.Forms.CheckBox moreCheckBox;

        #endregion
    }
}
