/*
 * Hosts a browse-nodes control and, optionally, an inspector panel whose tab pages are built from
 * control facets for the node currently shown. Most public properties forward directly to
 * browseNodesControl1, so the form is a thin wrapper that adds null preconditions on some setters.
 * When the inner control reports a new information node path, existing tab pages are reused by
 * index, refilled from the facet provider and trimmed. The previously selected tab is then
 * reselected by the Guid kept in each page's Tag. Load sets panel padding, the panel and splitter
 * sizes, and the form's minimum size; later MinimumSizeChanged and SizeChanged handlers keep these
 * consistent, with flags that stop the handlers from re-entering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A Browse Nodes Form.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class BrowseNodesForm : Form, IBrowseNodesControl
    {
        /// <summary>The width of the frame of the tab control.</summary>
        public const int TabControlFrameWidth = 8;
        /// <summary>The height of the frame of the tab control.</summary>
        public const int TabControlFrameHeight = 36;
        /// <summary>Key of the event that occurs when the form is being closed with the OK button pressed.</summary>
        [NotNull]
        private static readonly object OkingKey = new object();
        /// <summary>
        /// Set at the end of Load. Until then, a MinimumSize change made from outside is only
        /// recorded, because the padding and panel sizes the calculation depends on are not
        /// prepared yet.
        /// </summary>
        private bool _isLoaded;
        /// <summary>
        /// Guid taken from the Tag of the tab that was selected before the last rebuild. It is used
        /// to reselect the page with the same facet after the tabs are refilled for another node.
        /// It stays Guid.Empty until such a tab has been seen.
        /// </summary>
        private Guid _lastSelectedPageGuid = Guid.Empty;
        /// <summary>
        /// Last form size that SizeChanged acted on. Only the dimension along the splitter's axis
        /// is compared, so a resize in the other direction does not shrink the inspector.
        /// </summary>
        private Size _oldBrowseNodesFormSize;
        /// <summary>
        /// Re-entry guard for SizeChanged, because setting the inspector size or SplitPosition
        /// inside the handler can relayout the form and raise the event again.
        /// </summary>
        private bool _sizeChanging;
        /// <summary>
        /// True only while SetNewMinimumSize assigns MinimumSize, so the form's own
        /// MinimumSizeChanged handler does not mistake the computed value for one set by the user.
        /// </summary>
        private bool _minimumSizeChanging;
        /// <summary>
        /// Minimum size set on the form from outside. SetNewMinimumSize never goes below it in
        /// either dimension, and Size.Empty means no such minimum has been set.
        /// </summary>
        private Size _userMinimumSize = Size.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="BrowseNodesForm"/> class.
        /// </summary>
        public BrowseNodesForm()
        {
            // Runs before InitializeComponent, so any value the designer code assigns afterwards
            // overrides what this reset sets.
            this.ResetPropertiesUsingDefaultAttributes(false);
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the inspector facet provider.
        /// </summary>
        [CanBeNull]
        [ResetPropertyUsingDefaultValue(false)]
        [DefaultValue(null)]
        public IFacetProvider<ControlFacet> InspectorFacetProvider { get; set; }

        /// <summary>
        /// Gets or sets the size of the inspector panel.
        /// </summary>
        [DefaultValue(typeof(Size), "0,0")]
        public Size InspectorPanelSize { get; set; }

        /// <summary>
        /// Gets or sets the minimum size of the inspector panel.
        /// </summary>
        [DefaultValue(typeof(Size), "0,0")]
        public Size InspectorPanelMinimumSize { get; set; }

        /// <summary>
        /// Gets or sets whether the inspector panel should be shown.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowInspectorPanel { get; set; }

        /// <summary>
        /// Gets or sets whether the inspector splitter should be shown.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowInspectorSplitter { get; set; }

        /// <summary>
        /// Gets or sets whether to show a warning message if no node is selected in multi select.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Multi")]
        [DefaultValue(true)]
        public bool ShowWarningIfNoNodeIsSelectedInMultiSelect { get; set; }

        /// <summary>
        /// Gets or sets the list of kinds that only can be selected.
        /// Not applicable in multi select.
        /// </summary>
        [ResetPropertyUsingDefaultValue(false)]
        public BrowseNodeKinds AllowedSelectedKinds
        {
            // Like most properties below, this only forwards to the hosted control, which owns the
            // state; the form keeps no copy of its own.
            get { return browseNodesControl1.AllowedSelectedKinds; }
            set { browseNodesControl1.AllowedSelectedKinds = value; }
        }

        /// <summary>
        /// Gets or sets the "browseable" object that is the source of information on the nodes to browse.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IBrowseable Browseable
        {
            get { return browseNodesControl1.Browseable; }
            set
            {
                // The InvalidValue attribute declares that null must raise ArgumentNullException,
                // and this precondition states the same rule.
                Contract.Requires<ArgumentNullException>(value != null, "value");
                browseNodesControl1.Browseable = value;
            }
        }

        /// <summary>
        /// Gets or sets the provider of visual presentation for the root node.
        /// </summary>
        public IBrowsePresentation BrowsePresentation
        {
            get { return browseNodesControl1.BrowsePresentation; }
            set { browseNodesControl1.BrowsePresentation = value; }
        }

        /// <summary>
        /// Gets or sets the provider of visual presentation for the individual browse nodes.
        /// </summary>
        public INodePresentation NodePresentation
        {
            get { return browseNodesControl1.NodePresentation; }
            set { browseNodesControl1.NodePresentation = value; }
        }

        /// <summary>
        /// Gets or sets the representation of the path to the node that is the "current working directory".
        /// <para><b>Default value:</b> null</para>
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<object> CurrentPath
        {
            get { return browseNodesControl1.CurrentPath; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // Every element of the path must also be non-null. The null test on the left only
                // keeps ForAll from enumerating a null sequence.
                Contract.Requires((value == null) || Contract.ForAll(value, v => v != null));
                browseNodesControl1.CurrentPath = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is active.
        /// </summary>
        public bool IsActive
        {
            get { return browseNodesControl1.IsActive; }
        }

        /// <summary>
        /// Gets or sets a list of paths to manually add to the list of nodes that will be shown.
        /// <para><b>Default value:</b> null</para>
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<IEnumerable<object>> ManuallyAddedNodePaths
        {
            get { return browseNodesControl1.ManuallyAddedNodePaths; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // Each inner path must be non-null; the objects inside each path are not checked
                // here.
                Contract.Requires((value == null) || Contract.ForAll(value, v => v != null));
                browseNodesControl1.ManuallyAddedNodePaths = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum level. Alias for property ExpandFirstLevel to be used by the user.
        /// </summary>
        public int MinimumLevel
        {
            get { return browseNodesControl1.MinimumLevel; }
            set { browseNodesControl1.MinimumLevel = value; }
        }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        public BrowseNodesFormMode Mode
        {
            get { return browseNodesControl1.Mode; }
            set { browseNodesControl1.Mode = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to allow multi select.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public bool MultiSelect
        {
            get { return browseNodesControl1.MultiSelect; }
            set { browseNodesControl1.MultiSelect = value; }
        }

        /// <summary>
        /// Gets or sets the node identification object (represents a means to identify a node to be selected).
        /// <para><b>Default value:</b> null</para>
        /// </summary>
        public INodeIdentification NodeIdentification
        {
            get { return browseNodesControl1.NodeIdentification; }
            set { browseNodesControl1.NodeIdentification = value; }
        }

        /// <summary>
        /// Gets or sets the filter - predicate for the nodes that are "selectable".
        /// <para><b>Default value:</b> null</para>
        /// </summary>
        public Predicate<Object> SelectableFilter
        {
            get { return browseNodesControl1.SelectableFilter; }
            set { browseNodesControl1.SelectableFilter = value; }
        }

        /// <summary>
        /// Gets the identifier (string representation of the selected path) of the (main) selected node.
        /// </summary>
        [LocalizationRequired(false)]
        public string SelectedNodeId
        {
            get { return browseNodesControl1.SelectedNodeId; }
        }

        /// <summary>
        /// Gets or sets the options controlling the individual parts of the browse nodes control.
        /// <para><b>Default value:</b> null</para>
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        public BrowseNodesControlOptions Options
        {
            get { return browseNodesControl1.Options; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                browseNodesControl1.Options = value;
            }
        }

        /// <summary>
        /// Gets or sets whether reset the form after the first or next calls to Show.
        /// </summary>
        public BrowseNodesResetFormOptions ResetFormAfterShow
        {
            get { return browseNodesControl1.ResetFormAfterShow; }
            set { browseNodesControl1.ResetFormAfterShow = value; }
        }

        /// <summary>
        /// Gets or sets the (main) selected node path - alias for SelectedNodePaths.FirstOrDefault().
        /// <para><b>Default value:</b> null</para>
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEnumerable<IEnumerable<object>> SelectedNodePaths
        {
            get { return browseNodesControl1.SelectedNodePaths; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // As with ManuallyAddedNodePaths, each path must be non-null but its elements are
                // not checked.
                Contract.Requires((value == null) || Contract.ForAll(value, v => v != null));
                browseNodesControl1.SelectedNodePaths = value;
            }
        }

        /// <summary>
        /// Gets the status of the control.
        /// </summary>
        public BrowseNodesControlStatus Status
        {
            get { return browseNodesControl1.Status; }
        }

        /// <summary>
        /// Gets or sets where the terminal nodes are placed in the list view.
        /// </summary>
        public BrowseTerminalNodePlace TerminalNodePlace
        {
            get { return browseNodesControl1.TerminalNodePlace; }
            set { browseNodesControl1.TerminalNodePlace = value; }
        }

        /// <summary>
        /// Gets or sets the filters that specify controllability of particular nodes according to type.
        /// <para><b>Default value:</b> null</para>
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public Dictionary<Object, Object> BranchFilters
        {
            get { return browseNodesControl1.BranchFilters; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // Only the dictionary values are required to be non-null; the keys are left to
                // Dictionary itself.
                Contract.Requires((value == null) || Contract.ForAll(value.Values, v => v != null));
                browseNodesControl1.BranchFilters = value;
            }
        }

        /// <summary>
        /// Gets or sets the filters that specify controllability of particular nodes according to type.
        /// <para><b>Default value:</b> null</para>
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public Dictionary<Object, Object> LeafFilters
        {
            get { return browseNodesControl1.LeafFilters; }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null, "value");
                // Same rules as BranchFilters: a non-null dictionary with non-null values.
                Contract.Requires((value == null) || Contract.ForAll(value.Values, v => v != null));
                browseNodesControl1.LeafFilters = value;
            }
        }

        /// <summary>
        /// Gets or sets nodes list view style.
        /// </summary>
        public View NodesListViewView
        {
            get { return browseNodesControl1.NodesListViewView; }
            set { browseNodesControl1.NodesListViewView = value; }
        }

        /// <summary>
        /// Gets or sets the selected nodes list view style.
        /// </summary>
        public View SelectedNodesListViewView
        {
            get { return browseNodesControl1.SelectedNodesListViewView; }
            set { browseNodesControl1.SelectedNodesListViewView = value; }
        }

        /// <summary>Occurs when the form is being closed with the OK button pressed.</summary>
        public event EventHandler<BrowseValidationEventArgs> Oking
        {
            add
            {
                // The form attaches its relay to the inner control's Oking only when the first
                // handler arrives, so the inner control has at most one relay from this form.
                EventHandler<BrowseValidationEventArgs> oking = (EventHandler<BrowseValidationEventArgs>)Events[OkingKey];
                // No other subscribers?
                if (oking == null)
                    browseNodesControl1.Oking += browseNodesControl1_Oking;
                Events.AddHandler(OkingKey, value);
            }
            remove
            {
                // The handler is removed first, so the lookup that follows can tell whether it was
                // the last one; if so, the relay from the inner control is detached.
                Events.RemoveHandler(OkingKey, value);
                EventHandler<BrowseValidationEventArgs> oking = (EventHandler<BrowseValidationEventArgs>)Events[OkingKey];
                // No other subscribers?
                if (oking == null)
                    browseNodesControl1.Oking -= browseNodesControl1_Oking;
            }
        }

        /// <summary>
        /// Relays the inner control's Oking to the form's subscribers and passes the same args
        /// instance, so anything they set on it is seen by the inner control.
        /// </summary>
        private void browseNodesControl1_Oking(
            [NotNull] object sender, [NotNull] BrowseValidationEventArgs e)
        {
            OnOking(e);
        }

        /// <summary>
        /// Rebuilds the inspector tabs for the last element of the new node path, but only when
        /// ShowInspectorPanel is true and a facet provider is set. If the path is empty, or no
        /// facet yields a control, the tab control is hidden, all pages are removed, and the
        /// no-information panel is shown instead.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        // ReSharper disable once UnusedParameter.Local
        private void BrowseNodesControl1_InformationNodePathChanged(
            [NotNull] object sender, [NotNull] BrowseNodePathEventArgs e)
        {
            if (ShowInspectorPanel)
            {
                // if tabcontrol displayed...
                if (InspectorFacetProvider != null)
                {
                    // remember tab selection
                    if (inspectorTabControl.TabPages.Count > 0)
                        if (inspectorTabControl.SelectedTab != null)
                        {
                            // Tag holds a boxed Guid. The "as Guid?" cast gives null for any other
                            // Tag, so only pages built here update the remembered selection.
                            Guid? pageGuid = inspectorTabControl.SelectedTab.Tag as Guid?;
                            if (pageGuid != null)
                                _lastSelectedPageGuid = (Guid)pageGuid;
                        }

                    // The panel stays disabled during the rebuild and is re-enabled at the end on
                    // every path through this branch.
                    inspectorPanel.Enabled = false;
                    // Only the last element of the path is inspected. LastOrDefault returns null
                    // for an empty path, which leads to the no-information view.
                    var browseNodePresentation = e.NodePath.LastOrDefault();
                    if (browseNodePresentation != null)
                    {
                        // read number of tabPages
                        int count = inspectorTabControl.TabPages.Count;
                        // Counts the pages filled so far; it is also the index into
                        // inspectorImageList used for that page's image.
                        int newTabIndex = 0;

                        // get facet pairs
                        ISet<Guid> facetTypes = InspectorFacetProvider.GetFacetGuids(browseNodePresentation);

                        // controlFacets and guids are kept as parallel lists. A facet the provider
                        // returns as null is left out of both, so index i matches in each. For
                        // example, three Guids with a null for the middle one give two pages
                        // tagged with the first and third Guid. Tab order follows the set's
                        // enumeration order.
                        var controlFacets = new List<ControlFacet>();
                        var guids = new List<Guid>();
                        foreach (var facetName in facetTypes)
                        {
                            var controlFacet = InspectorFacetProvider.GetObjectFacet(browseNodePresentation, facetName);
                            if (controlFacet != null)
                            {
                                controlFacets.Add(controlFacet);
                                guids.Add(facetName);
                            }
                        }
                        // if inspectors available...
                        if (controlFacets.Count > 0)
                        {
                            // update current TabPages
                            inspectorPanel.SuspendLayout();
                            // Layout stays suspended while pages change and is resumed only after
                            // the selection is restored.
                            inspectorTabControl.SuspendLayout();
                            for (int index = 0; index < controlFacets.Count; index++)
                            {
                                var controlFacet = controlFacets[index];
                                var newPageCreated = false;

                                TabPage tabPage;
                                // An existing page at this index is reused, and an empty slot is
                                // filled with a new page.
                                if (newTabIndex < count)
                                {
                                    if ((tabPage = inspectorTabControl.TabPages[newTabIndex]) == null)
                                    {
                                        tabPage = new TabPageNoFlicker();

                                        // Every page gets this hook so that its single child
                                        // control keeps filling the page's client area.
                                        tabPage.SizeChanged += TabPage_SizeChanged;
                                        inspectorTabControl.TabPages[newTabIndex] = tabPage;
                                    }
                                }
                                else
                                {
                                    // Beyond the existing pages a new page is created, but it is
                                    // added to the tab control only after it has been filled.
                                    newPageCreated = true;
                                    tabPage = new TabPageNoFlicker();
                                    tabPage.SizeChanged += TabPage_SizeChanged;
                                }

                                tabPage.SuspendLayout();
                                // Removes the controls shown for the previous node before the new
                                // facet control is added.
                                tabPage.Controls.Clear(true);

                                tabPage.Text = controlFacet.Title;
                                tabPage.UseVisualStyleBackColor = true;
                                // The facet Guid in Tag is what the selection is remembered and
                                // restored by across node changes.
                                tabPage.Tag = guids[index];

                                // create control from facet
                                var control = controlFacet.CreateControl();
                                if (control != null)
                                {
                                    tabPage.Controls.Add(control);
                                    // Sized once here to the client area; later resizes are
                                    // handled by TabPage_SizeChanged.
                                    control.Size = tabPage.ClientSize;
                                }

                                Image image = controlFacet.Image;
                                if (image != null)
                                {
                                    // The image slot is matched to the page index: an existing
                                    // slot is overwritten, otherwise the list is padded with this
                                    // image until the index exists. For example, with one image
                                    // and newTabIndex 3 the image is added three times (count 2,
                                    // 3, 4), making index 3 valid.
                                    if (newTabIndex < inspectorImageList.Images.Count)
                                        inspectorImageList.Images[newTabIndex] = image;
                                    else
                                        for (; inspectorImageList.Images.Count <= newTabIndex; )
                                            inspectorImageList.Images.Add(image);
                                    tabPage.ImageIndex = newTabIndex;
                                }
                                else
                                    tabPage.ImageIndex = -1;

                                if (newPageCreated)
                                    inspectorTabControl.TabPages.Add(tabPage);
                                else
                                    tabPage.ResumeLayout();

                                newTabIndex++;
                            }
                            // delete not updated TabPages
                            RemoveTabPagesFrom(newTabIndex);
                            // restore selected TabPage
                            foreach (TabPage tabPage in inspectorTabControl.TabPages)
                                if (tabPage != null)
                                    if (tabPage.Tag is Guid)
                                        if (_lastSelectedPageGuid == (Guid)tabPage.Tag)
                                        {
                                            inspectorTabControl.SelectTab(tabPage);
                                            break;
                                        }
                            inspectorTabControl.ResumeLayout();
                            inspectorPanel.ResumeLayout();
                        }
                        else
                            browseNodePresentation = null;
                    }
                    if (browseNodePresentation == null)
                    {
                        inspectorTabControl.Visible = false;
                        inspectorNoTabPanel.Visible = true;
                        RemoveTabPagesFrom(0);
                    }
                    else
                    {
                        inspectorNoTabPanel.Visible = false;
                        inspectorTabControl.Visible = true;
                    }
                    inspectorPanel.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Removes pages from the last one back to fromIndex, so the indices still to be visited do
        /// not shift. A negative start is clamped to 0, and a start at or past the count removes
        /// nothing. The controls of each removed page are cleared and the page is disposed.
        /// </summary>
        private void RemoveTabPagesFrom(int fromIndex)
        {
            if (fromIndex < 0)
                fromIndex = 0;
            for (var index = inspectorTabControl.TabPages.Count - 1; index >= fromIndex; index--)
            {
                TabPage tabPage = inspectorTabControl.TabPages[index];
                inspectorTabControl.TabPages.RemoveAt(index);
                if (tabPage != null)
                {
                    tabPage.Controls.Clear(true);
                    tabPage.Dispose();
                }
            }
        }

        // ReSharper disable once UnusedParameter.Local
        private void TabPage_SizeChanged(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // Only pages holding exactly one control are adjusted, so that control follows the
            // page's client size. Pages with no control or with several controls are left alone.
            TabPage tabPage = sender as TabPage;
            if (tabPage != null)
                if (tabPage.Controls.Count == 1)
                {
                    Control control = tabPage.Controls[0];
                    if (control != null)
                        control.Size = tabPage.ClientSize;
                }
        }

        // ReSharper disable once UnusedParameter.Local
        private void BrowseNodesForm_Load(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // haveFacets is true only when both the splitter and the panel are shown. Each padding
            // edge is 3 except the edge facing the browse control. For Dock Bottom this gives
            // Padding(3, 0, 3, 3), with a zero top.
            var haveFacets = ((ShowInspectorSplitter) && (ShowInspectorPanel));
            if (haveFacets)
            {
                inspectorPanel.Padding = new Padding(
                    inspectorPanel.Dock == DockStyle.Right ? 0 : 3,
                    inspectorPanel.Dock == DockStyle.Bottom ? 0 : 3,
                    inspectorPanel.Dock == DockStyle.Left ? 0 : 3,
                    inspectorPanel.Dock == DockStyle.Top ? 0 : 3);
            }
            else
            {
                inspectorPanel.Padding = new Padding(3);
            }

            // The panel minimum is the requested inspector minimum plus the tab control frame (8
            // wide, 36 high) plus the padding. For example, 200x100 with Bottom padding (3, 0, 3,
            // 3) gives 214x139.
            inspectorPanel.MinimumSize = new Size(
                InspectorPanelMinimumSize.Width + BrowseNodesForm.TabControlFrameWidth + inspectorPanel.Padding.Left + inspectorPanel.Padding.Right,
                InspectorPanelMinimumSize.Height + BrowseNodesForm.TabControlFrameHeight + inspectorPanel.Padding.Top + inspectorPanel.Padding.Bottom);
            // Along the docked axis, the splitter's MinSize becomes the panel minimum and the
            // panel extent is the requested size plus frame plus padding. SplitPosition is set to
            // the same value so the splitter and panel agree. Other Dock values leave the sizes as
            // they are.
            switch (inspectorPanel.Dock)
            {
                case DockStyle.Top:
                case DockStyle.Bottom:
                    inspectorSplitter.MinSize = inspectorPanel.MinimumSize.Height;

                    inspectorPanel.Height = this.InspectorPanelSize.Height + BrowseNodesForm.TabControlFrameHeight + inspectorPanel.Padding.Top + inspectorPanel.Padding.Bottom;
                    inspectorSplitter.SplitPosition = inspectorPanel.Height;
                    break;
                case DockStyle.Left:
                case DockStyle.Right:
                    inspectorSplitter.MinSize = inspectorPanel.MinimumSize.Width;

                    inspectorPanel.Width = this.InspectorPanelSize.Width + BrowseNodesForm.TabControlFrameWidth +
                        inspectorPanel.Padding.Left + inspectorPanel.Padding.Right;
                    inspectorSplitter.SplitPosition = inspectorPanel.Width;
                    break;
            }
            inspectorSplitter.Visible = haveFacets;
            inspectorPanel.Visible = ShowInspectorPanel;
            // The browse control's padding omits the side next to the inspector; for example, Dock
            // Bottom gives a zero bottom edge.
            if (ShowInspectorPanel)
            {
                switch (inspectorPanel.Dock)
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
                }
            }
            else
            {
                browseNodesControl1.InteriorPadding = new Padding(3);
            }

            // The minimum size is computed last, once the panel and splitter sizes are final.
            // _isLoaded is set afterwards, so later outside changes to MinimumSize trigger a
            // recomputation.
            SetMinimumSize(haveFacets, ShowInspectorPanel);
            _isLoaded = true;
        }

        /// <summary>
        /// Checks run only when closing with OK. A busy control asks for confirmation first, and No
        /// (the default button) cancels the close and skips the rest. Then, in multi select with
        /// the warning enabled, an empty selection asks again, and No cancels.
        /// </summary>
        private void BrowseNodesForm_FormClosing(
            [NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                if (browseNodesControl1.Status != BrowseNodesControlStatus.Idle)
                    if (MessageBox.Show(
                        BrowsingResource.BrowseNodesForm_BrowseNodesForm_FormClosing_An_operation_is_still_in_progress_Text,
                        BrowsingResource.BrowseNodesForm_BrowseNodesForm_FormClosing_Operation_In_Progress,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2,
                        (RightToLeft == RightToLeft.Yes) ? (MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign) : 0) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                if (ShowWarningIfNoNodeIsSelectedInMultiSelect && browseNodesControl1.MultiSelect)
                {
                    // Enumerates the selected paths; a count of zero or less means nothing is
                    // selected.
                    int count = browseNodesControl1.SelectedNodePaths.Count();
                    if (count <= 0)
                    {
                        if (MessageBox.Show(
                            BrowsingResource.BrowseNodesForm_BrowseNodesForm_FormClosing_No_node_is_selected_Text, Text,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2,
                            (RightToLeft == RightToLeft.Yes) ? (MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign) : 0) ==  DialogResult.No)
                            e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Invokes the combined delegate stored under OkingKey with the form as sender; this does
        /// nothing when there are no subscribers.
        /// </summary>
        private void OnOking(
            [NotNull] BrowseValidationEventArgs e)
        {
            EventHandler<BrowseValidationEventArgs> oking = (EventHandler<BrowseValidationEventArgs>)Events[OkingKey];
            if (oking != null)
                oking(this, e);
        }

        /// <summary>
        /// Border sizes come from the difference between the outer size and the client size.
        /// windowBorderHeight excludes the horizontal frame amount, which is added back in each
        /// height sum. For example, 816/800 wide and 639/600 high give 16 and 23, so heights add
        /// 39, the full vertical frame.
        /// </summary>
        private void SetMinimumSize(
            bool inspectorSplitterVisible, bool inspectorPanelVisible)
        {
            int windowBorderWidth = this.Width - this.ClientSize.Width;
            int windowBorderHeight = this.Height - this.ClientSize.Height - windowBorderWidth;

            // The form grows when the inner control's minimum exceeds its current size; it is
            // never shrunk here.
            int dw = this.browseNodesControl1.MinimumSize.Width - this.browseNodesControl1.Width;
            if (dw > 0)
            {
                this.Width += dw;
            }
            int dh = this.browseNodesControl1.MinimumSize.Height - this.browseNodesControl1.Height;
            if (dh > 0)
            {
                this.Height += dh;
            }
            if ((inspectorPanelVisible) || (inspectorSplitterVisible))
            {
                // For Top and Bottom, MinExtra keeps the splitter from squeezing the browse
                // control below its minimum height. For example, a control minimum of 300x250, a
                // splitter height of 3 and MinSize 139, with borders 16 and 23, give a minimum of
                // 316x431.
                switch (inspectorPanel.Dock)
                {
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        // inspectorSplitter.MinSize is only rounding number for inspectorSplitter.MinExtra
                        inspectorSplitter.MinExtra = browseNodesControl1.MinimumSize.Height;

                        SetNewMinimumSize(
                            browseNodesControl1.MinimumSize.Width + windowBorderWidth,
                            inspectorSplitter.MinExtra + 
                            (inspectorSplitterVisible ? inspectorSplitter.Height + inspectorSplitter.MinSize : inspectorPanel.MinimumSize.Height) + 
                            windowBorderWidth + windowBorderHeight);
                        break;
                    case DockStyle.Left:
                    case DockStyle.Right:
                        // inspectorSplitter.MinSize is only rounding number for inspectorSplitter.MinExtra
                        inspectorSplitter.MinExtra = browseNodesControl1.MinimumSize.Width;
                        
                        // Same as the vertical case on the horizontal axis: MinExtra keeps the
                        // browse control's minimum width, and the height comes from the control
                        // minimum plus the frame.
                        SetNewMinimumSize(
                            inspectorSplitter.MinExtra +
                            (inspectorSplitterVisible ? inspectorSplitter.Width + inspectorSplitter.MinSize : inspectorPanel.MinimumSize.Width) + windowBorderWidth,
                            browseNodesControl1.MinimumSize.Height + windowBorderWidth + windowBorderHeight);
                        break;
                }
            }
            else
                SetNewMinimumSize(
                    browseNodesControl1.MinimumSize.Width + windowBorderWidth,
                    browseNodesControl1.MinimumSize.Height + windowBorderWidth + windowBorderHeight);
        }

        /// <summary>
        /// Takes the larger of the computed and user minimum in each dimension; for example, a
        /// computed 316x431 with a user 400x300 gives 400x431. It assigns only when the value
        /// differs and raises the flag so the form's handler ignores the change.
        /// </summary>
        private void SetNewMinimumSize(int width, int height)
        {
            _minimumSizeChanging = true;
            if (!_userMinimumSize.IsEmpty)
            {
                if (_userMinimumSize.Width > width)
                    width = _userMinimumSize.Width;
                if (_userMinimumSize.Height > height)
                    height = _userMinimumSize.Height;
            }
            if (this.MinimumSize.Height != height || this.MinimumSize.Width != width)
            {
                this.MinimumSize = new Size(width, height);
            }
            _minimumSizeChanging = false;
        }

        /// <summary>
        /// The inner control's minimum changed, so the form minimum is recomputed with the same
        /// visibility flags that Load uses.
        /// </summary>
        private void browseNodesControl1_MinimumSizeChanged(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            SetMinimumSize(ShowInspectorSplitter && ShowInspectorPanel, ShowInspectorPanel);
        }

        // ReSharper disable once UnusedParameter.Local
        private void BrowseNodesForm_MinimumSizeChanged(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // Changes made by SetNewMinimumSize are ignored. Any other value is recorded as the
            // user minimum and, after load, reapplied through SetMinimumSize, which may raise it
            // to the computed minimum.
            if (_minimumSizeChanging)
                return;
            _userMinimumSize = MinimumSize;
            if (_isLoaded)
                SetMinimumSize(ShowInspectorSplitter && ShowInspectorPanel, ShowInspectorPanel);
        }

        // ReSharper disable once UnusedParameter.Local
        private void BrowseNodesForm_SizeChanged(
            [NotNull] object sender, [NotNull] EventArgs e)
        {
            // Acts only when the splitter is visible, the control is active and the handler is not
            // already running.
            if (_sizeChanging)
                return;
            if (!inspectorSplitter.Visible)
                return;
            if (!IsActive)
                return;
            _sizeChanging = true;
            // The axis is taken from the splitter's Dock, not the panel's.
            switch (inspectorSplitter.Dock)
            {
                case DockStyle.Top:
                case DockStyle.Bottom:
                    if (_oldBrowseNodesFormSize.Height != Height)
                    {
                        _oldBrowseNodesFormSize = this.Size;
                        // Sums the heights of visible Top or Bottom docked children, which include
                        // the splitter and the inspector panel.
                        int sum = 0;
                        foreach (Control titleControl in Controls)
                            if (titleControl.Visible)
                                switch (titleControl.Dock)
                                {
                                    case DockStyle.Top:
                                    case DockStyle.Bottom:
                                        sum += titleControl.Height;
                                        break;
                                }
                        int bh = ClientSize.IsEmpty ? Height : ClientSize.Height;
                        // A negative h is how far the browse control would fall below its minimum
                        // height, so the inspector shrinks by that amount but not below its own
                        // minimum. For example, a client height of 500, a docked sum of 203 and a
                        // minimum of 350 give -53, so a panel of 200 becomes 147.
                        int h = bh - sum - browseNodesControl1.MinimumSize.Height;
                        if (h < 0)
                        {
                            int inspectorNewHeight =
                                inspectorPanel.Height + h;
                            if (inspectorNewHeight < inspectorPanel.MinimumSize.Height)
                                inspectorNewHeight = inspectorPanel.MinimumSize.Height;
                            inspectorPanel.Height = inspectorNewHeight;
                            if (inspectorSplitter.Visible)
                                inspectorSplitter.SplitPosition = inspectorNewHeight;
                        }
                    }
                    break;
                case DockStyle.Left:
                case DockStyle.Right:
                    if (_oldBrowseNodesFormSize.Width != Width)
                    {
                        _oldBrowseNodesFormSize = this.Size;
                        int sum = 0;
                        foreach (Control titleControl in Controls)
                            if (titleControl.Visible)
                                switch (titleControl.Dock)
                                {
                                    case DockStyle.Left:
                                    case DockStyle.Right:
                                        sum += titleControl.Width;
                                        break;
                                }
                        // Horizontal counterpart: the widths of visible Left or Right docked
                        // children are subtracted, with the outer width used when ClientSize is
                        // empty.
                        int bw = ClientSize.IsEmpty ? Width : ClientSize.Width;
                        int w = bw - sum - browseNodesControl1.MinimumSize.Width;
                        if (w < 0)
                        {
                            int inspectorNewWidth =
                                inspectorPanel.Width + w;
                            if (inspectorNewWidth < inspectorPanel.MinimumSize.Width)
                                inspectorNewWidth = inspectorPanel.MinimumSize.Width;
                            inspectorPanel.Width = inspectorNewWidth;
                            // SplitPosition is assigned only when it differs from the new width.
                            if ((inspectorSplitter.Visible) && (inspectorSplitter.SplitPosition != inspectorNewWidth))
                                inspectorSplitter.SplitPosition = inspectorNewWidth;
                        }
                    }
                    break;
            }
            _sizeChanging = false;
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // The container holds inspectorImageList, which was created with it; the child
            // controls are disposed by the base Form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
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
            this.inspectorTabControl = new BriviNex.BaseLib.Forms.Browsing.TabControlNoFlicker();
            this.browseNodesControl1 = new BriviNex.BaseLib.Forms.Browsing.BrowseNodesControl();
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
            this.browseNodesControl1.ResetFormAfterShow = ((BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions)((((((((((BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ClearCache | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ExpandFirstLevel) 
            | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.SetCurrentPath) 
            | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.AddManuallyAdded) 
            | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.SetSelectedNodes) 
            | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ClearErrorMessages) 
            | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath) 
            | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.SelectControlByFocusedNode) 
            | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.SetPredefinedFilters) 
            | BriviNex.BaseLib.Forms.Browsing.BrowseNodesResetFormOptions.ResetAfterInactive)));
            this.browseNodesControl1.SetFormIconByBrowsePresentation = true;
            this.browseNodesControl1.SetFormTitleByBrowsePresentation = true;
            this.browseNodesControl1.ShowButtons = true;
            this.browseNodesControl1.InformationNodePathChanged += new System.EventHandler<BriviNex.BaseLib.Forms.Browsing.BrowseNodePathEventArgs>(this.BrowseNodesControl1_InformationNodePathChanged);
            this.browseNodesControl1.MinimumSizeChanged += new System.EventHandler<System.EventArgs>(this.browseNodesControl1_MinimumSizeChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.browseNodesControl1);
            this.Controls.Add(this.inspectorSplitter);
            this.Controls.Add(this.inspectorPanel);
            this.Name = "BrowseNodesForm";
            this.MinimumSizeChanged += new System.EventHandler(this.BrowseNodesForm_MinimumSizeChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BrowseNodesForm_FormClosing);
            this.Load += new System.EventHandler(this.BrowseNodesForm_Load);
            this.SizeChanged += new System.EventHandler(this.BrowseNodesForm_SizeChanged);
            this.inspectorPanel.ResumeLayout(false);
            this.inspectorNoTabPanel.ResumeLayout(false);
            this.inspectorNoInformationBorderPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Designer container; disposed in Dispose.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosted control that most properties and the Oking relay forward to; it also raises the
        /// events that drive the inspector and the minimum size.
        /// </summary>
        [NotNull]
        private BriviNex.BaseLib.Forms.Browsing.BrowseNodesControl browseNodesControl1;
        /// <summary>
        /// Sits between the browse control and the inspector panel. Its Dock decides which axis
        /// SizeChanged adjusts.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Splitter inspectorSplitter;
        /// <summary>
        /// Holds one page per control facet of the inspected node, each tagged with that facet's
        /// Guid.
        /// </summary>
        [NotNull]
        private BriviNex.BaseLib.Forms.Browsing.TabControlNoFlicker inspectorTabControl;
        /// <summary>
        /// Tab images, kept at the same indices as the pages that use them.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.ImageList inspectorImageList;
        /// <summary>
        /// Contains the tab control and the no-tab panel. Its Dock selects the padding, sizing axis
        /// and minimum size rules used in Load and SetMinimumSize.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Panel inspectorPanel;
        /// <summary>
        /// Sits inside inspectorNoTabPanel and holds inspectorNoInformationPanel.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Panel inspectorNoInformationBorderPanel;
        /// <summary>
        /// Innermost panel of the view shown when the node has no inspector facets.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Panel inspectorNoInformationPanel;
        /// <summary>
        /// Shown instead of the tab control when there is no node or no facet control to display.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Panel inspectorNoTabPanel;
    }
}
