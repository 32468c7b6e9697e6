/*
 * Implements a dialog that wraps a BrowseNodesControl and, optionally, an inspector panel showing
 * tabs for the node the control reports. Most browsing properties forward straight to the inner
 * control, and its Oking event is re-raised with the form as sender. When the inner control
 * reports a new information node path, the inspector tabs are rebuilt from the facets the
 * InspectorFacetProvider supplies for the last object on that path. Load turns the inspector size
 * properties into panel, splitter and padding values and then computes the form's minimum size.
 * Later handlers keep that minimum and the panel width or height in step as the form, the inner
 * control or the caller change sizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Class of a form implementing the <see cref="IBrowseNodesControl"/> interface.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class BrowseNodesForm : Form, IBrowseNodesControl
    {
        #region Events

        /// <summary>
        /// Key in the inherited Events list under which all Oking handlers are combined into one
        /// delegate.
        /// </summary>
        [NotNull]
        private static readonly object OkingKey = new object();

        /// <summary><seealso cref="Oking"/> event.</summary>
        /// <exclude/>
        public event EventHandler<BrowseValidationEventArgs> Oking
        {
            // The inner control's Oking is hooked only while this form has at least one handler,
            // so the inner event carries no handler when nobody listens here.
            add
            {
                // Checked before the new handler is added, so the inner event is hooked only for
                // the first handler and not once per handler.
                if (Events[OkingKey] == null)
                {
                    this.browseNodesControl1.Oking += browseNodesControl1_Oking;
                }
                // Events keeps the handlers combined under OkingKey, and OnOking reads them back
                // from there.
                Events.AddHandler(OkingKey, value);
            }
            remove
            {
                // Removed first, so the check below sees whether this was the last handler.
                Events.RemoveHandler(OkingKey, value);
                // When no handler remains, the inner subscription is dropped again, mirroring the
                // add accessor.
                if (Events[OkingKey] == null)
                {
                    this.browseNodesControl1.Oking -= browseNodesControl1_Oking;
                }
            }
        }
        
        /// <summary>
        /// Relays the inner control's validation arguments unchanged, so a handler here can act on
        /// the same arguments object the inner control raised.
        /// </summary>
        private void browseNodesControl1_Oking([NotNull] object sender, [NotNull] BrowseValidationEventArgs e)
        {
            // OnOking invokes the handlers with this form as sender instead of the inner control.
            OnOking(e);
        }
        #endregion

        // Class invariant method, ensuring some additional relations among the values of the properties of this class.
        // The [ContractInvariantMethod] attribute and the actual method are used only when compiled with code contracts.
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public BrowseNodesForm()
        {
            // Act as if all designer properties were reset to their default values.
            this.ResetPropertiesUsingDefaultAttributes(false);

            // Required for Windows Form Designer support.
            InitializeComponent();
            // Runs after InitializeComponent so the sizes and docking set here override whatever
            // the resources applied.
            ApplyDesignerLayout();
        }

        /// <summary>
        /// Sets the layout that the designer resources would set (the resource table holds only texts): the browse nodes
        /// control fills the form, and the inspector pane (with its splitter) is on the right.
        /// </summary>
        private void ApplyDesignerLayout()
        {
            // Layout is suspended so the docking changes below are applied together instead of one
            // relayout per property.
            SuspendLayout();
            ClientSize = new Size(760, 520);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // Docking is applied from the end of the Controls collection backward. The panel,
            // added last, takes the right edge first, the splitter sits to its left, and this
            // control fills the rest.
            browseNodesControl1.Dock = DockStyle.Fill;
            inspectorSplitter.Dock = DockStyle.Right;
            inspectorPanel.Dock = DockStyle.Right;
            // A starting width only: for Left or Right docking, Load replaces it with
            // InspectorPanelSize.Width plus the frame width and padding.
            inspectorPanel.Width = 250;
            inspectorTabControl.Dock = DockStyle.Fill;
            inspectorNoTabPanel.Dock = DockStyle.Fill;
            inspectorNoInformationBorderPanel.Dock = DockStyle.Fill;
            // The one-pixel padding lets the ControlDark back color of this panel show as a border
            // around the Control-colored inner panel that fills it.
            inspectorNoInformationBorderPanel.Padding = new Padding(1);
            inspectorNoInformationPanel.Dock = DockStyle.Fill;
            // Passing false applies the pending layout later rather than forcing an immediate
            // relayout here.
            ResumeLayout(false);
        }

        /// <summary>
        /// Gets or sets the facet provider interface.
        /// </summary>
        [ResetPropertyUsingDefaultValue(false)]
        [DefaultValue((string)null)]
        [CanBeNull]
        public IFacetProvider<InspectorFacet> InspectorFacetProvider { get; set; }

        /// <summary>
        /// Gets or sets the Inspector panel size.
        /// </summary>
        [DefaultValue(typeof(Size), "0,0")]
        public Size InspectorPanelSize { get; set; }
        
        /// <summary>
        /// Gets or sets the Inspector panel minimum size.
        /// </summary>
        [DefaultValue(typeof(Size), "0,0")]
        public Size InspectorPanelMinimumSize { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether to show Inspector panel.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowInspectorPanel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show Inspector splitter.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowInspectorSplitter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a warning message box should be shown with
        /// <see cref="MultiSelect"/> set to <b>true</b> and no node is selected.
        /// By default, this property is set to <b>true</b> to display the message box.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowWarningIfNoNodeIsSelectedInMultiSelect { get; set; }

        /// <summary>
        /// Added in Load, together with the panel padding, to InspectorPanelSize and
        /// InspectorPanelMinimumSize, so the panel is larger than the requested inspector size by
        /// this amount horizontally.
        /// </summary>
        public const int TabControlFrameWidth = 8;
        /// <summary>
        /// Vertical counterpart of TabControlFrameWidth, used the same way for Top and Bottom
        /// docking and for the minimum height.
        /// </summary>
        public const int TabControlFrameHeight = 36;

        /// <summary>
        /// Set at the end of Load. Until then, BrowseNodesForm_MinimumSizeChanged only records the
        /// caller's minimum size and does not recompute it.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Facet Guid of the tab that was selected before the last rebuild, so the same facet can
        /// be reselected when the inspected object changes. Guid.Empty means no selection has been
        /// recorded.
        /// </summary>
        private Guid _lastSelectedPageGuid = Guid.Empty;
        /// <summary>
        /// Form size last handled by BrowseNodesForm_SizeChanged, used to skip events where the
        /// dimension along the split did not change.
        /// </summary>
        private Size _oldBrowseNodesFormSize;
        /// <summary>
        /// Reentrancy guard: resizing the inspector panel inside BrowseNodesForm_SizeChanged can
        /// raise SizeChanged again.
        /// </summary>
        private bool _sizeChanging;
        /// <summary>
        /// True only while SetNewMinimumSize assigns MinimumSize, so the MinimumSizeChanged this
        /// raises is not taken for a caller's change.
        /// </summary>
        private bool _minimumSizeChanging;
        /// <summary>
        /// Minimum size last set from outside this class. Empty means none, otherwise
        /// SetNewMinimumSize never sets a smaller minimum than this.
        /// </summary>
        private Size _userMinimumSize = Size.Empty;

        /// <summary>
        /// Rebuilds the inspector tabs for the last object of the new path, reusing existing tab
        /// pages by position and removing surplus ones. Nothing happens unless the panel is shown
        /// and a facet provider is set.
        /// </summary>
        private void BrowseNodesControl1_InformationNodePathChanged([NotNull] object sender, [NotNull] BrowseNodePathEventArgs e)
        {
            if (ShowInspectorPanel && (InspectorFacetProvider != null))
            {
                // The current selection is captured before the pages are reused, because reusing a
                // page replaces its Tag. If no tab is selected or its Tag is not a Guid, the
                // earlier value is kept.
                if (this.inspectorTabControl.TabPages.Count > 0)
                {
                    var selectedTab = this.inspectorTabControl.SelectedTab;
                    if (selectedTab != null)
                    {
                        var tag = selectedTab.Tag;
                        if (tag is Guid guid)
                        {
                            _lastSelectedPageGuid = guid;
                        }
                    }
                }

                // The panel stays disabled while its tabs are replaced and is enabled again at the
                // end of this handler, whatever branch is taken.
                this.inspectorPanel.Enabled = false;

                // An empty path gives null, which leads to the no-information panel below.
                object objectToDisplay = e.NodePath.LastOrDefault();
                if (objectToDisplay != null)
                {
                    // Pages up to this count are reused in order, and facets beyond it get new
                    // pages.
                    int tabCount = this.inspectorTabControl.TabPages.Count;
                    int tabIndex = 0;
                    // Facets are resolved before any page is touched, so an object whose facets
                    // all resolve to null leaves the existing tabs alone until the empty case
                    // removes them.
                    var facetGuids = InspectorFacetProvider.GetFacetGuids(objectToDisplay);
                    var facetList = new List<InspectorFacet>();
                    var tempFacetGuids = new List<Guid>();

                    // Guids whose facet comes back null are skipped, and the two lists grow
                    // together to stay index-aligned. For guids A, B, C where B yields null,
                    // facetList holds the facets of A and C and tempFacetGuids holds A and C.
                    foreach (Guid facetGuid in facetGuids)
                    {
                        var facet = InspectorFacetProvider.GetObjectFacet(objectToDisplay, facetGuid, null);
                        if (facet != null)
                        {
                            facetList.Add(facet);
                            tempFacetGuids.Add(facetGuid);
                        }
                    }

                    // With no usable facet, the object is treated like an empty path, and the
                    // no-information panel is shown instead of tabs.
                    if (facetList.Count > 0)
                    {
                        this.inspectorPanel.SuspendLayout();
                        this.inspectorTabControl.SuspendLayout();

                        for (int facetIndex = 0; facetIndex < facetList.Count; ++facetIndex)
                        {
                            var facet = facetList[facetIndex];
                            var newTab = false;
                            TabPage tabPage;
                            // tabIndex always equals facetIndex here, so facet n goes to the page
                            // at position n, or to a new page past the existing count.
                            if (tabIndex < tabCount)
                            {
                                tabPage = this.inspectorTabControl.TabPages[tabIndex];
                                // A null slot in the collection is replaced with a fresh page
                                // wired the same way as a new one.
                                if (tabPage == null)
                                {
                                    tabPage = new TabPage2();
                                    // Each page created here is hooked to TabPage_SizeChanged, so
                                    // its hosted facet control keeps following the page's client
                                    // size.
                                    tabPage.SizeChanged += TabPage_SizeChanged;
                                    this.inspectorTabControl.TabPages[tabIndex] = tabPage;
                                }
                            }
                            else
                            {
                                // New pages are only added to the tab control after they are
                                // filled, at the end of this iteration.
                                newTab = true;
                                tabPage = new TabPage2();
                                tabPage.SizeChanged += TabPage_SizeChanged;
                            }
                            // Page layout is suspended while its content is swapped.
                            tabPage.SuspendLayout();

                            // The previous facet's control goes first, so the page ends up holding
                            // exactly one control, the case TabPage_SizeChanged handles.
                            tabPage.Controls.Clear(true);

                            tabPage.Text = facet.Title;
                            tabPage.UseVisualStyleBackColor = true;
                            // The Guid stored in Tag is what the reselection loop below and the
                            // next rebuild compare with _lastSelectedPageGuid.
                            tabPage.Tag = tempFacetGuids[facetIndex];
                            var control = facet.CreateControl();
                            tabPage.Controls.Add(control);
                            // Sized once here, and afterwards by TabPage_SizeChanged whenever the
                            // page resizes.
                            control.Size = tabPage.ClientSize;

                            var image = facet.Image;
                            if (image != null)
                            {
                                // Image slots are addressed by tab position, so slot n always
                                // belongs to the tab at position n.
                                if (tabIndex < this.inspectorImageList.Images.Count)
                                {
                                    this.inspectorImageList.Images[tabIndex] = image;
                                }
                                else
                                {
                                    // Fills the list up to this tab's position. With 1 image and
                                    // tabIndex 3, the image is added three times, at slots 1, 2
                                    // and 3. The filler slots keep that image until a later facet
                                    // at their position overwrites it. The list never shrinks when
                                    // tabs are removed.
                                    while (tabIndex >= this.inspectorImageList.Images.Count)
                                    {
                                        this.inspectorImageList.Images.Add(image);
                                    }
                                }
                                tabPage.ImageIndex = tabIndex;
                            }
                            else
                                tabPage.ImageIndex = -1;

                            // Reused pages are already in the collection, so only their suspended
                            // layout needs resuming.
                            if (newTab)
                            {
                                this.inspectorTabControl.TabPages.Add(tabPage);
                            }
                            else
                            {
                                tabPage.ResumeLayout();
                            }

                            ++tabIndex;
                        }

                        // Remove the tab pages which were not used.
                        RemoveTabPagesFrom(tabIndex);

                        // Selects the first page whose facet Guid matches the one selected before
                        // the rebuild. If none matches, the tab control keeps its current
                        // selection.
                        foreach (TabPage tabPage in this.inspectorTabControl.TabPages)
                        {
                            if (tabPage != null)
                            {
                                if (tabPage.Tag is Guid guid && _lastSelectedPageGuid == guid)
                                {
                                    this.inspectorTabControl.SelectTab(tabPage);
                                    break;
                                }
                            }
                        }

                        this.inspectorTabControl.ResumeLayout();
                        this.inspectorPanel.ResumeLayout();
                    }
                    else
                    {
                        // Set to "null" if the object type has no facets.
                        objectToDisplay = null;
                    }
                }

                // Reached for an empty path or an object without facets. All pages are removed, so
                // a later object starts from an empty tab control.
                if (objectToDisplay == null)
                {
                    this.inspectorTabControl.Visible = false;
                    this.inspectorNoTabPanel.Visible = true;
                    RemoveTabPagesFrom(0);
                }
                else
                {
                    this.inspectorNoTabPanel.Visible = false;
                    this.inspectorTabControl.Visible = true;
                }

                // Re-enabled on both branches, undoing the disable at the start of the handler.
                this.inspectorPanel.Enabled = true;
            }
        }

        /// <summary>
        /// Removes and disposes every tab page at index fromIndex and above, starting from the last
        /// one. A negative index is treated as 0. An index at or beyond the count removes nothing.
        /// </summary>
        private void RemoveTabPagesFrom(int fromIndex)
        {
            if (fromIndex < 0)
            {
                fromIndex = 0;
            }
            // Counting down keeps the lower indices valid while pages are removed. With 5 pages
            // and fromIndex 2, pages 4, 3 and 2 are removed in that order.
            for (int index = this.inspectorTabControl.TabPages.Count - 1; ; index--)
            {
                if (index < fromIndex)
                {
                    break;
                }

                // The page is fetched before RemoveAt so it can still be cleared and disposed
                // after it leaves the collection.
                var tabPage = this.inspectorTabControl.TabPages[index];
                this.inspectorTabControl.TabPages.RemoveAt(index);
                
                if (tabPage != null)
                {
                    tabPage.Controls.Clear(true);
                    // Pages are disposed once removed, so none of them can be reused afterwards.
                    tabPage.Dispose();
                }
            }
        }

        /// <summary>
        /// Keeps a page's hosted facet control at the page's client size. Pages holding no control
        /// or more than one control are left alone.
        /// </summary>
        private void TabPage_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var tabPage = sender as TabPage;
            if (tabPage == null)
            {
                return;
            }

            if (tabPage.Controls.Count != 1)
            {
                return;
            }

            var control = tabPage.Controls[0];
            if (control != null)
            {
                control.Size = tabPage.ClientSize;
            }
        }

        /// <summary>
        /// Turns the inspector properties into actual padding, sizes, splitter limits and
        /// visibility, then computes the form's minimum size. It must run before the size handlers
        /// do any work, which it signals through _isLoaded.
        /// </summary>
        private void BrowseNodesForm_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The splitter is only shown together with the panel, so ShowInspectorSplitter alone
            // has no effect.
            bool inspectorSplitterVisible = ShowInspectorSplitter && ShowInspectorPanel;
            if (inspectorSplitterVisible)
            {
                // The side facing the splitter gets no padding, and the other three sides get 3.
                // Docked Right, the panel gets left 0 and top, right and bottom 3.
                inspectorPanel.Padding = new Padding(inspectorPanel.Dock == DockStyle.Right ? 0 : 3,
                    inspectorPanel.Dock == DockStyle.Bottom ? 0 : 3,
                    inspectorPanel.Dock == DockStyle.Left ? 0 : 3,
                    inspectorPanel.Dock == DockStyle.Top ? 0 : 3);
            }
            else
            {
                inspectorPanel.Padding = new Padding(3);
            }

            // Example: a minimum of 200 by 100, docked Right with the splitter shown, gives
            // 200+8+0+3 = 211 wide and 100+36+3+3 = 142 high.
            this.inspectorPanel.MinimumSize = new Size(InspectorPanelMinimumSize.Width + TabControlFrameWidth +
                inspectorPanel.Padding.Left + inspectorPanel.Padding.Right,
                InspectorPanelMinimumSize.Height + TabControlFrameHeight +
                inspectorPanel.Padding.Top + inspectorPanel.Padding.Bottom);

            // Stays true only for edge docking, since the panel and splitter sizes below only make
            // sense along one edge.
            bool inspectorSizeSet = true;
            switch (inspectorPanel.Dock)
            {
                case DockStyle.Top:
                case DockStyle.Bottom:
                    // The splitter may not shrink the panel below its minimum height. The panel
                    // height is the requested height plus frame and padding, and SplitPosition is
                    // set to match it.
                    this.inspectorSplitter.MinSize = inspectorPanel.MinimumSize.Height;
                    this.inspectorPanel.Height = InspectorPanelSize.Height + TabControlFrameHeight +
                        inspectorPanel.Padding.Top + inspectorPanel.Padding.Bottom;
                    this.inspectorSplitter.SplitPosition = this.inspectorPanel.Height;
                    break;
                case DockStyle.Left:
                case DockStyle.Right:
                    // Horizontal counterpart of the case above. A requested width of 240, docked
                    // Right with the splitter, gives 240+8+0+3 = 251.
                    this.inspectorSplitter.MinSize = inspectorPanel.MinimumSize.Width;
                    this.inspectorPanel.Width = InspectorPanelSize.Width + TabControlFrameWidth +
                        inspectorPanel.Padding.Left + inspectorPanel.Padding.Right;
                    this.inspectorSplitter.SplitPosition = this.inspectorPanel.Width;
                    break;
                default:
                    // (DockStyle.None or DockStyle.Fill)
                    inspectorSizeSet = false;
                    break;
            }
            // Both flags must hold, so with None or Fill docking neither the splitter nor the
            // panel is shown, even if ShowInspectorPanel is true.
            this.inspectorSplitter.Visible = inspectorSplitterVisible & inspectorSizeSet;
            this.inspectorPanel.Visible = ShowInspectorPanel & inspectorSizeSet;

            if (ShowInspectorPanel)
            {
                // The inner control loses its padding on the edge next to the inspector, so it
                // sits up against the splitter or panel, and keeps 3 on its other sides.
                switch (this.inspectorPanel.Dock)
                {
                    case DockStyle.Bottom:
                        browseNodesControl1.InteriorPadding = new Padding(3, 3, 3, 0);
                        break;
                    case DockStyle.Top:
                        browseNodesControl1.InteriorPadding = new Padding(3, 0, 3, 3);
                        break;
                    case DockStyle.Left:
                        browseNodesControl1.InteriorPadding = new Padding(0, 3, 3, 3);
                        break;
                    case DockStyle.Right:
                        browseNodesControl1.InteriorPadding = new Padding(3, 3, 0, 3);
                        break;
                    // DockStyle.None or DockStyle.Fill
                    default:
                        browseNodesControl1.InteriorPadding = new Padding(3);
                        break;
                }
            }
            else
            {
                browseNodesControl1.InteriorPadding = new Padding(3);
            }

            // Runs after the panel and splitter sizes are final, because the minimum size is
            // computed from them.
            SetMinimumSize(inspectorSplitterVisible & inspectorSizeSet, ShowInspectorPanel & inspectorSizeSet);
            // From here on, a caller's change to MinimumSize also triggers a recomputation.
            this._isLoaded = true;
        }

        #region Forwarded members of the nested instance of BrowseNodesControl
        
        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [ResetPropertyUsingDefaultValue(false)]
        public BrowseNodeKinds AllowedSelectedKinds
        {
            // Every forwarded property keeps no value on the form: reads and writes go directly to
            // the inner control, so they take effect even before Load.
            get => browseNodesControl1.AllowedSelectedKinds;
            set => browseNodesControl1.AllowedSelectedKinds = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IBrowseable Browseable
        {
            get => browseNodesControl1.Browseable;
            set
            {
                // Null is rejected here before it reaches the inner control, matching the
                // InvalidValue attribute that declares ArgumentNullException for null.
                Always.RequiresNotNull(value, nameof(value));
                browseNodesControl1.Browseable = value;
            }
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public IBrowsePresentation BrowsePresentation
        {
            get => browseNodesControl1.BrowsePresentation;
            set => browseNodesControl1.BrowsePresentation = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public INodePresentation NodePresentation
        {
            get => browseNodesControl1.NodePresentation;
            set => browseNodesControl1.NodePresentation = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<object> CurrentPath
        {
            get => browseNodesControl1.CurrentPath;
            set
            {
                // The path itself is checked first, then each element through Check.ForAll, per
                // the comment below.
                Always.RequiresNotNull(value, nameof(value));
                // Do not use "value.All(v => v != null)" -- value could be a difficult enumerable.
                Always.Requires(value == null || Check.ForAll(value, v => v != null), nameof(value));
                browseNodesControl1.CurrentPath = value;
            }
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public bool IsActive => browseNodesControl1.IsActive;

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<IEnumerable<object>> ManuallyAddedNodePaths
        {
            get => browseNodesControl1.ManuallyAddedNodePaths;
            set
            {
                // Validated with RequiresAllNotNull before forwarding, as are the other
                // collection-valued setters below.
                Always.RequiresAllNotNull(value, nameof(value));
                browseNodesControl1.ManuallyAddedNodePaths = value;
            }
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public int MinimumLevel
        {
            get => browseNodesControl1.MinimumLevel;
            set => browseNodesControl1.MinimumLevel = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public BrowseNodesFormMode Mode
        {
            get => browseNodesControl1.Mode;
            set => browseNodesControl1.Mode = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public bool MultiSelect
        {
            get => browseNodesControl1.MultiSelect;
            set => browseNodesControl1.MultiSelect = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public INodeIdentification NodeIdentification
        {
            get => browseNodesControl1.NodeIdentification;
            set => browseNodesControl1.NodeIdentification = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public Predicate<object> SelectableFilter
        {
            get => browseNodesControl1.SelectableFilter;
            set => browseNodesControl1.SelectableFilter = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [LocalizationRequired(false)]
        public string SelectedNodeId => browseNodesControl1.SelectedNodeId;

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public BrowseNodesControlOptions Options
        {
            get => browseNodesControl1.Options;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                browseNodesControl1.Options = value;
            }
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public BrowseNodesResetFormOptions ResetFormAfterShow
        {
            get => browseNodesControl1.ResetFormAfterShow;
            set => browseNodesControl1.ResetFormAfterShow = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get => browseNodesControl1.SelectedNodePaths;
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                browseNodesControl1.SelectedNodePaths = value;
            }
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public BrowseNodesControlStatus Status => browseNodesControl1.Status;

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get => browseNodesControl1.TerminalNodePlace;
            set => browseNodesControl1.TerminalNodePlace = value;
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<object, object> BranchFilters
        {
            get => browseNodesControl1.BranchFilters;
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                browseNodesControl1.BranchFilters = value;
            }
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<object, object> LeafFilters
        {
            get => browseNodesControl1.LeafFilters;
            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                browseNodesControl1.LeafFilters = value;
            }
        }

        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public View NodesListViewView
        {
            get => browseNodesControl1.NodesListViewView;
            set => browseNodesControl1.NodesListViewView = value;
        }
        
        /// <summary>Forwards to <see cref="BrowseNodesControl"/> instance.</summary>
        /// <exclude/>
        public View SelectedNodesListViewView
        {
            get => browseNodesControl1.SelectedNodesListViewView;
            set => browseNodesControl1.SelectedNodesListViewView = value;
        }
        
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion Forwarded members of the nested instance of BrowseNodesControl
        
        #region Overridable event-handling methods

        /// <summary>
        /// Invokes the combined handlers stored under OkingKey with this form as sender. The lookup
        /// gives null when no handler is attached, and then nothing is invoked.
        /// </summary>
        private void OnOking([NotNull] BrowseValidationEventArgs e)
        {
            ((EventHandler<BrowseValidationEventArgs>)Events[OkingKey])?.Invoke(this, e);
        }
        #endregion Overridable event-handling methods

        /// <summary>
        /// Only a closing with DialogResult.OK is checked, so Cancel and other results always
        /// close. Each prompt defaults to No, and answering No cancels the close.
        /// </summary>
        private void BrowseNodesForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Any status other than None counts as an operation still in progress.
                if (browseNodesControl1.Status != BrowseNodesControlStatus.None)
                {
                    if (MessageBox.Show(BrowsingResource.BrowseNodesForm_BrowseNodesForm_FormClosing_An_operation_is_still_in_progress_Text,
                        BrowsingResource.BrowseNodesForm_BrowseNodesForm_FormClosing_Operation_In_Progress,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2,
                        this.RightToLeft == RightToLeft.Yes ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : 0) == DialogResult.No)
                    {
                        e.Cancel = true;
                        // The return skips the no-selection check, so the user is asked at most
                        // one question per closing attempt.
                        return;
                    }
                }

                // Asks only when the warning is enabled, multi-select is on and no path is
                // selected. A single-select dialog never gets this prompt.
                if (ShowWarningIfNoNodeIsSelectedInMultiSelect && browseNodesControl1.MultiSelect &&
                    !browseNodesControl1.SelectedNodePaths.Any())
                {
                    if (MessageBox.Show(BrowsingResource.BrowseNodesForm_BrowseNodesForm_FormClosing_No_node_is_selected_Text, this.Text,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2,
                        this.RightToLeft == RightToLeft.Yes ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign : 0) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Computes the form's minimum size from the inner control's minimum plus, when shown, the
        /// splitter and panel along the docked axis, and adds the form's non-client size. The
        /// result goes to SetNewMinimumSize.
        /// </summary>
        private void SetMinimumSize(bool inspectorSplitterVisible, bool inspectorPanelVisible)
        {
            // Non-client width and height. A form of 776 by 559 with a client area of 760 by 520
            // gives border 16 and titleBar 559-520-16 = 23.
            int border = this.Width - this.ClientSize.Width;
            int titleBar = this.Height - this.ClientSize.Height - border;

            // The form first grows by however much the inner control is below its own minimum. It
            // is never shrunk here.
            int widthDiff = browseNodesControl1.MinimumSize.Width - browseNodesControl1.Width;
            if (widthDiff > 0)
            {
                this.Width += widthDiff;
            }

            int heightDiff = browseNodesControl1.MinimumSize.Height - browseNodesControl1.Height;
            if (heightDiff > 0)
            {
                this.Height += heightDiff;
            }

            bool sizeSet = true;
            if (inspectorPanelVisible | inspectorSplitterVisible)
            {
                switch (inspectorPanel.Dock)
                {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        // MinExtra keeps the splitter from squeezing the inner control below its
                        // minimum width. Example: a minimum of 400, a splitter of width 3 and
                        // MinSize 211, and a border of 16 give a form minimum width of
                        // 400+3+211+16 = 630.
                        inspectorSplitter.MinExtra = browseNodesControl1.MinimumSize.Width;
                        // Set a new minimum size (width).
                        SetNewMinimumSize(inspectorSplitter.MinExtra +
                            (inspectorSplitterVisible ? inspectorSplitter.Width + inspectorSplitter.MinSize
                            : inspectorPanel.MinimumSize.Width) + border,
                            browseNodesControl1.MinimumSize.Height + border + titleBar);
                        break;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        // Vertical counterpart of the case above. The title bar height is added to
                        // the height and the border to both dimensions.
                        inspectorSplitter.MinExtra = browseNodesControl1.MinimumSize.Height;
                        // Set a new minimum size (height).
                        SetNewMinimumSize(browseNodesControl1.MinimumSize.Width + border, inspectorSplitter.MinExtra +
                            (inspectorSplitterVisible ? inspectorSplitter.Height + inspectorSplitter.MinSize
                            : inspectorPanel.MinimumSize.Height) + border + titleBar);
                        break;
                    case DockStyle.None:
                    case DockStyle.Fill:
                        // The panel is not placed along an edge, so only the inner control's
                        // minimum counts, as when the inspector is hidden.
                        sizeSet = false;
                        break;
                }
            }
            else
            {
                sizeSet = false;
            }
            if (!sizeSet)
            {
                // Set a new minimum size.
                SetNewMinimumSize(browseNodesControl1.MinimumSize.Width + border,
                    browseNodesControl1.MinimumSize.Height + border + titleBar);
            }
        }

        /// <summary>
        /// Applies a computed minimum size, raised to any minimum the caller set, and assigns it
        /// only when it differs from the current one.
        /// </summary>
        private void SetNewMinimumSize(int width, int height)
        {
            // Raised before MinimumSize is assigned, so BrowseNodesForm_MinimumSizeChanged ignores
            // the change this method makes.
            this._minimumSizeChanging = true;

            // Minimum size set by user
            if (_userMinimumSize.IsEmpty == false)
            {
                // Each dimension is raised separately. A caller minimum of 800 by 300 and a
                // computed 630 by 400 give 800 by 400.
                if (_userMinimumSize.Width > width)
                {
                    width = _userMinimumSize.Width;
                }
                if (_userMinimumSize.Height > height)
                {
                    height = _userMinimumSize.Height;
                }
            }

            // Skipping an equal size avoids raising MinimumSizeChanged for nothing.
            if ((this.MinimumSize.Height != height) || (this.MinimumSize.Width != width))
            {
                this.MinimumSize = new Size(width, height);
            }

            this._minimumSizeChanging = false;
        }

        /// <summary>
        /// A change in the inner control's minimum is passed on to the form's minimum. Docking None
        /// or Fill is handled inside SetMinimumSize.
        /// </summary>
        private void browseNodesControl1_MinimumSizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            SetMinimumSize(ShowInspectorSplitter && ShowInspectorPanel, ShowInspectorPanel);
        }

        /// <summary>
        /// Records a minimum size set from outside, then recomputes after Load so the form's
        /// minimum is the larger of the caller's value and what the controls need.
        /// </summary>
        private void BrowseNodesForm_MinimumSizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Ignores the change made by SetNewMinimumSize, otherwise the computed minimum would
            // be recorded as the caller's.
            if (_minimumSizeChanging == true)
            {
                return;
            }

            _userMinimumSize = this.MinimumSize;

            if (_isLoaded)
            {
                // Adjust the format size by minimum size of the browse list.
                SetMinimumSize(ShowInspectorSplitter && ShowInspectorPanel, ShowInspectorPanel);
            }
        }

        /// <summary>
        /// When the form becomes too small to give the inner control its minimum along the split
        /// axis, the inspector panel is shrunk by the shortfall, but not below its minimum. The
        /// splitter position is moved with it. Only the panel is ever shrunk here, never grown.
        /// </summary>
        private void BrowseNodesForm_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_sizeChanging)
            {
                return;
            }
            // Without a visible splitter the panel size is left as it is.
            if (!inspectorSplitter.Visible)
            {
                return;
            }
            // IsActive is the inner control's state, and the panel is only adjusted while that
            // control is active.
            if (!IsActive)
            {
                return;
            }

            try
            {
                _sizeChanging = true;
                // Switches on the splitter's docking, which Load and ApplyDesignerLayout keep
                // equal to the panel's.
                switch (inspectorSplitter.Dock)
                {
                    // inspectorSplitter.Dock may be DockStyle.None or DockStyle.Fill.
                    default:
                        return;

                    case DockStyle.Bottom:
                    case DockStyle.Top:
                        // Only a change in height counts, so width-only resizing leaves the stored
                        // size and the panel untouched.
                        if (_oldBrowseNodesFormSize.Height == this.Height)
                        {
                            break;
                        }

                        _oldBrowseNodesFormSize = this.Size;

                        int heightOutsidePanel = 0;
                        // Sums the visible controls docked Top or Bottom, the splitter and panel
                        // in this form, while the Fill-docked inner control is not counted.
                        foreach (Control control in Controls)
                        {
                            if (control.Visible)
                            {
                                switch (control.Dock)
                                {
                                    case DockStyle.Bottom:
                                    case DockStyle.Top:
                                        heightOutsidePanel += control.Height;
                                        break;
                                }
                            }
                        }

                        // Falls back to the full height when the client area is empty.
                        int height = ((this.ClientSize.IsEmpty == false) ? this.ClientSize.Height : this.Height) -
                            heightOutsidePanel;
                        // A negative difference is the amount the inner control is short of its
                        // minimum height.
                        int heightDiff = height - browseNodesControl1.MinimumSize.Height;
                        if (heightDiff < 0)
                        {
                            int newPanelHeight = inspectorPanel.Height + heightDiff;
                            if (newPanelHeight < inspectorPanel.MinimumSize.Height)
                            {
                                newPanelHeight = inspectorPanel.MinimumSize.Height;
                            }

                            inspectorPanel.Height = newPanelHeight;
                            // Keeps the splitter in step with the panel height just set.
                            inspectorSplitter.SplitPosition = newPanelHeight;
                        }
                        break;

                    case DockStyle.Left:
                    case DockStyle.Right:
                        if (_oldBrowseNodesFormSize.Width == this.Width)
                        {
                            break;
                        }

                        _oldBrowseNodesFormSize = this.Size;

                        // Horizontal counterpart of the height case. Example: client width 700,
                        // splitter 3 and panel 300 leave 397 for a control with a minimum of 450.
                        // The panel becomes 300-53 = 247, or its minimum if that is larger.
                        int widthOutsidePanel = 0;
                        foreach (Control control in Controls)
                        {
                            if (control.Visible)
                            {
                                switch (control.Dock)
                                {
                                    case DockStyle.Left:
                                    case DockStyle.Right:
                                        widthOutsidePanel += control.Width;
                                        break;
                                }
                            }
                        }

                        int width = ((ClientSize.IsEmpty == false) ? ClientSize.Width : this.Width) -
                            widthOutsidePanel;
                        int widthDiff = width - browseNodesControl1.MinimumSize.Width;
                        if (widthDiff < 0)
                        {
                            int newPanelWidth = inspectorPanel.Width + widthDiff;
                            if (newPanelWidth < inspectorPanel.MinimumSize.Width)
                            {
                                newPanelWidth = inspectorPanel.MinimumSize.Width;
                            }

                            inspectorPanel.Width = newPanelWidth;
                            // SplitPosition is only assigned when it actually differs from the new
                            // panel width.
                            if (inspectorSplitter.SplitPosition != newPanelWidth)
                            {
                                inspectorSplitter.SplitPosition = newPanelWidth;
                            }
                        }
                        break;
                }
            }
            finally
            {
                // Cleared in finally, so an exception or an early return from the switch cannot
                // leave SizeChanged ignored for good.
                _sizeChanging = false;
            }
        }
        #region Windows-Forms-Designer-generated code

        /// <summary>
        /// Container for the designer's components. The image list is created with it and is
        /// therefore disposed with it in Dispose.
        /// </summary>
        [CanBeNull]
        private IContainer components;
        /// <summary>
        /// The wrapped browsing control that most public members forward to. It is docked to fill
        /// the form.
        /// </summary>
        [NotNull]
        private BrowseNodesControl browseNodesControl1;
        [NotNull]
        private Splitter inspectorSplitter;
        /// <summary>
        /// Holds the facet tabs that BrowseNodesControl1_InformationNodePathChanged builds. It is
        /// hidden while inspectorNoTabPanel is shown.
        /// </summary>
        [NotNull]
        private TabControl2 inspectorTabControl;
        /// <summary>
        /// Image list behind the tab icons, whose slots are matched to tab positions.
        /// </summary>
        [NotNull]
        private ImageList inspectorImageList;
        [NotNull]
        private Panel inspectorPanel;
        [NotNull]
        private Panel inspectorNoInformationBorderPanel;
        [NotNull]
        private Panel inspectorNoInformationPanel;
        /// <summary>
        /// Shown instead of the tab control when there is no object or no facet to display.
        /// </summary>
        [NotNull]
        private Panel inspectorNoTabPanel;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the container is disposed explicitly. Controls in the form's Controls
            // collection are left to the base Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseNodesForm));
            this.inspectorSplitter = new System.Windows.Forms.Splitter();
            this.inspectorImageList = new System.Windows.Forms.ImageList(this.components);
            this.inspectorPanel = new System.Windows.Forms.Panel();
            this.inspectorNoTabPanel = new System.Windows.Forms.Panel();
            this.inspectorNoInformationBorderPanel = new System.Windows.Forms.Panel();
            this.inspectorNoInformationPanel = new System.Windows.Forms.Panel();
            this.inspectorTabControl = new BriviNex.BaseLib.Forms.Common.TabControl2();
            this.browseNodesControl1 = new BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesControl();
            this.inspectorPanel.SuspendLayout();
            this.inspectorNoTabPanel.SuspendLayout();
            this.inspectorNoInformationBorderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // inspectorSplitter
            // 
            resources.ApplyResources(this.inspectorSplitter, "inspectorSplitter");
            this.inspectorSplitter.Name = "inspectorSplitter";
            this.inspectorSplitter.TabStop = false;
            // 
            // inspectorImageList
            // 
            this.inspectorImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.inspectorImageList, "inspectorImageList");
            this.inspectorImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // inspectorPanel
            // 
            this.inspectorPanel.Controls.Add(this.inspectorNoTabPanel);
            this.inspectorPanel.Controls.Add(this.inspectorTabControl);
            resources.ApplyResources(this.inspectorPanel, "inspectorPanel");
            this.inspectorPanel.Name = "inspectorPanel";
            // 
            // inspectorNoTabPanel
            // 
            this.inspectorNoTabPanel.Controls.Add(this.inspectorNoInformationBorderPanel);
            resources.ApplyResources(this.inspectorNoTabPanel, "inspectorNoTabPanel");
            this.inspectorNoTabPanel.Name = "inspectorNoTabPanel";
            // 
            // inspectorNoInformationBorderPanel
            // 
            this.inspectorNoInformationBorderPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.inspectorNoInformationBorderPanel.Controls.Add(this.inspectorNoInformationPanel);
            resources.ApplyResources(this.inspectorNoInformationBorderPanel, "inspectorNoInformationBorderPanel");
            this.inspectorNoInformationBorderPanel.Name = "inspectorNoInformationBorderPanel";
            // 
            // inspectorNoInformationPanel
            // 
            this.inspectorNoInformationPanel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.inspectorNoInformationPanel, "inspectorNoInformationPanel");
            this.inspectorNoInformationPanel.Name = "inspectorNoInformationPanel";
            // 
            // inspectorTabControl
            // 
            resources.ApplyResources(this.inspectorTabControl, "inspectorTabControl");
            this.inspectorTabControl.ImageList = this.inspectorImageList;
            this.inspectorTabControl.Name = "inspectorTabControl";
            this.inspectorTabControl.SelectedIndex = 0;
            // 
            // browseNodesControl1
            // 
            this.browseNodesControl1.ClickOnOkButtonAfterDoubleClickInSingleSelect = true;
            resources.ApplyResources(this.browseNodesControl1, "browseNodesControl1");
            this.browseNodesControl1.HookFormClosing = true;
            this.browseNodesControl1.InteriorPadding = new System.Windows.Forms.Padding(3);
            this.browseNodesControl1.LinkCancelButtonToForm = true;
            this.browseNodesControl1.Name = "browseNodesControl1";
            this.browseNodesControl1.ResetFormAfterShow = ((BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions)((((((((((BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.ClearCache | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.ExpandFirstLevel) 
            | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.SetCurrentPath) 
            | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.AddManuallyAdded) 
            | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.SetSelectedNodes) 
            | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.ClearErrorMessages) 
            | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath) 
            | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.SelectControlByFocusedNode) 
            | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.SetPredefinedFilters) 
            | BriviNex.BaseLib.Forms.Browsing.Parts.BrowseNodesResetFormOptions.ResetAfterInactive)));
            this.browseNodesControl1.SetFormIconByBrowsePresentation = true;
            this.browseNodesControl1.SetFormTitleByBrowsePresentation = true;
            this.browseNodesControl1.ShowButtons = true;
            this.browseNodesControl1.InformationNodePathChanged += this.BrowseNodesControl1_InformationNodePathChanged;
            this.browseNodesControl1.MinimumSizeChanged += this.browseNodesControl1_MinimumSizeChanged;
            // 
            // BrowseNodesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browseNodesControl1);
            this.Controls.Add(this.inspectorSplitter);
            this.Controls.Add(this.inspectorPanel);
            this.Name = "BrowseNodesForm";
            this.MinimumSizeChanged += this.BrowseNodesForm_MinimumSizeChanged;
            this.FormClosing += this.BrowseNodesForm_FormClosing;
            this.Load += this.BrowseNodesForm_Load;
            this.SizeChanged += this.BrowseNodesForm_SizeChanged;
            this.inspectorPanel.ResumeLayout(false);
            this.inspectorNoTabPanel.ResumeLayout(false);
            this.inspectorNoInformationBorderPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
