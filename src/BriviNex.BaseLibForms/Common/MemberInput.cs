/*
 * Shows a list of reflected members, grouped into overloads, from which the user picks one;
 * toolbar buttons filter it by member type and switch between grouped and flat views. Setting
 * Members, AllowedMemberTypes, DefaultMemberName or ShowOverloadsCount calls Initialize, which
 * rebuilds the list through FillMemberListView; filter and category changes refill or regroup it
 * without resetting the selection. Between BeginInit and EndInit, property setters only store
 * values, and EndInit applies them all in one Initialize pass, including any selection set in that
 * window. The control reports changes through SelectedMemberChanged, and reports accept, cancel,
 * double-click and default-member picks through CommandInvoked, with EscapePressed telling cancel
 * apart from accept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
   {
   /// <summary>
   /// A component that allows the user to select a MemberInfo.
   /// </summary>
   [ComVisible(false)]
   [DisplayName("Member Input")]
   [ToolboxItem(false)]
   [Designable]
   [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
   [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
   [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
   [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
   public partial class MemberInput : UserControl, ISupportInitialize
   {
      #region Private Constant Fields

      /// <summary>
      /// Image key for a member type of zero. It is also the key of the first image in
      /// SmallImageList.
      /// </summary>
      [LocalizationRequired(false)]
      private const string NoneMemberType = "None";

      /// <summary>
      /// Image key for every member type that is not a property, event, method or field.
      /// </summary>
      [LocalizationRequired(false)]
      private const string OtherMemberType = "Others";

      /// <summary>
      /// Every bit except the four types that have their own filter button, so it covers
      /// Constructor, TypeInfo, Custom and NestedType. It drives the "others" button's checked,
      /// enabled and visible state.
      /// </summary>
      private const MemberTypes OthersMemberTypes =
         ~(MemberTypes.Event | MemberTypes.Field | MemberTypes.Method | MemberTypes.Property);

      /// <summary>
      /// Default for both the allowed types and the filter, so that a new control shows every
      /// member kind.
      /// </summary>
      private const MemberTypes AllMemberTypes = MemberTypes.Constructor | MemberTypes.Event |
         MemberTypes.Field | MemberTypes.Method | MemberTypes.Property | MemberTypes.TypeInfo |
         MemberTypes.Custom | MemberTypes.NestedType;

      #endregion

      #region Private Static Fields

      /// <summary>
      /// Shared by every instance and built on first use by SmallImageList.
      /// </summary>
      [CanBeNull]
      private static ImageList? _smallImageList;

      #endregion

      #region Private Fields

      /// <summary>
      /// OR of the member types that passed the allowed-type check in the last fill that recomputed
      /// it. It decides which filter buttons are enabled or visible, and Initialize narrows the
      /// filter to it.
      /// </summary>
      private MemberTypes _usedMemberTypes;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private bool _initializing;

      /// <summary>
      /// Size right after InitializeComponent, used by ResetSize and ShouldSerializeSize as the
      /// default size.
      /// </summary>
      private readonly Size _initialSize;

      /// <summary>
      /// While true, memberListView_SelectedIndexChanged ignores selection changes, so refilling
      /// the list raises no SelectedMemberChanged events.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private bool _listViewInitializing;

      /// <summary>
      /// Name set through SelectedMemberName while initializing. Initialize applies it when
      /// _initializeSelectedMemberName is set.
      /// </summary>
      [LocalizationRequired(false)]
      [CanBeNull]
      private string? _newSelectedMemberName;

      private bool _initializeSelectedMemberName;

      /// <summary>
      /// Member set through SelectedMember while initializing, applied in Initialize when
      /// _initializeSelectedMember is set.
      /// </summary>
      [CanBeNull]
      private MemberInfo? _newSelectedMember;

      /// <summary>
      /// Member last reported through SelectedMemberChanged, so the event fires only when the
      /// selection really changes.
      /// </summary>
      [CanBeNull]
      private MemberInfo? _lastSelectedMember;

      private bool _initializeSelectedMember;
      /// <summary>
      /// Set while the filter buttons' Checked states are synced from code, so
      /// MemberTypeFilterButtonChanged ignores them.
      /// </summary>
      private bool _memberTypeFilterButtonsInitializing;
      /// <summary>
      /// Same guard for the categorized and alphabetical buttons, read by CategoryButtonsChanged.
      /// </summary>
      private bool _categoryButtonsInitializing;

      /// <summary>
      /// Member to select again after a refill. It is kept even while the member is filtered out of
      /// view, so it comes back when the filter shows it again.
      /// </summary>
      [CanBeNull]
      private MemberInfo? _originalSelectedMember;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private bool _commandButtonsVisible;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private bool _invisibleUnusedFilterButtons;

      /// <summary>
      /// Overloads that SelectedMemberOverloads returns when no list item is selected. The
      /// default-member button sets it when the default member is filtered out; the next user
      /// selection clears it.
      /// </summary>
      [CanBeNull]
      private MemberInfoOverloads? _forcedMemberInfoOverloads;

      /// <summary>
      /// Set by FillMemberListView so that the next UpdateVisibleItem focuses a first item when
      /// nothing is selected.
      /// </summary>
      private bool _updateFocusAfterClear;
      #endregion

      #region Constructors and Destructors

      /// <summary>
      /// Public constructor.
      /// </summary>
      public MemberInput()
      {
          // Captures the size after InitializeComponent has applied the resource layout, so the
          // serialization check compares against the designed size.
          InitializeComponent();
          _initialSize = Size;

         // image list for the TreeView
         memberListView.SmallImageList = SmallImageList;
      }
      #endregion

      #region Public Properties
      /// <summary>
      /// Contains all members in the control.
      /// </summary>
      [Category("Configuration")]
      [Description("Contains all members in the control.")]
      [InvalidValue(null, typeof(ArgumentNullException))]
      [NotNull]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DisplayName("Members")]
      public IEnumerable<MemberInfo> Members
      {
         // A new sequence drops the cached overloads collection, which is then rebuilt from these
         // members on next access. While initializing, the list rebuild waits for EndInit.
         get => _members;
          set
         {
            // The null check runs before the cache is dropped, so a rejected value leaves the old
            // members and cache in place.
            Always.RequiresNotNull(value, nameof(value));
            _members = value;
            _memberInfoOverloadsCollection = null;
            if (!_initializing) Initialize(false);
         }
      }

      /// <summary>
      /// Name matched against overload names to mark the default member in bold and to drive the
      /// default-member button.
      /// </summary>
      [CanBeNull]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [LocalizationRequired(false)]
      private string? _defaultMemberName;

      /// <summary>
      /// Name of default member.
      /// </summary>
      [Category("Configuration")]
      [DefaultValue(null)]
      [Description("Name of default member.")]
      [CanBeNull]
      [DisplayName("Default Member Name")]
      public string? DefaultMemberName
      {
         // This setter has no equality check: any assignment outside initialization runs
         // Initialize(true), which refills the list and restyles the default member.
         get => _defaultMemberName;
          set
         {
            if (_initializing)
            {
               _defaultMemberName = value;
               return;
            }

            _defaultMemberName = value;
            Initialize(true);
         }
      }

      /// <summary>
      /// Indicates which member types are allowed.
      /// </summary>
      [Category("Configuration")]
      [Description("Indicates which member types are allowed.")]
      [DefaultValue(AllMemberTypes)]
      [Editor(typeof(FlagsEnumEditor), typeof(UITypeEditor))]
      [DisplayName("Allowed Member Types")]
      public MemberTypes AllowedMemberTypes
      {
         // Outside initialization a changed value runs Initialize(true), which recomputes the used
         // types and refills the list but keeps the groups and the remembered selection.
         get => _allowedMemberTypes;
          set
         {
            if (_initializing)
            {
               _allowedMemberTypes = value;
               return;
            }

            if (_allowedMemberTypes == value) return;
            _allowedMemberTypes = value;
            Initialize(true);
         }
      }

      /// <summary>
      /// Indicates whether count of overloads is displayed.
      /// </summary>
      [Category("Configuration")]
      [Description("Indicates whether count of overloads is displayed.")]
      [DefaultValue(true)]
      [DisplayName("Show Overloads Count")]
      public bool ShowOverloadsCount
      {
         // A change rebuilds the item texts, since MakeText reads this flag when it formats each
         // name.
         get => _showOverloadsCount;
          set
         {
            if (_initializing)
            {
               _showOverloadsCount = value;
               return;
            }

            if (_showOverloadsCount == value) return;
            _showOverloadsCount = value;
            Initialize(true);
         }
      }

      /// <summary>
      /// Member type filter.
      /// </summary>
      [Category("Configuration")]
      [Description("Member type filter.")]
      [DefaultValue(AllMemberTypes)]
      [Editor(typeof(FlagsEnumEditor), typeof(UITypeEditor))]
      [DisplayName("Member Type Filter")]
      public MemberTypes MemberTypeFilter
      {
         // Unlike the allowed types, a change here only syncs the toolbar buttons and refills with
         // the filter applied. It keeps the selection where the selected member stays visible.
         get => _memberTypeFilter;
          set
         {
            if (_initializing)
            {
               _memberTypeFilter = value;
               return;
            }

            if (_memberTypeFilter == value) return;
            _memberTypeFilter = value;
            UpdateMemberTypeFilterButtonsChecked();
            MemberTypeFilterChanged();
         }
      }

      /// <summary>
	  /// Indicates whether members are grouped by category.
	  /// </summary>
	  [Category("Configuration")]
	  [Description("Indicates whether members are grouped by category.")]
	  [DefaultValue(true)]
	  [DisplayName("Categorized")]
	  public bool Categorized
	  {
	    // A change updates the two view buttons and toggles grouping on the existing items without
	    // refilling them.
	    get => _categorized;
	    set
	    {
	      if (_initializing)
	      {
	        _categorized = value;
	        return;
	      }

	      if (_categorized == value) return;
	      _categorized = value;
	      UpdateCategorizeButtonsChecked();
	      CategorizedChanged();
	    }
	  }

	/// <summary>
	/// Lazy cache behind MemberInfoOverloadsCollection; set to null when Members changes.
	/// </summary>
	[CanBeNull]
	[ItemNotNull]
	private MemberInfoOverloadsCollection? _memberInfoOverloadsCollection;
      /// <summary>
      /// Indicates whether control is initializing.
      /// </summary>
      [Category("Configuration")]
      [Description("Indicates whether control is initializing.")]
      [DefaultValue(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DisplayName("Initializing")]
      public bool Initializing
      {
         // Only BeginInit and EndInit change this. Each real change runs InitializingChanged,
         // which on the way to false runs a full Initialize.
         get => _initializing;
          private set
         {
            if (_initializing == value) return;
            _initializing = value;
            InitializingChanged();
         }
      }

      /// <summary>
      /// Indicates whether unused filter buttons are not visible.
      /// </summary>
      [Category("Configuration")]
      [Description("Indicates whether unused filter buttons are not visible.")]
      [DefaultValue(false)]
      [DisplayName("Invisible Unused Filter Buttons")]
      public bool InvisibleUnusedFilterButtons
      {
         // This setter applies at once even while initializing, and it uses the used types from
         // the last fill.
         get => _invisibleUnusedFilterButtons;
          set
         {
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
      [DisplayName("Disable Unused Filter Buttons")]
      public bool DisableUnusedFilterButtons
      {
         // Applying this outside initialization can also narrow MemberTypeFilter, through
         // UpdateMemberTypeFilterButtonVisibility.
         get => _disableUnusedFilterButtons;
          set
         {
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
      [DisplayName("Command Buttons Visible")]
      public bool CommandButtonsVisible
      {
         // Only shows or hides the panel holding the accept and cancel buttons.
         get => _commandButtonsVisible;
          set
         {
            _commandButtonsVisible = value;
            UpdateCommandsButtonVisibility();
         }
      }

      /// <summary>
      /// The currently selected member.
      /// </summary>
      [Category("Configuration")]
      [Description("The currently selected member.")]
      [DefaultValue(null)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [CanBeNull]
      [DisplayName("Selected Member")]
      public MemberInfo? SelectedMember
      {
         // Returns the default member of the selected overload group, or of the forced group when
         // nothing is selected; it is null when neither exists.
         get => SelectedMemberOverloads?.DefaultMemberInfo;
          set
         {
            // While initializing, the value is only stored, and Initialize applies it after the
            // list is filled.
            if (_initializing)
            {
               _newSelectedMember = value;
               _initializeSelectedMember = true;
               return;
            }

            _initializeSelectedMember = false;
            // The search looks for an item whose overload group contains the value, so any
            // overload selects its group's item. If the member is not shown, it is remembered for
            // a later refill and the selection is cleared.
            if (SelectedMember != value)
            {
               if (value != null)
               {
                  foreach (ListViewItem item in memberListView.Items)
                  {
                     if (item.Tag is MemberInfoOverloads memberInfoOverloads)
                     {
                        if (memberInfoOverloads.Contains(value))
                        {
                           SelectItem(item);
                           return;
                        }
                     }
                  }

                  _originalSelectedMember = value;
               }

               SelectItem(null);
            }
         }
      }

      /// <summary>
      /// The name of currently selected member.
      /// </summary>
      [Category("Configuration")]
      [Description("The name of currently selected member.")]
      [DefaultValue(null)]
      [LocalizationRequired(false)]
      [CanBeNull]
      [DisplayName("Selected Member Name")]
      public string? SelectedMemberName
      {
         // Gets the name of the selected or forced overload group, so it is null when the list has
         // no real selection.
         get => SelectedMemberOverloads?.Name;
          set
         {
            if (_initializing)
            {
               _newSelectedMemberName = value;
               _initializeSelectedMemberName = true;
               return;
            }

            // The name is first searched among the shown items. If it is filtered out or not
            // allowed, the full collection is searched, and a match's default member is remembered
            // so a later refill can select it.
            _initializeSelectedMemberName = false;
            if (value != null)
            {
               foreach (ListViewItem item in memberListView.Items)
               {
                  if (item.Tag is MemberInfoOverloads memberInfoOverloads)
                  {
                     if (memberInfoOverloads.EqualsName(value))
                     {
                        SelectItem(item);
                        return;
                     }
                  }
               }

               var memberInfoOverloads2 = MemberInfoOverloadsCollection.FindByName(value);
               if (memberInfoOverloads2 != null) _originalSelectedMember = memberInfoOverloads2.DefaultMemberInfo;
            }

            // Reached when nothing matched or the value was null. The selection ends up empty
            // either way.
            SelectItem(null);
         }
      }

      /// <summary>
      /// Indicates whether escape was pressed.
      /// </summary>
      [Category("Configuration")]
      [Description("Indicates whether escape was pressed.")]
      [DefaultValue(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      [DisplayName("Escape Pressed")]
      public bool EscapePressed { get; private set; }
      #endregion

      #region Public Methods

      /// <summary>
      /// Signals the object that initialization is starting.
      /// </summary>
      public void BeginInit()
      {
         // Starts deferring property side effects. InitializingChanged also drops any pending
         // selection flags set before this call.
         Initializing = true;
      }

      /// <summary>
      /// Signals the object that initialization is complete.
      /// </summary>
      public void EndInit()
      {
         // Runs a full Initialize, which applies every deferred setting and any selection stored
         // while initializing.
         Initializing = false;
      }
      #endregion

      #region Protected Methods

      /// <summary>
      /// Processes a dialog key.
      /// </summary>
      [SecuritySafeCritical]
      protected override bool ProcessDialogKey(Keys keyData)
      {
         // The flag is set before base processing, so it holds whether or not a parent handles
         // Escape.
         if (keyData == Keys.Escape) EscapePressed = true;
         return base.ProcessDialogKey(keyData);
      }

      /// <summary>
      /// Resets the size of this control to its default value.
      /// </summary>
      protected void ResetSize()
      {
          Size = _initialSize;
      }

      /// <summary>
      /// Determines if the size property needs to be serialized.
      /// </summary>
      protected bool ShouldSerializeSize()
      {
         return (Size != _initialSize);
      }
      #endregion

      #region Private Static Properties

      /// <summary>
      /// Checks the flags in a fixed order, Property, Event, Method, Field, so a value with both
      /// Method and Field bits maps to "Method". A value with none of these four maps to the others
      /// key.
      /// </summary>
      [NotNull]
      private static string GetImageKey(MemberTypes memberType)
      {
         if (memberType == 0) return NoneMemberType;
         if ((memberType & MemberTypes.Property) == MemberTypes.Property) return "Property";
         if ((memberType & MemberTypes.Event) == MemberTypes.Event) return "Event";
         if ((memberType & MemberTypes.Method) == MemberTypes.Method) return "Method";
         if ((memberType & MemberTypes.Field) == MemberTypes.Field) return "Field";
         return OtherMemberType;
      }

      [NotNull]
      private static ImageList SmallImageList
      {
         get
         {
             // Built once and shared. If adding an image throws, the half-built list is disposed
             // and the static field stays null, so the next access tries again.
             if (_smallImageList == null)
             {
                 ImageList? imageList = null;
                 try
                 {
                     imageList = new ImageList
                     {
                         ImageSize = new Size(16, 16),
                         TransparentColor = Color.Magenta,
                         ColorDepth = ColorDepth.Depth32Bit
                     };

                     imageList.Images.Add(NoneMemberType, Resource1.noneMemberType);
                     imageList.Images.Add("Property", Resource1.propertyMemberType);
                     imageList.Images.Add("Event", Resource1.eventMemberType);
                     imageList.Images.Add("Method", Resource1.methodMemberType);
                     imageList.Images.Add("Field", Resource1.fieldMemberType);
                     imageList.Images.Add(OtherMemberType, Resource1.othersMemberType);
                 }
                 catch (Exception)
                 {
                     imageList?.Dispose();
                     throw;
                 }
                  _smallImageList = imageList;
             }
            return _smallImageList;
         }
      }
      #endregion

      #region Private Properties

      /// <summary>
      /// Turning this off calls the selection handler once directly, so one change event covers all
      /// selection changes made while it was on.
      /// </summary>
      private bool ListViewInitializing
      {
         get => _listViewInitializing;
          set
         {
            if (_listViewInitializing == value) return;
            _listViewInitializing = value;
            if (!_listViewInitializing)
               memberListView_SelectedIndexChanged(memberListView, EventArgs.Empty);
         }
      }

      [CanBeNull]
      private MemberInfoOverloads? SelectedMemberOverloads
      {
         get
         {
            // A selected item without an overload group in its Tag yields null here rather than
            // falling back to the forced group.
            if (memberListView.SelectedItems.Count > 0 &&
                 memberListView.SelectedItems[0] != null)
               return memberListView.SelectedItems[0].Tag as MemberInfoOverloads;

            return _forcedMemberInfoOverloads;
         }
      }

      [NotNull]
      [ItemNotNull]
      private MemberInfoOverloadsCollection MemberInfoOverloadsCollection
      {
         get
         {
            // The collection is built once per Members value and skips null entries. The name sort
            // runs again on every access.
            if (_memberInfoOverloadsCollection == null)
            {
               _memberInfoOverloadsCollection = new MemberInfoOverloadsCollection();
               foreach (var memberInfo in _members.Where(memberInfo => memberInfo != null))
                  _memberInfoOverloadsCollection.AddMemberInfo(memberInfo);
            }

            _memberInfoOverloadsCollection.Sort(new MemberInfoOverloadsNameComparer(true));
            return _memberInfoOverloadsCollection;
         }
      }
      #endregion

      #region Private / Protected Methods

      [UsedImplicitly]
      private void ObjectInvariant()
      {
      }

      /// <summary>
      /// The three flags let one method serve three uses: Initialize recomputes the used types
      /// without filtering, and a filter change filters and restores the selection. The current
      /// selection is saved first, because Items.Clear below drops it.
      /// </summary>
      private void FillMemberListView(bool setUsedMemberTypes, bool applyMemberTypeFilter,
         bool selectOriginalSelectedMember)
      {
         var originalSelectedMemberInfoOverloads = SelectedMember;
         if (originalSelectedMemberInfoOverloads != null)
            _originalSelectedMember = originalSelectedMemberInfoOverloads;
         var listViewInitializing = ListViewInitializing;
         // Saved and restored rather than cleared, so when Initialize already holds this flag the
         // refill does not fire the selection handler in the middle.
         ListViewInitializing = true;

         memberListView.BeginUpdate();
         memberListView.Items.Clear();

         var showGroups = memberListView.ShowGroups;
         _updateFocusAfterClear = true;
         // Grouping is forced on while items are added and restored after the group sort below.
         memberListView.ShowGroups = true;

         if (setUsedMemberTypes)
            _usedMemberTypes = 0;

         var matchedMemberCount = 0;

         foreach (var memberInfoOverloads in MemberInfoOverloadsCollection)
         {
            // A member outside the allowed types is neither counted nor shown. One that is allowed
            // but filtered out still counts toward matchedMemberCount, which picks the empty-list
            // message.
            if ((memberInfoOverloads.MemberType & _allowedMemberTypes) == 0) continue;
            {
               matchedMemberCount++;
               if (applyMemberTypeFilter && (memberInfoOverloads.MemberType & _memberTypeFilter) == 0)
                  continue;

               // This piece of layout code is preferred to having a pre-defined list of items in a data-bound list box.
               // The reason is that if all items were predefined for the list box then all group headers would appear
               // empty when the list box is loading (because it would load all items and only later all its groups;
               // groups would be empty when the list box is loading).
               // The only drawback is that this will not display remarks or obsoleted prefixes in the list box,
               // but in order to achieve this data bound list box would have to be predefined and consequently
               // all group headers would show as empty, which is worse.
               var listViewItem =
                  memberListView.Items.Add(
                     new ListViewItem(MakeText(memberInfoOverloads),
                        GetImageKey(memberInfoOverloads.MemberType)) {
                        Tag = memberInfoOverloads, ToolTipText = memberInfoOverloads.AnyDescription});

               AddItemToGroup(listViewItem, memberInfoOverloads.AnyCategory);
               var overloadsInfo = memberInfoOverloads.ToStringAllOverloads();
               if (!string.IsNullOrEmpty(overloadsInfo))
                  listViewItem.ToolTipText += Environment.NewLine + Environment.NewLine + overloadsInfo;
               ModifyStyle(listViewItem, IsDefaultMember(memberInfoOverloads),
                           memberInfoOverloads.AllObsolete, false);
               // Only shown items add their type here, so this fill never includes types that were
               // skipped by the allowed-type check.
               if (setUsedMemberTypes) _usedMemberTypes |= memberInfoOverloads.MemberType;
            }
         }

         // Example: a method is selected and the filter hides methods; the method stays in
         // _originalSelectedMember, the setter finds no item, and unchecking the filter later
         // reselects it.
         if (selectOriginalSelectedMember) SelectedMember = _originalSelectedMember;
         // Example: all allowed members are events and the filter hides events, so
         // matchedMemberCount is positive and the filter-applied text is shown. With no allowed
         // members at all, the plain no-items text is shown.
         if (memberListView.Items.Count == 0)
         {
            // This may occur when empty member input is created, or when all items for a category are filtered out.
            // This dummy empty item is here to make sure the whole control appears even in the case with no items.
            var listViewItem =
               memberListView.Items.Add(matchedMemberCount > 0
                   ? Resource1.MemberInput_NoItemsFilterAppliedText
                   : Resource1.MemberInput_NoItemsText);
            // The placeholder goes into the empty-named group and gets italic style. Having no
            // overload Tag, it cannot stay selected because of
            // memberListView_ItemSelectionChanged.
            AddItemToGroup(listViewItem, "");
            ModifyStyle(listViewItem, false, false, true);
         }

         //  Hack to get around problem that when the ListView is initialized with data, initially contains no groups
         //  but has showGroups == false (which is the default constructed value), then when items are added to groups,
         //  it sets showGroups to true. Just sorting the items in the ListView (sortItems function) will NOT work, it has
         //  to be the groups (= sortGroups function).
         //  See also StackOverflow article: https://stackoverflow.com/q/1122082/3110584
         ListViewExtension2.SortGroups(memberListView, true);
         // Puts back the grouping mode saved before the fill, so Categorized keeps control of the
         // view.
         memberListView.ShowGroups = showGroups;

         UpdateVisibleItem();
         memberListView.EndUpdate();

         // Restoring false here fires the selection handler, which reports a selection that the
         // refill changed.
         ListViewInitializing = listViewInitializing;
      }

      /// <summary>
      /// A null category lands in the localized misc group. Groups are matched by Name under
      /// current-culture comparison and created with that string as both key and header.
      /// </summary>
      private void AddItemToGroup([NotNull] ListViewItem item,
         [LocalizationRequired(true)]
         [CanBeNull]
         string? groupName)
      {
         if (groupName == null) groupName = Resource1.MemberInput_AddItemToGroup_MiscGroupName;
         ListViewGroup? listViewGroup = null;
         foreach (ListViewGroup group in memberListView.Groups)
         {
            if (!string.Equals(group.Name, groupName, StringComparison.CurrentCulture)) continue;
            listViewGroup = group;
            break;
         }

         item.Group = listViewGroup ?? memberListView.Groups.Add(groupName, groupName);
      }

      /// <summary>
      /// Scrolls so the selected item, or else the focused item, is visible. With fewer than two
      /// items there is nothing to scroll, so the pending focus request is simply dropped.
      /// </summary>
      private void UpdateVisibleItem()
      {
         if (memberListView.Items.Count < 2)
         {
            _updateFocusAfterClear = false;
            return;
         }

         if (_updateFocusAfterClear)
         {
            _updateFocusAfterClear = false;
            // default first is focused
            if (memberListView.SelectedItems.Count == 0)
            {
               ListViewItem? listViewItem = null;
               // With grouping on, the first item shown is the first item of the first group that
               // has any, which can differ from Items[0].
               if (memberListView.ShowGroups)
               {
                  foreach (var group in memberListView.Groups)
                  {
                     foreach (var item in ((ListViewGroup)group).Items)
                     {
                        listViewItem = (ListViewItem)item;
                        break;
                     }

                     if (listViewItem != null) break;
                  }
               }
               else
                  listViewItem = memberListView.Items[0];

               if (listViewItem != null) listViewItem.Focused = true;
            }
         }

         var itemToShow = memberListView.SelectedItems.Count == 0
             ? memberListView.FocusedItem
             : memberListView.SelectedItems[0];
         if (itemToShow != null) memberListView.EnsureVisible(itemToShow.Index);
      }

      /// <summary>
      /// Uses the with-overloads format only when the count is shown and greater than one; a single
      /// member or a turned-off count uses the plain format.
      /// </summary>
      [LocalizationRequired(true)]
      [NotNull]
      private string MakeText([NotNull] MemberInfoOverloads memberInfoOverloads)
      {
         if (_showOverloadsCount && memberInfoOverloads.OverloadsCount > 1)
             return string.Format(CultureInfo.CurrentCulture, Resource1.MemberInput_MakeTextWithOverloadsTextFormat, memberInfoOverloads.Name, memberInfoOverloads.OverloadsCount);
         else
             return string.Format(CultureInfo.CurrentCulture, Resource1.MemberInput_MakeTextWithoutOverloadsTextFormat, memberInfoOverloads.Name, memberInfoOverloads.OverloadsCount);
      }

      /// <summary>
      /// Compares against _defaultMemberName even when it is null, leaving the match to EqualsName.
      /// </summary>
      private bool IsDefaultMember([CanBeNull] MemberInfoOverloads? memberInfoOverloads)
      {
         if (memberInfoOverloads == null) return false;
         return memberInfoOverloads.EqualsName(_defaultMemberName);
      }

      /// <summary>
      /// Nothing changes unless a flag is set. Otherwise the item's font is replaced with one that
      /// adds bold for the default member, strikeout for all-obsolete groups and italic for the
      /// placeholder, on top of the existing style.
      /// </summary>
      private void ModifyStyle([NotNull] ListViewItem item, bool isDefaultMember, bool isObsolete, bool isRemark)
      {
         if (!isDefaultMember && !isObsolete && !isRemark) return;
         var font = item.Font ?? memberListView.Font;
         var fontStyle = font.Style;
         if (isDefaultMember) fontStyle |= FontStyle.Bold;
         if (isObsolete) fontStyle |= FontStyle.Strikeout;
         if (isRemark) fontStyle |= FontStyle.Italic;
         item.Font = new Font(font, fontStyle);
      }

      private void MemberTypeFilterChanged()
      {
         // Does not recompute the used types, so filter changes never change which filter buttons
         // are enabled.
         FillMemberListView(false, true, true);
      }

      private void CategorizedChanged()
      {
         // Only regroups the items already shown. UpdateVisibleItem then scrolls the selected or
         // focused item back into view.
         memberListView.ShowGroups = _categorized;
         UpdateVisibleItem();
      }

      private void UpdateMemberTypeFilterButtonVisibility()
      {
         if (_disableUnusedFilterButtons)
         {
            // Writing through the property, not the field, makes a narrowing refill the list and
            // uncheck buttons. Example: used types Property|Method with filter All give filter
            // Property|Method, and the event, field and others buttons get disabled.
            if (!_initializing) MemberTypeFilter &= _usedMemberTypes;
            propertiesToolStripButton.Enabled = (_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property;
            eventsToolStripButton.Enabled = (_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event;
            methodsToolStripButton.Enabled = (_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method;
            fieldsToolStripButton.Enabled = (_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field;
            othersToolStripButton.Enabled = (_usedMemberTypes & OthersMemberTypes) != 0;
         }

         // Unlike disabling, hiding never changes the filter. A button hidden or disabled earlier
         // stays so even after both flags are turned off.
         if (_invisibleUnusedFilterButtons)
         {
            propertiesToolStripButton.Visible = (_usedMemberTypes & MemberTypes.Property) == MemberTypes.Property;
            eventsToolStripButton.Visible = (_usedMemberTypes & MemberTypes.Event) == MemberTypes.Event;
            methodsToolStripButton.Visible = (_usedMemberTypes & MemberTypes.Method) == MemberTypes.Method;
            fieldsToolStripButton.Visible = (_usedMemberTypes & MemberTypes.Field) == MemberTypes.Field;
            othersToolStripButton.Visible = (_usedMemberTypes & OthersMemberTypes) != 0;
         }
      }

      private void UpdateMemberTypeFilterButtonsChecked()
      {
         // The guard stops MemberTypeFilterButtonChanged from taking these Checked updates as user
         // input.
         _memberTypeFilterButtonsInitializing = true;
         propertiesToolStripButton.Checked = (_memberTypeFilter & MemberTypes.Property) == MemberTypes.Property;
         eventsToolStripButton.Checked = (_memberTypeFilter & MemberTypes.Event) == MemberTypes.Event;
         methodsToolStripButton.Checked = (_memberTypeFilter & MemberTypes.Method) == MemberTypes.Method;
         fieldsToolStripButton.Checked = (_memberTypeFilter & MemberTypes.Field) == MemberTypes.Field;
         othersToolStripButton.Checked = (_memberTypeFilter & OthersMemberTypes) != 0;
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
         // Disabled for both a null and an empty default name.
         selectDefaultMemberToolStripButton.Enabled = !string.IsNullOrEmpty(_defaultMemberName);
      }

      private void UpdateAcceptButton()
      {
         // Reads SelectedMemberName, so a forced default-member group enables the button even with
         // no item selected.
         acceptButton.Enabled = SelectedMemberName != null;
      }

      private void UpdateCommandsButtonVisibility()
      {
         buttonsPanel.Visible = _commandButtonsVisible;
      }

      private void InitializingChanged()
      {
         // Starting initialization drops pending selections, so only values set inside the
         // BeginInit/EndInit window are applied.
         if (_initializing)
         {
            _initializeSelectedMember = false;
            _initializeSelectedMemberName = false;
         }
         else
            Initialize(false);
      }

      /// <summary>
      /// With false, which BeginInit/EndInit and Members use, the remembered selection, escape
      /// flag, items and groups are cleared first and an empty-named group is added. With true the
      /// remembered selection survives. The first fill computes the used types with no filter so
      /// the buttons can be updated before the filtered fill.
      /// </summary>
      private void Initialize(bool onlyAllowedMemberTypes)
      {
         if (!onlyAllowedMemberTypes)
         {
            _originalSelectedMember = null;
            EscapePressed = false;
            memberListView.Items.Clear();
            memberListView.Groups.Clear();
            memberListView.Groups.Add("", "");
         }

         // Held for the whole method, so the several fills and selections below end in one
         // selection-changed check at the end.
         ListViewInitializing = true;
         FillMemberListView(true, false, false);
         UpdateMemberTypeFilterButtonVisibility();
         memberListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
         int width;
         using (var font = new Font(memberListView.Font, memberListView.Font.Style | FontStyle.Italic))
         {
            // The column must be wide enough for the italic filter-applied placeholder, plus a
            // fixed 34 pixels. Width is measured with a temporary italic font that is disposed
            // right away.
            width = TextRenderer.MeasureText(Resource1.MemberInput_NoItemsFilterAppliedText, font).Width + 34;
         }

         var nameColumnHeader = memberListView.Columns[0];
         if (nameColumnHeader?.Width < width) nameColumnHeader.Width = width;
         UpdateMemberTypeFilterButtonsChecked();
         // Second fill: this time the filter is applied and the previous selection is restored.
         MemberTypeFilterChanged();
         UpdateCategorizeButtonsChecked();
         CategorizedChanged();
         // Pending selections are applied only after the final fill, so the items they search for
         // exist.
         if (_initializeSelectedMember) SelectedMember = _newSelectedMember;
         if (_initializeSelectedMemberName) SelectedMemberName = _newSelectedMemberName;
         UpdateSetDefaultMemberButton();
         UpdateAcceptButton();
         ListViewInitializing = false;
      }

      private void SelectItem([CanBeNull] ListViewItem? item)
      {
         // Clearing first keeps a single selection. A null item leaves the list with nothing
         // selected, which the handler reports as a change if something was selected before.
         memberListView.SelectedItems.Clear();
         if (item == null) return;
         item.Selected = true;
         item.Focused = true;
         memberListView.EnsureVisible(item.Index);
      }

      private void OnSelectedMemberChanged()
      {
         // Buttons are updated before the event is raised, so handlers see the enabled state that
         // matches the new selection.
         UpdateSetDefaultMemberButton();
         UpdateAcceptButton();
         SelectedMemberChanged?.Invoke(this, EventArgs.Empty);
      }

      private void OnCommandInvoked()
      {
         CommandInvoked?.Invoke(this, EventArgs.Empty);
      }
      #endregion

      #region Event-Related Handlers

      /// <summary>
      /// Raised for accept, cancel, double-click and a found default member. Handlers read
      /// EscapePressed and SelectedMember to tell them apart.
      /// </summary>
      [field: NonSerialized]
      [Category("Action")]
      [Description("Occurs whenever the accept or cancel commands are invoked.")]
      [DisplayName("Command Invoked")]
      public event EventHandler? CommandInvoked;

      [field: NonSerialized]
      [Category("Action")]
      [Description("Occurs whenever the SelectedMember property for this MemberInput changes.")]
      [DisplayName("Selected Member Changed")]
      public event EventHandler? SelectedMemberChanged;

      private void memberListView_SelectedIndexChanged([CanBeNull] object sender, [CanBeNull] EventArgs e)
      {
         // Changes made while initializing or refilling are skipped. The refill reports them
         // later, through the ListViewInitializing setter.
         if (_initializing) return;
         if (_listViewInitializing) return;

         // Any real selection change drops the forced default-member group, so a list selection
         // takes over again.
         _forcedMemberInfoOverloads = null;
         if (_lastSelectedMember == SelectedMember) return;

         _lastSelectedMember = SelectedMember;
         OnSelectedMemberChanged();
      }

      private void MemberTypeFilterButtonChanged([NotNull] object? sender, MemberTypes mask)
      {
         if (_initializing) return;
         if (_memberTypeFilterButtonsInitializing) return;

         // The buttons use CheckOnClick, so Checked already shows the new state when Click fires.
         // Example: filter All with methods unchecked gives All & ~Method.
         if (!(sender is ToolStripButton button))
            return;

         if (button.Checked)
            MemberTypeFilter = _memberTypeFilter | mask;
         else
            MemberTypeFilter = _memberTypeFilter & ~mask;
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
         MemberTypeFilterButtonChanged(sender, OthersMemberTypes);
      }

      /// <summary>
      /// First tries to select the default member in the visible list. If it is filtered out, its
      /// group from the full collection is forced so SelectedMember still returns it, and only when
      /// some group was found is CommandInvoked raised.
      /// </summary>
      private void selectDefaultMemberToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
      {
         if (_defaultMemberName != null)
          SelectedMemberName = _defaultMemberName;

          if (SelectedMemberOverloads == null)
          {
              // This comes after the SelectedMemberName assignment, because clearing the selection
              // there runs the handler, which would drop a forced group set earlier.
              _forcedMemberInfoOverloads = MemberInfoOverloadsCollection.FindByName(_defaultMemberName);
          }

         if (SelectedMemberOverloads == null) return;
         OnCommandInvoked();
      }

      private void acceptButton_Click([NotNull] object sender, [NotNull] EventArgs e)
      {
         // Accept and double-click both clear the flag, so a previous Escape does not turn them
         // into a cancel.
         EscapePressed = false;
         OnCommandInvoked();
      }

      private void cancelButton_Click([NotNull] object sender, [NotNull] EventArgs e)
      {
         EscapePressed = true;
         OnCommandInvoked();
      }

      private void memberListView_MouseDoubleClick([NotNull] object sender, [NotNull] MouseEventArgs e)
      {
         EscapePressed = false;
         OnCommandInvoked();
      }

      private void memberListView_ItemSelectionChanged([NotNull] object sender,
         [NotNull] ListViewItemSelectionChangedEventArgs e)
      {
         var item = e.Item;
         // Items without an overload group, namely the empty-list placeholder, are deselected at
         // once, so they never count as a selection.
         if (item == null || item.Tag is MemberInfoOverloads) return;

         e.Item.Selected = false;
      }

      private void CategoryButtonsChanged(bool categorized)
      {
         if (_initializing) return;
         if (_categoryButtonsInitializing) return;
         // Goes through the property, which updates both view buttons and toggles grouping.
         Categorized = categorized;
      }

      private void categorizedStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
      {
         // This button does not check itself on click, so Checked still holds the state before the
         // click, and clicking the view already active does nothing.
         if (!categorizedStripButton.Checked) CategoryButtonsChanged(true);
      }

      private void alphabeticalToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
      {
         if (!alphabeticalToolStripButton.Checked) CategoryButtonsChanged(false);
      }
      #endregion
   }
   }
