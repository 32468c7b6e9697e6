/*
 * A WinForms user control that lets the user browse reflection members in a tree and pick a member
 * path, drilling from a starting set of members into child members that an IMemberInfoProvider
 * supplies for each path. Nested node classes form a private model that is built lazily from
 * Members: a node asks the provider for its children only when its Nodes are first read. The
 * TreeView is filled from that model with the member-type filters applied, and a placeholder child
 * stands in for each branch not yet expanded. While ISupportInitialize initialization is in
 * progress, most setters only store their value; otherwise they rebuild the view at once, and
 * EndInit runs Initialize, which also applies selections deferred during initialization. Rebuilds
 * are wrapped in ViewInitializing so they raise SelectedMemberChanged at most once, and the
 * accept, cancel, double-click and default-member actions raise CommandInvoked, with EscapePressed
 * telling cancel from accept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>Input of the member path.</summary>
    [ComVisible(false)]
    [ToolboxItem(false)]
    [DisplayName("Member Path Input")]
    [Designable]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'AllowedFinalMemberTypes', DefaultValue = DefaultAllowedMemberTypes")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'AllowedFinalMemberTypes', InvalidValue = '0', ExpectedExceptionTypes = new[] { typeof(ArgumentException) }, EnumInvalidValue = true")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'ShowOverloadsCount', DefaultValue = DefaultShowOverloadsCount")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'MemberTypeFilter', DefaultValue = DefaultFinalMemberTypeFilter")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'MemberTypeFilter', InvalidValue = '0', ExpectedExceptionTypes = new[] { typeof(ArgumentException) }, EnumInvalidValue = true")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'IntermediateReturnedTypes', DefaultValue = DefaultExpandablePropertyTypes")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'IntermediateReturnedTypes', InvalidValue = '0', ExpectedExceptionTypes = new[] { typeof(ArgumentException) }, EnumInvalidValue = true")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'Categorized', DefaultValue = DefaultCategorized")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'AutoExpandCategory', DefaultValue = DefaultAutoExpandCategory")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'GroupedMethodsWithOneParameter', DefaultValue = DefaultGroupedMethodsWithOneParameter")]

    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'Members', InvalidValue = (object)null, ExpectedExceptionTypes = new[] { typeof(ArgumentNullException) }")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'MemberInfoProvider', DefaultValue = (object)null")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'DefaultMemberPath', DefaultValue = (string)null")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'Initializing'")]

    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'InvisibleUnusedFilterButtons', DefaultValue = DefaultInvisibleUnusedFilterButtons")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'DisableUnusedFilterButtons', DefaultValue = DefaultDisableUnusedFilterButtons")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'CommandButtonsVisible', DefaultValue = DefaultCommandButtonsVisible")]

    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'SelectedMemberInfoPath', InvalidValue = (object)null, ExpectedExceptionTypes = new[] { typeof(ArgumentNullException) }")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'SelectedMemberPath', DefaultValue = (string)null")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff", "TestedPropertyName = 'EscapePressed', DefaultValue = false")]
    public class MemberPathInput : UserControl, ISupportInitialize
    {
        /// <summary>Default value of the <see cref="AllowedFinalMemberTypes"/> property.</summary>
        public const MemberTypes DefaultAllowedMemberTypes = MemberTypes.Constructor | MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property | MemberTypes.TypeInfo | MemberTypes.Custom | MemberTypes.NestedType;

        /// <summary>Default value of the <see cref="ShowOverloadsCount"/> property.</summary>
        public const bool DefaultShowOverloadsCount = true;

        /// <summary>Default value of the <see cref="MemberTypeFilter"/> property.</summary>
        public const MemberTypes DefaultFinalMemberTypeFilter = MemberTypes.Constructor | MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property | MemberTypes.TypeInfo | MemberTypes.Custom | MemberTypes.NestedType;

        /// <summary>Default value of the <see cref="IntermediateReturnedTypes"/> property.</summary>
        public const MemberInputMemberReturnedTypes DefaultExpandablePropertyTypes = MemberInputMemberReturnedTypes.Class | MemberInputMemberReturnedTypes.Other;

        /// <summary>Default value of the <see cref="Categorized"/> property.</summary>
        public const bool DefaultCategorized = true;

        /// <summary>Default value of the <see cref="AutoExpandCategory"/> property.</summary>
        public const bool DefaultAutoExpandCategory = true;

        /// <summary>Default value of the <see cref="GroupedMethodsWithOneParameter"/> property.</summary>
        public const bool DefaultGroupedMethodsWithOneParameter = false;

        ///<summary>Label none member type.</summary>
        [LocalizationRequired(false)]
        private const string NoneMemberType = "None";

        ///<summary>Label other member type.</summary>
        [LocalizationRequired(false)]
        private const string OtherMemberType = "Others";

        ///<summary>Label category member type.</summary>
        [LocalizationRequired(false)]
        private const string CategoryMemberType = "Category";

        // Every bit except event, field, method and property. The "others" filter button's
        // enabled, visible and checked tests therefore cover constructors, type info, custom and
        // nested types together, and toggling that button sets or clears all of those bits at
        // once.
        private const MemberTypes OthersMemberTypes = ~(MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property);
        // The full set of member kinds. It is the starting value for both the allowed types and
        // the used-types mask, until Initialize copies the allowed types into _usedMemberTypes.
        private const MemberTypes AllMemberTypes = MemberTypes.Constructor | MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property | MemberTypes.TypeInfo | MemberTypes.Custom | MemberTypes.NestedType;

        /// <summary>Default value of the <see cref="InvisibleUnusedFilterButtons"/> property.</summary>
        public const bool DefaultInvisibleUnusedFilterButtons = false;

        /// <summary>Default value of the <see cref="DisableUnusedFilterButtons"/> property.</summary>
        public const bool DefaultDisableUnusedFilterButtons = true;

        /// <summary>Default value of the <see cref="CommandButtonsVisible"/> property.</summary>
        public const bool DefaultCommandButtonsVisible = false;

        ///<summary>Small image list (lock).</summary>
        [NotNull]
        private static readonly object SmallImageListLock = new object();

        // Shared by every instance of the control. It is created once, on the first read of
        // SmallImageList under SmallImageListLock, and this class never disposes it.
        [CanBeNull]
        private static ImageList _smallImageList;

        // True between BeginInit and EndInit. While it is set, most property setters only store
        // their value, and the button and selection handlers return early.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _initializing;

        // Tag of the single placeholder child added under an expandable node whose real children
        // are not built yet. ContainsDummyNode compares by reference, so this object's identity
        // alone marks a placeholder.
        [NotNull]
        private readonly object _dummyNode = new object();

        // Lazily built member model. The Members setter sets it to null so that RootTreeNode
        // rebuilds it from the new collection on the next read.
        [CanBeNull]
        private MemberRootTreeNode _rootTreeNode;

        // Set while the member-type buttons' Checked states are synced from code, so
        // MemberTypeFilterButtonChanged ignores those changes instead of writing them back into
        // MemberTypeFilter.
        private bool _memberTypeFilterButtonsInitializing;
        // Same guard for the Class and Struct buttons, checked by
        // ExpandablePropertyTypesButtonChanged.
        private bool _expandablePropertyTypesButtonsInitializing;
        // Same guard for the categorized and alphabetical buttons, checked by
        // CategoryButtonsChanged.
        private bool _categoryButtonsInitializing;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _invisibleUnusedFilterButtons;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _commandButtonsVisible;

        // Set when SelectedMemberInfoPath is assigned during initialization, so that Initialize
        // later applies _newSelectedMemberInfoPath. BeginInit clears it, so only a value set
        // within the current batch is applied.
        private bool _initializeSelectedMemberInfoPath;

        // SelectedMemberPath value stored during initialization and applied by Initialize when
        // _initializeSelectedMemberPath is set.
        [CanBeNull]
        [LocalizationRequired(false)]
        private string _newSelectedMemberPath;

        // Set when SelectedMemberPath is assigned during initialization. BeginInit clears it, and
        // a later direct assignment outside initialization also clears it.
        private bool _initializeSelectedMemberPath;
        // When true, BeforeSelect cancels selections whose action is Unknown, that is, selections
        // not made by keyboard or mouse. This keeps a selection cleared from code from being
        // replaced by the tree choosing a node itself. Any keyboard or mouse selection resets the
        // flag.
        private bool _stopSelectWhileKeyOrMouseSelect;

        // Starts as an empty array so Members never returns null, even before it is assigned.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEnumerable<MemberInfo> _members = Array.Empty<MemberInfo>();

        // Member kinds against which the filter buttons are enabled or shown. Initialize copies
        // _allowedFinalMemberTypes into it.
        private MemberTypes _usedMemberTypes = AllMemberTypes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _allowedFinalMemberTypes = AllMemberTypes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showOverloadsCount = DefaultShowOverloadsCount;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _finalMemberTypeFilter = DefaultFinalMemberTypeFilter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberInputMemberReturnedTypes _intermediateMemberReturnedTypes = DefaultExpandablePropertyTypes;

        // Backing field of ViewInitializing. While it is true, MemberTreeViewAfterSelect reports
        // nothing.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _viewInitializing;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _categorized = DefaultCategorized;

        // Member node reported as selected when the tree has no selected node. Only the
        // default-member button sets it, when the default path cannot be selected in the filtered
        // tree; MemberTreeViewAfterSelect clears it on the next selection change it processes.
        [CanBeNull]
        private MemberInfoTreeNode _forcedMemberInfoTreeNode;

        // Path last wanted as the selection, kept across rebuilds so that FillMemberTreeView can
        // select it again once filters make it visible. Initialize(false) resets it to empty.
        [NotNull]
        private MemberInfoPath _originalSelectedMemberInfoPath = MemberInfoPath.Empty;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [LocalizationRequired(false)]
        private string _defaultMemberPath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disableUnusedFilterButtons = DefaultDisableUnusedFilterButtons;

        // SelectedMemberInfoPath value stored during initialization; Initialize applies it when
        // _initializeSelectedMemberInfoPath is set.
        [NotNull]
        private MemberInfoPath _newSelectedMemberInfoPath = MemberInfoPath.Empty;

        // Path last reported through SelectedMemberChanged. The event is raised only when the
        // current path differs from it, so a rebuild that reselects the same member stays silent.
        [NotNull]
        private MemberInfoPath _lastSelectedMemberInfoPath = MemberInfoPath.Empty;

        // Size of the control right after InitializeComponent. ResetSize restores it, and
        // ShouldSerializeSize compares against it so the designer writes Size only when it
        // differs.
        private readonly Size _initialSize;

        // Container that owns the designer-created image list and tooltip; Dispose disposes it.
        [CanBeNull]
        private IContainer components;

        // Images for the accept and cancel buttons, loaded from the form's resources in
        // InitializeComponent.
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
        ///   Member path input.
        /// </summary>
        public MemberPathInput()
        {
            // InitializeComponent must run first, because every following line uses child controls
            // it creates.
            InitializeComponent();

            // Captured after the designer layout is applied, so it reflects the resource-defined
            // size.
            _initialSize = Size;

            // The shared list provides images under the keys that GetImageKey returns and under
            // CategoryMemberType.
            memberTreeView.ImageList = SmallImageList;

            // AutoExpandCategory and GroupedMethodsWithOneParameter are auto-properties without
            // initializers, so their defaults are assigned here to match their DefaultValue
            // attributes.
            AutoExpandCategory = DefaultAutoExpandCategory;
            GroupedMethodsWithOneParameter = DefaultGroupedMethodsWithOneParameter;
            // With a node sorter assigned, the tree keeps sibling nodes ordered by
            // MemberInputTreeNodeComparer, which compares their display text.
            memberTreeView.TreeViewNodeSorter = new MemberInputTreeNodeComparer();
        }


        /// <summary>
        ///   Contains all members on basic level.
        /// </summary>
        /// <remarks>
        ///   The member type filters can be removed if this value is set to an empty collection.
        /// </remarks>
        [Category("Configuration")]
        [Description("Contains all members on basic level.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Members")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public IEnumerable<MemberInfo> Members
        {
            get => _members;
            set
            {
                // Null is rejected; the InvalidValue attribute declares ArgumentNullException for
                // it.
                Always.RequiresNotNull(value, nameof(value));
                _members = value;
                // Drops the model, so the next read of RootTreeNode rebuilds it from the new
                // members with the current MemberInfoProvider and GroupedMethodsWithOneParameter.
                // Changing those two later does not rebuild an existing model until Members is set
                // again.
                _rootTreeNode = null;
                // If we are initializing, simply store the value. Otherwise react to the change.
                if (!_initializing)
                {
                    // Full reset: Initialize(false) clears the nodes, the remembered selection and
                    // EscapePressed, then refills the tree.
                    Initialize(false);
                }
            }
        }


        /// <summary>
        ///   Provider of members.
        /// </summary>
        [Category("Configuration")]
        [Description("Provider of members.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Member Info Provider")]
        [CanBeNull]
        [DefaultValue(null)]
        public IMemberInfoProvider MemberInfoProvider { get; set; }


        /// <summary>
        ///   Path of default member.
        /// </summary>
        [Category("Configuration")]
        [Description("Path of default member.")]
        [DisplayName("Default Member Path")]
        [CanBeNull]
        [DefaultValue(null)]
        public string DefaultMemberPath
        {
            get => _defaultMemberPath;
            set
            {
                // During initialization the value is only stored; the Initialize run at EndInit
                // will read it.
                if (_initializing)
                {
                    _defaultMemberPath = value;
                    return;
                }
                _defaultMemberPath = value;
                // Initialize(true) keeps the current selection, recreates the nodes so
                // IsDefaultMember can bold the new default, and refreshes the default-member
                // button's enabled state. Unlike the other setters, it runs even when the value is
                // unchanged.
                Initialize(true);
            }
        }


        /// <summary>
        ///   Indicates which member types are allowed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates which member types are allowed.")]
        [DisplayName("Allowed Final Member Types")]
        [DefaultValue(DefaultAllowedMemberTypes)]
        [Editor(typeof(FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]

        public MemberTypes AllowedFinalMemberTypes
        {
            get => _allowedFinalMemberTypes;
            set
            {
                // If we are initializing, simply store the value. Otherwise react to the change.
                if (_initializing)
                {
                    _allowedFinalMemberTypes = value;
                    return;
                }
                // Only a real change triggers the rebuild. Initialize(true) also copies the new
                // mask into _usedMemberTypes, and when DisableUnusedFilterButtons is set that can
                // clear filter bits the new mask no longer allows.
                if (_allowedFinalMemberTypes != value)
                {
                    _allowedFinalMemberTypes = value;
                    Initialize(true);
                }
            }
        }


        /// <summary>
        ///   Indicates whether count of overloads is displayed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether count of overloads is displayed.")]
        [DisplayName("Show Overloads Count")]
        [DefaultValue(DefaultShowOverloadsCount)]
        public bool ShowOverloadsCount
        {
            get => _showOverloadsCount;
            set
            {
                if (_initializing)
                {
                    _showOverloadsCount = value;
                    return;
                }
                // ShowOverloadsCount alters the text MakeText builds, so a change recreates every
                // node through Initialize(true) rather than editing the existing texts.
                if (_showOverloadsCount != value)
                {
                    _showOverloadsCount = value;
                    Initialize(true);
                }
            }
        }


        /// <summary>
        ///   Member type filter.
        /// </summary>
        [Category("Configuration")]
        [Description("Member type filter.")]
        [DisplayName("Member Type Filter")]
        [DefaultValue(DefaultFinalMemberTypeFilter)]
        [Editor(typeof(FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]

        public MemberTypes MemberTypeFilter
        {
            get => _finalMemberTypeFilter;
            set
            {
                // If we are initializing, simply store the value. Otherwise react to the change.
                if (_initializing)
                {
                    _finalMemberTypeFilter = value;
                    return;
                }
                // The filter buttons are synced first under their guard flag; the tree is then
                // refilled with the new mask, which FillMemberTreeNodeFromSource combines with
                // AllowedFinalMemberTypes.
                if (_finalMemberTypeFilter != value)
                {
                    _finalMemberTypeFilter = value;
                    UpdateMemberTypeFilterButtonsChecked();
                    MemberTypeFilterChanged();
                }
            }
        }


        /// <summary>
        ///   Indicates which member types are expandable.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates which member types are expandable.")]
        [DisplayName("Intermediate Returned Types")]
        [DefaultValue(DefaultExpandablePropertyTypes)]
        [Editor(typeof(FlagsEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]

        public MemberInputMemberReturnedTypes IntermediateReturnedTypes
        {
            get => _intermediateMemberReturnedTypes;
            set
            {
                if (_initializing)
                {
                    _intermediateMemberReturnedTypes = value;
                    return;
                }
                // A change refreshes the Class and Struct button checks under their guard flag,
                // then refills the tree.
                if (_intermediateMemberReturnedTypes != value)
                {
                    _intermediateMemberReturnedTypes = value;
                    UpdateExpandablePropertyTypesButtonsChecked();
                    ExpandablePropertyTypesChanged();
                }
            }
        }


        /// <summary>
        ///   Indicates whether members are grouped by category.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether members are grouped by category.")]
        [DisplayName("Categorized")]
        [DefaultValue(DefaultCategorized)]
        public bool Categorized
        {
            get => _categorized;
            set
            {
                if (_initializing)
                {
                    _categorized = value;
                    return;
                }
                // A change syncs the two categorize buttons and refills the tree, switching the
                // root level between category groups and a flat member list.
                if (_categorized != value)
                {
                    _categorized = value;
                    UpdateCategorizeButtonsChecked();
                    CategorizedChanged();
                }
            }
        }


        /// <summary>
        ///   Indicates whether categories are auto expanded.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether categories are auto expanded.")]
        [DisplayName("Auto-Expand Category")]
        [DefaultValue(DefaultAutoExpandCategory)]
        public bool AutoExpandCategory { get; set; }


        /// <summary>
        ///   Indicates whether overloads methods with one parameter are grouped.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether overloads methods with one parameter are grouped.")]
        [DisplayName("Grouped Methods With One Parameter")]
        [DefaultValue(DefaultGroupedMethodsWithOneParameter)]
        public bool GroupedMethodsWithOneParameter { get; set; }


        /// <summary>
        ///   Indicates whether control is initializing.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether control is initializing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Initializing")]
        [DefaultValue(false)]
        public bool Initializing
        {
            get => _initializing;
            private set
            {
                // Only a real transition runs InitializingChanged, so a repeated BeginInit or
                // EndInit does nothing further.
                if (_initializing != value)
                {
                    _initializing = value;
                    InitializingChanged();
                }
            }
        }


        /// <summary>
        ///   Gets or sets value indicating whether unused filter buttons are not visible.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are not visible.")]
        [DisplayName("Invisible Unused Filter Buttons")]
        [DefaultValue(DefaultInvisibleUnusedFilterButtons)]
        public bool InvisibleUnusedFilterButtons
        {
            get => _invisibleUnusedFilterButtons;
            set
            {
                // Applied at once, even during initialization; Initialize recomputes the
                // visibility again anyway.
                _invisibleUnusedFilterButtons = value;
                UpdateMemberTypeFilterButtonVisibility();
            }
        }


        /// <summary>
        ///   Gets or sets value indicating whether unused filter buttons are disabled.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are disabled.")]
        [DisplayName("Disable Unused Filter Buttons")]
        [DefaultValue(DefaultDisableUnusedFilterButtons)]
        public bool DisableUnusedFilterButtons
        {
            get => _disableUnusedFilterButtons;
            set
            {
                // Applied at once. If enabled, UpdateMemberTypeFilterButtonVisibility can also
                // narrow MemberTypeFilter to the used member kinds.
                _disableUnusedFilterButtons = value;
                UpdateMemberTypeFilterButtonVisibility();
            }
        }


        /// <summary>
        ///   Gets or sets value indicating whether accept and cancel buttons are visible.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether accept and cancel buttons are visible.")]
        [DisplayName("Command Buttons Visible")]
        [DefaultValue(DefaultCommandButtonsVisible)]
        public bool CommandButtonsVisible
        {
            get => _commandButtonsVisible;
            set
            {
                // Shows or hides the panel holding the accept and cancel buttons.
                _commandButtonsVisible = value;
                UpdateCommandsButtonVisibility();
            }
        }


        /// <summary>
        ///   The currently selected member path.
        /// </summary>
        [Category("Configuration")]
        [Description("The currently selected member path.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Selected Member Info Path")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public MemberInfoPath SelectedMemberInfoPath
        {
            // Returns Empty, never null, when no acceptable node is selected and no forced node is
            // set.
            get { return SelectedMemberInfoTreeNode?.MemberInfoPath ?? MemberInfoPath.Empty; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // During initialization the path is only stored, and Initialize applies it after
                // EndInit.
                if (_initializing)
                {
                    _newSelectedMemberInfoPath = value;
                    _initializeSelectedMemberInfoPath = true;
                    return;
                }
                _initializeSelectedMemberInfoPath = false;
                // Assigning the path that is already selected does nothing, so no selection events
                // fire.
                if (!SelectedMemberInfoPath.Equals(value))
                {
                    if (value.Any())
                    {
                        // FindTreeNode walks the visible tree level by level and fills collapsed
                        // branches as it goes; it returns null when any segment is filtered out or
                        // missing.
                        TreeNode newTreeNode = FindTreeNode(value);
                        if (newTreeNode != null)
                        {
                            SelectNode(newTreeNode);
                            return;
                        }
                        // The path is not visible under the current filters, so it is remembered,
                        // and FillMemberTreeView will select it after a later refill that shows
                        // it.
                        _originalSelectedMemberInfoPath = value;
                    }
                    // SelectNode resets the stop flag, so it is set again afterwards; BeforeSelect
                    // then blocks the tree from choosing a node on its own until the user selects
                    // one.
                    SelectNode(null);
                    _stopSelectWhileKeyOrMouseSelect = true;
                }
            }
        }


        /// <summary>
        ///   The path of currently selected member.
        /// </summary>
        [Category("Configuration")]
        [Description("The path of currently selected member.")]
        [DisplayName("Selected Member Path")]
        [CanBeNull]
        [LocalizationRequired(false)]
        [DefaultValue(null)]
        public string SelectedMemberPath
        {
            // Null when no acceptable node is selected and no forced node is set.
            get =>
                SelectedMemberInfoTreeNode?.MemberPath;
            set
            {
                // If we are initializing, simply store the value. Otherwise react to the change.
                if (_initializing)
                {
                    _newSelectedMemberPath = value;
                    _initializeSelectedMemberPath = true;
                    return;
                }
                _initializeSelectedMemberPath = false;
                // A null value simply clears the selection.
                if (value != null)
                {
                    TreeNode newTreeNode = FindTreeNode(value);
                    if (newTreeNode != null)
                    {
                        SelectNode(newTreeNode);
                        return;
                    }
                    // Searches the unfiltered model, which fills lazily as the search walks it, so
                    // that the full path of a member hidden by the current filters is remembered
                    // for a later rebuild. A path that does not exist at all leaves the remembered
                    // path unchanged.
                    MemberInfoTreeNode memberInfoTreeNode = RootTreeNode.FindMemberInfoTreeNode(value);
                    if (memberInfoTreeNode != null)
                    {
                        _originalSelectedMemberInfoPath = memberInfoTreeNode.MemberInfoPath;
                    }
                }
                SelectNode(null);
                // Set after SelectNode(null), which clears it, so that the tree cannot pick a node
                // by itself afterwards.
                _stopSelectWhileKeyOrMouseSelect = true;
            }
        }


        /// <summary>
        ///   Escape pressed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether escape was pressed.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Escape Pressed")]
        [DefaultValue(false)]
        public bool EscapePressed { get; private set; }


        /// <summary>
        ///   Command invoked.
        /// </summary>
        [Category("Action")]
        [Description("Occurs whenever the accept or cancel commands are invoked.")]
        [DisplayName("Command Invoked")]
        [field: NonSerialized]
        public event EventHandler CommandInvoked;


        /// <summary>
        ///   Selected member changed.
        /// </summary>
        [Category("Action")]
        [Description("Occurs whenever the SelectedMemberPath property for this MemberPathInput changes.")]
        [DisplayName("Selected Member Changed")]
        [field: NonSerialized]
        public event EventHandler SelectedMemberChanged;


        /// <summary>
        ///   Begins initialization of the <see cref="MemberPathInput" />.
        /// </summary>
        /// <remarks>Implements the <see cref="ISupportInitialize" /> interface.</remarks>
        public void BeginInit()
        {
            // Setting Initializing to true clears any deferred selection flags left from an
            // earlier batch.
            Initializing = true;
        }


        /// <summary>
        ///   Ends initialization of the <see cref="MemberPathInput" />.
        /// </summary>
        /// <remarks>Implements the <see cref="ISupportInitialize" /> interface.</remarks>
        public void EndInit()
        {
            // Ending initialization runs Initialize(false), which rebuilds the view and applies
            // values stored since BeginInit.
            Initializing = false;
        }


        /// <summary>
        ///   Processes a command key.
        /// </summary>
        /// <param name="keyData">One of the <see cref="Keys" /> values that represents the key to process.</param>
        /// <returns>true if the character was processed by the control; otherwise, false.</returns>
        [SecuritySafeCritical]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape only records EscapePressed and raises no CommandInvoked; base processing
            // still runs and its result is returned.
            if (keyData == Keys.Escape)
            {
                EscapePressed = true;
            }
            return base.ProcessDialogKey(keyData);
        }


        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns the image10List and toolTip1 created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region // Serialization
        /// <summary>
        ///   Resets the <see cref="SelectedMemberInfoPath" /> to its initial state.
        /// </summary>
        private void ResetSelectedMemberInfoPath() =>
            SelectedMemberInfoPath = MemberInfoPath.Empty;


        /// <summary>
        ///   Resets the <see cref="Size" /> to its initial state.
        /// </summary>
        protected void ResetSize()
        {
            // Restores the size captured after InitializeComponent.
            Size = _initialSize;
        }


        /// <summary>
        ///   Returns a value that indicates whether the <see cref="SelectedMemberInfoPath" /> should be serialized.
        /// </summary>
        private bool ShouldSerializeSelectedMemberInfoPath() =>
            !SelectedMemberInfoPath.IsEmpty;


        /// <summary>
        ///   Returns a value that indicates whether the <see cref="Size" /> should be serialized.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            // The designer writes Size only when it differs from the size captured after
            // InitializeComponent.
            return Size != _initialSize;
        }
        #endregion


        #region // Static implementation
        // Maps member-kind flags to an image key in SmallImageList, checking property, event,
        // method and field in that order. For example, Property|Event gives "Property",
        // Constructor alone gives the others key, and 0 gives the none key.
        [LocalizationRequired(false)]
        [NotNull]
        private static string GetImageKey(MemberTypes memberType)
        {
            if (memberType == 0)
                return NoneMemberType;
            if ((memberType & MemberTypes.Property) == MemberTypes.Property)
                return "Property";
            if ((memberType & MemberTypes.Event) == MemberTypes.Event)
                return "Event";
            if ((memberType & MemberTypes.Method) == MemberTypes.Method)
                return "Method";
            if ((memberType & MemberTypes.Field) == MemberTypes.Field)
                return "Field";
            return OtherMemberType;
        }


        /// <summary>
        ///   Remember whether the node was expanded by the user.
        /// </summary>
        /// <param name="nodes"></param>
        private static void RememberExpandedNodes([NotNull] [ItemNotNull] TreeNodeCollection nodes)
        {
            // Walks the whole tree recursively and stores each node's current expanded state on
            // its model node, so that a following refill can expand the same branches again.
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is MemberInputTreeNode tagNode)
                {
                    tagNode.WasExpanded = node.IsExpanded;
                }
                RememberExpandedNodes(node.Nodes);
            }
        }


        /// <summary>
        ///   Visible node if is not.
        /// </summary>
        /// <param name="treeNode"></param>
        private static void VisibleNode([CanBeNull] TreeNode treeNode)
        {
            // Scrolls or expands ancestors only when the node is not already visible; null is
            // ignored.
            if (treeNode != null)
            {
                if (!treeNode.IsVisible)
                {
                    treeNode.EnsureVisible();
                }
            }
        }


        /// <summary>
        ///   Returns value indicating whether specified node is acceptable.
        /// </summary>
        /// <param name="treeNode">Node to check.</param>
        /// <returns>Value indicating whether specified node is acceptable.</returns>
        private static bool IsAcceptable([CanBeNull] TreeNode treeNode)
        {
            // A node is acceptable only when its Tag is a model node marked CanBeSelected;
            // FillMemberTreeNodeFromSource sets that mark for final members that match the
            // filters. Category nodes, placeholders and the "no items" node are never acceptable.
            if (treeNode != null)
            {
                if (treeNode.Tag is MemberInputTreeNode node)
                {
                    if (node.CanBeSelected)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        ///   Returns value indicating whether specified node is focusable.
        /// </summary>
        /// <param name="treeNode">Node to object.</param>
        /// <returns>Value indicating whether specified node is focusable.</returns>
        private static bool IsFocusable([CanBeNull] TreeNode treeNode)
        {
            // Any node with a Tag counts as focusable, including category and placeholder nodes;
            // only the "no items" node, which has no Tag, does not.
            if (treeNode != null)
            {
                if (treeNode.Tag != null)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region // Class invariant
        // Empty; the UsedImplicitly annotation keeps analysis tools from reporting it as unused.
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
        #endregion


        #region // Implementation
        // Lazily creates the shared image list under a lock, so concurrent first uses from several
        // controls create it only once.
        [NotNull]
        private static ImageList SmallImageList
        {
            get
            {
                lock (SmallImageListLock)
                {
                    // Created only on the first read; every later read returns the same instance.
                    if (_smallImageList == null)
                    {
                        ImageList img = null;
                        try
                        {
                            img = new ImageList
                            {
                                ImageSize = new Size(16, 16),
                                TransparentColor = Color.Magenta,
                                ColorDepth = ColorDepth.Depth32Bit,
                            };
                            img.Images.Add(NoneMemberType, Resource1.noneMemberType);
                            img.Images.Add("Property", Resource1.propertyMemberType);
                            img.Images.Add("Event", Resource1.eventMemberType);
                            img.Images.Add("Method", Resource1.methodMemberType);
                            img.Images.Add("Field", Resource1.fieldMemberType);
                            img.Images.Add(OtherMemberType, Resource1.othersMemberType);
                            img.Images.Add(CategoryMemberType, Resource1.categorized);
                        }
                        catch (Exception)
                        {
                            // On a failure the partly built list is disposed and the exception is
                            // rethrown; _smallImageList stays null, so the next read tries again.
                            img?.Dispose();
                            throw;
                        }
                        // Assigned only after every image has been added, so another caller never
                        // sees a half-filled list.
                        _smallImageList = img;
                    }
                    return _smallImageList;
                }
            }
        }


        // Guard used while nodes are rebuilt; switching it back to false runs the selection-change
        // check once for the whole rebuild.
        private bool ViewInitializing
        {
            get => _viewInitializing;
            set
            {
                if (_viewInitializing != value)
                {
                    _viewInitializing = value;
                    // Only the transition from true to false triggers the check, so nested callers
                    // that restore an outer true value report nothing.
                    if (!_viewInitializing)
                    {
                        MemberTreeViewAfterSelect();
                    }
                }
            }
        }


        [CanBeNull]
        private MemberInfoTreeNode SelectedMemberInfoTreeNode
        {
            get
            {
                // The tree's own selection takes precedence; the forced node is used only when
                // nothing is selected.
                TreeNode treeNode = memberTreeView.SelectedNode;
                if (treeNode == null)
                {
                    return _forcedMemberInfoTreeNode;
                }
                // A selected node that is not acceptable, such as a category or a non-final
                // member, counts as no selection.
                return IsAcceptable(treeNode) ? (treeNode.Tag as MemberInfoTreeNode) : null;
            }
        }


        [NotNull]
        private MemberRootTreeNode RootTreeNode
        {
            get
            {
                // The model is built on first read, using an EmptyMemberInfoProvider instance when
                // no provider is set and the GroupedMethodsWithOneParameter value current at that
                // moment.
                return _rootTreeNode ?? (_rootTreeNode = new MemberRootTreeNode(_members,
                    MemberInfoProvider ?? new EmptyMemberInfoProvider(), GroupedMethodsWithOneParameter));
            }
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        // Rebuilds the visible tree from the model while keeping the selection and the expanded
        // branches. Selection events are held back until the end.
        private void FillMemberTreeView()
        {
            // A non-empty current selection becomes the path to restore; an empty one keeps the
            // earlier remembered path, which may belong to a member hidden before.
            MemberInfoPath oldValue = SelectedMemberInfoPath;
            if (oldValue.Any())
            {
                _originalSelectedMemberInfoPath = oldValue;
            }
            // View initializing
            bool memberTreeViewInitializing = ViewInitializing;
            // The previous value is saved and restored at the end, so a call nested inside
            // Initialize does not end its guard early.
            ViewInitializing = true;

            // BEGIN UPDATE
            memberTreeView.BeginUpdate();

            // Must run before the nodes are cleared, because the expanded states are read from the
            // existing tree nodes.
            RememberExpandedNodes(memberTreeView.Nodes);

            memberTreeView.Nodes.Clear();

            bool anyAllowedMember = false;
            // Passes false for updateTreeView because this method already holds BeginUpdate;
            // anyAllowedMember reports whether anything would show without the user's type filter.
            FillMemberTreeNode(memberTreeView.Nodes, RootTreeNode, true, ref anyAllowedMember, false);

            // Reselects through the property, which fills the branches along the path; if the
            // member is still hidden, the path remains remembered for a later refill.
            SelectedMemberInfoPath = _originalSelectedMemberInfoPath;

            if (memberTreeView.Nodes.Count == 0)
            {
                // Placeholder shown when nothing matched; its text depends on whether the user's
                // filter hid members that the allowed types would otherwise show. It has no Tag,
                // so BeforeSelect blocks selecting it and it is drawn as not focusable.
                var noneNode = memberTreeView.Nodes.Add(anyAllowedMember ?
                    Resource1.MemberInput_NoItemsFilterAppliedText :
                    Resource1.MemberInput_NoItemsText);
                // The remark flag makes the placeholder italic.
                ModifyStyle(noneNode, false, false, true, false, false);
            }
            // ENDT UPDATE
            memberTreeView.EndUpdate();

            // Runs after EndUpdate so that scrolling uses the final layout.
            VisibleNode(memberTreeView.SelectedNode);

            // When the saved value was false, this transition runs MemberTreeViewAfterSelect once,
            // raising SelectedMemberChanged only if the path actually changed.
            ViewInitializing = memberTreeViewInitializing;
        }


        // Chooses the child list for a model node (categories at the root when categorized) and
        // turns it into tree nodes; isRootLevel is true only for the top call.
        private void FillMemberTreeNode([NotNull] [ItemNotNull] TreeNodeCollection nodes, [NotNull] MemberInputTreeNode nodeSource,
            bool isRootLevel, ref bool anyAllowedMember, bool updateTreeView = true)
        {
            var source = GetSourceForFillTreeNode(nodeSource, isRootLevel, out bool areCategories);

            FillMemberTreeNodeFromSource(nodes, source, areCategories, updateTreeView, ref anyAllowedMember);
        }


        // Replaces the given tree nodes with one node for each visible model node. A model node is
        // visible when it is a final member matching the filters, or when its subtree may contain
        // one; branches that are not expanded get a placeholder child, so they are filled only on
        // demand.
        private void FillMemberTreeNodeFromSource([NotNull] [ItemNotNull] TreeNodeCollection nodes,
            [NotNull][ItemNotNull] Collection<MemberInputTreeNode> source, bool areCategories, bool updateTreeView, ref bool anyAllowedMember)
        {
            // BEGIN UPDATE
            if (updateTreeView)
            {
                memberTreeView.BeginUpdate();
            }

            // Clearing first also removes a placeholder child when a branch is filled on
            // expansion.
            nodes.Clear();

            foreach (MemberInputTreeNode memberInputTreeNode in source)
            {
                bool isSuitableMemberType = false;
                bool isFoundNode = false;

                bool isVisible = false;

                {
                    if (memberInputTreeNode is MemberInfoTreeNode memberTreeNode)
                    {
                        // Only final members of an allowed and currently filtered kind become
                        // selectable; for example, with the filter at Property, a final method
                        // member is not selectable.
                        if (memberTreeNode.IsFinalMember &&
                            memberTreeNode.IsSuitableType(_allowedFinalMemberTypes & _finalMemberTypeFilter))
                        {
                            isSuitableMemberType = true;
                            isVisible = true;
                            anyAllowedMember = true;
                        }
                        else if (!anyAllowedMember)
                        {
                            // Records whether the member would have matched without the user's
                            // filter; that decides which "no items" text is shown.
                            anyAllowedMember = memberTreeNode.IsSuitableType(_allowedFinalMemberTypes);
                        }
                    }

                    // Tri-state: true when a loaded descendant matches, false when none can, and
                    // null when unloaded children make the answer unknown.
                    bool? containsSuitableMember = memberInputTreeNode.HasAnySuitableNode(_allowedFinalMemberTypes & _finalMemberTypeFilter);
                    // Unknown counts as a match, so a branch whose children are not loaded stays
                    // visible with a placeholder, even if expanding it later finds nothing.
                    if (containsSuitableMember == null || containsSuitableMember.Value)
                    {
                        isVisible = true;
                        isFoundNode = true;
                        anyAllowedMember = true;
                    }
                    else if (!anyAllowedMember)
                    {
                        // Same subtree test without the user's filter, again only to choose the
                        // "no items" text.
                        bool? containsSuitableMemberWithoutFinalMemberTypesFiler = memberInputTreeNode.HasAnySuitableNode(_allowedFinalMemberTypes);
                        if (containsSuitableMemberWithoutFinalMemberTypesFiler == null ||
                            containsSuitableMemberWithoutFinalMemberTypesFiler.Value)
                        {
                            anyAllowedMember = true;
                        }
                    }
                }

                if (isVisible)
                {
                    // Category nodes get the category image; member nodes get an image keyed by
                    // their member kind, and other nodes get the none image.
                    var memberTypeImage = areCategories ? CategoryMemberType :
                        GetImageKey((memberInputTreeNode as MemberInfoTreeNode)?.MemberInfoOverloads.MemberType ?? 0);
                    var memberTreeNode = new TreeNode(MakeText(memberInputTreeNode))
                    {
                        ImageKey = memberTypeImage,
                        SelectedImageKey = memberTypeImage,
                        Tag = memberInputTreeNode,
                    };
                    bool isDefaultMember = false;
                    bool isObsolete = false;
                    if (memberInputTreeNode is MemberInfoTreeNode memberInfoTreeNode)
                    {
                        // The tooltip shows a description of the member followed by, when
                        // non-empty, the text describing all its overloads, separated by a blank
                        // line.
                        memberTreeNode.ToolTipText = memberInfoTreeNode.MemberInfoOverloads.AnyDescription;
                        string overloadsDescription = memberInfoTreeNode.MemberInfoOverloads.ToStringAllOverloads();
                        if (!string.IsNullOrEmpty(overloadsDescription))
                        {
                            memberTreeNode.ToolTipText += Environment.NewLine + Environment.NewLine + overloadsDescription;
                        }

                        // Only member nodes can be the default or obsolete; other nodes keep both
                        // flags false.
                        isDefaultMember = IsDefaultMember(memberInfoTreeNode);
                        isObsolete = memberInfoTreeNode.MemberInfoOverloads.AllObsolete;
                    }
                    // Nodes that cannot be selected get the remark style, which is italic, unless
                    // they are categories, which are styled bold on a colored background instead.
                    ModifyStyle(memberTreeNode, isDefaultMember, isObsolete, !isSuitableMemberType, false, areCategories);
                    // Stored on the model node so that IsAcceptable and SelectedMemberInfoTreeNode
                    // can tell selectable nodes apart later.
                    memberInputTreeNode.CanBeSelected = isSuitableMemberType;
                    nodes.Add(memberTreeNode);
                    // Only nodes whose subtree may match get children; leaves and non-matching
                    // final members stay without an expand glyph.
                    if (isFoundNode)
                    {
                        // Branches expanded before the rebuild, and categories when
                        // AutoExpandCategory is set, are filled at once and expanded again; all
                        // others receive the placeholder.
                        if (memberInputTreeNode.WasExpanded || (areCategories && AutoExpandCategory))
                        {
                            // Passes false because the outer call already holds BeginUpdate when
                            // one is needed.
                            FillMemberTreeNode(memberTreeNode.Nodes, memberInputTreeNode, false, ref anyAllowedMember, false);
                            memberTreeNode.Expand();
                        }
                        else
                        {
                            // The empty placeholder gives the node an expand glyph; BeforeExpand
                            // replaces it with the real children.
                            memberTreeNode.Nodes.Add("").Tag = _dummyNode;
                        }
                    }
                }
            }
            // ENDT UPDATE
            if (updateTreeView)
            {
                // Paired with the BeginUpdate above, only when this call started the update.
                memberTreeView.EndUpdate();
            }
        }


        // Returns the model nodes to show under nodeSource. The root level lists category nodes
        // when categorized; every other case lists member nodes, and reading Nodes may make the
        // model fetch the children.
        [ItemNotNull]
        [NotNull]
        private Collection<MemberInputTreeNode> GetSourceForFillTreeNode([NotNull] MemberInputTreeNode nodeSource, bool isRootLevel,
            out bool areCategories)
        {
            Collection<MemberInputTreeNode> source = null;
            areCategories = false;
            // Categories are used only at the root level; deeper levels always list members flat,
            // even though their model nodes also group by category.
            if (isRootLevel && _categorized)
            {
                if (nodeSource is MemberInputCategorizedTreeNode categorized)
                {
                    source = new Collection<MemberInputTreeNode>();
                    foreach (MemberCategoryTreeNode categoryTreeNode in categorized.Categories.Values)
                    {
                        source.Add(categoryTreeNode);
                    }
                    areCategories = true;
                }
            }
            // Fallback when categories are not used or nodeSource does not hold them.
            if (source == null)
            {
                source = new Collection<MemberInputTreeNode>();
                foreach (MemberInfoTreeNode memberInfoTreeNode in nodeSource.Nodes)
                {
                    source.Add(memberInfoTreeNode);
                }
            }
            return source;
        }


        [LocalizationRequired]
        [NotNull]
        private string MakeText([NotNull] MemberInputTreeNode memberInputTreeNode)
        {
            switch (memberInputTreeNode)
            {
                case MemberInfoTreeNode memberInfoTreeNode:
                    if (_showOverloadsCount)
                    {
                        // With the count shown and more than one overload, the format that
                        // includes the count is used; otherwise the other format, which receives
                        // the same two arguments.
                        if (memberInfoTreeNode.MemberInfoOverloads.OverloadsCount > 1)
                        {
                            return string.Format(CultureInfo.CurrentCulture, Resource1.MemberInput_MakeTextWithOverloadsTextFormat, memberInfoTreeNode.MemberInfoOverloads.Name,
                                memberInfoTreeNode.MemberInfoOverloads.OverloadsCount);
                        }
                    }
                    return string.Format(CultureInfo.CurrentCulture, Resource1.MemberInput_MakeTextWithoutOverloadsTextFormat, memberInfoTreeNode.MemberInfoOverloads.Name,
                        memberInfoTreeNode.MemberInfoOverloads.OverloadsCount);
                case MemberCategoryTreeNode node:
                    // Category nodes display their category name.
                    return node.Category;
                default:
                    return memberInputTreeNode.ToString();
            }
        }


        // Returns true when the node's full member path equals DefaultMemberPath; returns false
        // for a null node or when no default is set.
        private bool IsDefaultMember([CanBeNull] MemberInfoTreeNode memberInfoTreeNode)
        {
            if (memberInfoTreeNode == null)
            {
                return false;
            }
            if (_defaultMemberPath == null)
            {
                return false;
            }
            // The EndsWith check on the member name is a cheap filter run first, before MemberPath
            // walks the parent chain to build the full path.
            return _defaultMemberPath.EndsWith(memberInfoTreeNode.MemberInfoOverloads.Name, StringComparison.Ordinal) &&
                   memberInfoTreeNode.MemberPath.Equals(_defaultMemberPath);
        }


        // Builds a node font from the node's font or the tree's font. Categories get bold and a
        // colored background; default members get bold, obsolete ones strikeout, and remark or
        // unselectable ones italic.
        private void ModifyStyle([NotNull] TreeNode treeNode, bool isDefaultMember, bool isObsolete, bool isRemark, bool isNotSelectable,
            bool isCategory)
        {
            // With no flag set, the node keeps the inherited font, and no Font object is created.
            if (!isDefaultMember && !isObsolete && !isRemark && !isNotSelectable && !isCategory)
            {
                return;
            }

            var font = treeNode.NodeFont ?? memberTreeView.Font;
            // Bold is removed from the base style first, so only a default member or a category
            // ends up bold.
            var style = font.Style & ~FontStyle.Bold;
            // The category style takes the place of all the member styles; a category is never
            // struck out or italic.
            if (isCategory)
            {
                style |= FontStyle.Bold;
                treeNode.BackColor = SystemColors.InactiveCaption;
            }
            else
            {
                if (isDefaultMember)
                {
                    style |= FontStyle.Bold;
                }
                if (isObsolete)
                {
                    style |= FontStyle.Strikeout;
                }
                // Non-short-circuit OR of the two flags; both operands are plain booleans, so the
                // result is the same.
                if (isRemark | isNotSelectable)
                {
                    style |= FontStyle.Italic;
                }
            }
            // A new Font is created for every styled node.
            treeNode.NodeFont = new Font(font, style);
        }


        // Finds the visible tree node for a name path such as "A.B", filling collapsed branches
        // along the way; returns null when the split yields no names or any segment is not shown.
        [CanBeNull]
        private TreeNode FindTreeNode([LocalizationRequired(false)] [CanBeNull] string memberPath)
        {
            // Splitting is left to MemberInfoPath, so the path syntax is defined there.
            string[] memberNames = MemberInfoPath.SplitToMemberName(memberPath);
            if (!memberNames.Any())
            {
                return null;
            }
            TreeNodeCollection nodes = memberTreeView.Nodes;
            TreeNode resultTreeNode = null;
            foreach (string memberName in memberNames)
            {
                // Category nodes at a level are searched through, so a name is found whether or
                // not the view is categorized.
                resultTreeNode = FindTreeNode(nodes, memberName);
                if (resultTreeNode == null)
                {
                    return null;
                }
                // Children of the matched node are filled before the next segment is searched
                // among them.
                FillMemberTreeNodeIfNot(resultTreeNode);
                nodes = resultTreeNode.Nodes;
            }
            return resultTreeNode;
        }


        // Same walk as the string overload, matching each MemberInfo against the overload groups.
        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] MemberInfoPath memberInfoPath)
        {
            // A null or empty path yields null.
            if (!(memberInfoPath?.Any() ?? false))
            {
                return null;
            }
            TreeNodeCollection nodes = memberTreeView.Nodes;
            TreeNode resultTreeNode = null;
            foreach (var memberInfo in memberInfoPath)
            {
                // A member matches a node when it belongs to any of the node's overloads, not only
                // the default one.
                resultTreeNode = FindTreeNode(nodes, memberInfo);
                if (resultTreeNode == null)
                {
                    return null;
                }
                FillMemberTreeNodeIfNot(resultTreeNode);
                nodes = resultTreeNode.Nodes;
            }
            return resultTreeNode;
        }


        // Searches one level of tree nodes for a member name, looking inside category nodes, which
        // fills them first if needed; the first match wins.
        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] [ItemNotNull] TreeNodeCollection nodes, [LocalizationRequired(false)] [NotNull] string memberName)
        {
            foreach (TreeNode treeNode in nodes)
            {
                switch (treeNode.Tag)
                {
                    case MemberCategoryTreeNode _:
                        // A category filled only with a placeholder must be filled before its
                        // members can be searched.
                        FillMemberTreeNodeIfNot(treeNode);
                        {
                            TreeNode node;
                            if ((node = FindTreeNode(treeNode.Nodes, memberName)) != null)
                                return node;
                            break;
                        }

                    case MemberInfoTreeNode memberTreeNode:
                        // Matching is done by the name comparison of MemberInfoOverloads.
                        if (memberTreeNode.MemberInfoOverloads.EqualsName(memberName))
                        {
                            return treeNode;
                        }
                        break;

                }

            }
            return null;
        }


        // Same search by MemberInfo instead of name, including the recursion into categories.
        [CanBeNull]
        private TreeNode FindTreeNode([NotNull] [ItemNotNull] TreeNodeCollection nodes, [NotNull] MemberInfo memberInfo)
        {
            foreach (TreeNode treeNode in nodes)
            {
                switch (treeNode.Tag)
                {
                    case MemberCategoryTreeNode _:
                        FillMemberTreeNodeIfNot(treeNode);
                        {
                            TreeNode node;
                            if ((node = FindTreeNode(treeNode.Nodes, memberInfo)) != null)
                                return node;

                            break;
                        }

                    case MemberInfoTreeNode memberTreeNode:
                        // Overload membership decides the match, so any overload of a group
                        // selects the group's node.
                        if (memberTreeNode.MemberInfoOverloads.Contains(memberInfo))
                        {
                            return treeNode;
                        }
                        break;
                }
            }
            return null;
        }


        private void MemberTypeFilterChanged()
        {
            // A filter change refills the whole tree, and FillMemberTreeView keeps the selection
            // where possible.
            FillMemberTreeView();
        }


        private void ExpandablePropertyTypesChanged()
        {
            // Refills the tree after the Class or Struct setting changes.
            FillMemberTreeView();
        }


        private void CategorizedChanged()
        {
            // Refills the tree, which reads _categorized when choosing the root-level nodes.
            FillMemberTreeView();
        }


        // Enables and shows the member-kind buttons according to _usedMemberTypes. Each flag works
        // independently, so buttons can be both disabled and hidden.
        private void UpdateMemberTypeFilterButtonVisibility()
        {
            if (_disableUnusedFilterButtons)
            {
                // Goes through the MemberTypeFilter setter, so outside initialization a narrowed
                // filter re-syncs the buttons and refills the tree. For example, used types
                // Property|Method with filter Property|Event gives Property.
                MemberTypeFilter = MemberTypeFilter & _usedMemberTypes;
                propertiesToolStripButton.Enabled = (_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property;
                eventsToolStripButton.Enabled = (_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event;
                methodsToolStripButton.Enabled = (_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method;
                fieldsToolStripButton.Enabled = (_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field;
                // The others button is enabled when any used kind falls outside the four named
                // kinds.
                othersToolStripButton.Enabled = (_usedMemberTypes & OthersMemberTypes) != 0;
            }
            if (_invisibleUnusedFilterButtons)
            {
                propertiesToolStripButton.Visible = (_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property;
                eventsToolStripButton.Visible = (_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event;
                methodsToolStripButton.Visible = (_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method;
                fieldsToolStripButton.Visible = (_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field;
                othersToolStripButton.Visible = (_usedMemberTypes & OthersMemberTypes) != 0;
            }
        }


        // Syncs the five filter buttons' Checked states with _finalMemberTypeFilter under the
        // guard flag, so their change handlers ignore the update.
        private void UpdateMemberTypeFilterButtonsChecked()
        {
            _memberTypeFilterButtonsInitializing = true;
            propertiesToolStripButton.Checked = (_finalMemberTypeFilter & MemberTypes.Property) == MemberTypes.Property;
            eventsToolStripButton.Checked = (_finalMemberTypeFilter & MemberTypes.Event) == MemberTypes.Event;
            methodsToolStripButton.Checked = (_finalMemberTypeFilter & MemberTypes.Method) == MemberTypes.Method;
            fieldsToolStripButton.Checked = (_finalMemberTypeFilter & MemberTypes.Field) == MemberTypes.Field;
            // Checked when any of the "others" bits is in the filter, not only when all of them
            // are.
            othersToolStripButton.Checked = (_finalMemberTypeFilter & OthersMemberTypes) != 0;
            _memberTypeFilterButtonsInitializing = false;
        }


        // Syncs the Class and Struct buttons with IntermediateReturnedTypes under their guard
        // flag.
        private void UpdateExpandablePropertyTypesButtonsChecked()
        {
            _expandablePropertyTypesButtonsInitializing = true;
            expandableClassToolStripButton.Checked = (_intermediateMemberReturnedTypes & MemberInputMemberReturnedTypes.Class) == MemberInputMemberReturnedTypes.Class;
            expandableStructToolStripButton.Checked = (_intermediateMemberReturnedTypes & MemberInputMemberReturnedTypes.Struct) == MemberInputMemberReturnedTypes.Struct;
            _expandablePropertyTypesButtonsInitializing = false;
        }


        // Keeps the two mutually exclusive view buttons in line with _categorized.
        private void UpdateCategorizeButtonsChecked()
        {
            _categoryButtonsInitializing = true;
            categorizedStripButton.Checked = _categorized;
            alphabeticalToolStripButton.Checked = !_categorized;
            _categoryButtonsInitializing = false;
        }


        private void UpdateSetDefaultMemberButton()
        {
            // Disabled when no default path is set or the path is empty.
            selectDefaultMemberToolStripButton.Enabled = !string.IsNullOrEmpty(_defaultMemberPath);
        }


        private void UpdateAcceptButton()
        {
            // Accept is enabled only while an acceptable member, or a forced one, is selected.
            acceptButton.Enabled = SelectedMemberPath != null;
        }


        // Shows or hides the panel that holds accept and cancel.
        private void UpdateCommandsButtonVisibility()
        {
            buttonsPanel.Visible = _commandButtonsVisible;
        }


        // Ending initialization runs a full reset; starting initialization discards any pending
        // selection values from an earlier batch.
        private void InitializingChanged()
        {
            // If we're ending initialization, then go ahead and iniialize.
            if (!_initializing)
            {
                Initialize(false);
            }
            else
            {
                _initializeSelectedMemberInfoPath = false;
                _initializeSelectedMemberPath = false;
            }
        }


        // Synchronizes the buttons and rebuilds the tree. With false it first resets the selection
        // memory, EscapePressed and all nodes; with true it keeps the selection where possible.
        private void Initialize(bool onlyAllowedMemberTypes)
        {
            if (!onlyAllowedMemberTypes)
            {
                // A full reset forgets the member that was hidden earlier, so it is not restored
                // from a previous member set.
                _originalSelectedMemberInfoPath = MemberInfoPath.Empty;

                EscapePressed = false;
                memberTreeView.Nodes.Clear();
            }

            // Holds back selection events until the end, where a single check reports any change.
            ViewInitializing = true;

            // Used types start as the allowed types, so the buttons for kinds that are not allowed
            // get disabled or hidden.
            _usedMemberTypes = _allowedFinalMemberTypes;
            UpdateMemberTypeFilterButtonVisibility();
            UpdateMemberTypeFilterButtonsChecked();
            UpdateCategorizeButtonsChecked();
            // Performs the actual refill of the tree.
            CategorizedChanged();

            // Deferred selections are applied only after the tree exists; when both were set, the
            // member path runs last and therefore wins.
            if (_initializeSelectedMemberInfoPath)
            {
                SelectedMemberInfoPath = _newSelectedMemberInfoPath;
            }
            if (_initializeSelectedMemberPath)
            {
                SelectedMemberPath = _newSelectedMemberPath;
            }
            // Run after the selection is applied, so the buttons reflect the final state.
            UpdateSetDefaultMemberButton();
            UpdateAcceptButton();

            // Switching back to false runs MemberTreeViewAfterSelect, which raises
            // SelectedMemberChanged if the path differs from the last one reported.
            ViewInitializing = false;
        }


        // Selection made from code: clears the stop flag so this change is not blocked, selects
        // the node (or none for null), and scrolls it into view.
        private void SelectNode([CanBeNull] TreeNode treeNode)
        {
            _stopSelectWhileKeyOrMouseSelect = false;
            memberTreeView.SelectedNode = treeNode;
            VisibleNode(treeNode);
        }


        // Refreshes the default-member and accept buttons before notifying listeners, so handlers
        // see consistent button states.
        private void OnSelectedMemberChanged()
        {
            UpdateSetDefaultMemberButton();
            UpdateAcceptButton();
            SelectedMemberChanged?.Invoke(this, EventArgs.Empty);
        }


        // Listeners read EscapePressed and SelectedMemberPath to tell which command was invoked.
        private void OnCommandInvoked()
        {
            CommandInvoked?.Invoke(this, EventArgs.Empty);
        }


        // Replaces a placeholder child with the real children just before a node opens.
        private void memberTreeView_BeforeExpand([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }
            FillMemberTreeNodeIfNot(e.Node);
        }


        // Fills a node only when its sole child is the placeholder; nodes already filled and
        // leaves are left unchanged.
        private void FillMemberTreeNodeIfNot([NotNull] TreeNode node)
        {
            if (ContainsDummyNode(node))
            {
                if (node.Tag is MemberInputTreeNode memberInputTreeNode)
                {
                    // Starts as true because the value is not used here, which also skips the
                    // extra unfiltered checks.
                    bool anyAllowedMember = true;
                    FillMemberTreeNode(node.Nodes, memberInputTreeNode, false, ref anyAllowedMember);
                }
            }
        }


        // True only when the node has exactly one child and that child's Tag is the placeholder
        // object.
        private bool ContainsDummyNode([NotNull] TreeNode treeNode)
        {
            return treeNode.Nodes.Count == 1 && treeNode.Nodes[0] != null && treeNode.Nodes[0].Tag == _dummyNode;
        }


        // Adds or removes the button's member-kind mask in MemberTypeFilter according to the
        // button's Checked state. Calls during initialization, during a button sync, or from a
        // sender that is not a ToolStripButton are ignored.
        private void MemberTypeFilterButtonChanged([NotNull] object sender, MemberTypes mask)
        {
            if (_initializing)
            {
                return;
            }
            if (_memberTypeFilterButtonsInitializing)
            {
                return;
            }
            if (!(sender is ToolStripButton button))
            {
                return;
            }
            // For example, filter Property|Method with the methods button unchecked gives
            // Property.
            if (button.Checked)
            {
                MemberTypeFilter = _finalMemberTypeFilter | mask;
            }
            else
            {
                MemberTypeFilter = _finalMemberTypeFilter & ~mask;
            }
        }


        private void propertiesToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            MemberTypeFilterButtonChanged(sender, MemberTypes.Property);
        }


        private void eventsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            MemberTypeFilterButtonChanged(sender, MemberTypes.Event);
        }


        private void methodsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            MemberTypeFilterButtonChanged(sender, MemberTypes.Method);
        }


        private void fieldsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            MemberTypeFilterButtonChanged(sender, MemberTypes.Field);
        }


        private void othersToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The others button carries the whole OthersMemberTypes mask.
            MemberTypeFilterButtonChanged(sender, OthersMemberTypes);
        }


        // Selects the default member and, if a member ends up selected, invokes the command as if
        // accepted. When filters hide the default member, the member found in the unfiltered model
        // is used instead.
        private void selectDefaultMemberToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Selection goes through SelectedMemberPath; if the member is hidden, that setter
            // remembers it and clears the tree selection.
            if (_defaultMemberPath != null)
            {
                SelectedMemberPath = _defaultMemberPath;
            }
            if (SelectedMemberInfoTreeNode == null)
            {
                // A forced node applies only while the tree has no selection, which is the case
                // after the setter above failed to find the node.
                _forcedMemberInfoTreeNode = RootTreeNode.FindMemberInfoTreeNode(_defaultMemberPath);
            }
            // If no default member exists, the command is not invoked. EscapePressed is left as it
            // is.
            if (SelectedMemberInfoTreeNode != null)
            {
                OnCommandInvoked();
            }
        }


        // Accept clears EscapePressed, so listeners treat the command as an accept.
        private void acceptButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            EscapePressed = false;
            OnCommandInvoked();
        }


        private void cancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Cancel is reported through the same event, distinguished only by EscapePressed being
            // true.
            EscapePressed = true;
            OnCommandInvoked();
        }


        // Owner-draws node text with backgrounds chosen by focus and selectability. If the node,
        // the Graphics or the sender is missing, it falls back to default drawing.
        private void memberTreeView_DrawNode([NotNull] object sender, [NotNull] DrawTreeNodeEventArgs e)
        {
            var treeNode = e.Node;
            if (treeNode != null)
            {
                if (e.Graphics != null)
                {
                    if (sender is TreeView treeView)
                    {
                        // We'll be owner drawing always, so the background is normally drawn
                        var bounds = treeNode.Bounds;

                        // Use the node font if it has one, otherwise the tree's
                        var font = treeNode.NodeFont ?? treeView.Font;

                        // Use the node's fore color if set, otherwise use the tree's
                        var fore = (treeNode.ForeColor != Color.Empty) ? treeNode.ForeColor : treeView.ForeColor;

                        // The drawn area is as wide as the measured text rather than the full row,
                        // and one pixel further left.
                        var textSize = TextRenderer.MeasureText(treeNode.Text, font);
                        var location = new Point(bounds.X - 1, bounds.Y);
                        bounds = new Rectangle(location, new Size(textSize.Width, bounds.Height));

                        {
                            // Background rectangle inset by one pixel on the left and two on the
                            // right of the text area.
                            var rect = new Rectangle(bounds.X + 1, bounds.Y, bounds.Width - 3, bounds.Height);

                            // Used by the selected-but-unfocused branch below; the focused branch
                            // tests the same condition again.
                            var isFocusable = IsFocusable(treeNode);
                            // If the node is selected, we'll draw a different colored
                            // background first
                            if ((e.State & TreeNodeStates.Focused) != 0)
                            {
                                // The focused branch colors acceptable nodes with the highlight,
                                // other tagged nodes with InactiveCaption, and untagged nodes with
                                // their own background.
                                if (IsFocusable(treeNode))
                                {
                                    // Acceptable nodes get the normal highlight and highlight
                                    // text.
                                    if (IsAcceptable(treeNode))
                                    {
                                        e.Graphics.FillRectangle(SystemBrushes.Highlight ?? Brushes.Blue, rect);
                                        ControlPaint.DrawFocusRectangle(e.Graphics, rect, fore, SystemColors.Highlight);
                                        // Make sure we keep an appropriate color so the text will be visible
                                        if ((e.State & TreeNodeStates.Focused) != 0) fore = SystemColors.HighlightText;
                                    }
                                    else
                                    {
                                        // Categories and non-final members show focus in
                                        // InactiveCaption, so they look different from a node that
                                        // can be accepted.
                                        e.Graphics.FillRectangle(SystemBrushes.InactiveCaption ?? Brushes.CadetBlue, rect);
                                        ControlPaint.DrawFocusRectangle(e.Graphics, rect, fore, SystemColors.InactiveCaption);
                                        // Make sure we keep an appropriate color so the text will be visible
                                        if ((e.State & TreeNodeStates.Focused) != 0) fore = SystemColors.HighlightText;
                                    }
                                }
                                else
                                {
                                    // The "no items" node has no Tag; its focus rectangle is drawn
                                    // in its own back color, which makes the focus effectively
                                    // invisible.
                                    var back = (treeNode.BackColor != Color.Empty) ? treeNode.BackColor : treeView.BackColor;
                                    using (var brush = new SolidBrush(back))
                                    {
                                        e.Graphics.FillRectangle(brush, rect);
                                    }
                                    ControlPaint.DrawFocusRectangle(e.Graphics, rect, back, back);
                                }
                            }
                            else if (isFocusable && (e.State & TreeNodeStates.Selected) != 0 && !treeView.Focused)
                            {
                                // A selected node keeps a neutral background while the tree itself
                                // lacks focus, since HideSelection is off.
                                e.Graphics.FillRectangle(SystemBrushes.Control ?? Brushes.Silver, rect);
                            }

                            // Or if a node background color is set, draw the specified color.
                            else
                            {
                                // Nodes with their own back color, such as categories, get that
                                // color; nodes using the tree's color are left unpainted.
                                var back = (treeNode.BackColor != Color.Empty) ? treeNode.BackColor : treeView.BackColor;
                                if (back != Color.Empty && back != treeView.BackColor)
                                {
                                    using (var brush = new SolidBrush(back))
                                        e.Graphics.FillRectangle(brush, rect);
                                }
                            }
                        }

                        // Adjust the node's bounding rectangle down a few pixels to create a top margin. This makes the text look better.
                        bounds.Offset(0, 1);

                        // Draw the node's text
                        TextRenderer.DrawText(e.Graphics, treeNode.Text, font, bounds, fore, TextFormatFlags.Default);
                        // Returning here skips DrawDefault, because the text has already been
                        // drawn.
                        return;
                    }
                }
            }
            // Under any error condition just draw the nodes default display
            e.DrawDefault = true;
        }


        // Double-clicking acts like accept, but only when an acceptable member is selected.
        private void memberTreeView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (SelectedMemberPath == null)
            {
                return;
            }

            EscapePressed = false;
            OnCommandInvoked();
        }


        private void memberTreeView_AfterSelect([NotNull] object sender, [NotNull] TreeViewEventArgs e)
        {
            // Shares its logic with the ViewInitializing setter, which calls the same method after
            // a rebuild.
            MemberTreeViewAfterSelect();
        }


        // Reports a selection change once the selection settles, raising SelectedMemberChanged
        // only when the path differs from the last one reported.
        private void MemberTreeViewAfterSelect()
        {
            if (_initializing)
            {
                return;
            }

            if (_viewInitializing)
            {
                return;
            }
            // Any real selection change drops the forced default member.
            _forcedMemberInfoTreeNode = null;
            // For example, a refill that reselects the same member leaves the path equal and
            // raises no event.
            if (_lastSelectedMemberInfoPath.Equals(SelectedMemberInfoPath))
            {
                return;
            }
            _lastSelectedMemberInfoPath = SelectedMemberInfoPath;
            OnSelectedMemberChanged();
        }


        // Applies a categorize button's choice unless initialization or a button sync is in
        // progress.
        private void CategoryButtonsChanged(bool categorized)
        {
            if (_initializing)
            {
                return;
            }
            if (_categoryButtonsInitializing)
            {
                return;
            }
            Categorized = categorized;
        }


        private void categorizedStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // These buttons do not toggle on click, so Checked still shows the current mode, and
            // clicking the active mode does nothing.
            if (categorizedStripButton.Checked)
            {
                return;
            }
            CategoryButtonsChanged(true);
        }


        private void alphabeticalToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Same check for the alphabetical mode.
            if (alphabeticalToolStripButton.Checked)
            {
                return;
            }
            CategoryButtonsChanged(false);
        }


        // Blocks automatic selections while the stop flag is set, and blocks selecting the "no
        // items" node, which has no Tag.
        private void memberTreeView_BeforeSelect([NotNull] object sender, [NotNull] TreeViewCancelEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }

            if (e.Cancel)
            {
                return;
            }

            switch (e.Action)
            {
                // An Unknown action means the selection did not come from a keyboard or mouse
                // action reported by the tree.
                case TreeViewAction.Unknown:
                    if (_stopSelectWhileKeyOrMouseSelect)
                    {
                        e.Cancel = true;
                        return;
                    }
                    break;

                // A user action ends the blocking, so later automatic selections pass again.
                default:
                    _stopSelectWhileKeyOrMouseSelect = false;
                    break;
            }
            // Only the "no items" node lacks a Tag; placeholder children and categories can still
            // be selected and are then reported as no selection.
            if (e.Node.Tag == null)
            {
                e.Cancel = true;
                return;
            }
        }


        // Adds or removes the Class or Struct mask in IntermediateReturnedTypes according to the
        // button's Checked state, with the same guards as the member-kind buttons.
        private void ExpandablePropertyTypesButtonChanged([NotNull] object sender, MemberInputMemberReturnedTypes mask)
        {
            if (_initializing)
            {
                return;
            }
            if (_expandablePropertyTypesButtonsInitializing)
            {
                return;
            }
            if (!(sender is ToolStripButton button))
            {
                return;
            }
            if (button.Checked)
            {
                IntermediateReturnedTypes = _intermediateMemberReturnedTypes | mask;
            }
            else
            {
                IntermediateReturnedTypes = _intermediateMemberReturnedTypes & ~mask;
            }
        }


        private void expandStructToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The Struct button's handler, wired in InitializeComponent.
            ExpandablePropertyTypesButtonChanged(sender, MemberInputMemberReturnedTypes.Struct);
        }


        private void expandableClassToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ExpandablePropertyTypesButtonChanged(sender, MemberInputMemberReturnedTypes.Class);
        }
        #endregion // Implementation

        #region // Component Designer generated code
        // Designer-created layout and event wiring. Resource application supplies localized texts,
        // sizes and positions. The Checked states set here match the default filters: all member
        // kinds, Class checked and Struct unchecked.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(MemberPathInput));
            image10List = new ImageList(components);
            memberTreeView = new TreeView();
            topPanel = new Panel();
            buttonsPanel = new Panel();
            cancelButton = new Button();
            acceptButton = new Button();
            toolStrip1 = new ToolStrip();
            categorizedStripButton = new ToolStripButton();
            alphabeticalToolStripButton = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            propertiesToolStripButton = new ToolStripButton();
            eventsToolStripButton = new ToolStripButton();
            methodsToolStripButton = new ToolStripButton();
            fieldsToolStripButton = new ToolStripButton();
            othersToolStripButton = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            expandableClassToolStripButton = new ToolStripButton();
            expandableStructToolStripButton = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            selectDefaultMemberToolStripButton = new ToolStripButton();
            toolTip1 = new ToolTip(components);
            topPanel.SuspendLayout();
            buttonsPanel.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            //
            // image10List
            //
            image10List.ImageStream = (ImageListStreamer)resources.GetObject("image10List.ImageStream");
            image10List.TransparentColor = Color.Magenta;
            image10List.Images.SetKeyName(0, "Apply10.bmp");
            image10List.Images.SetKeyName(1, "Close10.bmp");
            //
            // memberTreeView
            //
            memberTreeView.BorderStyle = BorderStyle.None;
            resources.ApplyResources(memberTreeView, "memberTreeView");
            memberTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
            memberTreeView.FullRowSelect = true;
            memberTreeView.HideSelection = false;
            memberTreeView.Name = "memberTreeView";
            memberTreeView.ShowNodeToolTips = true;
            memberTreeView.BeforeExpand += memberTreeView_BeforeExpand;
            memberTreeView.DrawNode += memberTreeView_DrawNode;
            memberTreeView.BeforeSelect += memberTreeView_BeforeSelect;
            memberTreeView.AfterSelect += memberTreeView_AfterSelect;
            memberTreeView.DoubleClick += memberTreeView_DoubleClick;
            //
            // topPanel
            //
            resources.ApplyResources(topPanel, "topPanel");
            topPanel.Controls.Add(buttonsPanel);
            topPanel.Controls.Add(toolStrip1);
            topPanel.Name = "topPanel";
            //
            // buttonsPanel
            //
            resources.ApplyResources(buttonsPanel, "buttonsPanel");
            buttonsPanel.Controls.Add(cancelButton);
            buttonsPanel.Controls.Add(acceptButton);
            buttonsPanel.Name = "buttonsPanel";
            //
            // cancelButton
            //
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.ImageList = image10List;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            cancelButton.Click += cancelButton_Click;
            //
            // acceptButton
            //
            resources.ApplyResources(acceptButton, "acceptButton");
            acceptButton.ImageList = image10List;
            acceptButton.Name = "acceptButton";
            acceptButton.UseVisualStyleBackColor = true;
            acceptButton.Click += acceptButton_Click;
            //
            // toolStrip1
            //
            toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip1.Items.AddRange(new ToolStripItem[]
            {
                categorizedStripButton,
                alphabeticalToolStripButton,
                toolStripSeparator1,
                propertiesToolStripButton,
                eventsToolStripButton,
                methodsToolStripButton,
                fieldsToolStripButton,
                othersToolStripButton,
                toolStripSeparator2,
                expandableClassToolStripButton,
                expandableStructToolStripButton,
                toolStripSeparator3,
                selectDefaultMemberToolStripButton,
            });
            resources.ApplyResources(toolStrip1, "toolStrip1");
            toolStrip1.Name = "toolStrip1";
            toolStrip1.TabStop = true;
            //
            // categorizedStripButton
            //
            categorizedStripButton.Checked = true;
            categorizedStripButton.CheckState = CheckState.Checked;
            categorizedStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            categorizedStripButton.Image = Resource1.categorized;
            resources.ApplyResources(categorizedStripButton, "categorizedStripButton");
            categorizedStripButton.Name = "categorizedStripButton";
            categorizedStripButton.Click += categorizedStripButton_Click;
            //
            // alphabeticalToolStripButton
            //
            alphabeticalToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            alphabeticalToolStripButton.Image = Resource1.alphabetical;
            resources.ApplyResources(alphabeticalToolStripButton, "alphabeticalToolStripButton");
            alphabeticalToolStripButton.Name = "alphabeticalToolStripButton";
            alphabeticalToolStripButton.Click += alphabeticalToolStripButton_Click;
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
            //
            // propertiesToolStripButton
            //
            propertiesToolStripButton.Checked = true;
            propertiesToolStripButton.CheckOnClick = true;
            propertiesToolStripButton.CheckState = CheckState.Checked;
            propertiesToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            propertiesToolStripButton.Image = Resource1.propertyMemberType;
            resources.ApplyResources(propertiesToolStripButton, "propertiesToolStripButton");
            propertiesToolStripButton.Name = "propertiesToolStripButton";
            propertiesToolStripButton.Click += propertiesToolStripButton_Click;
            //
            // eventsToolStripButton
            //
            eventsToolStripButton.Checked = true;
            eventsToolStripButton.CheckOnClick = true;
            eventsToolStripButton.CheckState = CheckState.Checked;
            eventsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            eventsToolStripButton.Image = Resource1.eventMemberType;
            resources.ApplyResources(eventsToolStripButton, "eventsToolStripButton");
            eventsToolStripButton.Name = "eventsToolStripButton";
            eventsToolStripButton.Click += eventsToolStripButton_Click;
            //
            // methodsToolStripButton
            //
            methodsToolStripButton.Checked = true;
            methodsToolStripButton.CheckOnClick = true;
            methodsToolStripButton.CheckState = CheckState.Checked;
            methodsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            methodsToolStripButton.Image = Resource1.methodMemberType;
            resources.ApplyResources(methodsToolStripButton, "methodsToolStripButton");
            methodsToolStripButton.Name = "methodsToolStripButton";
            methodsToolStripButton.Click += methodsToolStripButton_Click;
            //
            // fieldsToolStripButton
            //
            fieldsToolStripButton.Checked = true;
            fieldsToolStripButton.CheckOnClick = true;
            fieldsToolStripButton.CheckState = CheckState.Checked;
            fieldsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            fieldsToolStripButton.Image = Resource1.fieldMemberType;
            resources.ApplyResources(fieldsToolStripButton, "fieldsToolStripButton");
            fieldsToolStripButton.Name = "fieldsToolStripButton";
            fieldsToolStripButton.Click += fieldsToolStripButton_Click;
            //
            // othersToolStripButton
            //
            othersToolStripButton.Checked = true;
            othersToolStripButton.CheckOnClick = true;
            othersToolStripButton.CheckState = CheckState.Checked;
            othersToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            othersToolStripButton.Image = Resource1.othersMemberType;
            resources.ApplyResources(othersToolStripButton, "othersToolStripButton");
            othersToolStripButton.Name = "othersToolStripButton";
            othersToolStripButton.Click += othersToolStripButton_Click;
            //
            // toolStripSeparator2
            //
            toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(toolStripSeparator2, "toolStripSeparator2");
            //
            // expandableClassToolStripButton
            //
            expandableClassToolStripButton.Checked = true;
            expandableClassToolStripButton.CheckOnClick = true;
            expandableClassToolStripButton.CheckState = CheckState.Checked;
            expandableClassToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            expandableClassToolStripButton.Image = Resource1.expandableClass;
            resources.ApplyResources(expandableClassToolStripButton, "expandableClassToolStripButton");
            expandableClassToolStripButton.Name = "expandableClassToolStripButton";
            expandableClassToolStripButton.Click += expandableClassToolStripButton_Click;
            //
            // expandableStructToolStripButton
            //
            expandableStructToolStripButton.CheckOnClick = true;
            expandableStructToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            expandableStructToolStripButton.Image = Resource1.expandableStruct;
            resources.ApplyResources(expandableStructToolStripButton, "expandableStructToolStripButton");
            expandableStructToolStripButton.Name = "expandableStructToolStripButton";
            expandableStructToolStripButton.Click += expandStructToolStripButton_Click;
            //
            // toolStripSeparator3
            //
            toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(toolStripSeparator3, "toolStripSeparator3");
            //
            // selectDefaultMemberToolStripButton
            //
            selectDefaultMemberToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(selectDefaultMemberToolStripButton, "selectDefaultMemberToolStripButton");
            selectDefaultMemberToolStripButton.Image = Resource1.defaultMember;
            selectDefaultMemberToolStripButton.Name = "selectDefaultMemberToolStripButton";
            selectDefaultMemberToolStripButton.Click += selectDefaultMemberToolStripButton_Click;
            //
            // MemberPathInput
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(memberTreeView);
            Controls.Add(topPanel);
            Name = "MemberPathInput";
            topPanel.ResumeLayout(false);
            topPanel.PerformLayout();
            buttonsPanel.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region // Nested classes

        #region class MemberCategoryTreeNode
        // Model node for one category group. It holds the members that were added with that
        // category and is shown only at the root level of the categorized view.
        private class MemberCategoryTreeNode : MemberInputTreeNode
        {
            /// <summary>
            ///   Member collection tree node,
            /// </summary>
            public MemberCategoryTreeNode([LocalizationRequired] [NotNull] string category)
            {
                // The name is shown as the node text, and it is the key under which the parent
                // stores this node.
                Category = category;
            }


            // Category
            /// <summary>
            ///   Get the name of group of member collection
            /// </summary>
            [LocalizationRequired]
            [NotNull]
            public string Category { get; }

            /// <summary>
            /// Empty; the UsedImplicitly annotation keeps analysis tools from reporting it as
            /// unused.
            /// </summary>
            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }

        }
        #endregion

        #region class MemberInputTreeNode
        // Base model node. Its child list is created lazily through FillNodes and FillingNodes,
        // which subclasses override to fetch children on demand. It also carries the view flags
        // WasExpanded and CanBeSelected.
        private class MemberInputTreeNode
        {
            /// <summary>
            /// Null means the children are not yet known; an empty collection means the node has
            /// been filled and has no children.
            /// </summary>
            [CanBeNull]
            [ItemNotNull]
            private Collection<MemberInfoTreeNode> _nodes;

            /// <summary>
            ///   Tree node of member input.
            /// </summary>
            protected MemberInputTreeNode()
            {
            }


            // Nodes
            /// <summary>
            ///   Sub nodes.
            /// </summary>
            [NotNull]
            [ItemNotNull]
            public Collection<MemberInfoTreeNode> Nodes
            {
                get
                {
                    // Reading Nodes triggers filling, so for member nodes the first read may call
                    // the member provider.
                    FillNodes();
                    return _nodes ?? (_nodes = new Collection<MemberInfoTreeNode>());
                }
            }


            // WasExpanded
            /// <summary>
            ///   Whether node was expanded by user.
            /// </summary>
            public bool WasExpanded { get; set; }


            // CanBeSelected
            /// <summary>
            ///   Whether node can be selected by user.
            /// </summary>
            public virtual bool CanBeSelected { get; set; }


            // Methods
            /// <summary>
            ///   Add sub member tree node to this.
            /// </summary>
            /// <param name="member">Member tree node to add.</param>
            public virtual void AddMember([NotNull] MemberInfoTreeNode member)
            {
                // Goes through Nodes, so adding to an unfilled node fills it first.
                Nodes.Add(member);
            }


            /// <summary>
            ///   Returns true if this node contains sub node that contains member with specified member types.
            ///   Value null is returned when node has not been expanded.
            /// </summary>
            /// <param name="memberTypes">Mask of allowed member types.</param>
            /// <returns>Value bool if this node contains any sub node that contains member with specified member types.
            ///   Returns null if node has not been expanded</returns>
            public bool? HasAnySuitableNode(MemberTypes memberTypes)
            {
                // An empty mask can never match, so the answer is false before the children are
                // looked at.
                if (memberTypes == 0)
                    return false;

                // Children not built yet give null, which callers treat as "may contain a match".
                if (_nodes == null)
                    return null;

                // One unknown descendant makes the result null rather than false, unless some
                // other descendant is a definite match.
                bool isUnknown = false;
                {
                    foreach (MemberInfoTreeNode node in _nodes)
                    {
                        if (node.IsSuitableType(memberTypes))
                        {
                            return true;
                        }
                        // The recursion only inspects children already built; it never triggers
                        // filling.
                        bool? valueFromSubNodes = node.HasAnySuitableNode(memberTypes);
                        if (valueFromSubNodes != null && valueFromSubNodes.Value)
                        {
                            return true;
                        }
                        if (valueFromSubNodes == null)
                        {
                            isUnknown = true;
                        }
                    }
                    // For example, two loaded children that do not match, one of them with
                    // unloaded children, give null.
                    return isUnknown ? (bool?)null : false;
                }
            }


            /// <summary>
            /// Walks a name path through the model rather than the visible tree, so it ignores
            /// filters and categories; the first member with a matching name is taken at each
            /// level. Returns null for an empty split or a missing segment.
            /// </summary>
            [CanBeNull]
            public MemberInfoTreeNode FindMemberInfoTreeNode([LocalizationRequired(false)] [CanBeNull] string memberPath)
            {
                string[] memberNames = MemberInfoPath.SplitToMemberName(memberPath);
                if (memberNames.Length == 0)
                {
                    return null;
                }
                // The search starts at this node; each step reads Nodes, which fills unloaded
                // children.
                MemberInputTreeNode resultTreeNode = this;
                foreach (string memberName in memberNames)
                {
                    var found = false;
                    // The loop breaks after the first match, so only the first matching name at
                    // each level is followed.
                    foreach (MemberInfoTreeNode memberTreeNode in resultTreeNode.Nodes.Where(memberTreeNode => memberTreeNode.MemberInfoOverloads.EqualsName(memberName)))
                    {
                        resultTreeNode = memberTreeNode;
                        found = true;
                        break;
                    }
                    if (!found)
                    {
                        return null;
                    }
                }
                // At least one segment matched, so the result is a member node.
                return resultTreeNode as MemberInfoTreeNode;
            }


            /// <summary>
            /// Base filling only creates the empty list; MemberInfoTreeNode overrides it to add the
            /// members that the provider returns.
            /// </summary>
            protected virtual void FillingNodes()
            {
                if (_nodes == null)
                {
                    _nodes = new Collection<MemberInfoTreeNode>();
                }
            }


            /// <summary>
            /// Calls FillingNodes only while the list is still null, so filling happens once per
            /// node.
            /// </summary>
            protected void FillNodes()
            {
                if (_nodes == null)
                {
                    FillingNodes();
                }
            }
        }
        #endregion
        #region class MemberInputCategorizedTreeNode
        // Model node that keeps its member children both in Nodes and grouped by category.
        private class MemberInputCategorizedTreeNode : MemberInputTreeNode
        {
            /// <summary>
            /// Category groups keyed by category name; each member added is put into exactly one
            /// group.
            /// </summary>
            [NotNull]
            [ElementsNotNull]
            private readonly Dictionary<string, MemberCategoryTreeNode> _categories = new Dictionary<string, MemberCategoryTreeNode>();

            /// <summary>
            ///   Categorized tree node of memberinput.
            /// </summary>
            protected MemberInputCategorizedTreeNode()
            {
            }


            /// <summary>
            ///   Dictionary of MemberCategories.
            /// </summary>
            [NotNull]
            [ElementsNotNull]
            public Dictionary<string, MemberCategoryTreeNode> Categories
            {
                get
                {
                    // Filling first makes sure the groups exist before they are returned.
                    FillNodes();
                    return _categories;
                }
            }


            // Methods
            /// <summary>
            ///   Add member tree node to sub nodes and categories.
            /// </summary>
            /// <param name="member">Member tree node to add.</param>
            public override void AddMember(MemberInfoTreeNode member)
            {
                // The member goes into the flat list first, then into its category group.
                base.AddMember(member);

                // Members without a category go into a group whose name comes from the resources.
                string groupName = member.MemberInfoOverloads.AnyCategory ?? Resource1.MemberInput_AddItemToGroup_MiscGroupName;

                MemberCategoryTreeNode categoryTreeNode;
                // The first member of a category creates its group; later members reuse it.
                if (_categories.TryGetValue(groupName, out MemberCategoryTreeNode categoryTreeNodeValue))
                {
                    categoryTreeNode = categoryTreeNodeValue;
                }
                else
                {
                    categoryTreeNode = new MemberCategoryTreeNode(groupName);
                    _categories.Add(groupName, categoryTreeNode);
                }
                categoryTreeNode.AddMember(member);
            }


            /// <summary>
            ///   Add sub member nodes to this.
            /// </summary>
            /// <param name="members">List of members to add.</param>
            /// <param name="memberInfoProvider"></param>
            /// <param name="notGroupedMethodWithOneParameter"></param>
            protected void AddMembers([NotNull] IEnumerable<MemberInfo> members, [NotNull] IMemberInfoProvider memberInfoProvider,
                bool notGroupedMethodWithOneParameter)
            {
                // Groups the members into overload groups; null entries are skipped.
                MemberInfoOverloadsCollection memberInfoOverloads = new MemberInfoOverloadsCollection();
                foreach (var memberInfo in members.Where(memberInfo => memberInfo != null))
                {
                    memberInfoOverloads.AddMemberInfo(memberInfo);
                }
                // When the flag is false, the overloads with one parameter are taken out of each
                // group and added again through AddMemberInfoWithOneParameter.
                if (!notGroupedMethodWithOneParameter)
                {
                    // Everything to regroup is collected before anything is re-added, so the
                    // collection is not changed while it is being enumerated.
                    List<MemberInfo> overloadWithOneParameter = new List<MemberInfo>();
                    foreach (MemberInfoOverloads overloads in memberInfoOverloads)
                    {
                        overloadWithOneParameter.AddRange(overloads.GetAndRemoveOverloadsWithOneParameter());
                    }
                    foreach (var memberInfo in overloadWithOneParameter)
                    {
                        memberInfoOverloads.AddMemberInfoWithOneParameter(memberInfo);
                    }
                }
                foreach (MemberInfoOverloads memberInfoOverload in memberInfoOverloads)
                {
                    // The root is not a MemberInfoTreeNode, so its children get a null parent and
                    // their paths start with themselves.
                    AddMember(new MemberInfoTreeNode(memberInfoOverload, this as MemberInfoTreeNode, memberInfoProvider,
                        notGroupedMethodWithOneParameter));
                }
            }

            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }
        #endregion
        #region class MemberRootTreeNode
        // Top model node built directly from the Members collection; it has no member info of its
        // own.
        private class MemberRootTreeNode : MemberInputCategorizedTreeNode
        {
            /// <summary>
            ///   List tree node of member collection.
            /// </summary>
            /// <param name="members">Member collection.</param>
            /// <param name="memberInfoProvider">Member info provider.</param>
            /// <param name="notGroupedMethodWithOneParameter"></param>
            public MemberRootTreeNode([NotNull] IEnumerable<MemberInfo> members, [NotNull] IMemberInfoProvider memberInfoProvider,
                bool notGroupedMethodWithOneParameter)
            {
                // The members are added at construction, so the root always has its children
                // filled.
                AddMembers(members, memberInfoProvider, notGroupedMethodWithOneParameter);
            }
        }
        #endregion
        #region class MemberInfoTreeNode
        // Model node for one overload group. It knows its parent chain and asks the provider for
        // children when expanded.
        private class MemberInfoTreeNode : MemberInputCategorizedTreeNode
        {
            // MemberInfoOverloads
            /// <summary>
            ///   Get member info overloads.
            /// </summary>
            [NotNull]
            public MemberInfoOverloads MemberInfoOverloads { get; }


            /// <summary>
            ///   Path of member info.
            /// </summary>
            [NotNull]
            public MemberInfoPath MemberInfoPath
            {
                // Builds the path from the root down, taking each level's default member. For
                // example, a node Size under Font gives Font's default member followed by Size's
                // default member.
                get
                {
                    List<MemberInfo> memberInfos = new List<MemberInfo>();
                    {
                        for (var member = this; member != null; member = member._parent)
                        {
                            // Inserting at the front while walking up the parents produces
                            // root-first order.
                            memberInfos.Insert(0, member.MemberInfoOverloads.DefaultMemberInfo);
                        }
                    }
                    return new MemberInfoPath(memberInfos);
                }
            }


            /// <summary>
            ///   Path of member like: "Property.SubProperty".
            /// </summary>
            [NotNull]
            [LocalizationRequired(false)]
            public string MemberPath
            {
                get
                {
                    // Same walk over names; ElementPath joins the names into the path text.
                    List<string> names = new List<string>();
                    {
                        for (var member = this; member != null; member = member._parent)
                        {
                            names.Insert(0, member.MemberInfoOverloads.Name);
                        }
                    }
                    return ElementPath.PathFromElements(names);
                }
            }


            /// <summary>
            ///   Value indicating whether member is final.
            /// </summary>
            public bool IsFinalMember { get; private set; }


            /// <summary>
            /// Kept so that children created later use the same provider.
            /// </summary>
            [NotNull]
            private readonly IMemberInfoProvider _memberInfoProvider;
            /// <summary>
            /// Passed on to the children, so grouping is the same at every level.
            /// </summary>
            private readonly bool _notGroupedMethodWithOneParameter;

            /// <summary>
            /// Null for members at the root level. Both path properties walk through it.
            /// </summary>
            [CanBeNull]
            private readonly MemberInfoTreeNode _parent;
            /// <summary>
            ///   MemberInfo tree node.
            /// </summary>
            /// <param name="memberInfoOverloads">MemberInfo overloads.</param>
            /// <param name="parent">Parent of this node.</param>
            /// <param name="memberInfoProvider">MemberInfo provider.</param>
            /// <param name="notGroupedMethodWithOneParameter"></param>
            public MemberInfoTreeNode([NotNull] MemberInfoOverloads memberInfoOverloads, [CanBeNull] MemberInfoTreeNode parent,
                [NotNull] IMemberInfoProvider memberInfoProvider, bool notGroupedMethodWithOneParameter)
            {
                // The overloads and the parent must be set before MemberInfoPath is read two lines
                // below, because the path is built from them.
                MemberInfoOverloads = memberInfoOverloads;
                _parent = parent;
                _memberInfoProvider = memberInfoProvider;
                _notGroupedMethodWithOneParameter = notGroupedMethodWithOneParameter;
                var memberInfoPath = MemberInfoPath;
                // For a node the provider says is not intermediate, the base version creates an
                // empty child list. That marks the node as a leaf: HasAnySuitableNode returns
                // false for it, and the provider is never asked for its children.
                if (!_memberInfoProvider.IsIntermediate(memberInfoPath))
                {
                    base.FillingNodes();
                }
                // Only final members can become selectable in the tree.
                IsFinalMember = _memberInfoProvider.IsFinal(memberInfoPath);
            }


            // IsSuitableType
            /// <summary>
            ///   Get whether member type is suitable type.
            /// </summary>
            /// <param name="memberTypes">Allowed member types.</param>
            /// <returns>Value whether member type is suitable type.</returns>
            public bool IsSuitableType(MemberTypes memberTypes)
            {
                // Any overlap counts; for example, a property node with mask Property|Field
                // matches, and with mask Method it does not.
                return ((MemberInfoOverloads.MemberType & memberTypes) != 0);
            }


            // FillingNodes
            /// <summary>
            ///   Fill nodes.
            /// </summary>
            protected override void FillingNodes()
            {
                // The base call sets the list first, so the AddMember calls below, which read
                // Nodes, do not start filling again.
                base.FillingNodes();
                // The children come from the provider for this node's full path, and this node
                // becomes their parent.
                AddMembers(_memberInfoProvider.GetMembers(MemberInfoPath), _memberInfoProvider, _notGroupedMethodWithOneParameter);
            }


            [UsedImplicitly]
            private void ObjectInvariant()
            {
            }
        }
        #endregion
        #region class MemberInputTreeNodeComparer
        // Sorts tree nodes by their display text, ascending by default.
        private class MemberInputTreeNodeComparer : IComparer
        {
            /// <summary>
            /// True for ascending order; false reverses every comparison result.
            /// </summary>
            private readonly bool _ascending;

            /// <summary>
            ///   MemberInput tree node comparer.
            /// </summary>
            public MemberInputTreeNodeComparer()
                : this(true)
            {

            }


            /// <summary>
            ///   MemberInput tree node comparer.
            /// </summary>
            /// <param name="ascending">Value true for ascending order, otherwise descending order.</param>
            public MemberInputTreeNodeComparer(bool ascending)
            {
                _ascending = ascending;
            }


            /// <summary>
            /// Untyped IComparer, as TreeViewNodeSorter requires.
            /// </summary>
            [SecuritySafeCritical]
            public int Compare([CanBeNull] object x, [CanBeNull] object y)
            {
                if (x is TreeNode xNode)
                {
                    if (y is TreeNode yNode)
                    {
                        // Texts are compared with StringLogicalComparer; the result is negated for
                        // descending order.
                        return BriviNex.BaseLib.Collections.Internal.StringLogicalComparer.Compare(xNode.Text, yNode.Text) * (_ascending ? 1 : -1);
                    }
                    // A tree node sorts after any value that is not a tree node.
                    return 1;
                }
                if (y is TreeNode)
                {
                    // The mirror case: a value that is not a tree node sorts before a tree node.
                    return -1;
                }
                // Two values that are not tree nodes compare as equal.
                return 0;
            }
        }
        #endregion
        #endregion // Nested classes
    }
}
