/*
 * Lets the user pick a member, possibly nested several levels deep, from a tree of reflected
 * members shown in a TreeView, with toolbar buttons that filter by member kind, switch between
 * categorized and alphabetical grouping, and jump to a default member. Setting Members drops the
 * cached MemberRootTreeNode, and Initialize then syncs the toolbar while FillMemberTreeView
 * rebuilds the visible nodes from that node model. Under each collapsed expandable node it puts a
 * placeholder child, so real children are built only when the node is expanded or searched.
 * Between BeginInit and EndInit the setters only store values and queue selection requests, and
 * EndInit runs one full Initialize that applies them. Selection changes raise
 * SelectedMemberChanged, while accept, cancel, double-click and the default-member button raise
 * CommandInvoked, with EscapePressed telling the handler which way the user left.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Implements a user control that provides the user's ability to select a member from a preset structure.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [DesignableAttribute]
    [ToolboxItem(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable", Justification = "This type is an appearance component, it is not auto-updateable.")] // INTENTIONAL
    public partial class MemberPathInput : UserControl, ISupportInitialize
    {
        #region Public constants

        /// <summary>
        /// The value of member types that are used by default.
        /// </summary>
        public const MemberTypes DefaultAllowedMemberTypes = MemberTypes.All;

        /// <summary>
        /// The value of property <see cref="AutoExpandCategory"/> that is used by default.
        /// </summary>
        public const bool DefaultAutoExpandCategory = true;

        /// <summary>
        /// The value of property <see cref="Categorized"/> that is used by default.
        /// </summary>
        public const bool DefaultCategorized = true;

        /// <summary>
        /// The value of property <see cref="CommandButtonsVisible"/> that is used by default.
        /// </summary>
        public const bool DefaultCommandButtonsVisible = false;

        /// <summary>
        /// The value of property <see cref="DisableUnusedFilterButtons"/> that is used by default.
        /// </summary>
        public const bool DefaultDisableUnusedFilterButtons = true;

        /// <summary>
        /// The value of member type filter that is used by default.
        /// </summary>
        public const MemberInputMemberReturnedTypes DefaultExpandablePropertyTypes =
            MemberInputMemberReturnedTypes.Class | MemberInputMemberReturnedTypes.Other;

        /// <summary>
        /// The value of property <see cref="InvisibleUnusedFilterButtons"/> that is used by default.
        /// </summary>
        public const bool DefaultInvisibleUnusedFilterButtons = false;

        /// <summary>
        /// The value of the allowed member types that are used by default.
        /// </summary>
        public const MemberTypes DefaultFinalMemberTypeFilter = MemberTypes.All;

        /// <summary>
        /// The value of property <see cref="GroupedMethodsWithOneParameter"/> that is used by default.
        /// </summary>
        public const bool DefaultGroupedMethodsWithOneParameter = false;

        /// <summary>
        /// The value of property <see cref="ShowOverloadsCount"/> that is used by default.
        /// </summary>
        public const bool DefaultShowOverloadsCount = true;

        #endregion

        #region Private constants

        /// <summary>
        /// Image key that GetImageKey returns for a member type of zero, which is what non-category
        /// nodes without a member get; it is registered under this key in SmallImageList.
        /// </summary>
        [LocalizationRequired(false)]
        private const string NoneMemberType = "None";
        /// <summary>
        /// Image key for members whose type has none of the Property, Event, Method or Field bits,
        /// such as constructors or nested types.
        /// </summary>
        [LocalizationRequired(false)]
        private const string OtherMemberType = "Others";
        /// <summary>
        /// Image key given to category rows when the root level is grouped by category;
        /// SmallImageList registers the categorized picture under it.
        /// </summary>
        [LocalizationRequired(false)]
        private const string CategoryMemberType = "Category";
        /// <summary>
        /// Every MemberTypes bit except Event, Field, Method and Property. The Others filter button
        /// adds or removes this whole mask at once, so constructors, nested types, type-info and
        /// custom members are shown or hidden together.
        /// </summary>
        private const MemberTypes OthersMemberTypes = (MemberTypes) ~(MemberTypes.Event |
            MemberTypes.Field | MemberTypes.Method | MemberTypes.Property);
        /// <summary>
        /// The union of every defined MemberTypes flag, including Custom, which MemberTypes.All
        /// leaves out; it seeds both the allowed final types and the used types.
        /// </summary>
        private const MemberTypes AllMemberTypes = MemberTypes.Constructor | MemberTypes.Event |
            MemberTypes.Field | MemberTypes.Method | MemberTypes.Property | MemberTypes.TypeInfo | MemberTypes.Custom |
            MemberTypes.NestedType;

        #endregion

        #region Other private constants

        /// <summary>
        /// Guards the lazy creation of the shared image list so that concurrent first uses from
        /// several instances build it only once.
        /// </summary>
        [NotNull]
        private static readonly object SmallImageListLock = new object();

        #endregion

        #region Private static fields

        /// <summary>
        /// One image list shared by every instance of the control; it is built on first access
        /// through SmallImageList and is not replaced afterwards.
        /// </summary>
        [CanBeNull]
        private static ImageList _smallImageList;

        #endregion

        #region Private fields

        /// <summary>
        /// True between BeginInit and EndInit; setters then only store their values and leave the
        /// rebuild to the Initialize call that EndInit triggers.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _initializing;
        /// <summary>
        /// Cached node model built from _members; it is reset to null whenever Members is assigned
        /// and rebuilt lazily by RootTreeNode on the next read.
        /// </summary>
        [CanBeNull]
        private MemberRootTreeNode _rootTreeNode;
        /// <summary>
        /// Top-level members given by the caller; until Members is set it stays empty, so the tree
        /// shows only the no-items message row.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEnumerable<MemberInfo> _members = Enumerable.Empty<MemberInfo>();
        /// <summary>
        /// Raised while UpdateMemberTypeFilterButtonsChecked writes the Checked states, so
        /// MemberTypeFilterButtonChanged ignores state it did not get from the user.
        /// </summary>
        private bool _memberTypeFilterButtonsInitializing;
        /// <summary>
        /// Raised while the Class and Struct buttons are synced, so
        /// ExpandablePropertyTypesButtonChanged does not write their state back into
        /// IntermediateReturnedTypes.
        /// </summary>
        private bool _expandablePropertyTypesButtonsInitializing;
        /// <summary>
        /// Raised while the categorized and alphabetical buttons are synced, so
        /// CategoryButtonsChanged does not react to those writes.
        /// </summary>
        private bool _categoryButtonsInitializing;
        /// <summary>
        /// Member kinds treated as present; Initialize copies _allowedFinalMemberTypes into it, and
        /// the filter buttons are enabled or shown from these bits.
        /// </summary>
        private MemberTypes _usedMemberTypes = AllMemberTypes;
        /// <summary>
        /// Member kinds that may end a selectable path; FillMemberTreeNodeFromSource combines it
        /// with _finalMemberTypeFilter by AND to decide which nodes are selectable.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _allowedFinalMemberTypes = AllMemberTypes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showOverloadsCount = DefaultShowOverloadsCount;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _invisibleUnusedFilterButtons;
        /// <summary>
        /// Member kinds the user currently shows through the filter buttons; all bits are on until
        /// a button or the MemberTypeFilter setter clears some.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _finalMemberTypeFilter = DefaultFinalMemberTypeFilter;
        /// <summary>
        /// Return-type kinds whose members may be expanded; the Class and Struct toolbar buttons
        /// add or remove their bits.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberInputMemberReturnedTypes _intermediateMemberReturnedTypes = DefaultExpandablePropertyTypes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _categorized = DefaultCategorized;
        /// <summary>
        /// Path to reselect after the tree is rebuilt; it also keeps a requested path whose node
        /// could not be shown yet, so a later rebuild can select it once it becomes visible.
        /// </summary>
        [NotNull]
        private MemberInfoPath _originalSelectedMemberInfoPath = MemberInfoPath.Empty;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _commandButtonsVisible = DefaultCommandButtonsVisible;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disableUnusedFilterButtons = DefaultDisableUnusedFilterButtons;
        /// <summary>
        /// Set when SelectedMemberInfoPath is assigned during initialization; Initialize then
        /// applies _newSelectedMemberInfoPath once the tree exists.
        /// </summary>
        private bool _initializeSelectedMemberInfoPath;
        [NotNull]
        private MemberInfoPath _newSelectedMemberInfoPath = MemberInfoPath.Empty;
        /// <summary>
        /// Member path stored by SelectedMemberPath during initialization and applied by Initialize
        /// after the path held in _newSelectedMemberInfoPath.
        /// </summary>
        [LocalizationRequired(false)]
        [CanBeNull]
        private string _newSelectedMemberPath;
        private bool _initializeSelectedMemberPath;
        /// <summary>
        /// Set after a selection is cleared by code; while it is set, memberTreeView_BeforeSelect
        /// cancels selections whose action is Unknown, so the tree view does not pick a node on its
        /// own until the user selects by key or mouse.
        /// </summary>
        private bool _stopSelectWhileKeyOrMouseSelect;
        /// <summary>
        /// Last path reported through SelectedMemberChanged; it keeps the event from firing again
        /// when a rebuild leaves the selection on the same path.
        /// </summary>
        [NotNull]
        private MemberInfoPath _lastSelectedMemberInfoPath = MemberInfoPath.Empty;
        /// <summary>
        /// True while the tree is being rebuilt; selection events are held back, and setting it
        /// back to false runs one change check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _viewInitializing;
        /// <summary>
        /// Member found in the node model by the default-member button when no tree node could be
        /// selected; SelectedMemberInfoTreeNode returns it while nothing is selected, and the next
        /// selection event clears it.
        /// </summary>
        [CanBeNull]
        private MemberInfoTreeNode _forcedMemberInfoTreeNode;
        /// <summary>
        /// Shared tag of the placeholder child put under collapsed expandable nodes so the expand
        /// glyph shows; ContainsDummyNode compares tags against this exact reference.
        /// </summary>
        [NotNull]
        private readonly object _dummyNode = new object();
        /// <summary>
        /// Path of the default member; IsDefaultMember shows its node in bold, and the
        /// default-member button selects it.
        /// </summary>
        [LocalizationRequired(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private string _defaultMemberPath;

        #endregion

        #region Other private fields

        /// <summary>
        /// Owns components that must be disposed with the control, here the tool tip and the image
        /// list used by the accept and cancel buttons.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        #endregion

        #region Designer-generated fields

        /// <summary>
        /// Small images for the accept and cancel buttons, loaded from the control's resources.
        /// </summary>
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
        private System.Windows.Forms.ToolTip toolTip1;
        [NotNull]
        private ToolStripSeparator toolStripSeparator3;
        [NotNull]
        private ToolStripButton selectDefaultMemberToolStripButton;
        #endregion

        #region Visual Studio support

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberPathInput"/> class.
        /// </summary>
        public MemberPathInput()
        {
            // Creates the child controls and wires their events; the statements below depend on
            // memberTreeView existing.
            this.InitializeComponent();
            // All instances use the one static image list, so its pictures are loaded only once.
            this.memberTreeView.ImageList = SmallImageList;
            // AutoExpandCategory and GroupedMethodsWithOneParameter are auto-properties, so their
            // defaults are assigned here to match their DefaultValue attributes.
            this.AutoExpandCategory = DefaultAutoExpandCategory;
            this.GroupedMethodsWithOneParameter = DefaultGroupedMethodsWithOneParameter;
            // Keeps sibling nodes sorted by their text in natural order through StrCmpLogicalW, so
            // for example Item2 comes before Item10 regardless of the order nodes are added.
            this.memberTreeView.TreeViewNodeSorter = new MemberInputTreeNodeComparer();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Contains all members on basic level.
        /// </summary>
        [Category("Configuration")]
        [Description("Contains all members on basic level.")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
            Justification = "MemberInfo is not serializable for CLR, just for SDK.")] // INTENTIONAL
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport",
            Justification = "This is a mandatory property and the code is safe to run without it.")] // INTENTIONAL
        public IEnumerable<MemberInfo> Members
        {
            get => this._members;
            set
            {
                // Null is rejected; an empty sequence clears the tree and leaves only the no-items
                // message row.
                Contract.Requires<ArgumentNullException>(value != null);

                this._members = value;
                // Drops the cached node model so RootTreeNode rebuilds it from the new members,
                // and from the current provider, on its next read.
                this._rootTreeNode = null;
                // During initialization the rebuild waits for EndInit; otherwise a full Initialize
                // also forgets the remembered selection and the Escape state.
                if (!this._initializing)
                    this.Initialize(false);
            }
        }

        /// <summary>
        /// Provider of members.
        /// </summary>
        [Category("Configuration")]
        [Description("Provider of members.")]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
            Justification = "The type provides its own server-side type conversion.")] // INTENTIONAL
        [CanBeNull]
        public IMemberInfoProvider MemberInfoProvider { get; set; }

        /// <summary>
        /// Path of default member.
        /// </summary>
        [Category("Configuration")]
        [Description("Path of default member.")]
        [DefaultValue(null)]
        [LocalizationRequired(false)]
        [CanBeNull]
        public string DefaultMemberPath
        {
            get => this._defaultMemberPath;
            set
            {
                // No comparison with the old value is made; outside initialization
                // Initialize(true) refills the tree while keeping the current selection, so the
                // bold style moves to the new default member and the default-member button is
                // updated.
                if (this._initializing)
                    this._defaultMemberPath = value;
                else
                {
                    this._defaultMemberPath = value;
                    this.Initialize(true);
                }
            }
        }

        /// <summary>
        /// Indicates which member types are allowed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates which member types are allowed.")]
        [DefaultValue(DefaultAllowedMemberTypes)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
            Justification = "This type provides its own server-side type conversion.")] // INTENTIONAL
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public MemberTypes AllowedFinalMemberTypes
        {
            get => this._allowedFinalMemberTypes;
            set
            {
                if (this._initializing)
                    this._allowedFinalMemberTypes = value;
                else
                {
                    // Rebuilds only on a real change. Initialize also copies this value into
                    // _usedMemberTypes, which can clear filter bits and disable buttons through
                    // UpdateMemberTypeFilterButtonVisibility.
                    if (this._allowedFinalMemberTypes != value)
                    {
                        this._allowedFinalMemberTypes = value;
                        this.Initialize(true);
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether count of overloads is displayed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether count of overloads is displayed.")]
        [DefaultValue(DefaultShowOverloadsCount)]
        public bool ShowOverloadsCount
        {
            get => this._showOverloadsCount;
            set
            {
                if (this._initializing)
                    this._showOverloadsCount = value;
                else
                {
                    if (this._showOverloadsCount != value)
                    {
                        // The node labels change with this flag, so the tree is refilled;
                        // FillMemberTreeView keeps the current selection across the refill.
                        this._showOverloadsCount = value;
                        this.Initialize(true);
                    }
                }
            }
        }

        /// <summary>
        /// Member type filter.
        /// </summary>
        [Category("Configuration")]
        [Description("Member type filter.")]
        [DefaultValue(DefaultFinalMemberTypeFilter)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
            Justification = "This type provides its own server-side type conversion.")] // INTENTIONAL
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        public MemberTypes MemberTypeFilter
        {
            get => this._finalMemberTypeFilter;
            set
            {
                if (this._initializing)
                    this._finalMemberTypeFilter = value;
                else
                {
                    // On a real change the filter buttons' Checked states are synced first, then
                    // the visible tree is refilled from the existing node model.
                    if (this._finalMemberTypeFilter != value)
                    {
                        this._finalMemberTypeFilter = value;
                        this.UpdateMemberTypeFilterButtonsChecked();
                        this.MemberTypeFilterChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates which member types are expandable.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates which member types are expandable.")]
        [DefaultValue(DefaultExpandablePropertyTypes)]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
            Justification = "This type provides its own server-side type conversion.")] // INTENTIONAL
        public MemberInputMemberReturnedTypes IntermediateReturnedTypes
        {
            get => this._intermediateMemberReturnedTypes;
            set
            {
                if (this._initializing)
                    this._intermediateMemberReturnedTypes = value;
                else
                {
                    if (this._intermediateMemberReturnedTypes != value)
                    {
                        // On a real change the Class and Struct buttons are synced and the visible
                        // tree is refilled from the existing node model, which is not rebuilt.
                        this._intermediateMemberReturnedTypes = value;
                        this.UpdateExpandablePropertyTypesButtonsChecked();
                        this.ExpandablePropertyTypesChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether members are grouped by category.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether members are grouped by category.")]
        [DefaultValue(DefaultCategorized)]
        public bool Categorized
        {
            get => this._categorized;
            set
            {
                if (this._initializing)
                    this._categorized = value;
                else
                {
                    if (this._categorized != value)
                    {
                        // The buttons are synced and the tree refilled; only the root level is
                        // grouped into categories, as GetSourceForFillTreeNode decides.
                        this._categorized = value;
                        this.UpdateCategorizeButtonsChecked();
                        this.CategorizedChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether categories are auto expanded.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether categories are auto expanded.")]
        [DefaultValue(DefaultAutoExpandCategory)]
        public bool AutoExpandCategory { get; set; }

        /// <summary>
        /// Indicates whether overloads methods with one parameter are grouped.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether overloads methods with one parameter are grouped.")]
        [DefaultValue(DefaultGroupedMethodsWithOneParameter)]
        public bool GroupedMethodsWithOneParameter { get; set; }

        /// <summary>
        /// Indicates whether control is initializing.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether control is initializing.")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Initializing
        {
            get => this._initializing;
            private set
            {
                // Only real transitions call InitializingChanged, so a second BeginInit while
                // already initializing does nothing, and the first EndInit ends the block and runs
                // Initialize.
                if (this._initializing != value)
                {
                    this._initializing = value;
                    this.InitializingChanged();
                }
            }
        }

        /// <summary>
        /// Indicates whether unused filter buttons are not visible.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are not visible.")]
        [DefaultValue(DefaultInvisibleUnusedFilterButtons)]
        public bool InvisibleUnusedFilterButtons
        {
            get => this._invisibleUnusedFilterButtons;
            set
            {
                // Applied at once, even during initialization, using the member types recorded as
                // used at that moment.
                this._invisibleUnusedFilterButtons = value;
                this.UpdateMemberTypeFilterButtonVisibility();
            }
        }

        /// <summary>
        /// Indicates whether unused filter buttons are disabled.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are disabled.")]
        [DefaultValue(DefaultDisableUnusedFilterButtons)]
        public bool DisableUnusedFilterButtons
        {
            get => this._disableUnusedFilterButtons;
            set
            {
                // Applied at once; UpdateMemberTypeFilterButtonVisibility writes Enabled only when
                // this is true, and in that case also narrows MemberTypeFilter to the used types.
                this._disableUnusedFilterButtons = value;
                this.UpdateMemberTypeFilterButtonVisibility();
            }
        }

        /// <summary>
        /// Indicates whether accept and cancel buttons are visible.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether accept and cancel buttons are visible.")]
        [DefaultValue(DefaultCommandButtonsVisible)]
        public bool CommandButtonsVisible
        {
            get => this._commandButtonsVisible;
            set
            {
                // Shows or hides the whole panel that holds the accept and cancel buttons.
                this._commandButtonsVisible = value;
                this.UpdateCommandsButtonVisibility();
            }
        }

        /// <summary>
        /// The currently selected member path.
        /// </summary>
        [Category("Configuration")]
        [Description("The currently selected member path.")]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
            Justification = "The type provides its own server-side type conversion.")] // INTENTIONAL
        public MemberInfoPath SelectedMemberInfoPath
        {
            get
            {
                // Never null: with no selectable node selected and no forced member, the empty
                // path is returned.
                MemberInfoTreeNode node = this.SelectedMemberInfoTreeNode;
                return (node == null ? MemberInfoPath.Empty : node.MemberInfoPath);
            }
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);

                // During initialization the path is only queued, and Initialize applies it after
                // the tree has been filled.
                if (this._initializing)
                {
                    this._newSelectedMemberInfoPath = value;
                    this._initializeSelectedMemberInfoPath = true;
                }
                else
                {
                    // A direct assignment cancels any path that was queued during initialization.
                    this._initializeSelectedMemberInfoPath = false;
                    // Assigning the path that is already selected does nothing, so no event is
                    // raised.
                    if (!this.SelectedMemberInfoPath.Equals(value))
                    {
                        if (value.Any())
                        {
                            // FindTreeNode walks the tree level by level and fills placeholder
                            // nodes on the way, so a deep path can be found even if its parents
                            // were never expanded.
                            TreeNode treeNode = this.FindTreeNode(value);
                            if (treeNode != null)
                            {
                                this.SelectNode(treeNode);
                                return;
                            }
                            // The node could not be found, for example because filters hide it;
                            // the path is remembered so the next FillMemberTreeView selects it if
                            // it becomes visible.
                            this._originalSelectedMemberInfoPath = value;
                        }
                        this.SelectNode(null);
                        // Set after SelectNode, which resets it, so that
                        // memberTreeView_BeforeSelect cancels the tree view's own Unknown-action
                        // selections until the user acts.
                        this._stopSelectWhileKeyOrMouseSelect = true;
                    }
                }
            }
        }

        /// <summary>
        /// The path of currently selected member.
        /// </summary>
        [Category("Configuration")]
        [Description("The path of currently selected member.")]
        [LocalizationRequired(false)]
        [DefaultValue(null)]
        [CanBeNull]
        public string SelectedMemberPath
        {
            get
            {
                // Null when nothing selectable is selected; otherwise the names from the root
                // down, joined by ElementPath.PathFromElements.
                MemberInfoTreeNode memberInfoTreeNode = this.SelectedMemberInfoTreeNode;
                return (memberInfoTreeNode == null ? null : memberInfoTreeNode.MemberPath);
            }
            set
            {
                // During initialization the path is only queued; Initialize applies it after any
                // queued SelectedMemberInfoPath, so this one wins if both were set.
                if (this._initializing)
                {
                    this._newSelectedMemberPath = value;
                    this._initializeSelectedMemberPath = true;
                }
                else
                {
                    this._initializeSelectedMemberPath = false;
                    // A null value skips the search and simply clears the selection.
                    if (value != null)
                    {
                        // Searches the visible tree by name, filling placeholder nodes on the way;
                        // a match is selected and revealed.
                        TreeNode treeNode = this.FindTreeNode(value);
                        if (treeNode != null)
                        {
                            this.SelectNode(treeNode);
                            return;
                        }
                        // The name is looked up again in the node model, which ignores the
                        // filters, so a hidden member can still be remembered and reselected after
                        // a filter change.
                        MemberInfoTreeNode memberInfoTreeNode = this.RootTreeNode.FindMemberInfoTreeNode(value);
                        if (memberInfoTreeNode != null)
                            this._originalSelectedMemberInfoPath = memberInfoTreeNode.MemberInfoPath;
                    }
                    // Clears the selection, then raises the stop flag after SelectNode has reset
                    // it, so the tree view does not pick a node on its own.
                    this.SelectNode(null);
                    this._stopSelectWhileKeyOrMouseSelect = true;
                }
            }
        }

        /// <summary>
        /// Indicates whether escape was pressed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether escape was pressed.")]
        [DefaultValue(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EscapePressed { get; private set; }

        #endregion

        #region Public events

        /// <summary>
        /// Occurs whenever the accept or cancel commands are invoked.
        /// </summary>
        [Category("Action")]
        [Description("Occurs whenever the accept or cancel commands are invoked.")]
        [field: NonSerialized]
        public event EventHandler CommandInvoked;

        /// <summary>
        /// Occurs whenever the SelectedMemberPath property for this MemberPathInput changes.
        /// </summary>
        [Category("Action")]
        [Description("Occurs whenever the SelectedMemberPath property for this MemberPathInput changes.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SelectedMemberPath",
            Justification = "SelectedMemberPath is a proper name; Property name and type are self-describing.")] // INTENTIONAL
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MemberPathInput",
            Justification = "MemberPathInput is a proper name; Type name and type are self-describing.")] // INTENTIONAL
        [field: NonSerialized]
        public event EventHandler SelectedMemberChanged;

        #endregion

        #region Public methods

        #region ISupportInitialize

        /// <summary>
        /// Starts an initialization block.
        /// </summary>
        public void BeginInit()
        {
            // Setters store their values from now on without rebuilding, and InitializingChanged
            // drops selection requests left from an earlier block.
            this.Initializing = true;
        }

        /// <summary>
        /// Completes an initialization block.
        /// </summary>
        public void EndInit()
        {
            // Ending the block runs a full Initialize through InitializingChanged, which applies
            // every value and queued selection stored meanwhile.
            this.Initializing = false;
        }

        #endregion

        #region Overridden from base

        /// <summary>
        /// Processes a dialog key.
        /// </summary>
        /// <param name="keyData">One of the <see cref="Keys"/> values that represents the key to process.</param>
        /// <returns>
        /// <b>true</b> if the key was processed by the control; otherwise, <b>false</b>.
        /// </returns>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "This should be perfectly safe.")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands",
            Justification = "This code is safe on its own and only uses public interfaces of the deeply nested framework classes.")] // INTENTIONAL
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape only sets the flag; the key is still passed on to the base handling, so the
            // return value is the base result.
            if (keyData == Keys.Escape)
                this.EscapePressed = true;
            return base.ProcessDialogKey(keyData);
        }

        #endregion

        #endregion

        #region Protected methods

        /// <summary>
        /// Resets the <see cref="SelectedMemberInfoPath"/> property to its default value.
        /// </summary>
        protected void ResetSelectedMemberInfoPath()
        {
            // Goes through the normal setter, which clears the selection and raises the stop flag.
            this.SelectedMemberInfoPath = MemberInfoPath.Empty;
        }

        /// <summary>
        /// Indicates whether the value of the <see cref="SelectedMemberInfoPath"/> property should be persisted.
        /// </summary>
        /// <returns>
        /// <b>false</b> if the property should not be persisted because it is set to its default value; <b>true</b> otherwise.
        /// </returns>
        protected bool ShouldSerializeSelectedMemberInfoPath()
        {
            // The selection is persisted only when a member is selected, because the empty path is
            // the default.
            return !this.SelectedMemberInfoPath.IsEmpty;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets image key from member type.
        /// </summary>
        /// <returns>
        /// Image key for member type.
        /// </returns>
        [LocalizationRequired(false)]
        [NotNull]
        private static string GetImageKey(MemberTypes memberType)
        {
            // Checks the flags in a fixed order, so a combined value such as Property|Method gets
            // the Property image, and anything without these four bits gets the Others image.
            if (memberType == 0)
                return NoneMemberType;
            if ((memberType & MemberTypes.Property) == MemberTypes.Property)
                return MemberTypes.Property.ToString();
            if ((memberType & MemberTypes.Event) == MemberTypes.Event)
                return MemberTypes.Event.ToString();
            if ((memberType & MemberTypes.Method) == MemberTypes.Method)
                return MemberTypes.Method.ToString();
            if ((memberType & MemberTypes.Field) == MemberTypes.Field)
                return MemberTypes.Field.ToString();
            return OtherMemberType;
        }

        /// <summary>
        /// Stores the information about expansion to the <see cref="MemberInputTreeNode.WasExpanded"/> property of nodes
        /// for performance optimization reasons.
        /// </summary>
        /// <param name="nodes">
        /// The list of nodes to handle.
        /// </param>
        private static void RememberExpandedNodes([NotNull] TreeNodeCollection nodes)
        {
            // Walks every level recursively and copies each node's expanded state into its model
            // node, which outlives the TreeNode, so FillMemberTreeNodeFromSource can re-expand it
            // after the tree is cleared; rows without a model tag are skipped.
            foreach (TreeNode node in nodes)
            {
                var treeNode = node.Tag as MemberInputTreeNode;
                if (treeNode != null)
                    treeNode.WasExpanded = node.IsExpanded;
                RememberExpandedNodes(node.Nodes);
            }
        }

        /// <summary>
        /// Scrolls the tree view if the previously selected node is not visible.
        /// </summary>
        private static void VisibleNode([CanBeNull] TreeNode treeNode)
        {
            // Null means there is nothing to reveal; EnsureVisible expands collapsed parents and
            // scrolls, and it is skipped for nodes already visible.
            if (treeNode != null)
            {
                if (!treeNode.IsVisible)
                    treeNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Indicates whether member can be selected.
        /// </summary>
        /// <param name="treeNode">
        /// Member tree node.
        /// </param>
        /// <returns>
        /// <b>true</b> if the <paramref name="treeNode"/> can be selected; otherwise, <b>false</b>.
        /// </returns>
        private static bool IsAcceptable([CanBeNull] TreeNode treeNode)
        {
            // Only nodes built from the model can qualify, and CanBeSelected on them was set
            // during filling from the allowed and filter masks; placeholder and message rows
            // always give false.
            if (treeNode != null)
            {
                var memberInputTreeNode = treeNode.Tag as MemberInputTreeNode;
                if (memberInputTreeNode != null)
                    if (memberInputTreeNode.CanBeSelected)
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Indicates whether member can be set to the focus.
        /// </summary>
        /// <param name="treeNode">
        /// Member tree node.
        /// </param>
        /// <returns>
        /// <b>true</b> if the <paramref name="treeNode"/> can be focused; otherwise, <b>false</b>.
        /// </returns>
        private static bool IsFocusable([CanBeNull] TreeNode treeNode)
        {
            // Any node with a tag counts, including category rows and the placeholder; only the
            // empty-message row, which has no tag, is not focusable.
            return (treeNode != null && treeNode.Tag != null);
        }

        /// <summary>
        /// Built lazily under a lock; if adding an image throws, the partly built list is disposed
        /// and the exception goes on, leaving the field null so the next access tries again.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "Object is only referenced by value.")] // INTENTIONAL
        private static ImageList SmallImageList
        {
            get
            {
                lock (SmallImageListLock)
                {
                    if (_smallImageList == null)
                    {
                        ImageList smallImageList = null;
                        try
                        {
                            // 16 by 16 images with 32-bit color; magenta pixels are drawn
                            // transparent.
                            smallImageList = new ImageList
                            {
                                ImageSize = new Size(16, 16),
                                TransparentColor = Color.Magenta,
                                ColorDepth = ColorDepth.Depth32Bit,
                            };
                            // The keys must match the strings GetImageKey returns and the
                            // CategoryMemberType key, because nodes refer to images only by key.
                            smallImageList.Images.Add(NoneMemberType, Resource1.noneMemberType);
                            smallImageList.Images.Add(MemberTypes.Property.ToString(), Resource1.propertyMemberType);
                            smallImageList.Images.Add(MemberTypes.Event.ToString(), Resource1.eventMemberType);
                            smallImageList.Images.Add(MemberTypes.Method.ToString(), Resource1.methodMemberType);
                            smallImageList.Images.Add(MemberTypes.Field.ToString(), Resource1.fieldMemberType);
                            smallImageList.Images.Add(OtherMemberType, Resource1.othersMemberType);
                            smallImageList.Images.Add(CategoryMemberType, Resource1.categorized);
                        }
                        catch (Exception)
                        {
                            if (smallImageList != null)
                                smallImageList.Dispose();
                            throw;
                        }
                        _smallImageList = smallImageList;
                    }
                    return _smallImageList;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the tree view is initializing.
        /// </summary>
        /// <value>
        /// <b>true</b> if the tree view is initializing; otherwise, <b>false</b>.
        /// </value>
        private bool ViewInitializing
        {
            get => this._viewInitializing;
            set
            {
                // When the flag goes back to false, one selection-change check runs, so a rebuild
                // that moved the selection raises SelectedMemberChanged at most once.
                if (this._viewInitializing != value)
                {
                    this._viewInitializing = value;
                    if (!this._viewInitializing)
                        this.MemberTreeViewAfterSelect();
                }
            }
        }

        /// <summary>
        /// Gets the selected member info tree node.
        /// </summary>
        /// <value>
        /// The selected member info tree node.
        /// </value>
        [CanBeNull]
        private MemberInfoTreeNode SelectedMemberInfoTreeNode
        {
            get
            {
                // With nothing selected in the tree, the member forced by the default-member
                // button is returned instead, which may be null.
                TreeNode node = memberTreeView.SelectedNode;
                if (node == null)
                    return this._forcedMemberInfoTreeNode;
                else
                {
                    // A selected node that may not be selected, such as a category row or a greyed
                    // member, yields null.
                    TreeNode treeNode = memberTreeView.SelectedNode;
                    if (treeNode == null)
                        return null;
                    else if (IsAcceptable(treeNode))
                        return treeNode.Tag as MemberInfoTreeNode;
                    else
                        return null;
                }
            }
        }

        /// <summary>
        /// Gets the root tee node.
        /// </summary>
        /// <value>
        /// The root tee node.
        /// </value>
        [NotNull]
        private MemberRootTreeNode RootTreeNode
        {
            // Built on first read from the current members, using an EmptyMemberInfoProvider when
            // none is set. GroupedMethodsWithOneParameter is read only here, so a later change has
            // no effect until Members is assigned again and the cached node is dropped.
            get => this._rootTreeNode ?? (this._rootTreeNode = new MemberRootTreeNode(this._members,
                this.MemberInfoProvider ?? new EmptyMemberInfoProvider(), this.GroupedMethodsWithOneParameter));
        }

        /// <summary>
        /// Fills the tree view by members.
        /// </summary>
        private void FillMemberTreeView()
        {
            // The current selection is read before the nodes are cleared; an empty selection keeps
            // the path already remembered instead of overwriting it.
            var selectedMemberInfoPath = this.SelectedMemberInfoPath; // INTENTIONAL
            if (selectedMemberInfoPath.Any())
                this._originalSelectedMemberInfoPath = selectedMemberInfoPath;

            // The previous value is restored at the end, so a fill nested inside Initialize leaves
            // the change check to Initialize.
            bool oldViewInitializing = this.ViewInitializing;
            this.ViewInitializing = true;

            // Stops repainting for the whole rebuild; nested fills pass updateTreeView false and
            // do not call BeginUpdate again.
            this.memberTreeView.BeginUpdate();
            // Expansion states must be saved before Clear, because clearing discards the TreeNode
            // objects that hold them.
            RememberExpandedNodes(this.memberTreeView.Nodes);
            this.memberTreeView.Nodes.Clear();

            // Collects whether any member of an allowed type exists, so an empty tree can say
            // whether filters hid everything or there was nothing to show.
            bool anyAllowedMember = false;
            this.FillMemberTreeNode(this.memberTreeView.Nodes, this.RootTreeNode, true, ref anyAllowedMember, false);
            // Restores the selection through the public setter, which searches and fills the path
            // to it; if the path is now hidden, it stays remembered.
            this.SelectedMemberInfoPath = this._originalSelectedMemberInfoPath;
            // With no visible nodes a single italic row explains why: the filter message if
            // allowed members exist, otherwise the no-items message. It has no Tag, so
            // BeforeSelect refuses to select it.
            if (this.memberTreeView.Nodes.Count == 0)
            {
                TreeNode node = this.memberTreeView.Nodes.Add(anyAllowedMember ?
                    Resource1.MemberInput_NoItemsFilterAppliedText : Resource1.MemberInput_NoItemsText);
                this.ModifyStyle(node, false, false, true, false, false);
            }
            this.memberTreeView.EndUpdate();

            // Reveals the restored selection after EndUpdate, scrolling the tree when needed.
            MemberPathInput.VisibleNode(this.memberTreeView.SelectedNode);

            this.ViewInitializing = oldViewInitializing;
        }

        /// <summary>
        /// Fills the children of the tree node by members.
        /// </summary>
        private void FillMemberTreeNode([NotNull] TreeNodeCollection nodes, [NotNull] MemberInputTreeNode nodeSource,
            bool isRootLevel, ref bool anyAllowedMember, bool updateTreeView = true)
        {
            // Picks either category groups or member nodes as the children, then turns them into
            // TreeNodes.
            bool areCategories;
            Collection<MemberInputTreeNode> source = this.GetSourceForFillTreeNode(nodeSource, isRootLevel, out areCategories);
            this.FillMemberTreeNodeFromSource(nodes, source, areCategories, updateTreeView, ref anyAllowedMember);
        }

        /// <summary>
        /// Fills the children of the tree node by members.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
        private void FillMemberTreeNodeFromSource([NotNull] TreeNodeCollection nodes,
            [NotNull] Collection<MemberInputTreeNode> source, bool areCategories, bool updateTreeView, ref bool anyAllowedMember)
        {
            // Only lazy fills from expansion or search pass true; during FillMemberTreeView the
            // outer BeginUpdate already covers the work.
            if (updateTreeView)
                this.memberTreeView.BeginUpdate();
            // Removes existing children, including the placeholder, before the real children are
            // added.
            nodes.Clear();

            foreach (MemberInputTreeNode memberInputTreeNodeCurrent in source)
            {
                bool showAsAllowed = false;
                bool showAsNotAllowed = false;
                bool showAsAllowedOrNotAllowed = false;
                MemberInfoTreeNode memberInfoTreeNode = memberInputTreeNodeCurrent as MemberInfoTreeNode;
                // A member is selectable only if it can end a path and its kind passes both the
                // allowed types and the user filter. For example a method with allowed types All
                // and filter Property gives Method & Property = 0, so it is not selectable, but it
                // still marks an allowed member.
                if (memberInfoTreeNode != null)
                    if (memberInfoTreeNode.IsFinalMember && memberInfoTreeNode.IsSuitableType(
                        this._allowedFinalMemberTypes & this._finalMemberTypeFilter))
                    {
                        showAsAllowed = true;
                        showAsAllowedOrNotAllowed = true;
                        anyAllowedMember = true;
                    }
                    else
                        if (!anyAllowedMember)
                            anyAllowedMember = memberInfoTreeNode.IsSuitableType(this._allowedFinalMemberTypes);
                // Three-valued: null means the node's children were never built, so it might lead
                // to a suitable member and is shown as expandable.
                bool? anySuitableNode = memberInputTreeNodeCurrent.HasAnySuitableNode(
                    this._allowedFinalMemberTypes & this._finalMemberTypeFilter);

                // A node that may lead to a suitable member is shown and made expandable even when
                // it is not selectable itself.
                if (anySuitableNode == null || anySuitableNode.Value)
                {
                    showAsAllowedOrNotAllowed = true;
                    showAsNotAllowed = true;
                    anyAllowedMember = true;
                }
                else
                    if (!anyAllowedMember)
                    {
                        // Checked against the allowed types alone, without the filter, only to
                        // choose which empty message to show.
                        bool? anyAllowedNode = memberInputTreeNodeCurrent.HasAnySuitableNode(
                            this._allowedFinalMemberTypes);
                        if (anyAllowedNode == null || anyAllowedNode.Value)
                            anyAllowedMember = true;
                    }
                // Nodes that are neither selectable nor lead to a suitable member are left out of
                // the tree.
                if (showAsAllowedOrNotAllowed)
                {
                    // Category rows get the category image, member rows the image for their
                    // overloads' member type, and any other node the None image.
                    string imageKey = (areCategories ? CategoryMemberType :
                        GetImageKey(memberInfoTreeNode == null ? 0 : memberInfoTreeNode.MemberInfoOverloads.MemberType));
                    TreeNode node = new TreeNode(this.MakeText(memberInputTreeNodeCurrent))
                    {
                        ImageKey = imageKey,
                        SelectedImageKey = imageKey,
                        Tag = memberInputTreeNodeCurrent,
                    };
                    TreeNode newNode = node;
                    bool isDefaultMember = false;
                    bool isObsolete = false;
                    if (memberInfoTreeNode != null)
                    {
                        // The tool tip starts with one description taken from the overloads and,
                        // when there is one, adds the listing of every overload after a blank
                        // line.
                        newNode.ToolTipText = memberInfoTreeNode.MemberInfoOverloads.AnyDescription;
                        string descriptions = memberInfoTreeNode.MemberInfoOverloads.ToStringAllOverloads();
                        if (!string.IsNullOrEmpty(descriptions))
                            newNode.ToolTipText = newNode.ToolTipText + Environment.NewLine + Environment.NewLine + descriptions;
                        // Bold is decided by an exact match with DefaultMemberPath; strike-out
                        // only when every overload is obsolete.
                        isDefaultMember = this.IsDefaultMember(memberInfoTreeNode);
                        isObsolete = memberInfoTreeNode.MemberInfoOverloads.AllObsolete;
                    }
                    // Nodes that are not selectable are drawn italic through the remark flag;
                    // category rows get their own bold style.
                    this.ModifyStyle(newNode, isDefaultMember, isObsolete, !showAsAllowed, false, areCategories);
                    // The model node keeps the decision, so IsAcceptable can read it later from
                    // the TreeNode tag.
                    memberInputTreeNodeCurrent.CanBeSelected = showAsAllowed;
                    nodes.Add(newNode);
                    if (showAsNotAllowed)
                    {
                        // Children are built now, and the node expanded, only if it was expanded
                        // before the last rebuild or it is a category with AutoExpandCategory on;
                        // otherwise a placeholder child is added so the expand glyph shows and
                        // BeforeExpand fills it later.
                        if (memberInputTreeNodeCurrent.WasExpanded || (areCategories && this.AutoExpandCategory))
                        {
                            this.FillMemberTreeNode(newNode.Nodes, memberInputTreeNodeCurrent, false, ref anyAllowedMember, false);
                            newNode.Expand();
                        }
                        else
                            newNode.Nodes.Add("").Tag = this._dummyNode;
                    }
                }
            }
            if (updateTreeView)
                this.memberTreeView.EndUpdate();
        }

        /// <summary>
        /// Gets the source for fill tree node.
        /// </summary>
        [NotNull]
        private Collection<MemberInputTreeNode> GetSourceForFillTreeNode([NotNull] MemberInputTreeNode nodeSource,
            bool isRootLevel, out bool areCategories)
        {
            var newSource = new Collection<MemberInputTreeNode>();
            {
                // Categories are used only at the root level; deeper levels list their member
                // nodes directly even when categorized.
                if (isRootLevel && this._categorized)
                {
                    var categorizedTreeNode = nodeSource as MemberInputCategorizedTreeNode;
                    if (categorizedTreeNode != null)
                    {
                        // Reading Categories fills the node first, so all groups are present;
                        // their order does not matter because the tree view sorts nodes by text.
                        foreach (MemberCategoryTreeNode memberCategoryTreeNode in categorizedTreeNode.Categories.Values)
                            newSource.Add(memberCategoryTreeNode);
                        areCategories = true;
                        return newSource;
                    }
                }
                // Reading Nodes fills this node's children on first use, which may call the member
                // provider.
                foreach (MemberInfoTreeNode memberInfoTreeNode in nodeSource.Nodes)
                    newSource.Add(memberInfoTreeNode);
                areCategories = false;
                return newSource;
            }
        }

        /// <summary>
        /// Makes the text for the node.
        /// </summary>
        [NotNull]
        [LocalizationRequired(true)]
        private string MakeText([NotNull] MemberInputTreeNode memberInputTreeNode)
        {
            var memberInfoTreeNode = memberInputTreeNode as MemberInfoTreeNode;
            // Uses the overloads format only when the count is shown and there are two or more
            // overloads; otherwise the plain format. Both formats receive the name and the count.
            if (memberInfoTreeNode != null)
                return (this._showOverloadsCount && memberInfoTreeNode.MemberInfoOverloads.OverloadsCount > 1
                    ? string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.MemberInput_MakeTextWithOverloadsTextFormat,
                        memberInfoTreeNode.MemberInfoOverloads.Name, memberInfoTreeNode.MemberInfoOverloads.OverloadsCount)
                    : string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resource1.MemberInput_MakeTextWithoutOverloadsTextFormat,
                        memberInfoTreeNode.MemberInfoOverloads.Name, memberInfoTreeNode.MemberInfoOverloads.OverloadsCount));
            // Category rows show their category name; any other node falls back to ToString.
            var memberCategoryTreeNode = memberInputTreeNode as MemberCategoryTreeNode;
            if (memberCategoryTreeNode != null)
                return memberCategoryTreeNode.Category;
            return memberInputTreeNode.ToString();
        }

        /// <summary>
        /// Indicates whether a <paramref name="memberInfoTreeNode"/> is default member.
        /// </summary>
        /// <param name="memberInfoTreeNode">
        /// The member info tree node.
        /// </param>
        /// <returns>
        /// <b>true</b> if member is a default member; otherwise, <b>false</b>.
        /// </returns>
        private bool IsDefaultMember([CanBeNull] MemberInfoTreeNode memberInfoTreeNode)
        {
            if (memberInfoTreeNode == null)
                return false;
            if (this._defaultMemberPath == null)
                return false;
            // The EndsWith test on the name rejects most members before MemberPath is built by
            // walking up to the root; only an exact match of the whole path counts, so another
            // member with the same name under a different parent is not bold.
            return (this._defaultMemberPath.EndsWith(memberInfoTreeNode.MemberInfoOverloads.Name, StringComparison.Ordinal)
                && memberInfoTreeNode.MemberPath.Equals(this._defaultMemberPath));
        }
        
        /// <summary>
        /// Applies the node style according to specified flags.
        /// </summary>
        /// <param name="treeNode">
        /// The tree node.
        /// </param>
        /// <param name="isDefaultMember">
        /// <b>true</b> if the node is default member.
        /// </param>
        /// <param name="isObsolete">
        /// <b>true</b> if the node is obsolete.
        /// </param>
        /// <param name="isRemark">
        /// <b>true</b> if the node is remark.
        /// </param>
        /// <param name="isNotSelectable">
        /// <b>true</b> if the node is not selectable.
        /// </param>
        /// <param name="isCategory">
        /// <b>true</b> if the node is category.
        /// </param>
        private void ModifyStyle([NotNull] TreeNode treeNode, bool isDefaultMember, bool isObsolete, bool isRemark, bool isNotSelectable, bool isCategory)
        {
            // With no flag set, the node keeps its current font and no new Font is made.
            if (!(isDefaultMember || isObsolete || isRemark || isNotSelectable || isCategory))
                return;
            // Starts from the node's own font, or the tree's font, and clears Bold so only the
            // flags below decide it.
            Font fontOriginal = treeNode.NodeFont ?? this.memberTreeView.Font;
            FontStyle styleOriginal = fontOriginal.Style;
            FontStyle stylePartial = styleOriginal & ~FontStyle.Bold;
            // Category rows are bold on the inactive caption color and ignore the other flags.
            if (isCategory)
            {
                stylePartial |= FontStyle.Bold;
                treeNode.BackColor = SystemColors.InactiveCaption;
            }
            else
            {
                // The default member is bold, obsolete members are struck out, and remark or
                // unselectable nodes are italic; these styles can combine.
                if (isDefaultMember)
                    stylePartial |= FontStyle.Bold;
                if (isObsolete)
                    stylePartial |= FontStyle.Strikeout;
                if (isRemark || isNotSelectable)
                    stylePartial |= FontStyle.Italic;
            }
            // A new Font with the combined style is assigned to the node.
            treeNode.NodeFont = new Font(fontOriginal, stylePartial);
        }

        /// <summary>
        /// Find member tree node by the specified name of member.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNode([CanBeNull] [LocalizationRequired(false)] string memberPath)
        {
            // Splits the path into names and matches one level at a time from the top of the tree
            // view; a name missing at any level, or an empty path, gives null.
            string[] memberNames = MemberInfoPath.SplitToMemberName(memberPath);
            if (!memberNames.Any())
                return null;
            TreeNodeCollection nodeCollection = this.memberTreeView.Nodes;
            TreeNode node = null;
            foreach (string memberName in memberNames)
            {
                node = this.FindTreeNode(nodeCollection, memberName);
                if (node == null)
                    return null;
                // Each matched node's placeholder is replaced by real children before descending,
                // which may build part of the node model.
                this.FillMemberTreeNodeIfNot(node);
                nodeCollection = node.Nodes;
            }
            return node;
        }

        /// <summary>
        /// Find member tree node by the specified MemberInfoPath.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] MemberInfoPath memberInfoPath)
        {
            // Same walk as the name version, but it matches by MemberInfo, so a particular
            // overload in the path finds the node that groups it.
            if (!memberInfoPath.Any())
                return null;
            TreeNodeCollection nodeCollection = this.memberTreeView.Nodes;
            TreeNode node = null;
            foreach (MemberInfo memberInfo in memberInfoPath)
            {
                node = this.FindTreeNode(nodeCollection, memberInfo);
                if (node == null)
                    return null;
                this.FillMemberTreeNodeIfNot(node);
                nodeCollection = node.Nodes;
            }
            return node;
        }

        /// <summary>
        /// Find member tree node by the specified name of member.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] TreeNodeCollection nodes, [NotNull] [LocalizationRequired(false)] string memberName)
        {
            foreach (TreeNode node in nodes)
            {
                // Category rows are looked through: each is filled and searched recursively, so a
                // member found under any category counts as being on this level.
                var categoryNode = node.Tag as MemberCategoryTreeNode;
                if (categoryNode != null)
                {
                    this.FillMemberTreeNodeIfNot(node);
                    TreeNode treeNode = this.FindTreeNode(node.Nodes, memberName);
                    if (treeNode != null)
                        return treeNode;
                }
                else
                {
                    var memberInfoNode = node.Tag as MemberInfoTreeNode;
                    // A member row matches when its overloads equal the name by
                    // MemberInfoOverloads.Equals.
                    if (memberInfoNode != null && memberInfoNode.MemberInfoOverloads.Equals(memberName))
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Find member tree node by the specified memberInfo.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] TreeNodeCollection nodes, [NotNull] MemberInfo memberInfo)
        {
            foreach (TreeNode node in nodes)
            {
                var categoryNode = node.Tag as MemberCategoryTreeNode;
                if (categoryNode != null)
                {
                    this.FillMemberTreeNodeIfNot(node);
                    TreeNode treeNode = this.FindTreeNode(node.Nodes, memberInfo);
                    if (treeNode != null)
                        return treeNode;
                }
                else
                {
                    var memberInfoNode = node.Tag as MemberInfoTreeNode;
                    // A member row matches when its overloads contain the given MemberInfo, so any
                    // overload finds the same row.
                    if (memberInfoNode != null && memberInfoNode.MemberInfoOverloads.Contains(memberInfo))
                        return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Handles the <see cref="MemberTypeFilter"/> changed event.
        /// </summary>
        private void MemberTypeFilterChanged()
        {
            // The node model is reused; only the visible tree is refilled.
            this.FillMemberTreeView();
        }

        /// <summary>
        /// Handles the <see cref="IntermediateReturnedTypes"/> changed event.
        /// </summary>
        private void ExpandablePropertyTypesChanged()
        {
            this.FillMemberTreeView();
        }

        /// <summary>
        /// Handles the <see cref="Categorized"/> property changed event.
        /// </summary>
        private void CategorizedChanged()
        {
            this.FillMemberTreeView();
        }

        /// <summary>
        /// Updates the visibility and disabled state of the buttons for filtering the member types.
        /// </summary>
        private void UpdateMemberTypeFilterButtonVisibility()
        {
            if (this._disableUnusedFilterButtons)
            {
                // Narrows the user filter to the used types, which can refill the tree through the
                // MemberTypeFilter setter. For example used types Property|Method turn an all-on
                // filter into Property|Method and disable the Events, Fields and Others buttons.
                this.MemberTypeFilter &= this._usedMemberTypes;
                this.propertiesToolStripButton.Enabled = ((this._usedMemberTypes & MemberTypes.Property) == MemberTypes.Property);
                this.eventsToolStripButton.Enabled = ((this._usedMemberTypes & MemberTypes.Event) == MemberTypes.Event);
                this.methodsToolStripButton.Enabled = ((this._usedMemberTypes & MemberTypes.Method) == MemberTypes.Method);
                this.fieldsToolStripButton.Enabled = ((this._usedMemberTypes & MemberTypes.Field) == MemberTypes.Field);
                this.othersToolStripButton.Enabled = ((this._usedMemberTypes & OthersMemberTypes) != 0);
            }
            // Visibility is set separately from Enabled; with this option off, visibility is left
            // as it is.
            if (this._invisibleUnusedFilterButtons)
            {
                this.propertiesToolStripButton.Visible = ((this._usedMemberTypes & MemberTypes.Property) == MemberTypes.Property);
                this.eventsToolStripButton.Visible = ((this._usedMemberTypes & MemberTypes.Event) == MemberTypes.Event);
                this.methodsToolStripButton.Visible = ((this._usedMemberTypes & MemberTypes.Method) == MemberTypes.Method);
                this.fieldsToolStripButton.Visible = ((this._usedMemberTypes & MemberTypes.Field) == MemberTypes.Field);
                this.othersToolStripButton.Visible = ((this._usedMemberTypes & OthersMemberTypes) != 0);
            }
        }

        /// <summary>
        /// Updates the member type filter buttons checked state.
        /// </summary>
        private void UpdateMemberTypeFilterButtonsChecked()
        {
            // The flag is raised around the writes so MemberTypeFilterButtonChanged ignores the
            // resulting state.
            this._memberTypeFilterButtonsInitializing = true;
            this.propertiesToolStripButton.Checked = ((this._finalMemberTypeFilter & MemberTypes.Property) == MemberTypes.Property);
            this.eventsToolStripButton.Checked = ((this._finalMemberTypeFilter & MemberTypes.Event) == MemberTypes.Event);
            this.methodsToolStripButton.Checked = ((this._finalMemberTypeFilter & MemberTypes.Method) == MemberTypes.Method);
            this.fieldsToolStripButton.Checked = ((this._finalMemberTypeFilter & MemberTypes.Field) == MemberTypes.Field);
            // Others is checked when any of its bits is in the filter.
            this.othersToolStripButton.Checked = ((this._finalMemberTypeFilter & OthersMemberTypes) != 0);
            this._memberTypeFilterButtonsInitializing = false;
        }

        /// <summary>
        /// Updates the property types toggle buttons checked state.
        /// </summary>
        private void UpdateExpandablePropertyTypesButtonsChecked()
        {
            this._expandablePropertyTypesButtonsInitializing = true;
            this.expandableClassToolStripButton.Checked = ((this._intermediateMemberReturnedTypes & MemberInputMemberReturnedTypes.Class) == MemberInputMemberReturnedTypes.Class);
            this.expandableStructToolStripButton.Checked = ((this._intermediateMemberReturnedTypes & MemberInputMemberReturnedTypes.Struct) == MemberInputMemberReturnedTypes.Struct);
            this._expandablePropertyTypesButtonsInitializing = false;
        }

        /// <summary>
        /// Updates the categorize toggle buttons checked state.
        /// </summary>
        private void UpdateCategorizeButtonsChecked()
        {
            this._categoryButtonsInitializing = true;
            this.categorizedStripButton.Checked = this._categorized;
            this.alphabeticalToolStripButton.Checked = !this._categorized;
            this._categoryButtonsInitializing = false;
        }

        /// <summary>
        /// Updates set default member button enabled state.
        /// </summary>
        private void UpdateSetDefaultMemberButton()
        {
            // The default-member button works only when a default path is configured.
            this.selectDefaultMemberToolStripButton.Enabled = (this._defaultMemberPath != null);
        }

        /// <summary>
        /// Updates the Accept button.
        /// </summary>
        private void UpdateAcceptButton()
        {
            // Accept needs a selectable member to be selected, the same test that double-click
            // uses.
            this.acceptButton.Enabled = (this.SelectedMemberPath != null);
        }

        /// <summary>
        /// Updates the visibility of the command buttons.
        /// </summary>
        private void UpdateCommandsButtonVisibility()
        {
            this.buttonsPanel.Visible = this._commandButtonsVisible;
        }

        /// <summary>
        /// Handles the <see cref="Initializing"/> property changed event.
        /// </summary>
        private void InitializingChanged()
        {
            // Starting a block drops selection requests left from an earlier block; ending it runs
            // a full Initialize.
            if (this._initializing)
            {
                this._initializeSelectedMemberInfoPath = false;
                this._initializeSelectedMemberPath = false;
            }
            else
                this.Initialize(false);
        }

        /// <summary>
        /// Initializes filter and tree view.
        /// </summary>
        /// <param name="onlyAllowedMemberTypes">
        /// Initializer.
        /// </param>
        private void Initialize(bool onlyAllowedMemberTypes)
        {
            // A full reset forgets the remembered selection and Escape state and clears the nodes;
            // Initialize(true) keeps them so the current selection survives the refill.
            if (!onlyAllowedMemberTypes)
            {
                this._originalSelectedMemberInfoPath = MemberInfoPath.Empty;
                this.EscapePressed = false;
                this.memberTreeView.Nodes.Clear();
            }
            // Holds back selection events until the end of Initialize, where one change check
            // runs.
            this.ViewInitializing = true;
            // The used types are set to the allowed final types here, so
            // UpdateMemberTypeFilterButtonVisibility may drop filter bits and disable buttons for
            // kinds that are not allowed.
            this._usedMemberTypes = this._allowedFinalMemberTypes;
            this.UpdateMemberTypeFilterButtonVisibility();
            this.UpdateMemberTypeFilterButtonsChecked();
            this.UpdateCategorizeButtonsChecked();
            // Called directly, with no change to Categorized, to refill the tree through
            // FillMemberTreeView.
            this.CategorizedChanged();
            // Queued selections are applied after the tree exists; the member path request comes
            // second and wins if both were set.
            if (this._initializeSelectedMemberInfoPath)
                this.SelectedMemberInfoPath = this._newSelectedMemberInfoPath;
            if (this._initializeSelectedMemberPath)
                this.SelectedMemberPath = this._newSelectedMemberPath;
            this.UpdateSetDefaultMemberButton();
            this.UpdateAcceptButton();
            // Setting this to false runs MemberTreeViewAfterSelect, which raises
            // SelectedMemberChanged if the path differs from the one last reported.
            this.ViewInitializing = false;
        }

        /// <summary>
        /// Selects the specified tree node.
        /// </summary>
        /// <param name="treeNode">
        /// The tree node.
        /// </param>
        private void SelectNode([CanBeNull] TreeNode treeNode)
        {
            // Clears the stop flag first, so BeforeSelect does not cancel this selection made by
            // code.
            this._stopSelectWhileKeyOrMouseSelect = false;
            this.memberTreeView.SelectedNode = treeNode;
            MemberPathInput.VisibleNode(treeNode);
        }

        /// <summary>
        /// Rises the <see cref="SelectedMemberChanged"/> event.
        /// </summary>
        private void OnSelectedMemberChanged()
        {
            // The buttons are refreshed before handlers run, so handlers see them in their new
            // state.
            this.UpdateSetDefaultMemberButton();
            this.UpdateAcceptButton();
            // The delegate is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave it null.
            EventHandler handler = this.SelectedMemberChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rises the <see cref="CommandInvoked"/> event.
        /// </summary>
        private void OnCommandInvoked()
        {
            EventHandler handler = this.CommandInvoked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion

        #region Private event handlers

        /// <summary>
        /// Fills the node's children just before it opens, if it still holds only the placeholder.
        /// </summary>
        private void memberTreeView_BeforeExpand(
            [NotNull] object sender, [NotNull] TreeViewCancelEventArgs eventArgs)
        {
            if (eventArgs.Node == null)
                return;
            this.FillMemberTreeNodeIfNot(eventArgs.Node);
        }

        /// <summary>
        /// Fills available nodes to empty node if not contain data yet.
        /// </summary>
        /// <param name="node">
        /// Source node.
        /// </param>
        private void FillMemberTreeNodeIfNot([NotNull] TreeNode node)
        {
            // Only nodes still holding just the placeholder are filled; anyAllowedMember starts
            // true because the empty-message choice does not apply below the root.
            if (this.ContainsDummyNode(node))
            {
                var treeNode = node.Tag as MemberInputTreeNode;
                if (treeNode != null)
                {
                    bool anyAllowedMember = true;
                    this.FillMemberTreeNode(node.Nodes, treeNode, false, ref anyAllowedMember, true);
                }
            }
        }

        /// <summary>
        /// Indicates whether <paramref name="treeNode"/> contains the specialized <see cref="_dummyNode"/> reference.
        /// </summary>
        /// <param name="treeNode">Node of the tree.</param>
        /// <returns><b>true</b> if containts data; otherwise, <b>false</b>.</returns>
        private bool ContainsDummyNode([NotNull] TreeNode treeNode)
        {
            // True for exactly one child whose tag is the shared placeholder object.
            return (treeNode.Nodes.Count == 1 && treeNode.Nodes[0] != null &&
                treeNode.Nodes[0].Tag == this._dummyNode);
        }

        /// <summary>
        /// With CheckOnClick the button has already toggled when Click runs, so its Checked state
        /// is the wanted one; the mask is added or removed. For example unchecking Methods from an
        /// all-on filter leaves every bit except Method.
        /// </summary>
        private void MemberTypeFilterButtonChanged(
            [NotNull] object sender, MemberTypes mask)
        {
            if (this._initializing)
                return;
            if (this._memberTypeFilterButtonsInitializing)
                return;
            var toolStripButton = sender as ToolStripButton;
            if (toolStripButton == null)
                return;
            if (toolStripButton.Checked)
                this.MemberTypeFilter = this._finalMemberTypeFilter | mask;
            else
                this.MemberTypeFilter = this._finalMemberTypeFilter & ~mask;
        }

        private void propertiesToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            this.MemberTypeFilterButtonChanged(sender, MemberTypes.Property);
        }

        private void eventsToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            this.MemberTypeFilterButtonChanged(sender, MemberTypes.Event);
        }

        private void methodsToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            this.MemberTypeFilterButtonChanged(sender, MemberTypes.Method);
        }

        private void fieldsToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            this.MemberTypeFilterButtonChanged(sender, MemberTypes.Field);
        }

        private void othersToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Others adds or removes every bit outside the four named kinds at once.
            this.MemberTypeFilterButtonChanged(sender, OthersMemberTypes);
        }

        private void selectDefaultMemberToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Selects the default member through SelectedMemberPath when its node is in the tree.
            if (this._defaultMemberPath != null)
                this.SelectedMemberPath = this._defaultMemberPath;

            // If nothing selectable is selected, for example because filters hide the member, it
            // is looked up in the node model and kept as the forced selection.
            if (this.SelectedMemberInfoTreeNode == null)
                this._forcedMemberInfoTreeNode = this.RootTreeNode.FindMemberInfoTreeNode(this._defaultMemberPath);

            // The command is raised only when a member ends up selected or forced, so the button
            // then acts like Accept.
            if (this.SelectedMemberInfoTreeNode != null)
                this.OnCommandInvoked();
        }

        private void acceptButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Accept and cancel differ only in EscapePressed, which CommandInvoked handlers can
            // read.
            this.EscapePressed = false;
            this.OnCommandInvoked();
        }

        private void cancelButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            this.EscapePressed = true;
            this.OnCommandInvoked();
        }

        private void memberTreeView_DrawNode(
            [NotNull] object sender, [NotNull] DrawTreeNodeEventArgs eventArgs)
        {
            TreeNode node = eventArgs.Node;
            var treeView = sender as TreeView;
            // Draws only rows with a node, graphics and a TreeView sender; anything else falls
            // back to default drawing. The background box is sized to the measured text, not the
            // full row.
            if (node != null && eventArgs.Graphics != null && treeView != null)
            {
                Rectangle newBounds;
                newBounds = node.Bounds;
                Font font = node.NodeFont ?? treeView.Font;
                Color color = node.ForeColor != Color.Empty ? node.ForeColor : treeView.ForeColor;
                Size textSize = TextRenderer.MeasureText(node.Text, font);
                // Shifts the box one pixel left; the fill box then starts one pixel right of that
                // and is three pixels narrower, and the text is drawn one pixel lower.
                var newPoint = new Point(newBounds.X - 1, newBounds.Y);
                newBounds = new Rectangle(newPoint, new Size(textSize.Width, newBounds.Height));
                Rectangle bounds = new Rectangle(newBounds.X + 1, newBounds.Y, newBounds.Width - 3, newBounds.Height);

                bool isFocusable = MemberPathInput.IsFocusable(node);
                // A focused row is filled with the highlight color if selectable, with the
                // inactive caption color if only focusable, and with its plain back color and a
                // matching focus rectangle if it is the tagless message row.
                if ((eventArgs.State & TreeNodeStates.Focused) != 0)
                {
                    if (MemberPathInput.IsFocusable(node))
                    {
                        if (MemberPathInput.IsAcceptable(node))
                        {
                            eventArgs.Graphics.FillRectangle(SystemBrushes.Highlight ?? Brushes.Blue, bounds);
                            ControlPaint.DrawFocusRectangle(eventArgs.Graphics, bounds, color, SystemColors.Highlight);
                            if ((eventArgs.State & TreeNodeStates.Focused) != 0)
                                color = SystemColors.HighlightText;
                        }
                        else
                        {
                            eventArgs.Graphics.FillRectangle(SystemBrushes.InactiveCaption ?? Brushes.CadetBlue, bounds);
                            ControlPaint.DrawFocusRectangle(eventArgs.Graphics, bounds, color, SystemColors.InactiveCaption);
                            if ((eventArgs.State & TreeNodeStates.Focused) != 0)
                                color = SystemColors.HighlightText;
                        }
                    }
                    else
                    {
                        Color backColor = node.BackColor != Color.Empty ? node.BackColor : treeView.BackColor;
                        using (var backBrush = new SolidBrush(backColor))
                            eventArgs.Graphics.FillRectangle(backBrush, bounds);
                        ControlPaint.DrawFocusRectangle(eventArgs.Graphics, bounds, backColor, backColor);
                    }
                }
                else
                {
                    // A selected row gets the control color while the tree lacks focus, because
                    // HideSelection is off; other rows paint only a back color that differs from
                    // the tree's, such as category rows.
                    if (isFocusable && ((eventArgs.State & TreeNodeStates.Selected) != 0) && !treeView.Focused)
                        eventArgs.Graphics.FillRectangle(SystemBrushes.Control ?? Brushes.Silver, bounds);
                    else
                    {
                        Color backColor = node.BackColor != Color.Empty ? node.BackColor : treeView.BackColor;
                        if (backColor != Color.Empty && backColor != treeView.BackColor)
                        {
                            using (var backBrush = new SolidBrush(backColor))
                                eventArgs.Graphics.FillRectangle(backBrush, bounds);
                        }
                    }
                }
                // Text is drawn with the node's font, so bold, italic and strike-out styles from
                // ModifyStyle show.
                newBounds.Offset(0, 1);
                TextRenderer.DrawText(eventArgs.Graphics, node.Text, font, newBounds, color);
            }
            else
                eventArgs.DrawDefault = true;
        }

        private void memberTreeView_DoubleClick(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Double-clicking a category or unselectable row does nothing; otherwise it acts like
            // Accept.
            if (this.SelectedMemberPath == null)
                return;
            this.EscapePressed = false;
            this.OnCommandInvoked();
        }

        private void memberTreeView_AfterSelect(
            [NotNull] object sender, [NotNull] TreeViewEventArgs eventArgs)
        {
            this.MemberTreeViewAfterSelect();
        }

        private void MemberTreeViewAfterSelect()
        {
            if (this._initializing)
                return;
            if (this._viewInitializing)
                return;
            // Any real selection event drops the member forced by the default-member button.
            this._forcedMemberInfoTreeNode = null;
            // Raises the event only when the path actually changed, so rebuilds that reselect the
            // same member stay silent.
            if (this._lastSelectedMemberInfoPath.Equals(this.SelectedMemberInfoPath))
                return;
            this._lastSelectedMemberInfoPath = this.SelectedMemberInfoPath;
            this.OnSelectedMemberChanged();
        }

        private void CategoryButtonsChanged(bool categorized)
        {
            // Ignores clicks during initialization and while the buttons are being synced by code.
            if (this._initializing)
                return;
            if (this._categoryButtonsInitializing)
                return;
            this.Categorized = categorized;
        }

        private void categorizedStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // These buttons do not toggle on click; acting only when the button is not yet checked
            // makes clicking the active mode do nothing.
            if (this.categorizedStripButton.Checked == false)
                this.CategoryButtonsChanged(true);
        }

        private void alphabeticalToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            if (this.alphabeticalToolStripButton.Checked == false)
                this.CategoryButtonsChanged(false);
        }

        private void memberTreeView_BeforeSelect(
            [NotNull] object sender, [NotNull] TreeViewCancelEventArgs eventArgs)
        {
            if (eventArgs.Node == null)
                return;
            if (eventArgs.Cancel)
                return;
            // Unknown is the action for selections made by code or by the tree view itself; they
            // are cancelled while the stop flag is set, and any key or mouse selection clears the
            // flag.
            if (eventArgs.Action == TreeViewAction.Unknown)
            {
                if (this._stopSelectWhileKeyOrMouseSelect)
                {
                    eventArgs.Cancel = true;
                    return;
                }
            }
            else
                this._stopSelectWhileKeyOrMouseSelect = false;
            // Rows without a tag, such as the empty-message row, can never be selected.
            if (eventArgs.Node.Tag == null)
                eventArgs.Cancel = true;
        }

        /// <summary>
        /// Works like MemberTypeFilterButtonChanged for the Class and Struct bits, using the
        /// already toggled Checked state.
        /// </summary>
        private void ExpandablePropertyTypesButtonChanged(
            [NotNull] object sender, MemberInputMemberReturnedTypes mask)
        {
            if (this._initializing)
                return;
            if (this._expandablePropertyTypesButtonsInitializing)
                return;
            var toolStripButton = sender as ToolStripButton;
            if (toolStripButton == null)
                return;
            if (toolStripButton.Checked)
                this.IntermediateReturnedTypes = this._intermediateMemberReturnedTypes | mask;
            else
                this.IntermediateReturnedTypes = this._intermediateMemberReturnedTypes & ~mask;
        }

        private void expandStructToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            this.ExpandablePropertyTypesButtonChanged(sender, MemberInputMemberReturnedTypes.Struct);
        }

        private void expandableClassToolStripButton_Click(
            [NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            this.ExpandablePropertyTypesButtonChanged(sender, MemberInputMemberReturnedTypes.Class);
        }

        #endregion

        #region Designer-generated code

        protected override void Dispose(bool disposing)
        {
            // Disposes the tool tip and button image list held by components; the static image
            // list is left alone because other instances share it.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls, applies their resources and wires their events; the tree
        /// draws its own text through memberTreeView_DrawNode, keeps the selection visible without
        /// focus and shows node tool tips.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MemberPathInput));
            this.image10List = new System.Windows.Forms.ImageList(this.components);
            this.memberTreeView = new System.Windows.Forms.TreeView();
            this.topPanel = new System.Windows.Forms.Panel();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.cancelButton = new System.Windows.Forms.Button();
            this.acceptButton = new System.Windows.Forms.Button();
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
            this.expandableClassToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.expandableStructToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.selectDefaultMemberToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.topPanel.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // image10List
            // 
            this.image10List.ImageStream = ((System.Windows.Forms.ImageListStreamer) (resources.GetObject("image10List.ImageStream")));
            this.image10List.TransparentColor = System.Drawing.Color.Magenta;
            this.image10List.Images.SetKeyName(0, "Apply10.bmp");
            this.image10List.Images.SetKeyName(1, "Close10.bmp");
            // 
            // memberTreeView
            // 
            this.memberTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.memberTreeView, "memberTreeView");
            this.memberTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.memberTreeView.FullRowSelect = true;
            this.memberTreeView.HideSelection = false;
            this.memberTreeView.Name = "memberTreeView";
            this.memberTreeView.ShowNodeToolTips = true;
            this.memberTreeView.BeforeExpand += this.memberTreeView_BeforeExpand;
            this.memberTreeView.DrawNode += this.memberTreeView_DrawNode;
            this.memberTreeView.BeforeSelect += this.memberTreeView_BeforeSelect;
            this.memberTreeView.AfterSelect += this.memberTreeView_AfterSelect;
            this.memberTreeView.DoubleClick += this.memberTreeView_DoubleClick;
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
            this.cancelButton.Click += this.cancelButton_Click;
            // 
            // acceptButton
            // 
            resources.ApplyResources(this.acceptButton, "acceptButton");
            this.acceptButton.ImageList = this.image10List;
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += this.acceptButton_Click;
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
            this.categorizedStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.categorizedStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.categorizedStripButton.Image = Resource1.categorized;
            resources.ApplyResources(this.categorizedStripButton, "categorizedStripButton");
            this.categorizedStripButton.Name = "categorizedStripButton";
            this.categorizedStripButton.Click += this.categorizedStripButton_Click;
            // 
            // alphabeticalToolStripButton
            // 
            this.alphabeticalToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.alphabeticalToolStripButton.Image = Resource1.aplhabetical;
            resources.ApplyResources(this.alphabeticalToolStripButton, "alphabeticalToolStripButton");
            this.alphabeticalToolStripButton.Name = "alphabeticalToolStripButton";
            this.alphabeticalToolStripButton.Click += this.alphabeticalToolStripButton_Click;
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
            this.propertiesToolStripButton.Image = Resource1.propertyMemberType;
            resources.ApplyResources(this.propertiesToolStripButton, "propertiesToolStripButton");
            this.propertiesToolStripButton.Name = "propertiesToolStripButton";
            this.propertiesToolStripButton.Click += this.propertiesToolStripButton_Click;
            // 
            // eventsToolStripButton
            // 
            this.eventsToolStripButton.Checked = true;
            this.eventsToolStripButton.CheckOnClick = true;
            this.eventsToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.eventsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.eventsToolStripButton.Image = Resource1.eventMemberType;
            resources.ApplyResources(this.eventsToolStripButton, "eventsToolStripButton");
            this.eventsToolStripButton.Name = "eventsToolStripButton";
            this.eventsToolStripButton.Click += this.eventsToolStripButton_Click;
            // 
            // methodsToolStripButton
            // 
            this.methodsToolStripButton.Checked = true;
            this.methodsToolStripButton.CheckOnClick = true;
            this.methodsToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.methodsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.methodsToolStripButton.Image = Resource1.methodMemberType;
            resources.ApplyResources(this.methodsToolStripButton, "methodsToolStripButton");
            this.methodsToolStripButton.Name = "methodsToolStripButton";
            this.methodsToolStripButton.Click += this.methodsToolStripButton_Click;
            // 
            // fieldsToolStripButton
            // 
            this.fieldsToolStripButton.Checked = true;
            this.fieldsToolStripButton.CheckOnClick = true;
            this.fieldsToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.fieldsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fieldsToolStripButton.Image = Resource1.fieldMemberType;
            resources.ApplyResources(this.fieldsToolStripButton, "fieldsToolStripButton");
            this.fieldsToolStripButton.Name = "fieldsToolStripButton";
            this.fieldsToolStripButton.Click += this.fieldsToolStripButton_Click;
            // 
            // othersToolStripButton
            // 
            this.othersToolStripButton.Checked = true;
            this.othersToolStripButton.CheckOnClick = true;
            this.othersToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.othersToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.othersToolStripButton.Image = Resource1.othersMemberType;
            resources.ApplyResources(this.othersToolStripButton, "othersToolStripButton");
            this.othersToolStripButton.Name = "othersToolStripButton";
            this.othersToolStripButton.Click += this.othersToolStripButton_Click;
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
            this.expandableClassToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.expandableClassToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.expandableClassToolStripButton.Image = Resource1.expandableClass;
            resources.ApplyResources(this.expandableClassToolStripButton, "expandableClassToolStripButton");
            this.expandableClassToolStripButton.Name = "expandableClassToolStripButton";
            this.expandableClassToolStripButton.Click += this.expandableClassToolStripButton_Click;
            // 
            // expandableStructToolStripButton
            // 
            this.expandableStructToolStripButton.CheckOnClick = true;
            this.expandableStructToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.expandableStructToolStripButton.Image = Resource1.expandableStruct;
            resources.ApplyResources(this.expandableStructToolStripButton, "expandableStructToolStripButton");
            this.expandableStructToolStripButton.Name = "expandableStructToolStripButton";
            this.expandableStructToolStripButton.Click += this.expandStructToolStripButton_Click;
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // selectDefaultMemberToolStripButton
            // 
            this.selectDefaultMemberToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.selectDefaultMemberToolStripButton, "selectDefaultMemberToolStripButton");
            this.selectDefaultMemberToolStripButton.Image = Resource1.defaultMember;
            this.selectDefaultMemberToolStripButton.Name = "selectDefaultMemberToolStripButton";
            this.selectDefaultMemberToolStripButton.Click += this.selectDefaultMemberToolStripButton_Click;
            // 
            // MemberPathInput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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
    }
}
