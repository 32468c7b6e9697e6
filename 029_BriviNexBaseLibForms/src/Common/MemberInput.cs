/*
 * Shows a list of reflection members with toolbar toggles that filter by member kind (properties,
 * events, methods, fields, others) and switch between grouped and alphabetical display, plus
 * optional accept and cancel buttons. Between BeginInit and EndInit the configuration setters only
 * store values; EndInit runs Initialize(false), which clears the list view, refills it and syncs
 * the toolbar buttons. Outside that window each setter does its own refresh, either a full
 * Initialize(true), a refill by filter or a grouping switch. Selection is read from the selected
 * item's Tag as a MemberInfoOverloads; selection changes raise SelectedMemberChanged, and accept,
 * cancel and double-click raise CommandInvoked. Several guard flags keep programmatic updates of
 * buttons and items from re-entering the handlers that react to the user.
 */
namespace BriviNex.BaseLib.Forms.Common
{
    using System;
    using System.Collections.Generic;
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
    using Res = Resource1;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Annotations;

    /// <summary>
    ///   User controls that allows specifying a public member on an type object, such as class, interface, or delegate.
    /// </summary>
    /// <remarks>
    ///  <para>
    ///   The <see cref="Members"/> property is used to provide the list of members. Populate the <see cref="Members"/> as
    ///   needed. For example, you can assign an array of members.
    ///  </para>
    /// </remarks>
    [ComVisible(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester(@"BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    [Designable]
    public partial class MemberInput : UserControl, ISupportInitialize
    {
        #region Constructor

        /// <summary>
        ///   Initializes a new <see cref="MemberInput"/> instance.
        /// </summary>
        public MemberInput()
        {
            // InitializeComponent has to run first: it creates memberListView and applies the
            // resource layout that sets Size, and both are read below.
            InitializeComponent();

            // Size as laid out from resources; ResetSize and ShouldSerializeSize compare against
            // this value, so the designer writes Size only when it differs from it.
            _initialSize = Size;
            // Every instance gets the same ImageList, which the static SmallImageList property
            // creates on first use.
            memberListView.SmallImageList = SmallImageList;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///   All members that are displayed.
        /// </summary>
        [Category("Configuration")]
        [Description("Contains all members in the control.")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IEnumerable<MemberInfo> Members
        {
            get
            {
                // The setter rejects null and the field starts as an empty sequence, so this
                // getter does not return null.
                ContractUtils.EnsuresNotNullResult<IEnumerable<MemberInfo>>();
                return _members;
            }
            set
            {
                // The sequence is stored as given and is not enumerated here. Nothing is redrawn
                // until Initialize runs, either from EndInit or from another setter.
                ContractUtils.RequiresNotNull(value, "value");
                _members = value;
            }
        }

        /// <summary>
        /// Name of default member.
        /// </summary>
        [Category("Configuration")]
        [Description("Name of default member.")]
        [CanBeNull]
        [DefaultValue(null)]
        public string DefaultMemberName
        {
            get
            {
                return _defaultMemberName;
            }
            set
            {
                // Inside BeginInit/EndInit only the field is stored. Outside it, Initialize(true)
                // runs on every assignment, even when the value is unchanged, unlike the setters
                // below.
                if (_initializing)
                {
                    _defaultMemberName = value;
                }
                else
                {
                    _defaultMemberName = value;
                    // Initialize(true) keeps the existing items, groups, EscapePressed and
                    // _originalSelectedMember; it only refills the list and updates the buttons.
                    Initialize(true);
                }
            }
        }

        /// <summary>
        /// Indicates which member types are allowed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates which member types are allowed.")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(AllMemberTypes)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MemberTypes AllowedMemberTypes
        {
            get
            {
                return _allowedMemberTypes;
            }
            set
            {
                if (_initializing)
                {
                    _allowedMemberTypes = value;
                }
                else
                {
                    // Compared before storing, so assigning the current value does not rebuild the
                    // list.
                    if (_allowedMemberTypes != value)
                    {
                        _allowedMemberTypes = value;
                        Initialize(true);
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether count of overloads is displayed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether count of overloads is displayed.")]
        [DefaultValue(true)]
        public bool ShowOverloadsCount
        {
            get
            {
                return _showOverloadsCount;
            }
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
                        // MakeText reads this flag, so a full Initialize(true) is needed for
                        // existing item texts to gain or lose the " (n)" suffix.
                        _showOverloadsCount = value;
                        Initialize(true);
                    }
                }
            }
        }

        /// <summary>
        /// Member type filter.
        /// </summary>
        [Category("Configuration")]
        [Description("Member type filter.")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [DefaultValue(AllMemberTypes)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public MemberTypes MemberTypeFilter
        {
            get
            {
                return _memberTypeFilter;
            }
            set
            {
                if (_initializing)
                {
                    _memberTypeFilter = value;
                }
                else
                {
                    if (_memberTypeFilter != value)
                    {
                        // The button check states are synced before the refill, so the toolbar
                        // already shows the new filter while the list is refilled.
                        _memberTypeFilter = value;
                        UpdateMemberTypeFilterButtonsChecked();
                        MemberTypeFilterChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether members are grouped by category.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether members are grouped by category.")]
        [DefaultValue(true)]
        public bool Categorized
        {
            get
            {
                return _categorized;
            }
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
                        // The Categorized and Alphabetical buttons are synced first, then
                        // CategorizedChanged switches ShowGroups and refreshes the visible item.
                        _categorized = value;
                        UpdateCategorizeButtonsChecked();
                        CategorizedChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether control is initializing.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether control is initializing.")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Initializing
        {
            get
            {
                return _initializing;
            }
            private set
            {
                // InitializingChanged runs only on a real transition. A second BeginInit does
                // nothing, and EndInit without an earlier BeginInit does not run Initialize.
                if (_initializing != value)
                {
                    _initializing = value;
                    InitializingChanged();
                }
            }
        }

        /// <summary>
        /// Indicates whether unused filter buttons are not visible.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are not visible.")]
        [DefaultValue(false)]
        public bool InvisibleUnusedFilterButtons
        {
            get
            {
                return _invisibleUnusedFilterButtons;
            }
            set
            {
                // Applied at once, even during initialization. Clearing the flag does not make
                // hidden buttons visible again, because the update writes Visible only while the
                // flag is set.
                _invisibleUnusedFilterButtons = value;
                UpdateMemberTypeFilterButtonVisibility();
            }
        }

        /// <summary>
        /// Indicates whether unused filter buttons are disabled.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are disabled.")]
        [DefaultValue(true)]
        public bool DisableUnusedFilterButtons
        {
            get
            {
                return _disableUnusedFilterButtons;
            }
            set
            {
                // Besides enabling or disabling the buttons, the update also narrows
                // MemberTypeFilter to the used member kinds while this flag is set.
                _disableUnusedFilterButtons = value;
                UpdateMemberTypeFilterButtonVisibility();
            }
        }

        /// <summary>
        /// Indicates whether accept and cancel buttons are visible.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether accept and cancel buttons are visible.")]
        [DefaultValue(false)]
        public bool CommandButtonsVisible
        {
            get
            {
                return _commandButtonsVisible;
            }
            set
            {
                // Only toggles buttonsPanel, which holds both the accept and cancel buttons; the
                // default is hidden.
                _commandButtonsVisible = value;
                UpdateCommandsButtonVisibility();
            }
        }

        /// <summary>
        /// With MultiSelect off, at most one item is selected. If its Tag is not a
        /// MemberInfoOverloads, the as-cast yields null and the forced value is not used. Only when
        /// nothing is selected does the result fall back to _forcedMemberInfoOverloads.
        /// </summary>
        [CanBeNull]
        private MemberInfoOverloads SelectedMemberOverloads
        {
            get
            {
                if (memberListView.SelectedItems.Count > 0 && memberListView.SelectedItems[0] != null)
                {
                    var tag = memberListView.SelectedItems[0].Tag;
                    var memberInfoOverloads = tag as MemberInfoOverloads;

                    return memberInfoOverloads;
                }
                else
                {
                    return _forcedMemberInfoOverloads;
                }
            }
        }

        /// <summary>
        /// The currently selected member.
        /// </summary>
        [Category("Configuration")]
        [Description("The currently selected member.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [CanBeNull]
        public MemberInfo SelectedMember
        {
            get
            {
                // Null when no overload group is selected or forced. Otherwise the result is the
                // group's DefaultMemberInfo, so a group of overloaded methods yields one
                // representative member.
                var memberInfoOverloads = SelectedMemberOverloads;
                if (memberInfoOverloads == null)
                {
                    return null;
                }
                return memberInfoOverloads.DefaultMemberInfo;
            }
        }

        /// <summary>
        /// The name of currently selected member.
        /// </summary>
        [Category("Configuration")]
        [Description("The name of currently selected member.")]
        [DefaultValue(null)]
        [CanBeNull]
        [LocalizationRequired(false)]
        public string SelectedMemberName
        {
            get
            {
                // Resolved the same way as SelectedMember; UpdateAcceptButton enables Accept only
                // while this is non-null.
                var memberInfoOverloads = SelectedMemberOverloads;
                if (memberInfoOverloads == null)
                {
                    return null;
                }
                return memberInfoOverloads.Name;
            }
        }

        /// <summary>
        /// Indicates whether escape was pressed.
        /// </summary>
        [Category("Configuration")]
        [Description("Indicates whether escape was pressed.")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EscapePressed {get; private set;}

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs whenever the accept or cancel commands are invoked.
        /// </summary>
        [Category("Action")]
        [Description("Occurs whenever the accept or cancel commands are invoked.")]
        [field: NonSerialized]
        public event EventHandler CommandInvoked;

        /// <summary>
        ///   Occurs whenever the <b>SelectedMember</b> property for this MemberInput changes.
        /// </summary>
        [Category("Action")]
        [Description("Occurs whenever the SelectedMember property for this MemberInput changes.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SelectedMember")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MemberInput")]
        [field: NonSerialized]
        public event EventHandler SelectedMemberChanged;

        #endregion

        #region Interface ISupportInitialize

        /// <summary>
        /// Signals the control that initialization is starting.
        /// </summary>
        public void BeginInit()
        {
            // Entering initialization drops any pending selection requests (see
            // InitializingChanged).
            Initializing = true;
        }

        /// <summary>
        /// Signals the control that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            // Leaving initialization triggers the full Initialize(false) rebuild with every value
            // set since BeginInit.
            Initializing = false;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Records Escape but still passes every key to the base class, so normal dialog key
        /// handling continues. EscapePressed is cleared again by Initialize(false) and by a
        /// double-click that picks a member.
        /// </summary>
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                EscapePressed = true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Resets the Size of UserControl to default value.
        /// </summary>
        protected void ResetSize()
        {
            // Together with ShouldSerializeSize, this follows the designer's Reset/ShouldSerialize
            // naming pair for the Size property.
            Size = _initialSize;
        }

        /// <summary>
        /// Determines if the Size of UserControl needs to be serialized.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        #endregion

        #region Private Static Properties

        [LocalizationRequired(false)]
        private const string NoneMemberType = "None";
        [LocalizationRequired(false)]
        private const string OtherMemberType = "Others";

        /// <summary>
        /// Everything except the four main kinds. With MemberTypes values Event=2, Field=4,
        /// Method=8, Property=16, this is ~30, so Constructor (1), TypeInfo, Custom and NestedType
        /// all count as "others" and one toolbar button toggles them together.
        /// </summary>
        private const MemberTypes OthersMemberTypes =
            ~(MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property);

        /// <summary>
        /// MemberTypes.All (191) leaves out Custom (64), so OR-ing them gives 255, which sets every
        /// defined bit.
        /// </summary>
        private const MemberTypes AllMemberTypes = MemberTypes.All | MemberTypes.Custom;

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private static ImageList SmallImageList
        {
            // Created once and kept in a static field, so every control instance shares the same
            // image list.
            get
            {
                ContractUtils.EnsuresNotNullResult<ImageList>();
                return _smallImageList ?? (_smallImageList = Res.eventMemberType.MakeImageList());
            }
        }

        #endregion

        #region Private Static Methods

        [NotNull]
        private static string GetImageKey(MemberTypes memberType)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return NoneMemberType;
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Bit set of the member kinds that are present. UpdateMemberTypeFilterButtonVisibility
        /// reads it to enable or show the filter buttons and to narrow the filter.
        /// </summary>
        private MemberTypes _usedMemberTypes;

        [CanBeNull]
        private static ImageList _smallImageList; // = null

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IEnumerable<MemberInfo> _members = Enumerable.Empty<MemberInfo>();

        /// <summary>
        /// Source sequence for MemberInfoOverloadsCollection, which is built from it on first
        /// access.
        /// </summary>
        [NotNull]
        private IEnumerable<MemberInfo> _allFilteredFixedMembers = Enumerable.Empty<MemberInfo>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _initializing;

        private readonly Size _initialSize;

        /// <summary>
        /// True while Initialize rebuilds the list; the selection handler ignores changes during
        /// that time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _listViewInitializing;

        /// <summary>
        /// Pending selection by name. Initialize applies it only when _initializeSelectedMemberName
        /// is set; BeginInit clears that flag and the cancel button sets it with a null name.
        /// </summary>
        [LocalizationRequired(false)]
        [CanBeNull]
        private string _newSelectedMemberName;

        private bool _initializeSelectedMemberName;

        /// <summary>
        /// Pending selection by member, paired with _initializeSelectedMember in the same way as
        /// the name pair above.
        /// </summary>
        [CanBeNull]
        private MemberInfo _newSelectedMember;
        /// <summary>
        /// Member last reported through SelectedMemberChanged, compared by reference so the event
        /// fires only when the resolved member really changes.
        /// </summary>
        [CanBeNull]
        private MemberInfo _lastSelectedMember;

        private bool _initializeSelectedMember;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _memberTypeFilter = AllMemberTypes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _allowedMemberTypes = AllMemberTypes;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _categorized = true;

        /// <summary>
        /// Set while UpdateMemberTypeFilterButtonsChecked writes Checked, so
        /// MemberTypeFilterButtonChanged does not refill the list during that sync.
        /// </summary>
        private bool _memberTypeFilterButtonsInitializing;

        /// <summary>
        /// Set while the categorize buttons are synced; CategoryButtonsChanged returns early while
        /// it is true.
        /// </summary>
        private bool _categoryButtonsInitializing;

        [CanBeNull]
        private MemberInfo _originalSelectedMember;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _commandButtonsVisible;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _invisibleUnusedFilterButtons;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disableUnusedFilterButtons = true;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showOverloadsCount = true;

        private bool _updateFocusAfterClear;

        [CanBeNull]
        [LocalizationRequired(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _defaultMemberName;

        /// <summary>
        /// Selection used when no list item is selected. Any processed selection change sets it
        /// back to null.
        /// </summary>
        [CanBeNull]
        private MemberInfoOverloads _forcedMemberInfoOverloads;

        [CanBeNull]
        private MemberInfoOverloadsCollection _memberInfoOverloadsCollection;

        #endregion

        #region Private Properties

        /// <summary>
        /// When the flag goes from true to false, the selection handler is called once by hand.
        /// That way one rebuild raises at most one SelectedMemberChanged for its net result.
        /// </summary>
        private bool ListViewInitializing
        {
            get
            {
                return _listViewInitializing;
            }
            set
            {
                if (_listViewInitializing != value)
                {
                    _listViewInitializing = value;

                    if (!_listViewInitializing)
                        memberListView_SelectedIndexChanged(memberListView, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Built lazily from _allFilteredFixedMembers and then kept. Later changes to that field
        /// have no effect until _memberInfoOverloadsCollection is set back to null.
        /// </summary>
        [NotNull]
        private MemberInfoOverloadsCollection MemberInfoOverloadsCollection
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<MemberInfoOverloadsCollection>();
                return _memberInfoOverloadsCollection ?? (_memberInfoOverloadsCollection =
                    new MemberInfoOverloadsCollection(_allFilteredFixedMembers));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Code Contracts invariant: the member sequence and every designer-created control must
        /// stay non-null for the object's lifetime.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(_members != null);
            Contract.Invariant(toolStrip1 != null);
            Contract.Invariant(memberListView != null);
            Contract.Invariant(nameColumnHeader1 != null);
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
            Contract.Invariant(selectDefaultMemberToolStripButton != null);
            Contract.Invariant(image10List != null);
            Contract.Invariant(toolTip1 != null);
        }

        private void AddItemToGroup([NotNull] ListViewItem item, [CanBeNull] [LocalizationRequired] string groupName)
        {
            ContractUtils.RequiresNotNull(item, "item");
            // The lookup is by group key and returns null when no such group exists. A found group
            // is assigned to the item. The item is always added to Items.
            var group = memberListView.Groups[groupName];
            if (group != null)
                item.Group = group;
            memberListView.Items.Add(item);
        }

        /// <summary>
        /// Example: GetFullText gives "Add", there are 3 overloads and ShowOverloadsCount is true,
        /// so the result is "Add (3)". With one overload, or with the flag off, the text stays
        /// unchanged.
        /// </summary>
        [NotNull]
        [LocalizationRequired]
        private string MakeText([NotNull] MemberInfoOverloads memberInfoOverloads)
        {
            ContractUtils.RequiresNotNull(memberInfoOverloads, "memberInfoOverloads");
            ContractUtils.EnsuresNotNullResult<string>();

            var result = memberInfoOverloads.GetFullText();

            if (_showOverloadsCount && memberInfoOverloads.OverloadsCount > 1)
            {
                result = result + string.Format(" ({0})", memberInfoOverloads.OverloadsCount);
            }
            return result;
        }

        /// <summary>
        /// Delegates the comparison to MemberInfoOverloads.Equals with the default member name
        /// string; a null group is never the default.
        /// </summary>
        private bool IsDefaultMember([CanBeNull] MemberInfoOverloads memberInfoOverloads)
        {
            if (memberInfoOverloads == null)
                return false;
            return memberInfoOverloads.Equals(_defaultMemberName);
        }

        /// <summary>
        /// The default member gets a bold copy of the item font. Colour priority is obsolete
        /// (gray), then default (blue), then remark (tomato); otherwise the colour is left as is.
        /// UseItemStyleForSubItems must be false, or the sub-item font and colour would be ignored.
        /// </summary>
        private void ModifyStyle([NotNull] ListViewItem item, bool isDefaultMember, bool isObsolete, bool isRemark)
        {
            ContractUtils.RequiresNotNull(item, "item");
            var font = isDefaultMember ? new Font(item.Font, item.Font.Style | FontStyle.Bold) : item.Font;
            item.UseItemStyleForSubItems = false;
            var subItem = item.SubItems[0];
            subItem.Font = font;
            if (isObsolete)
                subItem.ForeColor = Color.Gray;
            else
            if (isDefaultMember)
                subItem.ForeColor = Color.Blue;
            else
            if (isRemark)
                subItem.ForeColor = Color.Tomato;

        }

        /// <summary>
        /// Refills the list after any filter change, from the setter, from a filter button or from
        /// Initialize.
        /// </summary>
        private void MemberTypeFilterChanged()
        {
            FillMemberListView(false, true, true);
        }

        private void CategorizedChanged()
        {
            // Grouped view shows list view groups; alphabetical view shows the same items with
            // groups hidden.
            memberListView.ShowGroups = _categorized;
            UpdateVisibleItem();
        }

        private void UpdateMemberTypeFilterButtonVisibility()
        {
            if (_disableUnusedFilterButtons)
            {
                // Assigned through the property rather than the field. Outside initialization a
                // narrowed value also syncs the checks and refills the list. Example: only methods
                // and properties are used (8|16=24) and the filter is 255, so the filter becomes
                // 24.
                MemberTypeFilter &= _usedMemberTypes;
                propertiesToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property);
                eventsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event);
                methodsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method);
                fieldsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field);
                // Enabled when any bit outside the four main kinds is used, for example a
                // constructor.
                othersToolStripButton.Enabled = ((_usedMemberTypes & OthersMemberTypes) != 0);
            }

            // This block only hides buttons for unused kinds, and unlike the block above it leaves
            // the filter unchanged.
            if (_invisibleUnusedFilterButtons)
            {
                propertiesToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property);
                eventsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event);
                methodsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method);
                fieldsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field);
                othersToolStripButton.Visible = ((_usedMemberTypes & OthersMemberTypes) != 0);
            }
        }

        private void UpdateMemberTypeFilterButtonsChecked()
        {
            // The flag brackets the Checked writes so a button handler entered meanwhile returns
            // before it refills the list.
            _memberTypeFilterButtonsInitializing = true;
            propertiesToolStripButton.Checked = ((_memberTypeFilter & MemberTypes.Property) == MemberTypes.Property);
            eventsToolStripButton.Checked = ((_memberTypeFilter & MemberTypes.Event) == MemberTypes.Event);
            methodsToolStripButton.Checked = ((_memberTypeFilter & MemberTypes.Method) == MemberTypes.Method);
            fieldsToolStripButton.Checked = ((_memberTypeFilter & MemberTypes.Field) == MemberTypes.Field);
            // Checked when any "others" bit is in the filter, so a partial overlap also shows as
            // checked.
            othersToolStripButton.Checked = ((_memberTypeFilter & OthersMemberTypes) != 0);
            _memberTypeFilterButtonsInitializing = false;
        }

        private void UpdateCategorizeButtonsChecked()
        {
            _categoryButtonsInitializing = true;
            categorizedStripButton.Checked = _categorized;
            alphabeticalToolStripButton.Checked = !_categorized;
            _categoryButtonsInitializing = false;
        }

        private void UpdateSetDefaultMemberButton()
        {
            // Same condition the button's click handler checks before selecting the default
            // member.
            selectDefaultMemberToolStripButton.Enabled = !string.IsNullOrEmpty(_defaultMemberName);
        }

        private void UpdateAcceptButton()
        {
            acceptButton.Enabled = (SelectedMemberName != null);
        }

        private void UpdateCommandsButtonVisibility()
        {
            buttonsPanel.Visible = _commandButtonsVisible;
        }

        private void InitializingChanged()
        {
            // Entering initialization discards pending selection requests; leaving it runs the
            // full rebuild.
            if (_initializing)
            {
                _initializeSelectedMember = false;
                _initializeSelectedMemberName = false;
            }
            else
            {
                Initialize(false);
            }
        }

        private void Initialize(bool onlyAllowedMemberTypes)
        {
            // A full reset clears items and groups, recreates the group with empty key and header,
            // and forgets EscapePressed and the original selection. Initialize(true) skips all of
            // this.
            if (!onlyAllowedMemberTypes)
            {
                _originalSelectedMember = null;
                EscapePressed = false;
                memberListView.Items.Clear();
                memberListView.Groups.Clear();
                memberListView.Groups.Add("", "");
            }

            // Mutes the selection handler for the whole rebuild. Resetting it at the end fires one
            // combined selection check.
            ListViewInitializing = true;
            FillMemberListView(true, false, false);
            UpdateMemberTypeFilterButtonVisibility();
            // Sizes the name column to its content, then widens it to at least the italic "no
            // items" message width plus 34 pixels, so that message fits even when the list is
            // empty.
            memberListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
            int minWidth;
            using (var font = new Font(memberListView.Font, memberListView.Font.Style | FontStyle.Italic))
            {
                minWidth = (TextRenderer.MeasureText(Res.MemberInput_NoItemsFilterAppliedText, font).Width + 34);
            }
            // The designer adds exactly one column, nameColumnHeader1; the null check covers the
            // case where it has been removed.
            var nameColumnHeader = memberListView.Columns[0];
            if ((nameColumnHeader != null) && (nameColumnHeader.Width < minWidth))
            {
                nameColumnHeader.Width = minWidth;
            }
            // Button checks and the filter refill come before grouping and pending selection, so
            // the requested item is already in the list when it is selected.
            UpdateMemberTypeFilterButtonsChecked();
            MemberTypeFilterChanged();
            UpdateCategorizeButtonsChecked();
            CategorizedChanged();
            if (_initializeSelectedMember)
                SelectedMember = _newSelectedMember;
            if (_initializeSelectedMemberName)
                SelectedMemberName = _newSelectedMemberName;
            // Button states are refreshed here because the selection handler is still muted until
            // the next line.
            UpdateSetDefaultMemberButton();
            UpdateAcceptButton();
            ListViewInitializing = false;
        }

        private void SelectItem([CanBeNull] ListViewItem item)
        {
            // Clears first so that, with a null item, the call just leaves nothing selected.
            // Otherwise the item is selected, focused and scrolled into view.
            memberListView.SelectedItems.Clear();
            if (item != null)
            {
                item.Selected = true;
                item.Focused = true;
                memberListView.EnsureVisible(item.Index);
            }
        }

        private void OnSelectedMemberChanged()
        {
            // Buttons are updated before subscribers run, so handlers see Accept and Default
            // enabled to match the new selection.
            UpdateSetDefaultMemberButton();
            UpdateAcceptButton();
            // The delegate is copied to a local so that an unsubscribe between the check and the
            // call cannot leave a null invoke.
            var handler = SelectedMemberChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void OnCommandInvoked()
        {
            // Accept, cancel and double-click all share this one event; subscribers read the
            // selection and EscapePressed to tell them apart.
            var handler = CommandInvoked;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion

        #region Private Event Handlers

        private void memberListView_SelectedIndexChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            if (_initializing)
                return;
            if (_listViewInitializing)
                return;

            // Any processed selection change drops the forced fallback, so with nothing selected,
            // SelectedMember becomes null here.
            _forcedMemberInfoOverloads = null;
            // Example: clicking another item in the same overload group resolves to the same
            // DefaultMemberInfo, so no event is raised.
            if (_lastSelectedMember == SelectedMember)
                return;
            _lastSelectedMember = SelectedMember;
            OnSelectedMemberChanged();
        }

        private void MemberTypeFilterButtonChanged([NotNull] object sender, MemberTypes mask)
        {
            ContractUtils.RequiresNotNull(sender, "sender");

            // With CheckOnClick, the button's Checked has already toggled by the time Click runs.
            // The check compares the old filter bits with it, and for the Others mask any
            // overlapping bit counts as on.
            bool filter = ((long)_memberTypeFilter & (long)mask) != 0;
            bool newFilter = (((ToolStripButton)sender).Checked);

            if (filter != newFilter)
            {
                if (newFilter)
                {
                    _memberTypeFilter |= mask;
                }
                else
                {
                    // Turning a button off clears every bit of its mask; for Others that removes
                    // all non-main kinds at once.
                    _memberTypeFilter &= ~mask;
                }
                // The field is still updated during a programmatic sync, but the re-sync and the
                // refill are skipped to avoid recursion.
                if (_memberTypeFilterButtonsInitializing)
                    return;

                UpdateMemberTypeFilterButtonsChecked();
                MemberTypeFilterChanged();
            }
        }

        /// <summary>
        /// Each filter button passes its own mask to the shared handler; the Others button passes
        /// OthersMemberTypes.
        /// </summary>
        private void propertiesToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            MemberTypeFilterButtonChanged(sender, MemberTypes.Property);
        }

        private void eventsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            MemberTypeFilterButtonChanged(sender, MemberTypes.Event);
        }

        private void methodsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            MemberTypeFilterButtonChanged(sender, MemberTypes.Method);
        }

        private void fieldsToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            MemberTypeFilterButtonChanged(sender, MemberTypes.Field);
        }

        private void othersToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            MemberTypeFilterButtonChanged(sender, OthersMemberTypes);
        }

        private void selectDefaultMemberToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            if (!string.IsNullOrEmpty(_defaultMemberName))
            {
                // Selection by name goes through SelectMemberByName; a null or empty default name
                // does nothing.
                SelectMemberByName(_defaultMemberName);
            }
        }

        private void acceptButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            // Accept changes no state here; the subscriber reads the current selection.
            OnCommandInvoked();
        }

        private void cancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            // Queues a null selection by member and by name. It takes effect at the next
            // Initialize, not right away, and then CommandInvoked is raised.
            _initializeSelectedMember = true;
            _newSelectedMember = null;
            _initializeSelectedMemberName = true;
            _newSelectedMemberName = null;
            OnCommandInvoked();
        }

        private void memberListView_MouseDoubleClick([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            // A double-click on empty space, with no member selected, raises nothing.
            if (SelectedMember != null)
            {
                // A double-click that picks a member clears EscapePressed before CommandInvoked
                // is raised.
                EscapePressed = false;
                OnCommandInvoked();
            }
        }

        private void memberListView_ItemSelectionChanged([NotNull] object sender, [NotNull] ListViewItemSelectionChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            // Runs for each item select or deselect, separately from SelectedIndexChanged, which
            // raises SelectedMemberChanged.
            UpdateAcceptButton();
        }

        /// <summary>
        /// These two buttons do not use CheckOnClick. Setting Categorized re-syncs both checks so
        /// exactly one stays checked; clicking the mode that is already active changes nothing.
        /// </summary>
        private void CategoryButtonsChanged(bool categorized)
        {
            if (_initializing)
                return;
            if (_categoryButtonsInitializing)
                return;
            Categorized = categorized;
        }

        private void categorizedStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            CategoryButtonsChanged(true);
        }

        private void alphabeticalToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
            CategoryButtonsChanged(false);
        }
        #endregion
    }
}
