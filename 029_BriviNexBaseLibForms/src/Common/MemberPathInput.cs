/*
 * Lets a user pick a path of reflection members, such as a member and then a member of what it
 * returns, from a tree view. A tool strip above the tree switches sorting, filters member types
 * and jumps to a default member. The nested model classes hold the member hierarchy: a root built
 * from the Members list, and member nodes that ask the member-info provider for their own members
 * only when first filled. FillMemberTreeView copies that model into tree nodes, gives collapsed
 * nodes a placeholder child that BeforeExpand later replaces, and then restores the remembered
 * selection. Between BeginInit and EndInit the setters only store values; EndInit then runs
 * Initialize, which applies them all at once and reports selection changes through
 * SelectedMemberChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

// ReSharper disable UseNameofExpression
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing.Parts;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A tree view control combined with a tool strip that allows full selection of member path.
    /// </summary>
    [Designable]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
// ReSharper disable RedundantNameQualifier
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
// ReSharper restore RedundantNameQualifier
    public partial class MemberPathInput : UserControl, ISupportInitialize
    {
        /// <summary>
        /// Default value of the <see cref="AllowedFinalMemberTypes"/> property.
        /// </summary>
        public const MemberTypes DefaultAllowedMemberTypes =
            MemberTypes.Constructor | MemberTypes.Event | MemberTypes.Field | MemberTypes.Method |
            MemberTypes.Property | MemberTypes.TypeInfo | MemberTypes.Custom | MemberTypes.NestedType;

        /// <summary>
        /// Default value of the <see cref="AutoExpandCategory"/> property.
        /// </summary>
        public const bool DefaultAutoExpandCategory = true;

        /// <summary>
        /// Default value of the <see cref="Categorized"/> property.
        /// </summary>
        public const bool DefaultCategorized = true;

        /// <summary>
        /// Default value of the <see cref="CommandButtonsVisible"/> property.
        /// </summary>
        public const bool DefaultCommandButtonsVisible = false;

        /// <summary>
        /// Default value of the <see cref="DisableUnusedFilterButtons"/> property.
        /// </summary>
        public const bool DefaultDisableUnusedFilterButtons = true;

        /// <summary>
        /// Default value of the <see cref="IntermediateReturnedTypes"/> property.
        /// </summary>
        public const MemberInputMemberReturnedTypes DefaultExpandablePropertyTypes =
            MemberInputMemberReturnedTypes.Class | MemberInputMemberReturnedTypes.Other;

        /// <summary>
        /// Default value of the <see cref="InvisibleUnusedFilterButtons"/> property.
        /// </summary>
        public const bool DefaultInvisibleUnusedFilterButtons = false;

        /// <summary>
        /// Default value of the <see cref="MemberTypeFilter"/> property.
        /// </summary>
        public const MemberTypes DefaultFinalMemberTypeFilter =
            MemberTypes.Constructor | MemberTypes.Event | MemberTypes.Field | MemberTypes.Method |
            MemberTypes.Property | MemberTypes.TypeInfo | MemberTypes.Custom | MemberTypes.NestedType;

        /// <summary>
        /// Default value of the <see cref="GroupedMethodsWithOneParameter"/> property.
        /// </summary>
        public const bool DefaultGroupedMethodsWithOneParameter = false;

        /// <summary>
        /// Default value of the <see cref="ShowOverloadsCount"/> property.
        /// </summary>
        public const bool DefaultShowOverloadsCount = true;

        // ReSharper disable InconsistentNaming

        [NotNull]
        private static readonly object SmallImageListLock = new object();

        [LocalizationRequired(false)]
        private const string NoneMemberType = "None";

        [LocalizationRequired(false)]
        private const string OtherMemberType = "Others";

        /// <summary>
        /// Used as the image key of category nodes, so it must match a key in the tree view's image
        /// list just as the keys from GetImageKey do.
        /// </summary>
        [LocalizationRequired(false)]
        private const string CategoryMemberType = "Category";

        /// <summary>
        /// Complement of the four kinds that have their own button, so it holds Constructor,
        /// TypeInfo, Custom, NestedType and any other bit. The "others" button adds or removes this
        /// whole mask, and it shows as checked when any one of those bits is set; for example,
        /// Property|Constructor checks it.
        /// </summary>
        private const MemberTypes OthersMemberTypes = ~(MemberTypes.Event | MemberTypes.Field | MemberTypes.Method |
                                                        MemberTypes.Property);

        /// <summary>
        /// Union of the eight member kinds, the same value as DefaultAllowedMemberTypes; it is the
        /// starting value of both the used and the allowed type masks.
        /// </summary>
        private const MemberTypes AllMemberTypes = MemberTypes.Constructor | MemberTypes.Field | MemberTypes.Method |
                                                   MemberTypes.Property | MemberTypes.TypeInfo |
                                                   MemberTypes.NestedType | MemberTypes.Event | MemberTypes.Custom;

        // ReSharper restore InconsistentNaming

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
// ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull]
        private IEnumerable<MemberInfo> _members = Enumerable.Empty<MemberInfo>();

        /// <summary>
        /// Static, so all instances share one image list; it is created lazily under
        /// SmallImageListLock by the SmallImageList getter.
        /// </summary>
        [CanBeNull]
        private static ImageList _smallImageList;

        /// <summary>
        /// True between BeginInit and EndInit; while set, the property setters only store their
        /// values, and InitializingChanged applies them when it is cleared.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _initializing;

        /// <summary>
        /// Cached model root; the Members setter sets it to null so that the next RootTreeNode read
        /// rebuilds it from the new member list.
        /// </summary>
        [CanBeNull]
        private MemberRootTreeNode _rootTreeNode;

        /// <summary>
        /// Copied from _allowedFinalMemberTypes by Initialize. It decides which filter buttons are
        /// enabled or visible and which members count as allowed while the tree is filled.
        /// </summary>
        private MemberTypes _usedMemberTypes = AllMemberTypes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _allowedFinalMemberTypes = AllMemberTypes;

        /// <summary>
        /// While set, the member-type button handler ignores clicks;
        /// UpdateMemberTypeFilterButtonsChecked sets it around its Checked updates so that syncing
        /// buttons cannot feed back into MemberTypeFilter.
        /// </summary>
        private bool _memberTypeFilterButtonsInitializing;
        /// <summary>
        /// Same guard for the class and struct expand buttons, set by
        /// UpdateExpandablePropertyTypesButtonsChecked.
        /// </summary>
        private bool _expandablePropertyTypesButtonsInitializing;
        /// <summary>
        /// Same guard for the categorized and alphabetical buttons, set by
        /// UpdateCategorizeButtonsChecked.
        /// </summary>
        private bool _categoryButtonsInitializing;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showOverloadsCount = DefaultShowOverloadsCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _invisibleUnusedFilterButtons;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _commandButtonsVisible;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _finalMemberTypeFilter = DefaultFinalMemberTypeFilter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberInputMemberReturnedTypes _intermediateMemberReturnedTypes = DefaultExpandablePropertyTypes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _categorized = DefaultCategorized;

        /// <summary>
        /// Selection to restore after the tree is rebuilt. FillMemberTreeView updates it from a
        /// non-empty current selection and reassigns it to SelectedMemberInfoPath after refilling;
        /// a full Initialize resets it to empty.
        /// </summary>
        [NotNull]
        private MemberInfoPath _originalSelectedMemberInfoPath = MemberInfoPath.Empty;

        /// <summary>
        /// Marks that SelectedMemberInfoPath was assigned during initialization; Initialize then
        /// replays _newSelectedMemberInfoPath once the tree exists.
        /// </summary>
        private bool _initializeSelectedMemberInfoPath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disableUnusedFilterButtons = DefaultDisableUnusedFilterButtons;

        /// <summary>
        /// Path assigned during initialization and held until Initialize applies it.
        /// </summary>
        [NotNull]
        private MemberInfoPath _newSelectedMemberInfoPath = MemberInfoPath.Empty;

        /// <summary>
        /// Member path string assigned during initialization and held until Initialize applies it.
        /// </summary>
        [LocalizationRequired(false)]
        [CanBeNull]
        private string _newSelectedMemberPath;

        /// <summary>
        /// Path last reported through SelectedMemberChanged. MemberTreeViewAfterSelect compares
        /// against it so that the event fires only when the selected path really changes.
        /// </summary>
        [NotNull]
        private MemberInfoPath _lastSelectedMemberInfoPath = MemberInfoPath.Empty;
        /// <summary>
        /// Marks that SelectedMemberPath was assigned during initialization; it is applied after
        /// the selected path, so it wins when both are set.
        /// </summary>
        private bool _initializeSelectedMemberPath;
        /// <summary>
        /// Set after the SelectedMemberPath setter clears the selection. BeforeSelect then cancels
        /// the next selection attempt made while nothing is selected, and resets the flag;
        /// SelectNode also resets it.
        /// </summary>
        private bool _stopSelectWhileKeyOrMouseSelect;

        /// <summary>
        /// While true, after-select handling is skipped, so refills and re-initialization do not
        /// raise selection events for intermediate states.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _viewInitializing;

        /// <summary>
        /// Model node reported as selected while the tree view itself has no selected node. The
        /// SelectedMemberInfoPath setter stores it, and BeforeSelect and after-select handling
        /// clear it.
        /// </summary>
        [CanBeNull]
        private MemberInfoTreeNode _forcedMemberInfoTreeNode;

        /// <summary>
        /// Only the text of this object is used: placeholder children are added with it, and
        /// ContainsDummyNode compares a child's text against it.
        /// </summary>
        [NotNull]
        private readonly object _dummyNode = new object();

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [LocalizationRequired(false)]
        private string _defaultMemberPath;

        /// <summary>
        /// Size right after InitializeComponent, used by ResetSize and ShouldSerializeSize as the
        /// designed default instead of a fixed constant.
        /// </summary>
        private readonly Size _initialSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberPathInput"/> class.
        /// </summary>
        public MemberPathInput()
        {
            // Must run first, because it creates memberTreeView and the tool strip buttons that
            // the following lines use.
            InitializeComponent();
            _initialSize = Size;
            // The shared image list supplies the member-kind images whose keys come from
            // GetImageKey and CategoryMemberType.
            memberTreeView.ImageList = SmallImageList;
            AutoExpandCategory = DefaultAutoExpandCategory;
            // These auto-properties have no setter logic; the assignment only makes the start
            // values match their DefaultValue attributes.
            GroupedMethodsWithOneParameter = DefaultGroupedMethodsWithOneParameter;

            // Assigning a sorter makes the tree view order sibling nodes with
            // MemberInputTreeNodeComparer, a natural text order in which "Item2" comes before
            // "Item10".
            memberTreeView.TreeViewNodeSorter = new MemberInputTreeNodeComparer();
        }

        /// <summary>
        /// Gets or sets all members of basic level.
        /// </summary>
        /// <value>
        /// Nodes of the tree view.
        /// </value>
        [Category("Configuration")]
        [Description("Contains all members on basic level.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IEnumerable<MemberInfo> Members
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IEnumerable<MemberInfo>>();
                return _members;
            }

            set
            {
                // Null is rejected; an empty sequence is accepted and gives a tree with only the
                // "no items" message.
                ContractUtils.RequiresNotNull(value, nameof(value));
                _members = value;
                // Drops the cached model so that RootTreeNode rebuilds it from the new members.
                _rootTreeNode = null;
                // Runs a full reset even during initialization: the remembered selection is
                // cleared, Escape state is reset and the tree is refilled.
                Initialize(false);
            }
        }

        /// <summary>
        /// Gets or sets provider of members.
        /// </summary>
        /// <value>
        /// Provider of member info.
        /// </value>
        [Category("Configuration")]
        [Description("Provider of members.")]
        [CanBeNull]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IMemberInfoProvider MemberInfoProvider { get; set; }

        /// <summary>
        /// Gets or sets path of default member.
        /// </summary>
        /// <value>
        /// Path of default member.
        /// </value>
        [CanBeNull]
        [Category("Configuration")]
        [Description("Path of default member.")]
        [DefaultValue(null)]
        public string DefaultMemberPath
        {
            get { return _defaultMemberPath; }

            set
            {
                // During initialization only the value is stored; EndInit rebuilds the view
                // anyway.
                if (_initializing)
                {
                    _defaultMemberPath = value;
                }
                else
                {
                    _defaultMemberPath = value;
                    // No equality check here, so assigning the same path still refills the tree.
                    // Initialize(true) keeps the remembered selection and updates bold styling and
                    // the default-member button.
                    Initialize(true);
                }
            }
        }
        /// <summary>
        /// Gets or sets which member types are allowed.
        /// </summary>
        /// <value>
        /// Allowed member types.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates which member types are allowed.")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultAllowedMemberTypes)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MemberTypes AllowedFinalMemberTypes
        {
            get { return _allowedFinalMemberTypes; }

            set
            {
                if (_initializing)
                {
                    _allowedFinalMemberTypes = value;
                }
                else
                {
                    // Refills only on a real change; Initialize(true) copies the new mask into
                    // _usedMemberTypes and recomputes button states before refilling.
                    if (_allowedFinalMemberTypes != value)
                    {
                        _allowedFinalMemberTypes = value;
                        Initialize(true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether count of overloads is displayed.
        /// </summary>
        /// <value>
        /// <b>true</b> if count of overloads is displayed; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether count of overloads is displayed.")]
        [DefaultValue(DefaultShowOverloadsCount)]
        public bool ShowOverloadsCount
        {
            get { return _showOverloadsCount; }

            set
            {
                if (_initializing)
                {
                    _showOverloadsCount = value;
                }
                else
                {
                    if (_showOverloadsCount != value)
                    {
                        _showOverloadsCount = value;
                        // A full refill is needed because MakeText appends the overload count and
                        // ModifyStyle picks bold nodes depending on this flag.
                        Initialize(true);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets filter of member types.
        /// </summary>
        /// <value>
        /// Final member type filter.
        /// </value>
        [Category("Configuration")]
        [Description("Member type filter.")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultFinalMemberTypeFilter)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MemberTypes MemberTypeFilter
        {
            get { return _finalMemberTypeFilter; }

            set
            {
                if (_initializing)
                {
                    _finalMemberTypeFilter = value;
                }
                else
                {
                    if (_finalMemberTypeFilter != value)
                    {
                        _finalMemberTypeFilter = value;
                        // Buttons are synced first, under their guard flag, so that the refill
                        // below sees consistent toolbar state.
                        UpdateMemberTypeFilterButtonsChecked();
                        // Rebuilds the tree so the new filter decides which members are allowed.
                        MemberTypeFilterChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets which member types are expandable.
        /// </summary>
        /// <value>
        /// Expandable member types.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates which member types are expandable.")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [DefaultValue(DefaultExpandablePropertyTypes)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MemberInputMemberReturnedTypes IntermediateReturnedTypes
        {
            get { return _intermediateMemberReturnedTypes; }

            set
            {
                if (_initializing)
                {
                    _intermediateMemberReturnedTypes = value;
                }
                else
                {
                    if (_intermediateMemberReturnedTypes != value)
                    {
                        _intermediateMemberReturnedTypes = value;
                        // Syncs the class and struct buttons with the new flags, under their
                        // guard, before the refill.
                        UpdateExpandablePropertyTypesButtonsChecked();
                        // Rebuilds the tree with the new flags in place.
                        ExpandablePropertyTypesChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether members are grouped by category.
        /// </summary>
        /// <value>
        /// <b>true</b> if members are grouped by category; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether members are grouped by category.")]
        [DefaultValue(DefaultCategorized)]
        public bool Categorized
        {
            get { return _categorized; }
            set
            {
                if (_initializing)
                {
                    _categorized = value;
                }
                else
                {
                    if (_categorized != value)
                    {
                        _categorized = value;
                        // Keeps exactly one of the categorized and alphabetical buttons checked.
                        UpdateCategorizeButtonsChecked();
                        // Refills the tree, switching between model order and name order at the
                        // root level.
                        CategorizedChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether categories are auto expanded.
        /// </summary>
        /// <value>
        /// <b>true</b> if categories are auto expanded; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether categories are auto expanded.")]
        [DefaultValue(DefaultAutoExpandCategory)]
        public bool AutoExpandCategory { get; set; }

        /// <summary>
        /// Gets or sets whether overloads methods with one parameter are grouped.
        /// </summary>
        /// <value>
        /// <b>true</b> if overloads methods with one parameter are grouped; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether overloads methods with one parameter are grouped.")]
        [DefaultValue(DefaultGroupedMethodsWithOneParameter)]
        public bool GroupedMethodsWithOneParameter { get; set; }

        /// <summary>
        /// Gets or sets whether control is initializing.
        /// </summary>
        /// <value>
        /// <b>true</b> if control is initializing; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether control is initializing.")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Initializing
        {
            get { return _initializing; }
            private set
            {
                // Only real transitions call InitializingChanged, so a repeated BeginInit or
                // EndInit does nothing.
                if (_initializing != value)
                {
                    _initializing = value;
                    InitializingChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether unused member type filter buttons are invisible.
        /// </summary>
        /// <value>
        /// <b>true</b> if unused filter buttons are invisible; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are not visible.")]
        [DefaultValue(DefaultInvisibleUnusedFilterButtons)]
        public bool InvisibleUnusedFilterButtons
        {
            get
            {
                return _invisibleUnusedFilterButtons;
            }

            set
            {
                // Applies at once, even during initialization. Only the true case touches Visible,
                // so setting it back to false leaves the buttons as they are.
                _invisibleUnusedFilterButtons = value;
                UpdateMemberTypeFilterButtonVisibility();
            }
        }

        /// <summary>
        /// Gets or sets whether unused member type filter buttons are disabled.
        /// </summary>
        /// <value>
        /// <b>true</b> if unused filter buttons are disabled; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are disabled.")]
        [DefaultValue(DefaultDisableUnusedFilterButtons)]
        public bool DisableUnusedFilterButtons
        {
            get
            {
                return _disableUnusedFilterButtons;
            }

            set
            {
                // When true, UpdateMemberTypeFilterButtonVisibility also narrows MemberTypeFilter
                // to the used types, which can refill the tree.
                _disableUnusedFilterButtons = value;
                UpdateMemberTypeFilterButtonVisibility();
            }
        }

        /// <summary>
        /// Gets or sets whether accept and cancel buttons are visible.
        /// </summary>
        /// <value>
        /// <b>true</b> if accept and cancel buttons are visible; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether accept and cancel buttons are visible.")]
        [DefaultValue(DefaultCommandButtonsVisible)]
        public bool CommandButtonsVisible
        {
            get
            {
                return _commandButtonsVisible;
            }

            set
            {
                _commandButtonsVisible = value;
                UpdateCommandsButtonVisibility();
            }
        }

        /// <summary>
        /// Gets or sets currently selected member path in the tree view.
        /// </summary>
        /// <value>
        /// Member path.
        /// </value>
        [Category("Configuration")]
        [Description("The currently selected member path.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MemberInfoPath SelectedMemberInfoPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<MemberInfoPath>();
                // Empty path when no acceptable node is selected and no forced node is pending.
                var memberInputTreeNode = SelectedMemberInfoTreeNode;
                return memberInputTreeNode != null ? memberInputTreeNode.MemberInfoPath : MemberInfoPath.Empty;
            }

            set
            {
                // Null is rejected; use MemberInfoPath.Empty to clear the selection.
                ContractUtils.RequiresNotNull(value, nameof(value));

                // During initialization the path is kept and replayed by Initialize once the tree
                // has been filled.
                if (_initializing)
                {
                    _newSelectedMemberInfoPath = value;
                    _initializeSelectedMemberInfoPath = true;
                }
                else
                {
                    // A direct assignment cancels any selection still pending from initialization.
                    _initializeSelectedMemberInfoPath = false;
                    // An empty path clears the tree view's selection instead of searching.
                    if (value.IsEmpty)
                    {
                        SelectNode(null);
                        return;
                    }

                    // The model node matching the path is requested from the root; when none is
                    // returned, the selection is left unchanged.
                    var memberInfoTreeNode = RootTreeNode.ProvideMemberInfoTreeNode(value);
                    if (memberInfoTreeNode != null)
                    {
                        // Remembered so that the next refill restores this selection.
                        _originalSelectedMemberInfoPath = memberInfoTreeNode.MemberInfoPath;

                        // k counts how many leading elements of the found node's path are the same
                        // objects as the requested ones. For a request [A,B] answered by a node
                        // with path [A,B], k ends at 2; if the second element differs, k stops at
                        // 1.
                        int k;
                        for (k = 0; k < value.Count; k++)
                        {
                            if (!ReferenceEquals(memberInfoTreeNode.MemberInfoPath[k], value[k]))
                                break;
                        }

                        // If the path cannot be located among the visible tree nodes, the first
                        // root node, if any, is used so that the tree still gets a selection.
                        var treeNode = FindTreeNode(memberInfoTreeNode.MemberInfoPath) ??
                                       (memberTreeView.Nodes.Count > 0 ? memberTreeView.Nodes[0] : null);
                        // The tree node is selected directly when the whole path matched, when no
                        // tree node was found, or when that node has no children to descend into.
                        if (k >= value.Count || treeNode == null || treeNode.Nodes.Count == 0)
                        {
                            SelectNode(treeNode);
                        }
                        else
                        {
                            // Otherwise the model node is stored before selecting; if the tree
                            // raises a selection change, BeforeSelect clears it again, and it is
                            // only reported while the tree has no selection.
                            _forcedMemberInfoTreeNode = memberInfoTreeNode;
                            SelectNode(treeNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets currently selected member path in the tree view.
        /// </summary>
        /// <value>
        /// Member path; or <b>null</b> if nothing is selected.
        /// </value>
        [Category("Configuration")]
        [Description("The path of currently selected member.")]
        [DefaultValue(null)]
        [CanBeNull]
        [LocalizationRequired(false)]
        public string SelectedMemberPath
        {
            get
            {
                var memberInfoTreeNode = SelectedMemberInfoTreeNode;
                // Null rather than an empty string when no acceptable member is selected.
                return memberInfoTreeNode != null ? memberInfoTreeNode.MemberPath : null;
            }

            set
            {
                // During initialization the string is kept and applied by Initialize after the
                // path-based selection.
                if (_initializing)
                {
                    _newSelectedMemberPath = value;
                    _initializeSelectedMemberPath = true;
                }
                else
                {
                    _initializeSelectedMemberPath = false;
                    // A null value skips the searches and just clears the selection.
                    if (value != null)
                    {
                        // Try to find TreeNode and SelectNode it

                        var treeNode = FindTreeNode(value);
                        if (treeNode != null)
                        {
                            // A matching visible node is selected directly and nothing else
                            // changes.
                            SelectNode(treeNode);
                            return;
                        }

                        // When no visible node matches, the model lookup still records the path so
                        // that the next refill selects it.
                        var memberInputTreeNode = RootTreeNode.FindMemberInfoTreeNode(value);
                        if (memberInputTreeNode != null)
                        {
                            _originalSelectedMemberInfoPath = memberInputTreeNode.MemberInfoPath;
                        }
                    }

                    // The selection is cleared and only then the stop flag is set; SelectNode
                    // resets that flag, so the reverse order would lose it.
                    SelectNode(null);
                    _stopSelectWhileKeyOrMouseSelect = true;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether Escape key was pressed.
        /// </summary>
        /// <value>
        /// <b>true</b> if escape key was pressed; otherwise, <b>false</b>.
        /// </value>
        [Category("Configuration")]
        [Description("Indicates whether escape was pressed.")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EscapePressed { get; private set; }
        #region Events

        /// <summary>
        /// Occurs whenever the accept or cancel commands are invoked.
        /// </summary>
        [field: NonSerialized]
        [Category("Action")]
        [Description("Occurs whenever the accept or cancel commands are invoked.")]
        public event EventHandler CommandInvoked;

        /// <summary>
        /// Occurs whenever the SelectedMemberPath property for this MemberPathInput changes.
        /// </summary>
        [field: NonSerialized]
        [Category("Action")]
        [Description("Occurs whenever the SelectedMemberPath property for this MemberPathInput changes.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_SelectedMemberPath")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_MemberPathInput")]
        public event EventHandler SelectedMemberChanged;

        #endregion

        /// <summary>
        /// Signals to the control that the initialization has begun.
        /// </summary>
        /// <seealso cref="EndInit"/>
        public void BeginInit()
        {
            // Routes through the Initializing setter, which clears any pending selection flags
            // from an earlier round.
            Initializing = true;
        }

        /// <summary>
        /// Signals to the control that initialization is complete.
        /// </summary>
        /// <seealso cref="BeginInit"/>
        public void EndInit()
        {
            // Leaving initialization calls Initialize(false), which applies all stored values and
            // any pending selection.
            Initializing = false;
        }

        /// <summary>
        /// Processes dialog keys and, if Escape is pressed, sets a flag indicating that fact.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Only records the key; it is still passed on, so normal dialog handling of Escape
            // still happens. A full Initialize resets the flag.
            if (keyData == Keys.Escape)
            {
                EscapePressed = true;
            }

            return base.ProcessDialogKey(keyData);
        }

        #region Size property

        /// <summary>
        /// Resets the <see cref="Control.Size" /> property to its default value.
        /// </summary>
        /// <seealso cref="ShouldSerializeSize"/>
        protected void ResetSize()
        {
            // Restores the size captured in the constructor, which is the size the designer
            // produced.
            Size = _initialSize;
        }

        /// <summary>
        /// Determines whether the <see cref="Control.Size" /> propertyt has been changed from
        /// its default value.
        /// </summary>
        /// <returns>
        /// <b>true</b> if the <see cref="Size" /> property of the control should be persisted; otherwise, <b>false</b>.
        /// </returns>
        protected bool ShouldSerializeSize()
        {
            // The designer persists Size only when it differs from the captured initial size.
            return Size != _initialSize;
        }

        #endregion

        [LocalizationRequired(false)]
        [NotNull]
        private static string GetImageKey(MemberTypes memberType)
        {
            ContractUtils.EnsuresNotNullResult<string>();

            // Maps a single member kind to an image key in the tree view's image list; a combined
            // flag value matches no case.
            switch (memberType)
            {
                case MemberTypes.Property:
                    return "property";

                case MemberTypes.Event:
                    return "event";

                case MemberTypes.Method:
                    return "method";

                case MemberTypes.Field:
                    return "field";

                case MemberTypes.Constructor:
                    return "constructor";

                case MemberTypes.NestedType:
                    return "nestedType";

                case MemberTypes.TypeInfo:
                    return "typeInfo";

                case MemberTypes.Custom:
                    return "custom";
            }

            // Any value not listed, such as MemberTypes.All or a combination, ends in an
            // exception.
            throw ExceptionHelper.UnhandledCaseException(memberType);
        }

        /// <summary>
        /// Stores information about expanded nodes into <see cref="Tag"/> object of TreeNode.
        /// </summary>
        /// <param name="nodes">Nodes of tree view that wil be disposed.</param>
        private static void RememberExpandedNodes([NotNull] TreeNodeCollection nodes)
        {
            // Must run before the tree nodes are cleared, because the expansion state lives only
            // in them; the flags are copied to the model nodes held in their Tags.
            ContractUtils.RequiresNotNull(nodes, nameof(nodes));

            foreach (var node in nodes)
            {
                var treeNode = (TreeNode) node;
                var sourceTreeNodeTag = treeNode.Tag as MemberInputTreeNode;

                // Nodes whose Tag is not a model node, such as placeholders and message nodes, are
                // skipped.
                if (sourceTreeNodeTag != null)
                {
                    // Expanded node
                    if (treeNode.IsExpanded)
                    {
                        // The flag makes the next refill fill this node at once instead of adding
                        // a placeholder.
                        sourceTreeNodeTag.WasExpanded = true;
                        // Recurses only into expanded nodes, so collapsed subtrees keep whatever
                        // flags they had from earlier refills.
                        RememberExpandedNodes(treeNode.Nodes);
                    }

                        // Not expanded node
                    else
                    {
                        // Expanded node was collapsed
                        if (sourceTreeNodeTag.WasExpanded)
                            sourceTreeNodeTag.WasExpanded = false;
                    }
                }
            }
        }

        /// <summary>
        /// Ensures that node is visible, only if it is not <b>null</b>.
        /// </summary>
        /// <param name="treeNode">Node that wil be visible.</param>
        private static void VisibleNode([CanBeNull] TreeNode treeNode)
        {
            // Null-safe; EnsureVisible expands collapsed parents and scrolls so the node can be
            // seen.
            if (treeNode != null && !treeNode.IsVisible)
            {
                treeNode.EnsureVisible();
            }
        }

        /// <summary>
        /// A node can be selected only when its Tag is a model node whose CanBeSelected is true;
        /// placeholders, message nodes and other nodes fail this test.
        /// </summary>
        private static bool IsAcceptable([CanBeNull] TreeNode treeNode)
        {
            if (treeNode != null)
            {
                var memberTreeNode = treeNode.Tag as MemberInputTreeNode;
                if (memberTreeNode != null && memberTreeNode.CanBeSelected)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Nodes without a Tag, namely placeholders and the "no items" message, are never
        /// focusable; BeforeSelect cancels them.
        /// </summary>
        private static bool IsFocusable([CanBeNull] TreeNode treeNode)
        {
            return treeNode != null && treeNode.Tag != null;
        }

        #region Class Invariant

        /// <summary>
        /// Static invariant method picked up by Code Contracts tooling through
        /// ContractInvariantMethod.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(SmallImageListLock != null);
        }
        #endregion
        #region Auxiliary properties

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private static ImageList SmallImageList
        {
            // Double-checked locking: the outer test avoids locking after the first load, and the
            // inner test stops a second thread from loading the list again.
            get
            {
                ContractUtils.EnsuresNotNullResult<ImageList>();

                if (_smallImageList == null)
                {
                    lock (SmallImageListLock)
                    {
                        if (_smallImageList == null)
                        {
                            // The list is built from two manifest resources, one image strip and
                            // one mask.
                            _smallImageList = ThreadSafeImageListUtilities.ImageListFromManifestResourceNames(
                                "BriviNex.BaseLibForms.Common.SmallImageList.bmp", "BriviNex.BaseLibForms.Common.SmallImageList_Mask.bmp");
                        }
                    }
                }

                return _smallImageList;
            }
        }

        /// <summary>
        /// Turning it off runs the after-select logic once, so a selection made while the view was
        /// being rebuilt is reported then, and only if it changed.
        /// </summary>
        private bool ViewInitializing
        {
            get { return _viewInitializing; }
            set
            {
                if (_viewInitializing != value)
                {
                    _viewInitializing = value;
                    if (!_viewInitializing)
                    {
                        // Runs only on the change to false, not when it was already false.
                        MemberTreeViewAfterSelect();
                    }
                }
            }
        }

        /// <summary>
        /// With no tree selection, the forced node from the SelectedMemberInfoPath setter stands
        /// in; a selected node that is not acceptable gives null.
        /// </summary>
        [CanBeNull]
        private MemberInfoTreeNode SelectedMemberInfoTreeNode
        {
            get
            {
                var treeNode = memberTreeView.SelectedNode;
                if (treeNode == null)
                {
                    return _forcedMemberInfoTreeNode;
                }

                return IsAcceptable(treeNode) ? treeNode.Tag as MemberInfoTreeNode : null;
            }
        }

        [NotNull]
        private MemberRootTreeNode RootTreeNode
        {
            // Built lazily from the current Members and provider; a provider assigned later has no
            // effect until Members is set again, because only that setter resets the cache.
            get
            {
                ContractUtils.EnsuresNotNullResult<MemberRootTreeNode>();

                if (_rootTreeNode == null)
                {
                    // When no provider has been assigned, a new MemberInfoProvider is created for
                    // this root.
                    _rootTreeNode = new MemberRootTreeNode(_members, MemberInfoProvider ?? new MemberInfoProvider(),
                        GroupedMethodsWithOneParameter);
                }

                return _rootTreeNode;
            }
        }


        #endregion

        #region Class Invariant

        /// <summary>
        /// Instance invariants for Code Contracts: the member list, the designer-created controls
        /// and the non-null selection paths.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_members != null);
            Contract.Invariant(toolStrip1 != null);
            Contract.Invariant(memberTreeView != null);
            Contract.Invariant(categorizedStripButton != null);
            Contract.Invariant(alphabeticalToolStripButton != null);
            Contract.Invariant(toolStripSeparator1 != null);
            Contract.Invariant(propertiesToolStripButton != null);
            Contract.Invariant(eventsToolStripButton != null);
            Contract.Invariant(methodsToolStripButton != null);
            Contract.Invariant(fieldsToolStripButton != null);
            Contract.Invariant(othersToolStripButton != null);
            Contract.Invariant(topPanel != null);
            Contract.Invariant(buttonsPanel != null);
            Contract.Invariant(acceptButton != null);
            Contract.Invariant(cancelButton != null);
            Contract.Invariant(toolStripSeparator2 != null);
            Contract.Invariant(expandableStructToolStripButton != null);
            Contract.Invariant(expandableClassToolStripButton != null);
            Contract.Invariant(toolStripSeparator3 != null);
            Contract.Invariant(selectDefaultMemberToolStripButton != null);
            Contract.Invariant(image10List != null);
            Contract.Invariant(toolTip1 != null);
            Contract.Invariant(_originalSelectedMemberInfoPath != null);
            Contract.Invariant(_newSelectedMemberInfoPath != null);
            Contract.Invariant(_lastSelectedMemberInfoPath != null);
            Contract.Invariant(_dummyNode != null);
        }

        #endregion

        /// <summary>
        /// Rebuilds the whole tree from the model, keeping expansion state in the model nodes and
        /// restoring the selection afterwards.
        /// </summary>
        private void FillMemberTreeView()
        {
            // Remember
            var oldSelectedMemberInfoPath = SelectedMemberInfoPath;
            // Only a non-empty current selection replaces the remembered one, so a refill that
            // started with no selection still restores the earlier path.
            if (oldSelectedMemberInfoPath.Any())
            {
                _originalSelectedMemberInfoPath = oldSelectedMemberInfoPath;
            }

            // Fill tree
            var viewInitializingPreValue = ViewInitializing;
            ViewInitializing = true;
            // BeginUpdate and EndUpdate stop the tree from repainting for each node added or
            // removed.
            memberTreeView.BeginUpdate();
            // Must come before Clear, which discards the nodes holding the expansion state.
            RememberExpandedNodes(memberTreeView.Nodes);
            memberTreeView.Nodes.Clear();
            var anyAllowedMember = false;
            // The root level uses the categorized or alphabetical ordering, and anyAllowedMember
            // collects whether any member of the used types exists at all.
            FillMemberTreeNode(memberTreeView.Nodes, RootTreeNode, true, ref anyAllowedMember, true);
            // Goes through the setter, so the restored path is searched in the new nodes and may
            // set a forced node.
            SelectedMemberInfoPath = _originalSelectedMemberInfoPath;

            // When nothing was added, a message node without a Tag is shown; it can never be
            // selected.
            if (memberTreeView.Nodes.Count == 0)
            {
                // The text tells apart "members exist but the filter hides them" from "there are
                // no members".
                var node = memberTreeView.Nodes.Add(anyAllowedMember
                    ? Resource1.MemberInput_NoItemsFilterAppliedText
                    : Resource1.MemberInput_NoItemsText);

                // Only the remark flag is set, so the message gets the remark font and normal text
                // color.
                ModifyStyle(node, false, false, true, false, false);
            }

            memberTreeView.EndUpdate();
            // Scrolls the restored selection into view after EndUpdate, once the node layout is
            // final.
            VisibleNode(memberTreeView.SelectedNode);
            // Restoring the earlier value can trigger the after-select logic when it returns to
            // false.
            ViewInitializing = viewInitializingPreValue;
        }

        /// <summary>
        /// Adds one node with the text "Root" to the given collection, tagged with the model node,
        /// and fills that node's children from the model. With updateTreeView false, detached nodes
        /// are created instead and nothing is added to the view, but anyAllowedMember is still
        /// updated.
        /// </summary>
        private void FillMemberTreeNode([NotNull] TreeNodeCollection nodes, [NotNull] MemberInputTreeNode nodeSource, bool isRootLevel, ref bool anyAllowedMember, bool updateTreeView = true)
        {
            ContractUtils.RequiresNotNull(nodes, nameof(nodes));
            ContractUtils.RequiresNotNull(nodeSource, nameof(nodeSource));

            // Create root tree node
            var nodeTarget = updateTreeView ? nodes.Add("Root") : new TreeNode();
            // The Tag links the view node to its model node; expansion, selection and styling all
            // read it.
            nodeTarget.Tag = nodeSource;

            // areCategories tells whether the returned items are category groups.
            var itemsSource = GetSourceForFillTreeNode(nodeSource, isRootLevel, out bool areCategories);

            FillMemberTreeNodeFromSource(nodeTarget.Nodes, itemsSource, areCategories, updateTreeView, ref anyAllowedMember);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.TreeNode.set_ImageKey(System.String)")]
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.TreeNode.set_SelectedImageKey(System.String)")]
        private void FillMemberTreeNodeFromSource([NotNull] TreeNodeCollection nodes, [NotNull] Collection<MemberInputTreeNode> source, bool areCategories, bool updateTreeView, ref bool anyAllowedMember)
        {
            ContractUtils.RequiresNotNull(nodes, nameof(nodes));
            ContractUtils.RequiresNotNull(source, nameof(source));

            // Each model item is turned into a view node with text, image key and style flags, or
            // skipped when the type filter rejects it.
            foreach (var itemSource in source)
            {
                bool isCategory;
                bool isObsolete;
                bool isRemark;
                bool isAllowedMember;
                bool notSelectableNode;
                string text;
                string imageKey;
                MemberInfoTreeNode memberInfoTreeNode;

                var categoryNodeSource = itemSource as MemberCategoryTreeNode;
                if (categoryNodeSource != null)
                {
                    // Categories are only containers: never allowed, never selectable, and drawn
                    // with the category font.
                    isCategory = true;
                    isObsolete = false;
                    isRemark = false;
                    isAllowedMember = false;
                    notSelectableNode = true;
                    text = MakeText(categoryNodeSource);
                    imageKey = CategoryMemberType;
                    memberInfoTreeNode = null;
                }
                else
                // ReSharper disable once InvertIf
                {
                    var memberInfoNodeSource = itemSource as MemberInfoTreeNode;
                    if (memberInfoNodeSource != null)
                    {
                        // The remark flag stays false for member nodes; only the "no items"
                        // message gets the remark font.
                        isRemark = false; // not found support for remark.
                        isCategory = false;
                        isObsolete = memberInfoNodeSource.MemberInfoOverloads.IsObsolete;
                        // Tests the used types only, ignoring the user's filter. With used types
                        // Property|Method, filter Property and only methods present, this becomes
                        // true while no node is added, so the "filter applied" message is shown.
                        anyAllowedMember |= memberInfoNodeSource.IsSuitableType(_usedMemberTypes);
                        // A member is allowed only if its kind is in both the used types and the
                        // current filter.
                        isAllowedMember = memberInfoNodeSource.IsSuitableType(_usedMemberTypes & _finalMemberTypeFilter);
                        // Non-final members are shown grey and in italic, and BeforeSelect moves
                        // past them to their first child.
                        notSelectableNode = !memberInfoNodeSource.IsFinalMember;
                        text = MakeText(memberInfoNodeSource);
                        // Uses the single member kind of the overload group; a combined kind makes
                        // GetImageKey throw.
                        imageKey = GetImageKey(memberInfoNodeSource.MemberInfoOverloads.MemberType);
                        memberInfoTreeNode = memberInfoNodeSource;
                    }
                    else
                    // ReSharper disable once InvertIf
                    {
                        // An unknown model type throws when building the view; in detached mode it
                        // ends the loop for the rest of this collection instead of skipping only
                        // this item.
                        if (updateTreeView)
                            throw ExceptionHelper.UnhandledCaseException(itemSource.GetType().FullName);
                        else
                            return;
                    }
                }

                // A member node is added when its kind passes the filter or when it has no child
                // model nodes.
                if (isAllowedMember ||!memberInfoTreeNode.HasNodes)
                {
                    // Only allowed members set the flag here; the rejected case was already
                    // counted above for the message choice.
                    anyAllowedMember |= isAllowedMember;
                    // The text also serves as the node key, and the same image key is used for the
                    // normal and the selected state.
                    var treeNode = updateTreeView ? nodes.Add(text, text, imageKey, imageKey) : new TreeNode();
                    // Later code finds the model node through this Tag: selection, lazy fill and
                    // styling.
                    treeNode.Tag = itemSource;
                    ModifyStyle(treeNode, IsDefaultMember(memberInfoTreeNode), isObsolete, isRemark, notSelectableNode, isCategory);

                    // Only nodes that were expanded before the refill, or are expanded now, are
                    // filled here, in the same update mode as their parent. Other nodes get the
                    // placeholder child instead, which keeps an expand glyph and defers the real
                    // fill to BeforeExpand.
                    if (treeNode.IsExpanded || itemSource.WasExpanded)
                        FillMemberTreeNode(treeNode.Nodes, itemSource, false, ref anyAllowedMember, updateTreeView);
                    else
                        treeNode.Nodes.Add(_dummyNode.ToString());
                }
            }
        }

        [NotNull]
        private Collection<MemberInputTreeNode> GetSourceForFillTreeNode([NotNull] MemberInputTreeNode nodeSource, bool isRootLevel, out bool areCategories)
        {
            // At the root level, or for any source that is not the root, categories are used when
            // _categorized is set; otherwise the children are ordered by their ToString text.
            ContractUtils.RequiresNotNull(nodeSource, nameof(nodeSource));
            ContractUtils.EnsuresNotNullResult<Collection<MemberInputTreeNode>>();

            var rootNodeSource = nodeSource as MemberRootTreeNode;
            if (isRootLevel || rootNodeSource == null)
            {
                // Categorized mode keeps the model's own order; alphabetical mode sorts with the
                // default string order.
                areCategories = _categorized;
                return new Collection<MemberInputTreeNode>(_categorized
                    ? nodeSource.Nodes.Cast<MemberInputTreeNode>().ToList()
                    : nodeSource.Nodes.OrderBy(node => node.ToString()).Cast<MemberInputTreeNode>().ToList());
            }

            // A root source below the root level returns its direct children unsorted and marks
            // them as not being categories.
            areCategories = false;
            return new Collection<MemberInputTreeNode>(rootNodeSource.Nodes.Cast<MemberInputTreeNode>().ToList());
        }

        [NotNull]
        [LocalizationRequired(true)]
        private string MakeText([NotNull] MemberInputTreeNode memberInputTreeNode)
        {
            ContractUtils.RequiresNotNull(memberInputTreeNode, nameof(memberInputTreeNode));
            ContractUtils.EnsuresNotNullResult<string>();

            // Categories show their name unchanged.
            var categoryNodeSource = memberInputTreeNode as MemberCategoryTreeNode;
            if (categoryNodeSource != null)
            {
                return categoryNodeSource.Category;
            }

            var memberInfoNodeSource = memberInputTreeNode as MemberInfoTreeNode;
            if (memberInfoNodeSource != null)
            {
                // The displayed name is taken from the last member of the overload group.
                var lastMemberInfo = memberInfoNodeSource.MemberInfoOverloads.Last();
                var memberName = lastMemberInfo.Name;
                // Holds the number of overloads for methods only; other member kinds always get 0
                // and so show just their name.
                var paramaterCount = memberInfoNodeSource.MemberInfoOverloads.MemberType == MemberTypes.Method ? memberInfoNodeSource.MemberInfoOverloads.Count() : 0;
                var parameterString = memberInfoNodeSource.MemberInfoOverloads.FullParameterString;

                // Methods get their parameter string appended; for example a method "Add" with 3
                // overloads gives "Add" plus the parameter string and then " (3 overloads)" when
                // ShowOverloadsCount is on.
                var text = paramaterCount == 0 ? memberName : memberName + parameterString;

                // The suffix appears only for more than one overload; a single overload shows no
                // count.
                if (paramaterCount > 1 && ShowOverloadsCount)
                {
                    // The suffix is a fixed English format and is not taken from resources.
                    text = text + string.Format(" ({0} overloads)", paramaterCount);
                }

                return text;
            }

            var memberRootTreeNode = memberInputTreeNode as MemberRootTreeNode;
            if (memberRootTreeNode != null)
            {
                // Root nodes show the literal "Root", the same text FillMemberTreeNode gives them.
                return "Root";
            }

            // Any other model type throws so that new node kinds cannot be shown without text.
            throw ExceptionHelper.UnhandledCaseException(memberInputTreeNode.GetType().FullName);
        }

        private bool IsDefaultMember([CanBeNull] MemberInfoTreeNode memberInfoTreeNode)
        {
            // Category nodes pass null here and are never the default member.
            if (memberInfoTreeNode == null)
                return false;

            if (_defaultMemberPath == null)
                return false;

            // The ordinal EndsWith test on the member's name is cheap and rules out most nodes
            // before MemberPath, which rebuilds the whole path, is compared with the ordinal
            // string Equals.
            return _defaultMemberPath.EndsWith(memberInfoTreeNode.MemberInfoOverloads.Name, StringComparison.Ordinal) &&
                   memberInfoTreeNode.MemberPath.Equals(_defaultMemberPath);
        }

        private void ModifyStyle([NotNull] TreeNode treeNode, bool isDefaultMember, bool isObsolete, bool isRemark, bool isNotSelectable, bool isCategory)
        {
            ContractUtils.RequiresNotNull(treeNode, nameof(treeNode));

            var overloadsMemberInput = treeNode.Tag as MemberInfoTreeNode;
            // A group is a member node that has child model nodes.
            var isGroup = overloadsMemberInput != null && overloadsMemberInput.HasNodes;

            // With overload counts shown, only the group node of the default member is bold;
            // without them, only a non-group node is bold.
            bool isBold = isDefaultMember && (isGroup == ShowOverloadsCount);
            // Non-selectable leaves are grey, while non-selectable groups keep normal color so
            // they still read as headings.
            bool isGray = !isGroup && isNotSelectable;
            // True for categories and for non-group remark nodes; in the branches below the
            // category font takes precedence anyway.
            bool isRemarkFont = !isCategory && (!isGroup && isRemark) || isCategory;
            // Grey nodes and obsolete members both use an italic font.
            bool isItalic = isGray || isObsolete;

            // Font precedence is italic, then category, then remark, then default, each in a bold
            // variant when isBold is set.
            if (isItalic)
                treeNode.NodeFont = isBold ? BaseLib.Forms.Common.ThreadSafeBoldItalicFont : BaseLib.Forms.Common.ThreadSafeItalicFont;
            else if (isCategory)
                treeNode.NodeFont = isBold ? BaseLib.Forms.Common.ThreadSafeBoldCategoryFont : BaseLib.Forms.Common.ThreadSafeCategoryFont;
            else if (isRemarkFont)
                treeNode.NodeFont = isBold ? BaseLib.Forms.Common.ThreadSafeBoldRemarkFont : BaseLib.Forms.Common.ThreadSafeRemarkFont;
            else
                treeNode.NodeFont = isBold ? BaseLib.Forms.Common.ThreadSafeBoldFont : BaseLib.Forms.Common.ThreadSafeDefaultFont;

            // Color precedence is grey, then the darker obsolete color, then normal text. For
            // example an obsolete, selectable default member with counts hidden is bold italic and
            // dark grey.
            treeNode.ForeColor = isGray ? SystemColors.GrayText : (isObsolete ? SystemColors.ControlDarkDark : SystemColors.ControlText);
        }

        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] MemberInfoPath memberInfoPath)
        {
            // Walks the view one level per path element and returns the node for the last element;
            // an empty path gives null.
            ContractUtils.RequiresNotNull(memberInfoPath, nameof(memberInfoPath));

            var treeNodeCollection = memberTreeView.Nodes;
            TreeNode treeNode = null;

            foreach (var memberInfo in memberInfoPath)
            {
                treeNode = FindTreeNode(treeNodeCollection, memberInfo);
                // A missing step ends the search with null, because later elements could not be
                // reached.
                if (treeNode == null)
                {
                    return null;
                }

                treeNodeCollection = treeNode.Nodes;
            }

            return treeNode;
        }

        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] TreeNodeCollection nodes, [NotNull] [LocalizationRequired(false)] string memberName)
        {
            ContractUtils.RequiresNotNull(nodes, nameof(nodes));
            ContractUtils.RequiresNotNull(memberName, nameof(memberName));

            // Returns the first node whose extracted member name equals the given name with
            // ordinal comparison; a node whose Tag is not a member node ends the scan with null.
            foreach (TreeNode node in nodes)
            {
                var memberInputNode = node.Tag as MemberInfoTreeNode;
                // ReSharper disable once PossibleNullReferenceException
                if (memberInputNode == null)
                    return null;

                var memberInfo = memberInputNode.MemberInfoOverloads.Extract();
                var categoryMemberInputNode = node.Tag as MemberCategoryTreeNode;

                if ((memberInfo != null && memberInfo.Name.Equals(memberName, StringComparison.Ordinal)) ||
                    (categoryMemberInputNode != null && categoryMemberInputNode.Category.Equals(memberName, StringComparison.Ordinal)))
                {
                    return node;
                }
            }

            return null;
        }

        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] TreeNodeCollection nodes, [NotNull] MemberInfo memberInfo)
        {
            ContractUtils.RequiresNotNull(nodes, nameof(nodes));
            ContractUtils.RequiresNotNull(memberInfo, nameof(memberInfo));

            // An exact match by Equals returns at once. Otherwise the first final-member node
            // serves as fallback, and the scan stops with that fallback as soon as a second
            // final-member node is met.
            var anyInput = false;
            TreeNode fallbackNode = null;

            foreach (TreeNode node in nodes)
            {
                // The Tag is cast directly, so every node in the collection is expected to carry a
                // member node.
                var memberInputNode = (MemberInfoTreeNode) node.Tag;

                if (memberInfo.Equals(memberInputNode.MemberInfoOverloads.Extract()))
                {
                    return node;
                }

                if (memberInputNode.IsFinalMember)
                {
                    if (anyInput)
                    {
                        return fallbackNode;
                    }

                    fallbackNode = node;
                    anyInput = true;
                }
            }

            // Without any final-member node this is null; with exactly one and no match, that
            // node.
            return fallbackNode;
        }

        /// <summary>
        /// Each of these three reactions rebuilds the whole tree; the settings they react to are
        /// read during the fill.
        /// </summary>
        private void MemberTypeFilterChanged()
        {
            FillMemberTreeView();
        }

        private void ExpandablePropertyTypesChanged()
        {
            FillMemberTreeView();
        }

        private void CategorizedChanged()
        {
            FillMemberTreeView();
        }

        #region UpdateStripButtons

        private void UpdateMemberTypeFilterButtonVisibility()
        {
            if (_disableUnusedFilterButtons)
            {
                // Goes through the MemberTypeFilter property, so narrowing it refills the tree and
                // syncs the button checks when the value changes outside initialization. With used
                // types Property|Method, the default filter becomes Property|Method.
                MemberTypeFilter &= _usedMemberTypes;
                // A button is enabled only if its member kind is among the used types; the
                // "others" button needs any bit outside the four named kinds.
                propertiesToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property);
                eventsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event);
                methodsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method);
                fieldsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field);
                othersToolStripButton.Enabled = ((_usedMemberTypes & OthersMemberTypes) != 0);
            }

            if (_invisibleUnusedFilterButtons)
            {
                // Same tests as above but for visibility; only applied when the invisible option
                // is set.
                propertiesToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property);
                eventsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event);
                methodsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method);
                fieldsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field);
                othersToolStripButton.Visible = ((_usedMemberTypes & OthersMemberTypes) != 0);
            }
        }

        private void UpdateMemberTypeFilterButtonsChecked()
        {
            // The guard makes the click handler ignore any events raised while the checks are
            // synced.
            _memberTypeFilterButtonsInitializing = true;

            propertiesToolStripButton.Checked = ((_finalMemberTypeFilter & MemberTypes.Property) == MemberTypes.Property);
            eventsToolStripButton.Checked = ((_finalMemberTypeFilter & MemberTypes.Event) == MemberTypes.Event);
            methodsToolStripButton.Checked = ((_finalMemberTypeFilter & MemberTypes.Method) == MemberTypes.Method);
            fieldsToolStripButton.Checked = ((_finalMemberTypeFilter & MemberTypes.Field) == MemberTypes.Field);
            // Checked when any of the "other" bits is still in the filter, so a partly set group
            // counts as on.
            othersToolStripButton.Checked = ((_finalMemberTypeFilter & OthersMemberTypes) != 0);

            _memberTypeFilterButtonsInitializing = false;
        }

        private void UpdateExpandablePropertyTypesButtonsChecked()
        {
            _expandablePropertyTypesButtonsInitializing = true;

            // Struct and class each have their own button; the Other flag of the default has no
            // button.
            expandableClassToolStripButton.Checked = ((_intermediateMemberReturnedTypes & MemberInputMemberReturnedTypes.Class) == MemberInputMemberReturnedTypes.Class);
            expandableStructToolStripButton.Checked = ((_intermediateMemberReturnedTypes & MemberInputMemberReturnedTypes.Struct) == MemberInputMemberReturnedTypes.Struct);

            _expandablePropertyTypesButtonsInitializing = false;
        }

        private void UpdateCategorizeButtonsChecked()
        {
            _categoryButtonsInitializing = true;

            // The two buttons always show opposite states.
            categorizedStripButton.Checked = _categorized;
            alphabeticalToolStripButton.Checked = !_categorized;

            _categoryButtonsInitializing = false;
        }

        private void UpdateSetDefaultMemberButton()
        {
            // Null and empty both disable the default-member button.
            selectDefaultMemberToolStripButton.Enabled = !string.IsNullOrEmpty(_defaultMemberPath);
        }

        private void UpdateAcceptButton()
        {
            // Accept is enabled only while an acceptable member, or a forced node, is selected.
            acceptButton.Enabled = (SelectedMemberPath != null);
        }

        private void UpdateCommandsButtonVisibility()
        {
            // Hides or shows the whole panel holding both command buttons.
            buttonsPanel.Visible = _commandButtonsVisible;
        }

        #endregion

        private void InitializingChanged()
        {
            // Entering initialization drops selections pending from an earlier round, so only
            // values assigned during this round are replayed.
            if (_initializing)
            {
                _initializeSelectedMemberInfoPath = false;
                _initializeSelectedMemberPath = false;
                return;
            }

            // Leaving initialization does a full reset and applies all stored values.
            Initialize(false);
        }

        private void Initialize(bool onlyAllowedMemberTypes)
        {
            // A full reset forgets the remembered selection and the Escape state and removes all
            // nodes; the partial form used by property setters keeps them.
            if (!onlyAllowedMemberTypes)
            {
                _originalSelectedMemberInfoPath = MemberInfoPath.Empty;
                EscapePressed = false;
                memberTreeView.Nodes.Clear();
            }

            // Suppresses selection events until the end, where turning it off reports the final
            // selection once.
            ViewInitializing = true;
            // The allowed mask becomes the used mask that filtering and button states read.
            _usedMemberTypes = _allowedFinalMemberTypes;
            // Runs before the check states are synced because it may narrow MemberTypeFilter to
            // the used types.
            UpdateMemberTypeFilterButtonVisibility();
            UpdateMemberTypeFilterButtonsChecked();
            UpdateCategorizeButtonsChecked();
            // Refills the tree; the selection replays below need the new nodes.
            CategorizedChanged();

            if (_initializeSelectedMemberInfoPath)
            {
                // Initialization has ended, so this takes the immediate branch of the setter.
                SelectedMemberInfoPath = _newSelectedMemberInfoPath;
            }

            if (_initializeSelectedMemberPath)
            {
                // Applied after the path object, so when both were set during initialization the
                // string wins.
                SelectedMemberPath = _newSelectedMemberPath;
            }

            UpdateSetDefaultMemberButton();
            UpdateAcceptButton();
            // Turning view initialization off runs the after-select logic, which may raise
            // SelectedMemberChanged.
            ViewInitializing = false;
        }

        private void SelectNode([CanBeNull] TreeNode treeNode)
        {
            // Any SelectNode call drops the stop flag; callers that need it must set it
            // afterwards, as the SelectedMemberPath setter does.
            _stopSelectWhileKeyOrMouseSelect = false;
            // Assigning raises BeforeSelect and AfterSelect when the node changes, so this
            // selection can be cancelled or redirected.
            memberTreeView.SelectedNode = treeNode;
            VisibleNode(treeNode);
        }

        private void OnSelectedMemberChanged()
        {
            // Buttons are updated before listeners run, so a handler sees their new state.
            UpdateSetDefaultMemberButton();
            UpdateAcceptButton();
            // Copying the delegate to a local keeps an unsubscribe between the null test and the
            // call from causing a null reference.
            var handler = SelectedMemberChanged;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Accept and cancel both raise this event with plain EventArgs; nothing passed tells which
        /// button was used.
        /// </summary>
        private void OnCommandInvoked()
        {
            var handler = CommandInvoked;
            if (handler != null)
                handler(this, new EventArgs());
        }

        #region Event Handlers

        private void memberTreeView_BeforeExpand([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            // Replaces the placeholder with real children before the node opens.
            FillMemberTreeNodeIfNot(e.Node);
        }

        private void FillMemberTreeNodeIfNot([NotNull] TreeNode node)
        {
            ContractUtils.RequiresNotNull(node, nameof(node));

            // Nodes already filled, or without children, are left as they are.
            if (!ContainsDummyNode(node))
                return;

            // The Tag must be a model node; placeholders and message nodes never reach this point,
            // since only they lack one.
            var nodeSource = (MemberInputTreeNode)node.Tag;
            // Removes the placeholder before real children are added.
            node.Nodes.Clear();
            // The flag's result is not used here; it is needed only to call the fill method.
            var anyAllowedMember = false;
            FillMemberTreeNode(node.Nodes, nodeSource, false, ref anyAllowedMember);
        }

        private bool ContainsDummyNode([NotNull] TreeNode treeNode)
        {
            ContractUtils.RequiresNotNull(treeNode, nameof(treeNode));

            // A node counts as unfilled when it has exactly one child whose text is the
            // placeholder text.
            return (treeNode.Nodes.Count == 1 && treeNode.Nodes[0].Text == _dummyNode.ToString());
        }

        #region MemberTypeButtonChanged

        private void MemberTypeFilterButtonChanged([NotNull] object sender, MemberTypes mask)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));

            // Ignored while initializing and while the checks are being synced, so only user
            // clicks change the filter.
            if (_initializing)
                return;

            if (_memberTypeFilterButtonsInitializing)
                return;

            // The buttons have CheckOnClick, which flips Checked before Click is raised, so
            // Checked is already the new state. Unchecking "others" removes all bits of
            // OthersMemberTypes at once.
            if (((ToolStripButton)sender).Checked)
                MemberTypeFilter |= mask;
            else
                MemberTypeFilter &= ~mask;
        }

        private void propertiesToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            MemberTypeFilterButtonChanged(sender, MemberTypes.Property);
        }

        private void eventsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            MemberTypeFilterButtonChanged(sender, MemberTypes.Event);
        }

        private void methodsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            MemberTypeFilterButtonChanged(sender, MemberTypes.Method);
        }

        private void fieldsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            MemberTypeFilterButtonChanged(sender, MemberTypes.Field);
        }

        private void othersToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            MemberTypeFilterButtonChanged(sender, OthersMemberTypes);
        }

        #endregion

        private void selectDefaultMemberToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            // Goes through the SelectedMemberPath setter, which selects the node if visible and
            // otherwise remembers it for the next refill.
            if (!string.IsNullOrEmpty(_defaultMemberPath))
            {
                SelectedMemberPath = _defaultMemberPath;
            }
        }

        private void acceptButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            OnCommandInvoked();
        }


        private void cancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            OnCommandInvoked();
        }

        private void memberTreeView_DrawNode([NotNull] object sender, [NotNull] DrawTreeNodeEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            // The tree uses OwnerDrawText: the focused node is painted here with a dark fill, a
            // focus rectangle and its text in the node font or, if none, the tree's font.
            if ((e.State & TreeNodeStates.Focused) != 0)
            {
                var treeView = e.Node.TreeView;
                Font font = e.Node.NodeFont ?? treeView.Font;

                e.Graphics.FillRectangle(SystemBrushes.ControlDark, e.Bounds);
                ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds, e.Node.ForeColor, e.Node.BackColor);
                TextRenderer.DrawText(e.Graphics, e.Node.Text, font, e.Bounds, e.Node.ForeColor);
            }
            else
            {
                // Other nodes use default drawing only when they have a NodeFont; nodes without
                // one, such as the "Root" and placeholder nodes, get no text painted.
                e.DrawDefault = (e.Node.NodeFont != null);
            }
        }

        private void memberTreeView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            // Double-click toggles the selected node, which also triggers the lazy fill on expand.
            if (memberTreeView.SelectedNode == null)
                return;

            if (!memberTreeView.SelectedNode.IsExpanded)
                memberTreeView.SelectedNode.Expand();
            else
                memberTreeView.SelectedNode.Collapse();
        }

        private void memberTreeView_AfterSelect([NotNull] object sender, [NotNull] TreeViewEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            MemberTreeViewAfterSelect();
        }

        private void MemberTreeViewAfterSelect()
        {
            // Selection changes made during initialization or a view rebuild are not reported;
            // turning view initialization off calls this method again.
            if (_initializing)
                return;

            if (_viewInitializing)
                return;

            // Any real selection replaces a forced node.
            _forcedMemberInfoTreeNode = null;

            // Comparing with the last reported path keeps a refill that reselects the same member
            // from raising the event again.
            if (_lastSelectedMemberInfoPath.Equals(SelectedMemberInfoPath))
                return;

            _lastSelectedMemberInfoPath = SelectedMemberInfoPath;
            OnSelectedMemberChanged();
        }

        private void CategoryButtonsChanged(bool categorized)
        {
            if (_initializing)
                return;

            // These two buttons have no CheckOnClick; the Categorized setter sets both checks, and
            // clicking the active button changes nothing.
            if (_categoryButtonsInitializing)
                return;

            Categorized = categorized;
        }

        private void categorizedStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            CategoryButtonsChanged(true);
        }

        private void alphabeticalToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            CategoryButtonsChanged(false);
        }

        private void memberTreeView_BeforeSelect([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            // Any selection attempt discards a forced node, so SelectedMemberInfoTreeNode then
            // reflects the tree again.
            _forcedMemberInfoTreeNode = null;

            // Cancels exactly one selection attempt made while nothing is selected, keeping the
            // cleared selection from the SelectedMemberPath setter in place.
            if (_stopSelectWhileKeyOrMouseSelect && memberTreeView.SelectedNode == null)
            {
                e.Cancel = true;
                _stopSelectWhileKeyOrMouseSelect = false;
                return;
            }

            // Nodes without a Tag, the placeholders and the "no items" message, cannot be selected
            // at all.
            if (!IsFocusable(e.Node))
            {
                e.Cancel = true;
                return;
            }

            // A node that cannot be selected but has children is expanded and the selection moves
            // to its first child; that assignment raises BeforeSelect again, so the same rules
            // apply to the child. Without children the attempt is just cancelled.
            if (!IsAcceptable(e.Node))
            {
                var firstNode = e.Node.FirstNode;
                if (firstNode != null)
                {
                    e.Node.Expand();
                    e.Cancel = true;
                    memberTreeView.SelectedNode = firstNode;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }


        private void ExpandablePropertyTypesButtonChanged([NotNull] object sender, MemberInputMemberReturnedTypes mask)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));

            if (_initializing)
                return;

            // Same guards as the member-type buttons, so syncing checks does not change the flags.
            if (_expandablePropertyTypesButtonsInitializing)
                return;

            // CheckOnClick has already flipped Checked, so it gives the new state of this flag.
            if (((ToolStripButton)sender).Checked)
                IntermediateReturnedTypes |= mask;
            else
                IntermediateReturnedTypes &= ~mask;
        }

        private void expandStructToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            ExpandablePropertyTypesButtonChanged(sender, MemberInputMemberReturnedTypes.Struct);
        }

        private void expandableClassToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            ExpandablePropertyTypesButtonChanged(sender, MemberInputMemberReturnedTypes.Class);
        }

        #endregion

        #region SelectedMemberInfoPath property

        private void ResetSelectedMemberInfoPath()
        {
            // Used by the designer's reset command, which finds Reset and ShouldSerialize methods
            // by property name even when they are private.
            SelectedMemberInfoPath = MemberInfoPath.Empty;
        }

        private bool ShouldSerializeSelectedMemberInfoPath()
        {
            // The designer persists the path only when something is selected.
            return !SelectedMemberInfoPath.IsEmpty;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Owns the image list and the tooltip and is disposed with the control.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        [NotNull]
        private ImageList image10List;

        [NotNull]
        private TreeView memberTreeView;

        [NotNull]
        private Panel topPanel;

        [NotNull]
        private Panel buttonsPanel;

        [NotNull]
        private Button cancelButton;

        [NotNull]
        private Button acceptButton;

        [NotNull]
        private ToolStrip toolStrip1;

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
        private ToolStripSeparator toolStripSeparator2;

        [NotNull]
        private ToolStripButton expandableClassToolStripButton;

        [NotNull]
        private ToolStripButton expandableStructToolStripButton;

        [NotNull]
        private ToolTip toolTip1;

        [NotNull]
        private ToolStripSeparator toolStripSeparator3;

        [NotNull]
        private ToolStripButton selectDefaultMemberToolStripButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the container; the base call runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, applies localized resources and wires the event handlers.
        /// The start checks match the defaults: categorized on, all member kinds on, class
        /// expansion on and struct expansion off.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(MemberPathInput));
            this.image10List = new ImageList(this.components);
            this.memberTreeView = new TreeView();
            this.topPanel = new Panel();
            this.buttonsPanel = new Panel();
            this.cancelButton = new Button();
            this.acceptButton = new Button();
            this.toolStrip1 = new ToolStrip();
            this.categorizedStripButton = new ToolStripButton();
            this.alphabeticalToolStripButton = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.propertiesToolStripButton = new ToolStripButton();
            this.eventsToolStripButton = new ToolStripButton();
            this.methodsToolStripButton = new ToolStripButton();
            this.fieldsToolStripButton = new ToolStripButton();
            this.othersToolStripButton = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.expandableClassToolStripButton = new ToolStripButton();
            this.expandableStructToolStripButton = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.selectDefaultMemberToolStripButton = new ToolStripButton();
            this.toolTip1 = new ToolTip(this.components);
            this.topPanel.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // image10List
            // 
            this.image10List.ImageStream = ((ImageListStreamer)(resources.GetObject("image10List.ImageStream")));
            this.image10List.TransparentColor = Color.Magenta;
            this.image10List.Images.SetKeyName(0, "Apply10.bmp");
            this.image10List.Images.SetKeyName(1, "Close10.bmp");
            // 
            // memberTreeView
            // 
            this.memberTreeView.BorderStyle = BorderStyle.None;
            resources.ApplyResources(this.memberTreeView, "memberTreeView");
            this.memberTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            this.memberTreeView.FullRowSelect = true;
            this.memberTreeView.HideSelection = false;
            this.memberTreeView.Name = "memberTreeView";
            this.memberTreeView.ShowNodeToolTips = true;
            this.memberTreeView.BeforeExpand += new TreeViewCancelEventHandler(this.memberTreeView_BeforeExpand);
            this.memberTreeView.DrawNode += new DrawTreeNodeEventHandler(this.memberTreeView_DrawNode);
            this.memberTreeView.BeforeSelect += new TreeViewCancelEventHandler(this.memberTreeView_BeforeSelect);
            this.memberTreeView.AfterSelect += new TreeViewEventHandler(this.memberTreeView_AfterSelect);
            this.memberTreeView.DoubleClick += new EventHandler(this.memberTreeView_DoubleClick);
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
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.ImageList = this.image10List;
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new EventHandler(this.acceptButton_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.categorizedStripButton,
                this.alphabeticalToolStripButton,
                this.toolStripSeparator1,
                this.propertiesToolStripButton,
                this.eventsToolStripButton,
                this.methodsToolStripButton,
                this.fieldsToolStripButton,
                this.othersToolStripButton,
                this.toolStripSeparator2,
                this.expandableClassToolStripButton,
                this.expandableStructToolStripButton,
                this.toolStripSeparator3,
                this.selectDefaultMemberToolStripButton});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabStop = true;
            // 
            // categorizedStripButton
            // 
            this.categorizedStripButton.Checked = true;
            this.categorizedStripButton.CheckState = CheckState.Checked;
            this.categorizedStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.categorizedStripButton.Image = Resource1.categorized;
            resources.ApplyResources(this.categorizedStripButton, "categorizedStripButton");
            this.categorizedStripButton.Name = "categorizedStripButton";
            this.categorizedStripButton.Click += new EventHandler(this.categorizedStripButton_Click);
            // 
            // alphabeticalToolStripButton
            // 
            this.alphabeticalToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.alphabeticalToolStripButton.Image = Resource1.aplhabetical;
            resources.ApplyResources(this.alphabeticalToolStripButton, "alphabeticalToolStripButton");
            this.alphabeticalToolStripButton.Name = "alphabeticalToolStripButton";
            this.alphabeticalToolStripButton.Click += new EventHandler(this.alphabeticalToolStripButton_Click);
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
            this.propertiesToolStripButton.CheckState = CheckState.Checked;
            this.propertiesToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.propertiesToolStripButton.Image = Resource1.propertyMemberType;
            resources.ApplyResources(this.propertiesToolStripButton, "propertiesToolStripButton");
            this.propertiesToolStripButton.Name = "propertiesToolStripButton";
            this.propertiesToolStripButton.Click += new EventHandler(this.propertiesToolStripButton_Click);
            // 
            // eventsToolStripButton
            // 
            this.eventsToolStripButton.Checked = true;
            this.eventsToolStripButton.CheckOnClick = true;
            this.eventsToolStripButton.CheckState = CheckState.Checked;
            this.eventsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.eventsToolStripButton.Image = Resource1.eventMemberType;
            resources.ApplyResources(this.eventsToolStripButton, "eventsToolStripButton");
            this.eventsToolStripButton.Name = "eventsToolStripButton";
            this.eventsToolStripButton.Click += new EventHandler(this.eventsToolStripButton_Click);
            // 
            // methodsToolStripButton
            // 
            this.methodsToolStripButton.Checked = true;
            this.methodsToolStripButton.CheckOnClick = true;
            this.methodsToolStripButton.CheckState = CheckState.Checked;
            this.methodsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.methodsToolStripButton.Image = Resource1.methodMemberType;
            resources.ApplyResources(this.methodsToolStripButton, "methodsToolStripButton");
            this.methodsToolStripButton.Name = "methodsToolStripButton";
            this.methodsToolStripButton.Click += new EventHandler(this.methodsToolStripButton_Click);
            // 
            // fieldsToolStripButton
            // 
            this.fieldsToolStripButton.Checked = true;
            this.fieldsToolStripButton.CheckOnClick = true;
            this.fieldsToolStripButton.CheckState = CheckState.Checked;
            this.fieldsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.fieldsToolStripButton.Image = Resource1.fieldMemberType;
            resources.ApplyResources(this.fieldsToolStripButton, "fieldsToolStripButton");
            this.fieldsToolStripButton.Name = "fieldsToolStripButton";
            this.fieldsToolStripButton.Click += new EventHandler(this.fieldsToolStripButton_Click);
            // 
            // othersToolStripButton
            // 
            this.othersToolStripButton.Checked = true;
            this.othersToolStripButton.CheckOnClick = true;
            this.othersToolStripButton.CheckState = CheckState.Checked;
            this.othersToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.othersToolStripButton.Image = Resource1.othersMemberType;
            resources.ApplyResources(this.othersToolStripButton, "othersToolStripButton");
            this.othersToolStripButton.Name = "othersToolStripButton";
            this.othersToolStripButton.Click += new EventHandler(this.othersToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // expandableClassToolStripButton
            // 
            this.expandableClassToolStripButton.Checked = true;
            this.expandableClassToolStripButton.CheckOnClick = true;
            this.expandableClassToolStripButton.CheckState = CheckState.Checked;
            this.expandableClassToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.expandableClassToolStripButton.Image = Resource1.expandableClass;
            resources.ApplyResources(this.expandableClassToolStripButton, "expandableClassToolStripButton");
            this.expandableClassToolStripButton.Name = "expandableClassToolStripButton";
            this.expandableClassToolStripButton.Click += new EventHandler(this.expandableClassToolStripButton_Click);
            // 
            // expandableStructToolStripButton
            // 
            this.expandableStructToolStripButton.CheckOnClick = true;
            this.expandableStructToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.expandableStructToolStripButton.Image = Resource1.expandableStruct;
            resources.ApplyResources(this.expandableStructToolStripButton, "expandableStructToolStripButton");
            this.expandableStructToolStripButton.Name = "expandableStructToolStripButton";
            this.expandableStructToolStripButton.Click += new EventHandler(this.expandStructToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // selectDefaultMemberToolStripButton
            // 
            this.selectDefaultMemberToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.selectDefaultMemberToolStripButton, "selectDefaultMemberToolStripButton");
            this.selectDefaultMemberToolStripButton.Image = Resource1.defaultMember;
            this.selectDefaultMemberToolStripButton.Name = "selectDefaultMemberToolStripButton";
            this.selectDefaultMemberToolStripButton.Click += new EventHandler(this.selectDefaultMemberToolStripButton_Click);
            // 
            // MemberPathInput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.memberTreeView);
            this.Controls.Add(this.topPanel);
            this.Name = "MemberPathInput";
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.buttonsPanel.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Model node for a named category group; it never holds a member, and IsAcceptable rejects
        /// it unless CanBeSelected is set.
        /// </summary>
        private class MemberCategoryTreeNode : MemberInputTreeNode
        {
            public MemberCategoryTreeNode([NotNull] [LocalizationRequired(true)] string category)
            {
                ContractUtils.RequiresNotNull(category, nameof(category));

                // The name is shown as the node text and is the lookup key in the parent's
                // Categories dictionary.
                Category = category;
            }

            /// <summary>
            /// Category of node.
            /// </summary>
            /// <value>
            /// Name of category.
            /// </value>
            [NotNull]
            [LocalizationRequired(true)]
            public string Category { get; private set; }

            #region Class Invariant

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(Category != null);
            }

            #endregion
        }

        private partial class MemberInputTreeNode
        {
            /// <summary>
            /// Base of all model nodes, holding the child list, the expansion memory and the
            /// selectable flag.
            /// </summary>
            protected MemberInputTreeNode()
            {

            }

            /// <summary>
            /// Created on first need; a null value means the children have not been filled yet.
            /// </summary>
            [CanBeNull]
            private Collection<MemberInfoTreeNode> _nodes;

            [NotNull]
            public Collection<MemberInfoTreeNode> Nodes
            {
                // Reading Nodes creates an empty list without filling it, after which FillNodes no
                // longer calls FillingNodes; code that needs loaded children must call FillNodes
                // first.
                get
                {
                    ContractUtils.EnsuresNotNullResult<Collection<MemberInfoTreeNode>>();

                    if (_nodes == null)
                    {
                        _nodes = new Collection<MemberInfoTreeNode>();
                    }

                    return _nodes;
                }
            }

            /// <summary>
            /// Written by RememberExpandedNodes before a refill and read by the fill to decide
            /// whether to fill at once or add a placeholder.
            /// </summary>
            public bool WasExpanded { get; set; }
            /// <summary>
            /// Read by IsAcceptable; only nodes with this set can become the selected member.
            /// </summary>
            public virtual bool CanBeSelected { get; set; }

            public virtual void AddMember([NotNull] MemberInfoTreeNode member)
            {
                ContractUtils.RequiresNotNull(member, nameof(member));

                // Loads the lazy children first, so an added member is not lost when the list is
                // filled later.
                FillNodes();

                Nodes.Add(member);
            }

            /// <summary>
            /// The base only creates an empty list; overrides must call it first so that adding
            /// children through AddMember finds a list and does not fill again.
            /// </summary>
            protected virtual void FillingNodes()
            {
                if (_nodes == null)
                {
                    _nodes = new Collection<MemberInfoTreeNode>();
                }
            }

            protected void FillNodes()
            {
                // Fills only once; later calls do nothing while the list exists.
                if (_nodes == null)
                {
                    FillingNodes();
                }
            }
        }

        private partial class MemberInputCategorizedTreeNode : MemberInputTreeNode
        {
            /// <summary>
            /// Category nodes keyed by category name, so members of the same category share one
            /// node.
            /// </summary>
            [NotNull]
            private readonly Dictionary<string, MemberCategoryTreeNode> _categories = new Dictionary<string, MemberCategoryTreeNode>();

            [NotNull]
            public Dictionary<string, MemberCategoryTreeNode> Categories
            {
                get
                {
                    ContractUtils.EnsuresNotNullResult<Dictionary<string, MemberCategoryTreeNode>>();
                    return _categories;
                }
            }

            protected MemberInputCategorizedTreeNode()
            {

            }

            /// <summary>
            /// Adds each non-null member as its own overload group, then finishes the structure
            /// with the collected returned types.
            /// </summary>
            protected void AddMembers([NotNull] IEnumerable<MemberInfo> members, [NotNull] IMemberInfoProvider memberInfoProvider, bool notGroupedMethodWithOneParameter)
            {
                ContractUtils.RequiresNotNull(members, nameof(members));
                ContractUtils.RequiresNotNull(memberInfoProvider, nameof(memberInfoProvider));

                // Starts with both struct and class flags; each AddMember call can change them
                // through the ref argument.
                var returnedTypes = MemberInputMemberReturnedTypes.Struct | MemberInputMemberReturnedTypes.Class;

                // Null entries are dropped before grouping, while the final step receives the
                // unfiltered sequence.
                var membersList = EnumerableUtilities.SafeToEnumerable(members).Where(memberInfo => memberInfo != null);

                foreach (var memberInfo in membersList)
                {
                    AddMember(new MemberInfoOverloads(memberInfo), memberInfoProvider, ref returnedTypes, notGroupedMethodWithOneParameter);
                }

                CompleteCreateStructureNode(memberInfoProvider, returnedTypes, members, notGroupedMethodWithOneParameter);
            }

            #region Class Invariant

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(_categories != null);
            }

            #endregion
        }

        /// <summary>
        /// Model root whose members are added eagerly in the constructor, unlike member nodes,
        /// which load their children on demand.
        /// </summary>
        private class MemberRootTreeNode : MemberInputCategorizedTreeNode
        {
            public MemberRootTreeNode([NotNull] IEnumerable<MemberInfo> members, [NotNull] IMemberInfoProvider memberInfoProvider, bool notGroupedMethodWithOneParameter)
            {
                ContractUtils.RequiresNotNull(members, nameof(members));
                ContractUtils.RequiresNotNull(memberInfoProvider, nameof(memberInfoProvider));

                AddMembers(members, memberInfoProvider, notGroupedMethodWithOneParameter);
            }
        }

        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private class MemberInfoTreeNode : MemberInputCategorizedTreeNode
        {
            [NotNull]
            private readonly IMemberInfoProvider _memberInfoProvider;

            /// <summary>
            /// Handed on to each AddMembers call so that child levels use the same grouping choice.
            /// </summary>
            private readonly bool _notGroupedMethodWithOneParameter;

            /// <summary>
            /// The parent link forms a chain up to the top-level member; it is null for members
            /// directly below the root.
            /// </summary>
            public MemberInfoTreeNode([NotNull] MemberInfoOverloads memberInfoOverloads, [CanBeNull] MemberInfoTreeNode parent, [NotNull] IMemberInfoProvider memberInfoProvider, bool notGroupedMethodWithOneParameter)
            {
                ContractUtils.RequiresNotNull(memberInfoOverloads, nameof(memberInfoOverloads));
                ContractUtils.RequiresNotNull(memberInfoProvider, nameof(memberInfoProvider));

                MemberInfoOverloads = memberInfoOverloads;
                // Only member nodes are parents here, so a path never includes category or root
                // nodes.
                _parent = parent;
                _memberInfoProvider = memberInfoProvider;
                _notGroupedMethodWithOneParameter = notGroupedMethodWithOneParameter;
            }

            [NotNull]
            public MemberInfoOverloads MemberInfoOverloads { get; private set; }

            [NotNull]
            public MemberInfoPath MemberInfoPath
            {
                // Rebuilt on each read by recursing up the parent chain. For grandparent A, parent
                // B and this node C, the list starts as [C], the parent's [A,B] is inserted in
                // front, giving [A,B,C].
                get
                {
                    ContractUtils.EnsuresNotNullResult<MemberInfoPath>();
                    var hostMemberInfoTreeNode = _parent;
                    var memberInfoPath = new MemberInfoPath { MemberInfoOverloads };
                    if (hostMemberInfoTreeNode != null)
                    {
                        memberInfoPath.InsertRange(0, hostMemberInfoTreeNode.MemberInfoPath);
                    }

                    return memberInfoPath;
                }
            }

            [CanBeNull]
            private readonly MemberInfoTreeNode _parent;

            [NotNull]
            [LocalizationRequired(false)]
            public string MemberPath
            {
                // Computed from a freshly built path on every call, so callers in loops pay for
                // the full walk each time.
                get
                {
                    ContractUtils.EnsuresNotNullResult<string>();
                    return MemberInfoPath.GetMemberPath();
                }
            }

            public bool IsFinalMember { get; private set; }

            /// <summary>
            /// True when the node's kind shares any bit with the mask; for example a property
            /// tested against Property|Method is suitable.
            /// </summary>
            public bool IsSuitableType(MemberTypes memberTypes)
            {
                return ((MemberInfoOverloads.MemberType & memberTypes) != 0);
            }

            /// <summary>
            /// The base call runs first so the list exists, and the AddMember calls inside
            /// AddMembers do not restart filling.
            /// </summary>
            protected override void FillingNodes()
            {
                base.FillingNodes();
                var memberInfoPath = MemberInfoPath;
                // Children come from the provider, asked with this node's full path from the top
                // level down.
                AddMembers(_memberInfoProvider.GetMembers(memberInfoPath), _memberInfoProvider, _notGroupedMethodWithOneParameter);
            }

            #region Class Invariant

            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                Contract.Invariant(_memberInfoProvider != null);
                Contract.Invariant(MemberInfoOverloads != null);
            }

            #endregion
        }

        private class MemberInputTreeNodeComparer : IComparer
        {
            /// <summary>
            /// Multiplies every comparison by minus one when false, reversing the order.
            /// </summary>
            private readonly bool _ascending;

            public MemberInputTreeNodeComparer()
                : this(true)
            {
            }

            public MemberInputTreeNodeComparer(bool ascending)
            {
                _ascending = ascending;
            }

            [SecuritySafeCritical]
            public int Compare([CanBeNull] object x, [CanBeNull] object y)
            {
                var x_TreeNode = x as TreeNode;
                var y_TreeNode = y as TreeNode;

                if (x_TreeNode == null)
                {
                    return y_TreeNode == null ? 0 : -1;
                }

                // StrCmpLogicalW compares digit runs by numeric value, so "Item2" sorts before
                // "Item10".
                return y_TreeNode == null
                    ? 1
                    : SafeNativeMethods.StrCmpLogicalW(x_TreeNode.Text, y_TreeNode.Text)*(this._ascending ? 1 : -1);
            }
        }
    }
}
