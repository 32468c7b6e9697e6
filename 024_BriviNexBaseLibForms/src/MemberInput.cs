/*
 * Implements a user control that shows reflected members merged into one overload group per name,
 * lets the user narrow them by member kind with toolbar toggles, switch between category groups
 * and a flat list, and pick one. Outside BeginInit/EndInit, setting Members or DefaultMemberName,
 * or changing AllowedMemberTypes or ShowOverloadsCount, rebuilds the list through Initialize.
 * Initialize fills the list once unfiltered to learn which member kinds occur, then again with the
 * kind filter applied. Between BeginInit and EndInit the setters only store values, and pending
 * selections are applied when EndInit runs Initialize. Selection changes are held back during
 * refills and then reported through SelectedMemberChanged, while accept, cancel, double-click and
 * the default-member button raise CommandInvoked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLibExtensions;

#pragma warning disable 1591
namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A control designed to offer a user a list of class members and allow for selecting them.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The members are set to the <see cref="Members"/> property; members with identical names are shown as one item with overloads.
    /// The member filtering ("narrowing") is done by setting the <see cref="MemberTypeFilter"/> property.
    /// By default, the member groups are presented in categories, and the members are sorted (in each group) by names.
    /// The behavior can be changed using <see cref="Categorized"/> property.
    /// Whatever choice is made, the selected member is kept selected.
    /// If a member is eventually selected, its name is provided as a <see cref="SelectedMemberName"/> property.
    /// </para>
    /// </remarks>
    [Designable]
    [ToolboxItem(false)]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class MemberInput : UserControl, ISupportInitialize
    {
        /// <summary>
        /// Image-list key for items whose member type is zero; GetImageKey and SmallImageList must
        /// use the same string.
        /// </summary>
        [LocalizationRequired(false)]
        private const string NoneMemberType = "None";
        /// <summary>
        /// Image-list key for any member kind that is not a property, event, method or field.
        /// </summary>
        [LocalizationRequired(false)]
        private const string OtherMemberType = "Others";
        /// <summary>
        /// Every bit except the four kinds that have their own toolbar button, so constructors,
        /// nested types and the remaining MemberTypes flags all fall under the Others button.
        /// </summary>
        private const MemberTypes OthersMemberTypes =
            ~(MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property);
        private const MemberTypes AllMemberTypes = MemberTypes.All;

        /// <summary>
        /// Backing delegate for the CommandInvoked event, reached only through its custom add and
        /// remove accessors.
        /// </summary>
        [NonSerialized]
        private EventHandler commandInvoked;
        [NonSerialized]
        private EventHandler selectedMemberChangedEvent;

        /// <summary>
        /// One image list shared by every instance; it is built lazily by the SmallImageList
        /// property and never replaced once built.
        /// </summary>
        [CanBeNull]
        private static ImageList _smallImageList;
        /// <summary>
        /// Union of the MemberType flags of the listed groups, rebuilt on each fill that passes
        /// setUsedMemberTypes. It drives which filter buttons are enabled or visible, and zero
        /// means nothing was listed.
        /// </summary>
        private MemberTypes _usedMemberTypes;
        /// <summary>
        /// Backing field of Initializing; while true, setters only store values and the event
        /// handlers return at once.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _initializing;
        /// <summary>
        /// Backing field of ListViewInitializing; while true, memberListView_SelectedIndexChanged
        /// does nothing, so a refill raises no selection events for each step.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _listViewInitializing;
        /// <summary>
        /// A SelectedMemberName value set during initialization, applied by Initialize only while
        /// _initializeSelectedMemberName is set.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired(false)]
        private string _newSelectedMemberName;
        private bool _initializeSelectedMemberName;
        /// <summary>
        /// A SelectedMember value set during initialization, applied by Initialize only while
        /// _initializeSelectedMember is set.
        /// </summary>
        [CanBeNull]
        private MemberInfo _newSelectedMember;
        /// <summary>
        /// The member last reported through SelectedMemberChanged; a selection change is raised
        /// only when SelectedMember differs from it.
        /// </summary>
        [CanBeNull]
        private MemberInfo _lastSelectedMember;
        private bool _initializeSelectedMember;
        /// <summary>
        /// Raised while UpdateMemberTypeFilterButtonsChecked writes the button states, so
        /// MemberTypeFilterButtonChanged ignores calls made in that window.
        /// </summary>
        private bool _memberTypeFilterButtonsInitializing;
        private bool _categoryButtonsInitializing;
        /// <summary>
        /// Member to restore after the list is refilled. It is also kept when a requested member
        /// has no visible item, so it can be selected again once the filter shows it.
        /// </summary>
        [CanBeNull]
        private MemberInfo _originalSelectedMember;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _commandButtonsVisible;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _invisibleUnusedFilterButtons;
        /// <summary>
        /// Set by FillMemberListView after clearing the items, so the next UpdateVisibleItem
        /// focuses the first item when nothing is selected; UpdateVisibleItem resets it.
        /// </summary>
        private bool _updateFocusAfterClear;

        [LocalizationRequired(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private string _defaultMemberName;
        /// <summary>
        /// Overload group reported as the selection while no list item is selected; only the
        /// default-member button sets it, and any real selection change clears it.
        /// </summary>
        [CanBeNull]
        private MemberInfoOverloads _forcedMemberInfoOverloads;
        /// <summary>
        /// Lazy cache of the overload groups built from _members; the Members setter sets it to
        /// null so the next access rebuilds it.
        /// </summary>
        [CanBeNull]
        private MemberInfoOverloadsCollection _memberInfoOverloadsCollection;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEnumerable<MemberInfo> _members = Enumerable.Empty<MemberInfo>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _memberTypeFilter = MemberInput.AllMemberTypes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MemberTypes _allowedMemberTypes = MemberInput.AllMemberTypes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _categorized = true;

        [CanBeNull]
        private IContainer components;
        [NotNull]
        private ToolStrip toolStrip1;
        [NotNull]
        private ListView memberListView;
        [NotNull]
        private ColumnHeader nameColumnHeader1;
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
        private Panel topPanel;
        [NotNull]
        private Panel buttonsPanel;
        [NotNull]
        private Button acceptButton;
        [NotNull]
        private Button cancelButton;
        [NotNull]
        private ToolStripSeparator toolStripSeparator2;
        [NotNull]
        private ToolStripButton selectDefaultMemberToolStripButton;
        [NotNull]
        private ImageList image10List;
        [NotNull]
        private ToolTip toolTip1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disableUnusedFilterButtons = true;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _showOverloadsCount = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="MemberInput"/> class.
        /// </summary>
        public MemberInput()
        {
            // The shared icon list can only be assigned after InitializeComponent has created
            // memberListView.
            InitializeComponent();
            // Every instance uses the same static ImageList, so the image keys from GetImageKey
            // resolve the same way in each control.
            memberListView.SmallImageList = MemberInput.SmallImageList;
        }

        /// <summary>
        /// Contains all members in the control.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Configuration")]
        [Description("Contains all members in the control.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public IEnumerable<MemberInfo> Members
        {
            get
            {
                // Contract
                Debug.Assert(_members != null);

                return _members;
            }
            set
            {
                // A null value fails the contract here; an empty sequence is accepted and leads to
                // the no-items placeholder.
                Contract.Requires<ArgumentNullException>(value != null);

                // Dropping the cached overload groups makes the next MemberInfoOverloadsCollection
                // access group the new sequence again.
                _members = value;

                // Reset the collection
                _memberInfoOverloadsCollection = null;

                // During BeginInit/EndInit the rebuild is left to EndInit, which calls
                // Initialize(false) once.
                if (!_initializing)
                {
                    // A full Initialize also drops the remembered selection, groups and
                    // EscapePressed, unlike the partial rebuilds done for the other configuration
                    // properties.
                    Initialize(false);
                }
            }
        }

        /// <summary>
        /// Name of default member.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This will cause the control to highlight the member and provide special command.
        /// The specified member does not have to exist in the members scope
        /// configured for this instance.
        /// </para>
        /// </remarks>
        [DefaultValue(null)]
        [Category("Configuration")]
        [Description("Name of default member.")]
        [CanBeNull]
        public string DefaultMemberName
        {
            get
            {
                return _defaultMemberName;
            }
            set
            {
                // During initialization only the name is stored; the bold styling and the
                // default-member button are applied when EndInit runs Initialize.
                if (_initializing)
                {
                    _defaultMemberName = value;
                }
                else
                {
                    _defaultMemberName = value;
                    // Rebuilds without an equality check, so assigning the same name again still
                    // refills the list; the partial rebuild keeps the current selection.
                    Initialize(true);
                }
            }
        }

        /// <summary>
        /// Indicates which member types are allowed.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(MemberInput.AllMemberTypes)]
        [Category("Configuration")]
        [Description("Indicates which member types are allowed.")]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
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
                    // Only a real change refills, because Initialize(true) rebuilds every item and
                    // resizes the column.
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
        [DefaultValue(true)]
        [Description("Indicates whether count of overloads is displayed.")]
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
                        _showOverloadsCount = value;
                        // Item texts are produced by MakeText during the fill, so the list has to
                        // be rebuilt for the new setting to show.
                        Initialize(true);
                    }
                }
            }
        }


        /// <summary>
        /// Member type filter.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [DefaultValue(MemberInput.AllMemberTypes)]
        [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Configuration")]
        [Description("Member type filter.")]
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
                        // The field is written first because UpdateMemberTypeFilterButtonsChecked
                        // and the refill both read _memberTypeFilter rather than the property.
                        _memberTypeFilter = value;
                        // Keeps the toggle buttons in step when the filter is set in code rather
                        // than from the toolbar.
                        UpdateMemberTypeFilterButtonsChecked();
                        // Refills with the filter applied and reselects the remembered member,
                        // without recomputing _usedMemberTypes.
                        MemberTypeFilterChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether members are grouped by category.
        /// </summary>
        [DefaultValue(true)]
        [Category("Configuration")]
        [Description("Indicates whether members are grouped by category.")]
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
                        _categorized = value;
                        // Both category buttons are updated together, so exactly one of them is
                        // checked.
                        UpdateCategorizeButtonsChecked();
                        // Only switches ShowGroups on the existing items; no refill is needed to
                        // leave or enter category mode.
                        CategorizedChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether control is initializing.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This will prevent most of the form activities happen, especially the handling of events.
        /// </para>
        /// </remarks>
        [DefaultValue(false)]
        [Category("Configuration")]
        [Description("Indicates whether control is initializing.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Initializing
        {
            get
            {
                return _initializing;
            }
            private set
            {
                // Only a real change calls InitializingChanged, so repeated BeginInit or EndInit
                // calls do not rebuild the list twice.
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
        [DefaultValue(false)]
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are not visible.")]
        public bool InvisibleUnusedFilterButtons
        {
            get
            {
                return _invisibleUnusedFilterButtons;
            }
            set
            {
                // Applied at once even during initialization. Buttons are hidden or shown only
                // while the flag is true, using the _usedMemberTypes of the last fill.
                _invisibleUnusedFilterButtons = value;
                UpdateMemberTypeFilterButtonVisibility();
            }
        }

        /// <summary>
        /// Indicates whether unused filter buttons are disabled.
        /// </summary>
        [DefaultValue(true)]
        [Category("Configuration")]
        [Description("Indicates whether unused filter buttons are disabled.")]
        public bool DisableUnusedFilterButtons
        {
            get
            {
                return _disableUnusedFilterButtons;
            }
            set
            {
                // Applied at once even during initialization; enabling this can also narrow
                // MemberTypeFilter to the kinds in use.
                _disableUnusedFilterButtons = value;
                UpdateMemberTypeFilterButtonVisibility();
            }
        }

        /// <summary>
        /// Indicates whether accept and cancel buttons are visible.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// Accept button does the same as a double-click, and Cancel buttons interprets as if escape key has been pressed.
        /// </para>
        /// </remarks>
        [DefaultValue(false)]
        [Category("Configuration")]
        [Description("Indicates whether accept and cancel buttons are visible.")]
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
        /// The currently selected member.
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This is the representation of the selected member known to application,
        /// and it corresponds to the item which is either selected or chosen to be selected at the moment.
        /// </para>
        /// <para>
        /// If no member is actually selected, the value of this property is null.
        /// </para>
        /// </remarks>
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Configuration")]
        [Description("The currently selected member.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [CanBeNull]
        public MemberInfo SelectedMember
        {
            get
            {
                // The getter returns the group's DefaultMemberInfo, so for an overloaded name it
                // can return a different overload than the one assigned.
                MemberInfoOverloads memberInfoOverloads = this.SelectedMemberOverloads;
                if (memberInfoOverloads == null)
                {
                    return null;
                }
                else
                {
                    // A group forced by the default-member button is also reported here while no
                    // list item is selected.
                    return memberInfoOverloads.DefaultMemberInfo;
                }
            }
            set
            {
                if (_initializing)
                {
                    // Stored for Initialize to apply after EndInit; BeginInit clears the flag,
                    // dropping any value left from an earlier initialization.
                    _newSelectedMember = value;
                    _initializeSelectedMember = true;
                }
                else
                {
                    // Clearing the flag here means a deferred value that Initialize applies
                    // through this setter is applied only once.
                    _initializeSelectedMember = false;
                    // The comparison uses the group's default member, so assigning another
                    // overload of the selected group searches again and reselects the same item.
                    if (this.SelectedMember != value)
                    {
                        if (value != null)
                        {
                            foreach (ListViewItem item in memberListView.Items)
                            {
                                MemberInfoOverloads memberInfoOverloads = item.Tag as MemberInfoOverloads;
                                // Contains checks membership in the group, so any overload of a
                                // name finds the item that shows that name.
                                if ((memberInfoOverloads != null) && memberInfoOverloads.Contains(value))
                                {
                                    SelectItem(item);
                                    return;
                                }
                            }

                            // No visible item holds the member, for example because the type
                            // filter hides it; it is remembered so a later refill with
                            // selectOriginalSelectedMember can select it.
                            _originalSelectedMember = value;
                        }

                        // Reached for null and for unmatched members alike: the selection is
                        // cleared and the list refreshes SelectedMemberChanged through its own
                        // selection events.
                        SelectItem(null);
                    }
                }
            }
        }

        /// <summary>
        /// The name of currently selected member.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If no member is actually selected, the value of this property is null.
        /// </para>
        /// </remarks>
        [DefaultValue(null)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Configuration")]
        [Description("The name of currently selected member.")]
        [LocalizationRequired(false)]
        [CanBeNull]
        public string SelectedMemberName
        {
            get
            {
                MemberInfoOverloads memberInfoOverloads = this.SelectedMemberOverloads;
                if (memberInfoOverloads == null)
                {
                    return null;
                }
                else
                {
                    return memberInfoOverloads.Name;
                }
            }
            set
            {
                if (_initializing)
                {
                    // Stored for Initialize to apply after EndInit, in the same way as
                    // SelectedMember.
                    _newSelectedMemberName = value;
                    _initializeSelectedMemberName = true;
                }
                else
                {
                    // There is no change check here, so assigning the current name selects its
                    // item again.
                    _initializeSelectedMemberName = false;
                    if (value != null)
                    {
                        foreach (ListViewItem item in memberListView.Items)
                        {
                            MemberInfoOverloads memberInfoOverloads = item.Tag as MemberInfoOverloads;
                            // The group is compared against the name string with its own Equals.
                            if ((memberInfoOverloads != null) && memberInfoOverloads.Equals(value))
                            {
                                SelectItem(item);
                                return;
                            }
                        }

                        {
                            // The name exists among all members but has no visible item; its
                            // group's default member is remembered so it is selected once a refill
                            // shows it.
                            MemberInfoOverloads memberInfoOverloads = this.MemberInfoOverloadsCollection.FindByName(value);
                            if (memberInfoOverloads != null)
                            {
                                _originalSelectedMember = memberInfoOverloads.DefaultMemberInfo;
                            }
                        }
                    }

                    // Clears the selection for a null name, a hidden name and an unknown name
                    // alike; an unknown name leaves _originalSelectedMember unchanged.
                    SelectItem(null);
                }
            }
        }

        /// <summary>
        /// Indicates whether escape was pressed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Configuration")]
        [DefaultValue(true)]
        [Description("Indicates whether escape was pressed.")]
        public bool EscapePressed { get; private set; }

        /// <summary>
        /// Occurs whenever the accept or cancel commands are invoked.
        /// </summary>
        [Category("Action")]
        [Description("Occurs whenever the accept or cancel commands are invoked.")]
        public event EventHandler CommandInvoked
        {
            add
            {
                this.commandInvoked += value;
            }
            remove
            {
                this.commandInvoked -= value;
            }
        }

        /// <summary>
        /// Occurs whenever the <see cref="SelectedMember"/> property for this MemberInput changes.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_MemberInput")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SelectedMember")]
        [Category("Action")]
        [Description("Occurs whenever the SelectedMember property for this MemberInput changes.")]
        public event EventHandler SelectedMemberChanged
        {
            add
            {
                this.selectedMemberChangedEvent += value;
            }
            remove
            {
                this.selectedMemberChangedEvent -= value;
            }
        }

        /// <summary>
        /// Starts the initialization of an instance at runtime.
        /// </summary>
        /// <seealso cref="EndInit"/>
        public void BeginInit()
        {
            this.Initializing = true;
        }

        /// <summary>
        /// Ends the initialization of an instance at runtime.
        /// </summary>
        ///
        /// <seealso cref="BeginInit"/>
        public void EndInit()
        {
            this.Initializing = false;
        }

        /// <summary>
        /// Processes a dialog key.
        /// </summary>
        /// <param name="keyData">The keys that represent a dialog box command.</param>
        /// <remarks>
        /// <para>
        /// Pressing the Escape key sets the <see cref="EscapePressed"/> property.
        /// </para>
        /// </remarks>
        /// <returns>
        /// <b>true</b> if the key was processed and should be consumed;
        /// otherwise, <b>false</b> to indicate the key was not consumed.
        /// </returns>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        [SecuritySafeCritical]
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // The flag is only recorded; the key still goes to the base processing, so the return
            // value is the base class's.
            if (keyData == Keys.Escape)
            {
                this.EscapePressed = true;
            }
            return base.ProcessDialogKey(keyData);
        }

        [NotNull]
        private static string GetImageKey(MemberTypes memberType)
        {
            // Zero maps to the None key, which Initialize and placeholder items never use as a
            // group kind but which the image list provides.
            if (memberType == 0)
                return NoneMemberType;
            
            // Checks kinds in a fixed order, property, event, method, field, and maps anything
            // else to Others; for Method|Field the key is the Method name, and for Constructor it
            // is Others.
            return
                ((memberType & MemberTypes.Property) == MemberTypes.Property) ? MemberTypes.Property.ToString() :
                ((memberType & MemberTypes.Event) == MemberTypes.Event) ? MemberTypes.Event.ToString() :
                ((memberType & MemberTypes.Method) == MemberTypes.Method) ? MemberTypes.Method.ToString() :
                ((memberType & MemberTypes.Field) == MemberTypes.Field) ? MemberTypes.Field.ToString() :
                OtherMemberType;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private static ImageList SmallImageList
        {
            get
            {
                // Built once on first access. If adding an image throws, the partly built list is
                // disposed and the exception rethrown, leaving the field null so the next access
                // tries again.
                if (_smallImageList == null)
                {
                    ImageList imageList = null;
                    try
                    {
                        imageList = new ImageList()
                        {
                            ImageSize = new Size(16, 16),
                            TransparentColor = Color.Magenta,
                            ColorDepth = ColorDepth.Depth32Bit
                        };
                        // The keys are the enum names and the two constants, which must match what
                        // GetImageKey returns.
                        imageList.Images.Add(MemberInput.NoneMemberType, Resource1.noneMemberType);
                        imageList.Images.Add(MemberTypes.Property.ToString(), Resource1.propertyMemberType);
                        imageList.Images.Add(MemberTypes.Event.ToString(), Resource1.eventMemberType);
                        imageList.Images.Add(MemberTypes.Method.ToString(), Resource1.methodMemberType);
                        imageList.Images.Add(MemberTypes.Field.ToString(), Resource1.fieldMemberType);
                        imageList.Images.Add(MemberInput.OtherMemberType, Resource1.othersMemberType);
                    }
                    catch (Exception)
                    {
                        if (imageList != null)
                            imageList.Dispose();
                        throw;
                    }
                    _smallImageList = imageList;
                }
                return _smallImageList;
            }
        }

        private bool ListViewInitializing
        {
            get
            {
                return _listViewInitializing;
            }
            set
            {
                // Only the transition from true to false does work, so nested fills that save and
                // restore a true value cause no extra events.
                if (_listViewInitializing != value)
                {
                    _listViewInitializing = value;
                    if (!_listViewInitializing)
                    {// reset current edited value based on selected item
                        // Selection events were ignored during the update, so the handler is run
                        // once by hand to report a selection that differs from
                        // _lastSelectedMember.
                        memberListView_SelectedIndexChanged(memberListView, new EventArgs());
                    }
                }
            }
        }

        [CanBeNull]
        private MemberInfoOverloads SelectedMemberOverloads
        {
            get
            {
                // The placeholder item has no overload tag, so it yields null here.
                if (memberListView.SelectedItems.Count > 0 && memberListView.SelectedItems[0] != null)
                {
                    return (memberListView.SelectedItems[0].Tag as MemberInfoOverloads);
                }
                else
                {
                    // With no item selected, the group forced by the default-member button, or
                    // null, is reported.
                    return _forcedMemberInfoOverloads;
                }
            }
        }

        [NotNull]
        private MemberInfoOverloadsCollection MemberInfoOverloadsCollection
        {
            get
            {
                // Built lazily from _members with null entries skipped; members sharing a name are
                // gathered into one group by AddMemberInfo.
                if (_memberInfoOverloadsCollection == null)
                {
                    _memberInfoOverloadsCollection = new MemberInfoOverloadsCollection();
                    foreach (MemberInfo memberInfo in _members.Where(memberInfo => memberInfo != null))
                    {
                        _memberInfoOverloadsCollection.AddMemberInfo(memberInfo);
                    }
                }
                // The sort runs on every access, including when the collection is already cached,
                // before callers enumerate or search it.
                _memberInfoOverloadsCollection.Sort(new MemberInfoOverloadsNameComparer(true));
                return _memberInfoOverloadsCollection;
            }
        }

        /// <summary>
        /// Rebuilds all items from the overload groups. setUsedMemberTypes recomputes
        /// _usedMemberTypes, applyMemberTypeFilter hides kinds missing from MemberTypeFilter, and
        /// selectOriginalSelectedMember reselects the remembered member once the items are back.
        /// </summary>
        private void FillMemberListView(bool setUsedMemberTypes, bool applyMemberTypeFilter, bool selectOriginalSelectedMember)
        {
            // Remember the selection, using the property.
            MemberInfo selectedMember = this.SelectedMember;
            // A null selection leaves any earlier remembered member in place, so a member hidden
            // by a previous filter can still come back.
            if (selectedMember != null)
            {
                _originalSelectedMember = selectedMember;
            }

            // The old value is kept so that a fill nested inside Initialize does not end the outer
            // suppression early.
            bool listViewInitialized = this.ListViewInitializing;
            // Clearing and re-adding items changes the selection; with this flag set those changes
            // raise no SelectedMemberChanged until the flag is restored.
            this.ListViewInitializing = true;
            memberListView.BeginUpdate();

            // Only the items are cleared; the groups stay, so AddItemToGroup can reuse groups by
            // name.
            memberListView.Items.Clear();

            bool showGroups = memberListView.ShowGroups;
            _updateFocusAfterClear = true;
            // Groups are switched on while items are added and restored afterwards, so the
            // Categorized setting decides only how the list is shown.
            memberListView.ShowGroups = true;

            if (setUsedMemberTypes)
            {
                // Reset only when recomputing, so a filtered fill keeps the kinds found by the
                // earlier unfiltered fill.
                _usedMemberTypes = 0;
            }
            // Counts groups allowed by AllowedMemberTypes whether or not the filter hides them,
            // which decides which empty-list text is shown.
            int membersPresent = 0;

            foreach (MemberInfoOverloads memberInfoOverloads in this.MemberInfoOverloadsCollection)
            {
                // Groups are matched by any shared bit, so a group whose MemberType has several
                // bits passes if one of them is allowed.
                if ((memberInfoOverloads.MemberType & _allowedMemberTypes) != 0)
                {
                    membersPresent++;

                    // When the filter is not applied, every allowed group is listed, as in the
                    // first fill done by Initialize.
                    if (!applyMemberTypeFilter || ((memberInfoOverloads.MemberType & _memberTypeFilter) != 0))
                    {
                        // The tag links the item to its group; SelectedMemberOverloads, the
                        // SelectedMember setters and memberListView_ItemSelectionChanged all rely
                        // on it.
                        ListViewItem item = memberListView.Items.Add
                        (
                            new ListViewItem(MakeText(memberInfoOverloads), MemberInput.GetImageKey(memberInfoOverloads.MemberType))
                            {
                                Tag = memberInfoOverloads,
                                ToolTipText = memberInfoOverloads.AnyDescription
                            }
                        );

                        AddItemToGroup(item, memberInfoOverloads.AnyCategory);

                        // The overload texts are appended after a blank line, so the tooltip shows
                        // the description first and then each overload.
                        string overloadTexts = memberInfoOverloads.ToStringAllOverloads();
                        if (!string.IsNullOrEmpty(overloadTexts))
                        {
                            item.ToolTipText += Environment.NewLine + Environment.NewLine + overloadTexts;
                        }

                        // Default members are drawn bold and groups whose overloads are all
                        // obsolete are struck out; neither is a placeholder.
                        ModifyStyle(item, IsDefaultMember(memberInfoOverloads), memberInfoOverloads.AllObsolete, false);

                        if (setUsedMemberTypes)
                        {
                            _usedMemberTypes |= memberInfoOverloads.MemberType;
                        }
                    }
                }
            }

            // Must be here, because after adding items, the currently selected member is no more selected.
            if (selectOriginalSelectedMember)
            {
                // Runs after the adding is done, because clearing the items lost the selection. If
                // the remembered member is filtered out, the list stays unselected and the member
                // stays remembered.
                this.SelectedMember = _originalSelectedMember;
            }

            // empty list edge case
            if (memberListView.Items.Count == 0)
            {
                // A nonzero count means members exist but the filter hides them all, so the filter
                // text is used; otherwise there were no allowed members at all.
                ListViewItem item = memberListView.Items.Add(membersPresent > 0 ? Resource1.MemberInput_NoItemsFilterAppliedText : Resource1.MemberInput_NoItemsText);
                // The placeholder goes into the empty-named group that Initialize creates, and is
                // styled italic with no tag, so it cannot be selected.
                AddItemToGroup(item, "");
                ModifyStyle(item, false, false, true);
            }

            ListViewExtension.SortGroups(memberListView, true);
            // Restores the show-groups state saved before the fill.
            memberListView.ShowGroups = showGroups;

            // Must run while _updateFocusAfterClear is still set from the clear above, so the
            // first item gets the focus when nothing was selected.
            UpdateVisibleItem();

            memberListView.EndUpdate();
            // Restoring false here runs the selection handler once, which reports a changed
            // selection after a filter change.
            this.ListViewInitializing = listViewInitialized;
        }

        private void AddItemToGroup([NotNull] ListViewItem item, [CanBeNull, LocalizationRequired(true)] string groupName)
        {
            // A group with no category falls under the miscellaneous group whose name comes from
            // resources.
            if (groupName == null)
            {
                groupName = Resource1.MemberInput_AddItemToGroup_MiscGroupName;
            }
            ListViewGroup foundListViewGroup = null;
            foreach (ListViewGroup listViewGroup in memberListView.Groups)
            {
                // Groups are looked up by key with a current-culture comparison; the key and
                // header are both the category text, so each category gets one group.
                if (String.Equals(listViewGroup.Name, groupName, StringComparison.CurrentCulture))
                {
                    foundListViewGroup = listViewGroup;
                    break;
                }
            }

            // A new group is added only when no group has that name yet.
            item.Group = foundListViewGroup ?? memberListView.Groups.Add(groupName, groupName);
        }

        private void UpdateVisibleItem()
        {
            // With zero or one item there is nothing to scroll to, so only the pending focus flag
            // is reset.
            if (memberListView.Items.Count <= 1) // shortcut to make it fast
            {
                _updateFocusAfterClear = false;
                return;
            }

            if (_updateFocusAfterClear)
            {
                _updateFocusAfterClear = false; // reset

                if (memberListView.SelectedItems.Count == 0)
                {
                    ListViewItem item = null;
                    // With groups shown, the first item on screen is the first item of the first
                    // non-empty group, not Items[0], so the groups are walked in order.
                    if (memberListView.ShowGroups)
                    {
                        foreach (ListViewGroup listViewGroup in memberListView.Groups)
                        {
                            foreach (ListViewItem itemCandidate in listViewGroup.Items)
                            {
                                item = itemCandidate;
                                break;
                            }
                            if (item != null)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        item = memberListView.Items[0];
                    }

                    if (item != null)
                    {
                        item.Focused = true;
                    }
                }
            }

            // The selected item takes priority; otherwise the focused item is scrolled into view,
            // and nothing happens if neither exists.
            ListViewItem tempItem = (memberListView.SelectedItems.Count == 0) ? memberListView.FocusedItem : memberListView.SelectedItems[0];
            if (tempItem != null)
            {
                memberListView.EnsureVisible(tempItem.Index);
            }
        }

        [LocalizationRequired(true), NotNull]
        private string MakeText([NotNull] MemberInfoOverloads memberInfoOverloads)
        {
            // Both branches pass the name and the overload count; which format string is used
            // depends only on this test, and the format decides whether the count shows. A group
            // of 3 overloads with ShowOverloadsCount on takes the with-overloads format; a single
            // member always takes the other.
            if (_showOverloadsCount && (memberInfoOverloads.OverloadsCount > 1))
            {
                return String.Format(CultureInfo.CurrentCulture, Resource1.MemberInput_MakeTextWithOverloadsTextFormat, memberInfoOverloads.Name, memberInfoOverloads.OverloadsCount);
            }
            else
            {
                return String.Format(CultureInfo.CurrentCulture, Resource1.MemberInput_MakeTextWithoutOverloadsTextFormat, memberInfoOverloads.Name, memberInfoOverloads.OverloadsCount);
            }
        }

        /// <summary>
        /// A null group is never default; otherwise the group is compared against the default name
        /// with its own Equals.
        /// </summary>
        private bool IsDefaultMember([CanBeNull] MemberInfoOverloads memberInfoOverloads)
        {
            if (memberInfoOverloads == null)
                return false;

            return memberInfoOverloads.Equals(_defaultMemberName);
        }

        private void ModifyStyle([NotNull] ListViewItem item, bool isDefaultMember, bool isObsolete, bool isRemark)
        {
            // An item with none of the three marks keeps the inherited list font, and no Font is
            // created for it.
            if (!isDefaultMember && !isObsolete && !isRemark )
                return;
            Debug.Assert(memberListView.Font != null);

            // An item without its own font starts from the list font; styles are added to the
            // existing ones, so bold and strikeout can combine.
            Font font = item.Font ?? memberListView.Font;
            FontStyle newStyle = font.Style;
            if (isDefaultMember)
                newStyle |= FontStyle.Bold;
            if (isObsolete)
                newStyle |= FontStyle.Strikeout;
            if (isRemark)
                newStyle |= FontStyle.Italic;
            // A new Font object is created for each styled item.
            item.Font = new Font(font, newStyle);
        }

        private void MemberTypeFilterChanged()
        {
            // Keeps the remembered member selected across the refill, where visible, and leaves
            // _usedMemberTypes as it is.
            FillMemberListView(false, true, true);
        }

        private void CategorizedChanged()
        {
            memberListView.ShowGroups = _categorized;
            // Only keeps the selected or focused item in view, because the pending focus flag is
            // normally already reset.
            UpdateVisibleItem();
        }

        private void UpdateMemberTypeFilterButtonVisibility()
        {
            if (_disableUnusedFilterButtons)
            {
                // Narrowing goes through the property, so if it changes the filter the buttons are
                // rechecked and the list refilled at once. With used types Property|Method, a
                // filter of All becomes Property|Method. With nothing listed the filter is left as
                // is.
                if (_usedMemberTypes != 0)
                {
                    this.MemberTypeFilter &= _usedMemberTypes;
                }
                // A button is enabled only when its kind occurs among the listed groups; with no
                // members every button is disabled.
                propertiesToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property);
                eventsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event);
                methodsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method);
                fieldsToolStripButton.Enabled = ((_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field);
                // Others is enabled when any listed group carries any bit outside the four main
                // kinds.
                othersToolStripButton.Enabled = ((_usedMemberTypes & MemberInput.OthersMemberTypes) != 0);
            }
            if (_invisibleUnusedFilterButtons)
            {
                // Buttons are shown or hidden only while this option is on; turning it off sets no
                // visibility here.
                propertiesToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property);
                eventsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event);
                methodsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method);
                fieldsToolStripButton.Visible = ((_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field);
                othersToolStripButton.Visible = ((_usedMemberTypes & MemberInput.OthersMemberTypes) != 0);
            }
        }

        private void UpdateMemberTypeFilterButtonsChecked()
        {
            // The flag makes MemberTypeFilterButtonChanged return early while the Checked states
            // are written from the filter.
            _memberTypeFilterButtonsInitializing = true;
            propertiesToolStripButton.Checked = ((_memberTypeFilter & MemberTypes.Property) == MemberTypes.Property);
            eventsToolStripButton.Checked = ((_memberTypeFilter & MemberTypes.Event) == MemberTypes.Event);
            methodsToolStripButton.Checked = ((_memberTypeFilter & MemberTypes.Method) == MemberTypes.Method);
            fieldsToolStripButton.Checked = ((_memberTypeFilter & MemberTypes.Field) == MemberTypes.Field);
            // Others counts as checked if the filter has any bit outside the four main kinds.
            othersToolStripButton.Checked = ((_memberTypeFilter & MemberInput.OthersMemberTypes) != 0);
            _memberTypeFilterButtonsInitializing = false;
        }

        private void UpdateCategorizeButtonsChecked()
        {
            // The flag makes CategoryButtonsChanged return early while the two buttons are set.
            _categoryButtonsInitializing = true;
            categorizedStripButton.Checked = _categorized;
            alphabeticalToolStripButton.Checked = !_categorized;
            _categoryButtonsInitializing = false;
        }

        private void UpdateSetDefaultMemberButton()
        {
            // Enabled whenever a default name is set, even if no member has that name.
            selectDefaultMemberToolStripButton.Enabled = (_defaultMemberName != null);
        }

        private void UpdateAcceptButton()
        {
            // Accept needs a name, whether from a selected item or from a group forced by the
            // default-member button.
            acceptButton.Enabled = (this.SelectedMemberName != null);
        }

        private void UpdateCommandsButtonVisibility()
        {
            buttonsPanel.Visible = _commandButtonsVisible;
        }

        private void InitializingChanged()
        {
            // BeginInit drops pending selections from an earlier initialization, so only values
            // assigned during this one are applied by EndInit.
            if (_initializing)
            {
                // Initializing turned on
                _initializeSelectedMember = false;
                _initializeSelectedMemberName = false;
            }
            else
            {
                // Initializing turned off
                Initialize(false);
            }
        }

        private void Initialize(bool onlyAllowedMemberTypes)
        {
            // Only a full initialization clears the remembered selection, the escape flag and the
            // groups; the partial form keeps them so the current choice survives a configuration
            // change.
            if (!onlyAllowedMemberTypes)
            {// clean all memory unnecessarily stored
                _originalSelectedMember = null;

                this.EscapePressed = false;
                memberListView.Items.Clear();
                memberListView.Groups.Clear();
                // The empty-named group holds the no-items placeholder and stays even when the
                // list is refilled.
                memberListView.Groups.Add("", ""); // "" = (None)
            }

            // Keeps selection events quiet until the end of this method, where setting the flag to
            // false reports the final selection once.
            this.ListViewInitializing = true;
            // The first fill is unfiltered so that _usedMemberTypes reflects every allowed kind
            // and not only those the current filter shows.
            FillMemberListView(true, false, false);
            // May narrow the filter to the kinds in use, which refills the list at once through
            // the MemberTypeFilter setter.
            UpdateMemberTypeFilterButtonVisibility();
            memberListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

            int noItemsSpace;
            using (Font font = new Font(memberListView.Font, memberListView.Font.Style | FontStyle.Italic))
            {
                // The column must fit the widest placeholder text drawn in italics; the width is
                // measured and a fixed margin of 34 is added. The temporary font is disposed at
                // once.
                noItemsSpace = TextRenderer.MeasureText(Resource1.MemberInput_NoItemsFilterAppliedText, font).Width + 34; // format constant
            }
            ColumnHeader columnHeader = memberListView.Columns[0];
            if ((columnHeader != null) && (columnHeader.Width < noItemsSpace))
            {
                columnHeader.Width = noItemsSpace;
            }

            // The buttons and list are brought in line with a filter that may have been set during
            // initialization, and this refill applies the filter and restores the remembered
            // member.
            UpdateMemberTypeFilterButtonsChecked();
            MemberTypeFilterChanged();
            UpdateCategorizeButtonsChecked();
            CategorizedChanged();

            // Selections assigned during initialization are applied only now, when the items
            // exist; the setters clear their own flags so each value is applied once.
            if (_initializeSelectedMember)
            {
                this.SelectedMember = _newSelectedMember;
            }
            if (_initializeSelectedMemberName)
            {
                this.SelectedMemberName = _newSelectedMemberName;
            }

            UpdateSetDefaultMemberButton();
            UpdateAcceptButton();
            // Ending the suppression runs the selection handler, which raises
            // SelectedMemberChanged if the selection differs from the last one reported.
            this.ListViewInitializing = false;
        }

        private void SelectItem([CanBeNull] ListViewItem item)
        {
            // Clearing first keeps at most one item selected, even though MultiSelect is already
            // off.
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
            // The dependent buttons are refreshed before subscribers run, so handlers see the
            // toolbar in its new state.
            this.UpdateSetDefaultMemberButton();
            this.UpdateAcceptButton();
            if (this.selectedMemberChangedEvent != null)
            {
                this.selectedMemberChangedEvent(this, new EventArgs());
            }
        }

        private void OnCommandInvoked()
        {
            if (commandInvoked != null)
                commandInvoked(this, new EventArgs());
        }

        private void memberListView_SelectedIndexChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            // Both guards stop events raised by selection changes that the control makes itself
            // during initialization or a refill.
            if (_initializing)
            {
                return;
            }
            if (_listViewInitializing)
            {
                return;
            }

            // A real selection change drops any group forced by the default-member button, so
            // SelectedMember then reflects only the list.
            _forcedMemberInfoOverloads = null;

            // Repeated selection events for the same member, such as a deselect followed by
            // reselecting the same item, raise no event.
            if (_lastSelectedMember == this.SelectedMember)
            {
                return;
            }

            _lastSelectedMember = this.SelectedMember;
            OnSelectedMemberChanged();
        }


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

            // Only toolbar buttons are handled; any other sender is ignored.
            ToolStripButton toolStripButton = sender as ToolStripButton;
            if (toolStripButton == null)
            {
                return;
            }

            // The filter buttons check on click, so Checked already holds the new state here:
            // checked adds the mask bits to the filter, unchecked removes them.
            if (toolStripButton.Checked)
            {
                this.MemberTypeFilter = (_memberTypeFilter | mask);
            }
            else
            {
                // Clearing through an int keeps the other bits; unchecking Others with a filter of
                // All leaves only Property, Event, Method and Field.
                this.MemberTypeFilter  = ((MemberTypes)((int)_memberTypeFilter & ~(int)mask));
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
            // The Others button toggles every bit outside the four main kinds at once.
            MemberTypeFilterButtonChanged(sender, MemberInput.OthersMemberTypes);
        }

        private void selectDefaultMemberToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Selects the default member's item if it is visible; otherwise the selection is
            // cleared and the member is remembered.
            if (_defaultMemberName != null)
                this.SelectedMemberName = _defaultMemberName;
            // When the default member is hidden by the filter, its group is looked up among all
            // members and forced as the selection. If the methods filter is off and the default is
            // a method, the list stays unselected but SelectedMemberName reports the default name.
            if (this.SelectedMemberOverloads == null)
            {
                _forcedMemberInfoOverloads = this.MemberInfoOverloadsCollection.FindByName(_defaultMemberName);
            }
            // The command is raised only when a group is actually chosen, either by selection or
            // by forcing; a name that matches no member raises nothing.
            if (this.SelectedMemberOverloads != null)
                OnCommandInvoked();
        }

        private void acceptButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Accept clears the escape flag, so handlers of CommandInvoked can tell it from cancel
            // by EscapePressed.
            this.EscapePressed = false;
            OnCommandInvoked();
        }

        private void cancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Cancel reports like the Escape key, with EscapePressed set, before raising the same
            // CommandInvoked event as accept.
            this.EscapePressed = true;
            OnCommandInvoked();
        }

        private void memberListView_MouseDoubleClick([NotNull] object sender, [NotNull] MouseEventArgs e)
        {
            // A double-click acts like accept, with no check that an item is under the pointer or
            // selected.
            this.EscapePressed = false;
            OnCommandInvoked();
        }

        private void memberListView_ItemSelectionChanged([NotNull] object sender, [NotNull] ListViewItemSelectionChangedEventArgs e)
        {
            if (e.Item == null) return;
            // Only items tagged with an overload group can stay selected; the no-items placeholder
            // is deselected at once.
            if (e.Item.Tag is MemberInfoOverloads) return;
            e.Item.Selected = false;
        }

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
            // Goes through the property, which rechecks both buttons and switches the list
            // display.
            this.Categorized = categorized;
        }

        private void categorizedStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // These buttons do not check on click, so Checked still shows the old state; clicking
            // the already active mode changes nothing.
            if (!categorizedStripButton.Checked)
            {
                CategoryButtonsChanged(true);
            }
        }

        private void alphabeticalToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Switches to the flat, alphabetical view only when it is not already active.
            if (!alphabeticalToolStripButton.Checked)
            {
                CategoryButtonsChanged(false);
            }
        }
    }
}
#pragma warning restore 1591
