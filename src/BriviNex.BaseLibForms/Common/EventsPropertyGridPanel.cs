/*
 * A Windows Forms panel that reflects the public events of a chosen type or object, subscribes to
 * them through EventWithInstance wrappers, and logs each raised event as a numbered entry in a
 * PropertyGrid, keeping at most MaximumEvents entries. Setting ThisType or ThisInstance runs
 * FillEvents, which unhooks earlier wrappers, hooks new ones and rebuilds a popup checklist
 * through which the user turns single subscriptions on or off. Events raised before Load are
 * buffered under a lock in _temporaryEvents. On Load they move into the grid, and later events are
 * marshalled to the UI thread with Invoke. Handle destruction or disposal deactivates the panel,
 * after which raised events are dropped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Event property grid panel.
/// </summary>
/// <remarks>
/// <para>
/// For <b>User.config</b> persistence, it is recommended to call the
/// <b>Clear</b> method in the <b>FormClosing</b> event.
/// </para>
/// </remarks>
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Generated code.")]
[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", Justification = "Not needed, as this is a design-time Windows Forms component only.")]
[ComVisible(false)]
[Designable(true)]
[DisplayName("Events Property Grid Panel")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class EventsPropertyGridPanel : UserControl
{
    /// <summary>
    /// The order matters. The format defaults are set before InitializeComponent, and the popup
    /// list is built only after InitializeComponent has created smallImageList and toolTip1, which
    /// it uses. The closing FillEvents call runs with no selection, so it unhooks nothing of note
    /// and leaves the list holding only the "no events" placeholder item.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
    [SuppressMessage("ReSharper", "AccessToModifiedClosure")]
    public EventsPropertyGridPanel()
    {
        // Create type name format info
        _typeNameFormatInfo = new TypeNameFormatInfo();

        // Adjust members
        ResetDisplayNameFormat();
        ResetEventInformationFormat();

        // NOTE: The following line is required for the Windows Forms Designer support.
        InitializeComponent();

        // Additional initialization
        _initialSize = Size;

        _typeNameFormatInfo.PropertyChanged += _typeNameFormatInfo_PropertyChanged;
        // The panel deactivates on Disposed and on HandleDestroyed, whichever comes first.
        // Deactivate acts only once.
        Disposed += EventsPropertyGridPanel_Disposed;
        HandleDestroyed += EventsPropertyGridPanel_HandleDestroyed;
        // The images are filled in by key, and FillEvents later looks those keys up with
        // MemberTypeImages.GetImageKey for each event item.
        MemberTypeImages.InitializeImageList(smallImageList);

        eventsPropertyGrid.EnablePropertyGridExtensions(true /* allowCopyToClipboard */, true /* allowJumpToInstanceEvent */,
            true /* allowGrayDisabledItems */, true /* allowViewInWindow */);
        eventsPropertyGrid.AddPropertyCustomOrderTab(true /* allowInvokeMethod */, true /* allowCreateNew */, true /* allowNull */);

        // The grid shows one DynamicProperties object, and each logged event is one property on
        // it. Clearing or trimming the log means removing properties from this object.
        eventsPropertyGrid.SelectedObject = _events;
        UpdateEventButtons();
        InitializeEventListView();
        FillEvents(false, false, true);

    }


    /// <summary>
    /// Gets or sets the maximum count of displayed events.
    /// </summary>
    [Description("Gets or sets the maximum count of displayed events.")]
    [DefaultValue(1000)]
    [DisplayName("Maximum Events")]
    public int MaximumEvents
    {
        // The setter hands an int to NumericUpDown.Value, whose range InitializeComponent sets to
        // 1 through 1,000,000. A value outside that range throws ArgumentOutOfRangeException,
        // including a value restored from user settings.
        get { return Decimal.ToInt32(numericUpDownMaximumEvents.Value); }
        set { numericUpDownMaximumEvents.Value = value; }
    }


    /// <summary>
    /// Deactivate clears this flag and no shown code sets it again. Once it is false,
    /// eventInstance_EventInvoked returns at once, both before and after marshalling.
    /// </summary>
    private bool _isActive = true;


    /// <summary>
    /// This stays true until ActivateUIThreadMode runs on Load. While it is true, raised events are
    /// only buffered in _temporaryEvents, because the grid is not yet ready. It is read and written
    /// only under _eventsToTemporaryListLock.
    /// </summary>
    private bool _eventsToTemporaryList = true;

    [NotNull]
    private readonly object _eventsToTemporaryListLock = new object();

    [NotNull]
    [ItemNotNull]
    private readonly List<PropertyDescriptor> _temporaryEvents = new List<PropertyDescriptor>();


    /// <summary>
    /// This is the running number shown in each entry's display name. ClearEvents resets it to 0,
    /// so the next event is number 1.
    /// </summary>
    private int _eventNumber;

    /// <summary>
    /// AfterAddEventsToPropertyGrid sets this during RefreshPropertyGrid, so that selection changes
    /// raised by the refresh do not each recompute the buttons. It then calls UpdateEventButtons
    /// once.
    /// </summary>
    private bool _freezeUpdateEventButtons;

    [NotNull]
    private PopupListView _eventListView;

    [CanBeNull]
    private TypeInstance _selectedTypeInstance;


    /// <summary>
    /// Gets or sets this object type.
    /// </summary>
    [CanBeNull]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Type ThisType
    {
        get
        {
            return _selectedTypeInstance?.BaseInstanceType;
        }
        // A null value drops the whole selection. A type different from the current one starts a
        // new TypeInstance with no instance, and the refill then hooks only static events.
        // Assigning the same type again does nothing, so the hooked events and the instance stay
        // as they are.
        set
        {
            if (value == null)
            {
                if (_selectedTypeInstance != null)
                {
                    _selectedTypeInstance = null;
                    SelectedTypeInstanceChanged(true);
                }
                return;
            }

            if (_selectedTypeInstance == null || _selectedTypeInstance.BaseInstanceType != value)
            {
                _selectedTypeInstance = new TypeInstance(value, null);

                SelectedTypeInstanceChanged(true);
            }
        }
    }


    /// <summary>
    /// Gets or sets the this object instance.
    /// </summary>
    [CanBeNull]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Object ThisInstance
    {
        get
        {
            return _selectedTypeInstance?.Instance;
        }
        // A null value keeps the type and drops only the instance. The instance-only refill then
        // unhooks instance events and leaves static ones hooked. For example, a type with 2 static
        // and 3 instance events goes from 5 listed events to 2.
        set
        {
            if (value == null)
            {
                if (_selectedTypeInstance?.Instance != null)
                {
                    _selectedTypeInstance.Instance = null;
                    SelectedTypeInstanceChanged(false);
                }

                return;
            }

            Type instanceType =  value.GetType();

            // Automatically adjust this type
            if (_selectedTypeInstance == null || _selectedTypeInstance.BaseInstanceType != instanceType)
            {
                ThisType = instanceType;
            }

            // When the type is unchanged, the first block is skipped and only the instance is
            // replaced. The instance-only refill unhooks the previous object's events before it
            // hooks the new object's events.
            if (_selectedTypeInstance != null && _selectedTypeInstance.BaseInstanceType == instanceType)
            {
                _selectedTypeInstance.Instance = value;
                SelectedTypeInstanceChanged(false);
            }
        }
    }


    // NOTE: The TypeNameFormatInfo is marked as DesignerSerializationVisibility.Content
    // because we need to be able to serialize its subproperties but do not want to serialize the instance itself.


    /// <summary>
    /// Gets the type name formatting information.
    /// </summary>
    [NotNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Type name format to display.")]
    [DisplayName("Type Name Format Info")]
    public TypeNameFormatInfo TypeNameFormatInfo
    {
        get
        {
            return _typeNameFormatInfo;
        }
    }


    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly TypeNameFormatInfo _typeNameFormatInfo;


    /// <summary>
    /// Clears the displayed events.
    /// </summary>
    public void Clear()
    {
        // This goes through the same path as the clear button. Before Load it empties only the
        // buffer.
        ClearEvents(true);
    }


    private bool ShouldSerializeTypeNameFormatInfo()
    {
        // The format info is serialized only when it differs from the defaults, that is, when a
        // namespace is imported or the format is not QualifiedAsNeeded.
        return _typeNameFormatInfo.ImportedNamespaces.Any() ||
            (_typeNameFormatInfo.TypeNameFormat != TypeNameFormat.QualifiedAsNeeded);
    }


    /// <summary>
    /// The Windows Forms designer finds the ShouldSerialize and Reset methods by name for the
    /// matching property. This pair keeps DisplayNameFormat out of generated code while it equals
    /// the default.
    /// </summary>
    private bool ShouldSerializeDisplayNameFormat()
    {
        return !String.Equals(DisplayNameFormat, DefaultDisplayNameFormat);
    }


    /// <summary>
    /// Resets the display name format to the default value.
    /// </summary>
    private void ResetDisplayNameFormat()
    {
        DisplayNameFormat = DefaultDisplayNameFormat;
    }


    /// <summary>
    /// Gets or sets the display name format.
    /// </summary>
    [NotNull]
    [LocalizationRequired(true)]
    [Description("Display name format ({0} event number, {1} event modifiers, {2} event name, {3} type name). Default format is \"#{0} {1}{2}:{3}\".")]
    [DisplayName("Display Name Format")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string DisplayNameFormat
    {
        get
        {
            return _displayNameFormat;
        }
        set
        {
            // A null format is rejected here, so BuildProperty's fallback to the default format is
            // reached only through its own parameter.
            Always.RequiresNotNull(value, nameof(value));

            lock (_displayNameFormatLock)
            {
                _displayNameFormat = value;
            }
        }
    }


    /// <summary>
    /// Default display name format.
    /// </summary>
    public const string DefaultDisplayNameFormat = "#{0} {1}{2}:{3}";


    [NotNull]
    private readonly object _displayNameFormatLock = new object();

    [NotNull]
    private string _displayNameFormat;


    private bool ShouldSerializeEventInformationFormat()
    {
        return !String.Equals(EventInformationFormat, DefaultEventInformationFormat);
    }


    /// <summary>
    /// Resets the event information format to the default value.
    /// </summary>
    private void ResetEventInformationFormat()
    {
        EventInformationFormat = DefaultEventInformationFormat;
    }


    /// <summary>
    /// Gets or sets the event information format.
    /// </summary>
    [NotNull]
    [LocalizationRequired(true)]
    [Description("Event information format in event management ({0} event name, {1} type name). Default format is \"#{0}:{1}\".")]
    [DisplayName("Event Information Format")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public string EventInformationFormat
    {
        get
        {
            return _eventInformationFormat;
        }
        set
        {
            // The value is stored without a lock. It is read when FillEvents builds the list item
            // texts, so a change shows only after the next refill.
            _eventInformationFormat = Always.PassThroughNonNull(value, nameof(value));
        }
    }


    /// <summary>
    /// Default event information format.
    /// </summary>
    public const string DefaultEventInformationFormat = "{0}:{1}";


    [NotNull]
    private string _eventInformationFormat = DefaultEventInformationFormat;


    // NOTE: We're not serializing this, but it tends to change rather frequently and should be serialized in the user config.
    [Description("Label column width.")]
    [DisplayName("Label Column Width")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int LabelColumnWidth
    {
        // This is hidden from the designer. It is saved and restored through
        // UserSettingsPersistence instead.
        get
        {
            return eventsPropertyGrid.GetLabelColumnWidth();
        }
        set
        {
            eventsPropertyGrid.SetLabelColumnWidth(value);
        }
    }


    [UsedImplicitly]
    private bool ShouldSerializeSize()
    {
        // For reasons unclear, setting the form to design size causes the resulting InizalizeComponent to set the size anyway.
        // Therefore, we need to implement our own protection against serializing default value...
        return Size != _initialSize;
    }


    [UsedImplicitly]
    private void ResetSize()
    {
        // This restores the size captured right after InitializeComponent in the constructor.
        Size = _initialSize;
    }

    private readonly Size _initialSize;


    /// <summary>
    /// Converter that converts event arguments to string.
    /// </summary>
    [CanBeNull]
    [Description("Converter that converts event arguments to string.")]
    [DisplayName("Event Arguments To String Converter")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Func<EventWithArguments, string> EventArgumentsToStringConverter { get; set; }


    /// <summary>
    /// Event value image provider.
    /// </summary>
    [CanBeNull]
    [Description("Event value image provider.")]
    [DisplayName("Event Value Image Provider")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Func<EventWithArguments, Image> EventValueImageProvider { get; set; }


    /// <summary>
    /// Action that displays event viewer.
    /// </summary>
    [CanBeNull]
    [Description("Action that displays event viewer.")]
    [DisplayName("Show Event Viewer")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Func<EventWithArguments, bool> ShowEventViewer { get; set; }


    /// <summary>
    /// User settings persistence.
    /// </summary>
    [NotNull]
    [Description("User settings persistence.")]
    [DisplayName("User Settings Persistence")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string UserSettingsPersistence
    {
        // The getter writes a fixed version value and then the current UI state. The event names
        // are the texts of the checked and unchecked list items, so they depend on
        // EventInformationFormat and TypeNameFormatInfo.
        get
        {
            EnumeratedPersistence<EventsPropertyGridPanelPersistenceProperty> enumeratedPersistence = new EnumeratedPersistence<EventsPropertyGridPanelPersistenceProperty>();
            enumeratedPersistence.SetValue(EventsPropertyGridPanelPersistenceProperty.Version, 20180201);
            enumeratedPersistence.SetValue(EventsPropertyGridPanelPersistenceProperty.LabelColumnWidth, LabelColumnWidth);
            enumeratedPersistence.SetValue(EventsPropertyGridPanelPersistenceProperty.MaximumEvents, MaximumEvents);
            enumeratedPersistence.SetValue(EventsPropertyGridPanelPersistenceProperty.FollowLastEvent, followLastEventCheckBox.Checked);
            enumeratedPersistence.SetValue(EventsPropertyGridPanelPersistenceProperty.SubscribedEvents, GetEventNames(true));
            enumeratedPersistence.SetValue(EventsPropertyGridPanelPersistenceProperty.UnSubscribedEvents, GetEventNames(false));

            return enumeratedPersistence.ToXml();
        }
        set
        {
            // Each stored key is applied only when it is present, so a partial string leaves the
            // other settings unchanged. The subscription lists can match only events that are
            // already listed, so this must be set after ThisType or ThisInstance. A name that is
            // in both lists ends up unsubscribed, because the unsubscribed list is applied second.
            Always.RequiresNotNull(value, nameof(value));

            EnumeratedPersistence<EventsPropertyGridPanelPersistenceProperty> enumeratedPersistence = new EnumeratedPersistence<EventsPropertyGridPanelPersistenceProperty>(value);
            {
                Int32 labelColumnWidth;
                if (enumeratedPersistence.GetValue(EventsPropertyGridPanelPersistenceProperty.LabelColumnWidth, out labelColumnWidth))
                {
                    LabelColumnWidth = labelColumnWidth;
                }
            }
            {
                Int32 maximumEvents;
                if (enumeratedPersistence.GetValue(EventsPropertyGridPanelPersistenceProperty.MaximumEvents, out maximumEvents))
                {
                    MaximumEvents = maximumEvents;
                }
            }
            {
                Boolean followLastEventChecked;
                if (enumeratedPersistence.GetValue(EventsPropertyGridPanelPersistenceProperty.FollowLastEvent, out followLastEventChecked))
                {
                    followLastEventCheckBox.Checked = followLastEventChecked;
                }
            }
            {
                Collection<string> subscribedEvents;
                if (enumeratedPersistence.GetValue(EventsPropertyGridPanelPersistenceProperty.SubscribedEvents, out subscribedEvents))
                {
                    SetEvents(subscribedEvents, true);
                }
            }
            {
                Collection<string> unsubscribedEvents;
                if (enumeratedPersistence.GetValue(EventsPropertyGridPanelPersistenceProperty.UnSubscribedEvents, out unsubscribedEvents))
                {
                    SetEvents(unsubscribedEvents, false);
                }
            }
        }
    }


    /// <summary>
    /// These are the keys under which each value is stored in the persistence XML.
    /// </summary>
    private enum EventsPropertyGridPanelPersistenceProperty
    {
        FollowLastEvent,
        LabelColumnWidth,
        MaximumEvents,
        SubscribedEvents,
        UnSubscribedEvents,
        Version
    }


    /// <summary>
    /// Gets or sets a value indicating whether disabled items are gray.
    /// </summary>
    [DefaultValue(false)]
    [DisplayName("Gray Disabled Items")]
    [Description("A value indicating whether disabled items are gray.")]
    public bool GrayDisabledItems
    {
        get
        {
            return eventsPropertyGrid.GetDisabledItemForeColor() == eventsPropertyGrid.ViewForeColor;
        }
        set
        {
            eventsPropertyGrid.SetDisabledItemForeColor(value ? SystemColors.GrayText : eventsPropertyGrid.ViewForeColor);
        }
    }



    private void _typeNameFormatInfo_PropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
    {
        // Imported namespaces only affect names in the QualifiedAsNeeded format. Under any
        // other format, a change to them skips the refresh.
        if ((String.Equals(e.PropertyName, nameof(TypeNameFormatInfo.ImportedNamespaces))) &&
            (_typeNameFormatInfo.TypeNameFormat != TypeNameFormat.QualifiedAsNeeded))
        {
            return;
        }
        TypeNameFormatInfoChanged();
    }


    private void TypeNameFormatInfoChanged()
    {
        // Only the grid is redrawn, so the display names of logged entries pick up the new format.
        // The popup list item texts keep the old format until the next FillEvents.
        eventsPropertyGrid.Refresh();
    }


    #region Event UI handling

    private void EventsPropertyGridPanel_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
    {
        Deactivate();
    }


    private void EventsPropertyGridPanel_Disposed([NotNull] object sender, [NotNull] EventArgs e)
    {
        Deactivate();
    }


    /// <summary>
    /// A type change fully rebuilds the hooks, with static events only because a new selection has
    /// no instance. An instance change unhooks and re-adds only instance events, and keeps static
    /// hooks alive.
    /// </summary>
    private void SelectedTypeInstanceChanged(bool typeChanged)
    {
        if (typeChanged)
        {
            FillEvents(false, false, true);
        }
        else
        {
            FillEvents(true, true, true);
        }
    }


    private void eventsPropertyGrid_SelectedGridItemChanged([NotNull] object sender, [NotNull] SelectedGridItemChangedEventArgs e)
    {
        UpdateEventButtons();
    }


    /// <summary>
    /// The view button needs a selected grid entry that can be shown and that is a property or a
    /// global object. The clear button needs at least one logged entry.
    /// </summary>
    private void UpdateEventButtons()
    {
        if (_freezeUpdateEventButtons)
        {
            return;
        }

        GridItemKind gridItemKind;
        bool canBeExpanded;
        TypeInstance selectedObject = PropertyGridItemKindUtilities.GetSelectedPropertyGridEntryValue(eventsPropertyGrid, out gridItemKind, out canBeExpanded);

        bool canBeViewedInPropertyGrid = PropertyGridItemKindUtilities.CanBeViewedInPropertyGrid(selectedObject) &&
            (PropertyGridItemKindUtilities.IsAnyProperty(selectedObject, gridItemKind) ||
            PropertyGridItemKindUtilities.IsAnyGlobalObject(selectedObject, gridItemKind));

        viewEventButton.Enabled = canBeViewedInPropertyGrid;
        clearEventsButton.Enabled = _events.Count > 0;
    }


    private void manageEventsCheckBox_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ShowManageEvents(sender);
    }

    private bool _manageEventsCanShowAfterClick = true;


    /// <summary>
    /// manageEventsCheckBox has AutoCheck off and ThreeState on, so only this code changes its
    /// state. A click while the popup is open unchecks the box. A click that has just closed the
    /// popup is swallowed through _manageEventsCanShowAfterClick, so the popup does not reopen at
    /// once.
    /// </summary>
    private void ShowManageEvents([CanBeNull] object sender)
    {
        CheckBox checkBox = sender as CheckBox;
        if (checkBox != null)
        {
            if (!_manageEventsCanShowAfterClick)
            {
                _manageEventsCanShowAfterClick = true;
                checkBox.CheckState = CheckState.Unchecked;
                return;
            }

            if (checkBox.CheckState != CheckState.Unchecked)
            {
                checkBox.CheckState = CheckState.Unchecked;
                return;
            }

            checkBox.CheckState = CheckState.Checked;
            // The popup is first sized to the grid width and then narrowed to the first column
            // plus padding when that is smaller. For example, with a grid width of 300 and a
            // column width of 180, the width is 184.
            Size adjustedSize = _eventListView.SetSize(eventsPropertyGrid.Width, 20);
            const int eventColumnPadding = 4;
            int eventColumnWidth = _eventListView.Columns[0].Width + eventColumnPadding;
            if (eventColumnWidth < adjustedSize.Width)
            {
                adjustedSize = _eventListView.SetSize(eventColumnWidth, 20);
            }
            // The popup is right-aligned with the grid and placed above it, higher by its own
            // height plus the label height, which gives a negative y offset.
            _eventListView.Popup.Show(eventsPropertyGrid,
                eventsPropertyGrid.Width - adjustedSize.Width,
                0 - adjustedSize.Height - eventsLabel.Height);
            _eventListView.Focus();
        }
    }


    private void viewEventButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        GridItemKind gridItemKind;
        bool canBeExpanded;
        // This repeats the test from UpdateEventButtons, because the selection may have changed
        // since the button was last enabled.
        TypeInstance selectedObject = PropertyGridItemKindUtilities.GetSelectedPropertyGridEntryValue(eventsPropertyGrid, out gridItemKind, out canBeExpanded);

        bool canBeViewedInPropertyGrid = PropertyGridItemKindUtilities.CanBeViewedInPropertyGrid(selectedObject) &&
            (PropertyGridItemKindUtilities.IsAnyProperty(selectedObject, gridItemKind) ||
            PropertyGridItemKindUtilities.IsAnyGlobalObject(selectedObject, gridItemKind));

        if (!canBeViewedInPropertyGrid)
        {
            return;
        }

        if (selectedObject == null || selectedObject.Instance == null)
        {
            return;
        }

        // For a logged event entry, a configured viewer gets the first try. If it declines, or if
        // the value is not DynamicProperties, the generic object window below is shown instead.
        if (gridItemKind == GridItemKind.Event && ShowEventViewer != null)
        {
            DynamicProperties instance = selectedObject.Instance as DynamicProperties;
            if (instance != null && instance.ShowViewer())
            {
                return;
            }
        }
        PropertyGridItemKindUtilities.ShowObject(selectedObject.Instance, Resource1.EventsPropertyGridPanel_ViewEvent_Caption, true, true,
            gridItemKind == GridItemKind.Event, true);
    }


    private void clearEventsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        ClearEvents(true);
    }


    [SuppressMessage("ReSharper", "ForCanBeConvertedToForeach")]
    [SuppressMessage("Microsoft.Maintainability", "CA1508:AvoidDeadConditionalCode")]
    private void ClearEvents(bool refreshPropertyGrid)
    {
        // While events are buffered, only the buffer and the counter are reset and the grid is not
        // touched. The lock is re-entrant, so the call from eventInstance_EventInvoked, which
        // already holds it, does not deadlock.
        lock (_eventsToTemporaryListLock)
        {
            if (_eventsToTemporaryList)
            {
                _eventNumber = 0;
                _temporaryEvents.Clear();
                return;
            }
        }

        _eventNumber = 0;
        _events.RemoveAllProperties();
        // Callers pass false when a refresh follows anyway or when the panel is being disposed.
        if (refreshPropertyGrid)
        {
            eventsPropertyGrid.Refresh();
            UpdateEventButtons();
        }
    }


    private void followLastEventLabel_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Clicking the label toggles the check box, as if the label were part of it.
        followLastEventCheckBox.Checked = !followLastEventCheckBox.Checked;
    }

    private void InitializeEventListView()
    {
        PopupListView.CreatePopupListView(out _eventListView);
        _eventListView.FullRowSelect = true;
        _eventListView.View = View.Details;
        // With check boxes on, each item's check state is the subscription switch, handled in
        // _eventListView_ItemChecked.
        _eventListView.CheckBoxes = true;
        _eventListView.SmallImageList = smallImageList;
        _eventListView.Columns.Add(Resource1.EventsPropertyGridPanel_FillEvents_EventsColumnName);
        _eventListView.HeaderStyle = ColumnHeaderStyle.None;
        _eventListView.ItemChecked += _eventListView_ItemChecked;
        _eventListView.MultiSelect = false;
        _eventListView.AutoSelectItemBelowMouse = true;
        _eventListView.Sorting = SortOrder.Ascending;
        _eventListView.SetToolTip(toolTip1);
        _eventListView.Popup.VisibleChanged += Popup_VisibleChanged;
        _eventListView.FontChanged += _eventListView_FontChanged;
    }

    /// <summary>
    /// Set between EventListViewBeginInit and EventListViewEndInit. While it is set, setting
    /// Checked on newly added items does not write back to the wrappers.
    /// </summary>
    private bool _eventListViewInitializing;


    private void _eventListView_FontChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        _eventListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
    }

    private void Popup_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        Control control = sender as Control;
        if (control != null && !control.Visible)
        {
            // When the popup hides, the box is unchecked. If the mouse is over the box, the click
            // that closed the popup will also reach manageEventsCheckBox_Click, and the flag makes
            // that handler skip reopening.
            manageEventsCheckBox.CheckState = CheckState.Unchecked;
            Rectangle rectangle = manageEventsCheckBox.RectangleToScreen(manageEventsCheckBox.DisplayRectangle);
            _manageEventsCanShowAfterClick = !rectangle.Contains(Cursor.Position);
        }
    }


    private void _eventListView_ItemChecked([NotNull] object sender, [NotNull] ItemCheckedEventArgs e)
    {
        if (_eventListViewInitializing) return;

        var item = e.Item;
        if (item == null) return;

        // Only the placeholder item has no wrapper in Tag, and it is kept unchecked.
        EventWithInstance eventWithInstance = item.Tag as EventWithInstance;
        if (eventWithInstance == null)
        {
            item.Checked = false;
            return;
        }

        if (eventWithInstance.CanBeSubscribed)
        {
            eventWithInstance.IsSubscribed = item.Checked;
        }

        // The check mark is synced to the actual subscription, so an event that cannot be
        // subscribed, or whose subscription did not take, returns to its previous state.
        item.Checked = eventWithInstance.IsSubscribed;
    }


    [NotNull]
    [ItemNotNull]
    private Collection<string> GetEventNames(bool subscribed)
    {
        // The texts are taken by check state. When nothing is listed, the placeholder item's text
        // is part of the unsubscribed list.
        Collection<string> result = new Collection<string>();
        foreach (ListViewItem item in _eventListView.Items)
        {
            if (item != null)
            {
                if (item.Checked)
                {
                    if (subscribed)
                    {
                        result.Add(item.Text);
                    }
                }
                else
                {
                    if (!subscribed)
                    {
                        result.Add(item.Text);
                    }
                }
            }
        }
        return result;
    }
        

    private void SetEvents([NotNull, ItemNotNull] Collection<string> names, bool subscribed)
    {
        // Every name is compared with every item, so the cost is names times items. An item is
        // matched by its display text, so a name saved under a different format or type name
        // matches nothing and is ignored.
        foreach (string eventName in names)
        {
            foreach (ListViewItem item in _eventListView.Items)
            {
                if (item != null)
                {
                    if (String.Equals(item.Text, eventName))
                    {
                        // Together these two tests act only when the current check differs from
                        // the requested state. For example, a checked item with subscribed false
                        // is unsubscribed, and a checked item with subscribed true is skipped.
                        if (item.Checked || subscribed)
                        {
                            if (!(item.Checked && subscribed))
                            {
                                EventWithInstance eventWithInstance = item.Tag as EventWithInstance;
                                if (eventWithInstance == null)
                                {
                                    item.Checked = false;
                                    // This continue moves on to the next item in the inner loop,
                                    // not to the next name.
                                    continue;
                                }

                                if (eventWithInstance.CanBeSubscribed)
                                {
                                    eventWithInstance.IsSubscribed = subscribed;
                                }

                                item.Checked = eventWithInstance.IsSubscribed;
                            }
                        }
                    }
                }
            }
        }
    }


    private void EventListViewBeginInit(bool clear)
    {
        _eventListViewInitializing = true;
        if (clear)
        {
            // When clear is true, the list is emptied before FillEvents re-adds one item per
            // wrapper.
            _eventListView.Items.Clear();
        }
    }


    private void EventListViewEndInit()
    {
        _eventListViewInitializing = false;
        // The column is resized to its content after filling, and ShowManageEvents uses that width
        // to narrow the popup.
        _eventListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
    }
    #endregion

    #region Unhooking
    private void ClearHookedEvents(bool clearOnlyInstance)
    {
        List<EventWithInstance> itemsToRemove = new List<EventWithInstance>();
        foreach (EventWithInstance eventWithInstance in _eventsWithInstance)
        {
            // With clearOnlyInstance, static event wrappers are skipped, so they stay subscribed
            // and stay in the list. Every other wrapper is unsubscribed before it is removed.
            if (!clearOnlyInstance || !eventWithInstance.EventInfo.GetIsStaticMember())
            {
                eventWithInstance.IsSubscribed = false;
                itemsToRemove.Add(eventWithInstance);
            }
        }

        if (clearOnlyInstance)
        {
            // NOTE: We must not call Clear() because the static events might still be hooked.
            // (We used to get an exception deep inside .NET Framework: "Object not connected to transport.".)
            foreach (EventWithInstance itemToRemove in itemsToRemove)
            {
                _eventsWithInstance.Remove(itemToRemove);
            }
        }
        else
        {
            _eventsWithInstance.Clear();
        }
    }
    #endregion

    #region FillEvents & co.

    /// <summary>
    /// This holds every wrapper that is currently hooked, static and instance alike. FillEvents
    /// builds the popup list from it.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    private readonly List<EventWithInstance> _eventsWithInstance = new List<EventWithInstance>();


    /// <summary>
    /// The empty DisplayValue is what the grid shows for the root object that holds the logged
    /// entries.
    /// </summary>
    [NotNull]
    private readonly DynamicProperties _events = new DynamicProperties() { DisplayValue = "" };

    /// <summary>
    /// clearOnlyInstance and addOnlyInstance together refresh only the instance events. Inherit
    /// adds FlattenHierarchy, which brings in public static events declared on base types, while
    /// inherited instance events are returned either way. With no selection, every hook is removed
    /// regardless of clearOnlyInstance.
    /// </summary>
    private void FillEvents(bool clearOnlyInstance, bool addOnlyInstance, bool inherit)
    {
        EventListViewBeginInit(true);

        ClearHookedEvents(clearOnlyInstance && _selectedTypeInstance != null);

        if (_selectedTypeInstance != null)
        {
            Type type = _selectedTypeInstance.BaseInstanceType;
            List<BindingFlags> bindingFlagsList = new List<BindingFlags>();
            BindingFlags extraBindingFlags = inherit ? BindingFlags.FlattenHierarchy : 0;

            if (_selectedTypeInstance.Instance != null)
            {
                // Subscribing to the panel itself, or to a control on the same form, is refused
                // with a warning. The unhooking above has already happened, and the list stays
                // cleared.
                if (IsInstanceThisForm(_selectedTypeInstance.Instance))
                {
                    StringInputBox.Show(this,
                        Resource1.EventsPropertyGridPanel_FillEvents_Cannot_subscribe_events_from_this_instance_Text,
                        Resource1.EventsPropertyGridPanel_FillEvents_Warning_Caption);
                    return;
                }

                // Instance events are looked up only when there is an instance. A type-only
                // selection lists static events alone.
                bindingFlagsList.Add(BindingFlags.Public | BindingFlags.Instance | extraBindingFlags);
            }
            if (!addOnlyInstance)
            {
                bindingFlagsList.Add(BindingFlags.Public | BindingFlags.Static | extraBindingFlags);
            }

            foreach (BindingFlags bindingFlag in bindingFlagsList)
            {
                foreach (MemberInfo member in type.GetMembers(bindingFlag))
                {
                    EventInfo eventInfo = member as EventInfo;
                    if (eventInfo != null)
                    {
                        // Each wrapper gets the panel's private callback methods, which read the
                        // public delegate properties at call time. Each wrapper is subscribed at
                        // once, so every event starts checked.
                        EventWithInstance eventWithInstance = new EventWithInstance(eventInfo,
                            _selectedTypeInstance.Instance, _typeNameFormatInfo)
                        {
                            EventArgumentsToStringConverter = ConvertEventArgumentsToString,
                            EventValueImageProvider = GetValueImage,
                            ViewerProvider = ShowViewer,
                        };
                        _eventsWithInstance.Add(eventWithInstance);
                        eventWithInstance.IsSubscribed = true;
                        eventWithInstance.EventInvoked += eventInstance_EventInvoked;
                    }
                }
            }
        }

        try
        {
            _eventListView.BeginUpdate();
            foreach (EventWithInstance eventWithInstance in _eventsWithInstance)
            {
                string eventImageKey = MemberTypeImages.GetImageKey(eventWithInstance.EventInfo, false);

                ListViewItem listViewItem = new ListViewItem(eventWithInstance.EventInfo.GetMemberInfoString(
                    EventInformationFormat, "{0}", true, _typeNameFormatInfo, false))
                {
                    ImageKey = eventImageKey,
                    Tag = eventWithInstance,
                    Checked = eventWithInstance.IsSubscribed,
                    ToolTipText = eventWithInstance.EventInfo.GetDescriptions()
                };
                _eventListView.Items.Add(listViewItem);
                // An item whose subscription did not take is shown in italics as well as
                // unchecked.
                if (!eventWithInstance.IsSubscribed)
                {
                    Font font = listViewItem.Font ?? _eventListView.Font;
                    listViewItem.Font = new Font(font, font.Style | FontStyle.Italic);
                }
            }
            // When no events were found, an italic placeholder item with no Tag keeps the popup
            // from being empty.
            if (_eventListView.Items.Count == 0)
            {
                ListViewItem listViewItem = new ListViewItem(Resource1.EventsPropertyGridPanel_FillEvents_NoEvents);

                _eventListView.Items.Add(listViewItem);
                Font font = listViewItem.Font ?? _eventListView.Font;
                listViewItem.Font = new Font(font, font.Style | FontStyle.Italic);
            }
        }
        finally
        {
            _eventListView.EndUpdate();
        }

        EventListViewEndInit();
    }


    /// <summary>
    /// instance may be null, in which case the controlInstance test below cannot match.
    /// </summary>
    private bool IsInstanceThisForm([CanBeNull] object instance)
    {
        if (instance == this)
        {
            return true;
        }

        Control controlInstance = instance as Control;
        if (controlInstance != null && controlInstance.FindForm() == FindForm())
        {
            return true;
        }

        return false;
    }
    #endregion

    #region Add event to property grid

    /// <summary>
    /// Event invoked event handler.
    /// </summary>
    /// <remarks>
    /// This method is thread-safe. This is achieved through <b>InvokeRequired</b>. (Actually checking
    /// one derived class variables is partially thread-unsafe.)
    /// </remarks>
    /// <param name="eventWithInstance">The event with instance.</param>
    /// <param name="args">The event arguments.</param>
    private void eventInstance_EventInvoked([CanBeNull] EventWithInstance eventWithInstance, [CanBeNull, ItemCanBeNull] params object[] args)
    {
        // This can run on any thread raising the event. It is also re-entered on the UI thread
        // through Invoke below.
        if (!_isActive)
        {
            return;
        }

        lock (_eventsToTemporaryListLock)
        {
            if (_eventsToTemporaryList)
            {
                // At Int32.MaxValue the log is cleared and the counter reset, so numbering starts
                // again at 1 and no overflow occurs.
                if (_eventNumber == Int32.MaxValue)
                {
                    ClearEvents(false);
                }
                _eventNumber++;

                _temporaryEvents.Add(BuildProperty(_eventNumber, eventWithInstance, args,
                    DisplayNameFormat, _typeNameFormatInfo, _temporaryEvents.Count));
                return;
            }
        }

        // ReSharper disable once PossibleNullReferenceException
        if (eventsPropertyGrid.InvokeRequired)
        {
            if (_isActive)
            {
                Invoke(new MethodInvoker(() => eventInstance_EventInvoked(eventWithInstance, args)));
            }

            return;
        }

        if (_eventNumber == Int32.MaxValue)
        {
            ClearEvents(false);
        }
        _eventNumber++;

        // The new entry is numbered and appended on the UI thread, and then the log is trimmed to
        // MaximumEvents.
        PropertyDescriptor property = BuildProperty(_eventNumber, eventWithInstance, args,
            DisplayNameFormat, _typeNameFormatInfo, _events.Count);

        _events.AddProperty(property);

        AfterAddEventsToPropertyGrid();
    }


    [CanBeNull]
    private string ConvertEventArgumentsToString([NotNull] EventWithArguments eventWithArguments)
    {
        return EventArgumentsToStringConverter == null ? null : EventArgumentsToStringConverter(eventWithArguments);
    }


    [CanBeNull]
    private Image GetValueImage([NotNull] EventWithArguments eventWithArguments)
    {
        return EventValueImageProvider != null ? EventValueImageProvider(eventWithArguments) : null;
    }


    private bool ShowViewer([NotNull] EventWithArguments eventWithArguments)
    {
        return ShowEventViewer != null && ShowEventViewer(eventWithArguments);
    }


    [SuppressMessage("ReSharper", "ForCanBeConvertedToForeach")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Single responsibility is OK.")]
    private void AfterAddEventsToPropertyGrid()
    {
        // The oldest entries are removed first until the count fits. For example, with a maximum
        // of 1000 and 1003 entries after a buffer flush, 3 entries are dropped and removeCount is
        // 3.
        int removeCount = 0;
        while (_events.Count > MaximumEvents && _events.Count > 0)
        {
            removeCount++;
            _events.RemoveFirstProperty();
        }

        _freezeUpdateEventButtons = true;
        // The grid receives the follow-last-event state, its negation, and the number of entries
        // dropped from the front.
        eventsPropertyGrid.RefreshPropertyGrid(!followLastEventCheckBox.Checked, followLastEventCheckBox.Checked, false, removeCount);
        _freezeUpdateEventButtons = false;

        UpdateEventButtons();
    }


    [NotNull]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Constructor-like method, initializing properties.")]
    private static PropertyDescriptor BuildProperty(int eventNumber,
        [CanBeNull] EventWithInstance eventWithInstance,
        [CanBeNull, ItemCanBeNull] object[] args,
        [CanBeNull] string displayNameFormat,
        [NotNull] TypeNameFormatInfo typeNameFormatInfo,
        int eventCount)
    {
        // Only the event number is filled in, and the other placeholders are passed through as new
        // placeholders. For example, the default "#{0} {1}{2}:{3}" with number 7 becomes "#7
        // {0}{1}:{2}", ready for a second formatting pass.
        string formattedEventNumberOnly = String.Format(CultureInfo.CurrentCulture, displayNameFormat ?? DefaultDisplayNameFormat,
            eventNumber, "{0}", "{1}", "{2}");

        if (eventWithInstance != null)
        {
            // With a known event, the entry's value is the event's parameters as
            // DynamicProperties, and its order key is the event number.
            return new DynamicPropertyDescriptor(new EventWithInstancePropertyDisplayName(eventWithInstance, formattedEventNumberOnly, true),
                typeof(DynamicProperties), true, new Attribute[] { new PropertyKindAttribute(GridItemKind.Event), new PropertyGuidAttribute() },
                eventNumber)
            {
                Value = eventWithInstance.GetParametersAsDynamicProperties(args, typeNameFormatInfo)
            };
        }

        // If we couldn't find out the event for some reason, create a custom one.
        DynamicProperties value = new DynamicProperties() { DisplayValueAsPropertyList = true };
        // Without a wrapper, each argument becomes a parameter entry named after its runtime type,
        // with its position as the key. A null argument is listed under "Unknown type" with the
        // text "null".
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == null)
                {
                    value.AddProperty(new DynamicPropertyDescriptor(@"Unknown type",
                        typeof(object), true, new Attribute[] { new PropertyKindAttribute(GridItemKind.EventParameter),
                        new PropertyGuidAttribute() }, i)
                    {
                        Value = @"null"
                    });
                }
                else
                {
                    object arg = args[i];
                    value.AddProperty(new DynamicPropertyDescriptor(arg.GetType().Name, arg.GetType(), true,
                        new Attribute[] { new PropertyKindAttribute(GridItemKind.EventParameter), new PropertyGuidAttribute() }, i)
                    {
                        Value = arg
                    });
                }
            }
        }
        return new DynamicPropertyDescriptor(
            String.Format(CultureInfo.CurrentCulture, formattedEventNumberOnly, @"No sender"), typeof(DynamicProperties), true,
            new Attribute[] { new PropertyKindAttribute(GridItemKind.Event) }, eventCount + eventNumber)
        {
            Value = value,
        };
    }
    #endregion


    /// <summary>
    /// InitializeLabelColumnWidth runs first, and then events buffered before Load are flushed into
    /// the grid. From this point on, raised events go straight to the grid.
    /// </summary>
    private void EventsPropertyGridPanel_Load([NotNull] object sender, [NotNull] EventArgs e)
        // ReSharper restore InconsistentNaming
    {
        InitializeLabelColumnWidth();
        ActivateUIThreadMode();
    }

    private void EventsPropertyGridPanel_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
    // ReSharper restore InconsistentNaming
    {
        InitializeLabelColumnWidth();
    }


    /// <summary>
    /// The label column is set to the measured width of a sample string, but only when the grid
    /// view is more than twice as wide. For example, a measured 120 needs more than 240. Otherwise
    /// the next SizeChanged tries again until the flag is set.
    /// </summary>
    private void InitializeLabelColumnWidth()
    {
        if (_labelColumnWidthInitialized) return;
        int width = eventsPropertyGrid.CreateGraphics().MeasureString(Resource1.EventsPropertyGridPanel_EventsPropertyGridMeasureLabel, eventsPropertyGrid.Font).ToSize().Width;
        // ReSharper disable once InvertIf
        if (eventsPropertyGrid.GetGridViewWidth() > width + width)
        {
            _labelColumnWidthInitialized = true;
            eventsPropertyGrid.SetLabelColumnWidth(width);
        }
    }

    private bool _labelColumnWidthInitialized;


    /// <summary>
    /// The buffer is moved and the mode is switched inside one lock, so an event raised on another
    /// thread lands either in the buffer or in the grid, never in both. The trim and refresh then
    /// run outside the lock.
    /// </summary>
    private void ActivateUIThreadMode()
    {
        bool someAdded = false;
        lock (_eventsToTemporaryListLock)
        {
            // ReSharper disable once ForCanBeConvertedToForeach
            if (_eventsToTemporaryList)
            {
                foreach (PropertyDescriptor property in _temporaryEvents)
                {
                    _events.AddProperty(property);
                    someAdded = true;
                }
                _temporaryEvents.Clear();
                _eventsToTemporaryList = false;
            }
        }

        if (someAdded)
        {
            AfterAddEventsToPropertyGrid();
        }
    }


    /// <summary>
    /// The first call stops logging and clears the log. Later calls from the other teardown event
    /// do nothing.
    /// </summary>
    private void Deactivate()
    {
        if (_isActive)
        {
            _isActive = false;
            ClearEvents(true);
        }
    }


    #region Object Invariant
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
    #endregion

    #region Component Designer Support

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    protected override void Dispose(bool disposing)
    {
        // The popup list view is not part of the components container, so it is disposed here on
        // its own. Clearing the log skips the grid refresh during teardown.
        if (disposing && components != null)
        {
            ClearEvents(false);
            components.Dispose();
            _eventListView.Dispose();
        }
        base.Dispose(disposing);
    }


    /// <summary>
    /// Designer-generated layout. It sets the maximum-events range to 1 through 1,000,000 with 1000
    /// as the start value, matching MaximumEvents' DefaultValue. It also turns off
    /// manageEventsCheckBox's AutoCheck, so only ShowManageEvents and Popup_VisibleChanged change
    /// its state.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1804:RemoveUnusedLocals")]
    private void InitializeComponent()
    {
        // NOTE: The following procedure is required by the Windows Form Designer.
        components = new Container();
        var resources = new ComponentResourceManager(typeof(EventsPropertyGridPanel));
        eventButtonsPanel = new Panel();
        numericUpDownMaximumEvents = new NumericUpDown();
        labelMaximumEvents = new Label();
        clearEventsButton = new Button();
        viewEventButton = new Button();
        eventsPanel = new Panel();
        eventsPropertyGrid = new PropertyGrid();
        eventsTopPanel = new Panel();
        followLastEventCheckBox = new CheckBox();
        followLastEventLabel = new Label();
        eventsLabel = new Label();
        manageEventsCheckBox = new CheckBox();
        image18x10List = new ImageList(components);
        smallImageList = new ImageList(components);
        toolTip1 = new ToolTip(components);
        eventButtonsPanel.SuspendLayout();
        ((ISupportInitialize)(numericUpDownMaximumEvents)).BeginInit();
        eventsPanel.SuspendLayout();
        eventsTopPanel.SuspendLayout();
        SuspendLayout();
        // 
        // eventButtonsPanel
        // 
        eventButtonsPanel.Controls.Add(numericUpDownMaximumEvents);
        eventButtonsPanel.Controls.Add(labelMaximumEvents);
        eventButtonsPanel.Controls.Add(clearEventsButton);
        eventButtonsPanel.Controls.Add(viewEventButton);
        resources.ApplyResources(eventButtonsPanel, "eventButtonsPanel");
        eventButtonsPanel.Name = "eventButtonsPanel";
        // 
        // numericUpDownMaximumEvents
        // 
        resources.ApplyResources(numericUpDownMaximumEvents, "numericUpDownMaximumEvents");
        numericUpDownMaximumEvents.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
        numericUpDownMaximumEvents.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        numericUpDownMaximumEvents.Name = "numericUpDownMaximumEvents";
        numericUpDownMaximumEvents.Value = new decimal(new int[] { 1000, 0, 0, 0 });
        // 
        // labelMaximumEvents
        // 
        resources.ApplyResources(labelMaximumEvents, "labelMaximumEvents");
        labelMaximumEvents.Name = "labelMaximumEvents";
        // 
        // clearEventsButton
        // 
        clearEventsButton.Image = Resource1.Trash;
        resources.ApplyResources(clearEventsButton, "clearEventsButton");
        clearEventsButton.Name = "clearEventsButton";
        clearEventsButton.UseVisualStyleBackColor = true;
        clearEventsButton.Click += clearEventsButton_Click;
        // 
        // viewEventButton
        // 
        resources.ApplyResources(viewEventButton, "viewEventButton");
        viewEventButton.Name = "viewEventButton";
        viewEventButton.UseVisualStyleBackColor = true;
        viewEventButton.Click += viewEventButton_Click;
        // 
        // eventsPanel
        // 
        eventsPanel.Controls.Add(eventsPropertyGrid);
        eventsPanel.Controls.Add(eventsTopPanel);
        resources.ApplyResources(eventsPanel, "eventsPanel");
        eventsPanel.Name = "eventsPanel";
        // 
        // eventsPropertyGrid
        // 
        eventsPropertyGrid.CategoryForeColor = SystemColors.InactiveCaptionText;
        resources.ApplyResources(eventsPropertyGrid, "eventsPropertyGrid");
        eventsPropertyGrid.LineColor = SystemColors.ControlDark;
        eventsPropertyGrid.Name = "eventsPropertyGrid";
        eventsPropertyGrid.PropertySort = PropertySort.NoSort;
        eventsPropertyGrid.ToolbarVisible = false;
        eventsPropertyGrid.SelectedGridItemChanged += eventsPropertyGrid_SelectedGridItemChanged;
        // 
        // eventsTopPanel
        // 
        eventsTopPanel.Controls.Add(followLastEventCheckBox);
        eventsTopPanel.Controls.Add(followLastEventLabel);
        eventsTopPanel.Controls.Add(eventsLabel);
        eventsTopPanel.Controls.Add(manageEventsCheckBox);
        resources.ApplyResources(eventsTopPanel, "eventsTopPanel");
        eventsTopPanel.Name = "eventsTopPanel";
        // 
        // followLastEventCheckBox
        // 
        resources.ApplyResources(followLastEventCheckBox, "followLastEventCheckBox");
        followLastEventCheckBox.Checked = true;
        followLastEventCheckBox.CheckState = CheckState.Checked;
        followLastEventCheckBox.Name = "followLastEventCheckBox";
        followLastEventCheckBox.UseVisualStyleBackColor = true;
        // 
        // followLastEventLabel
        // 
        resources.ApplyResources(followLastEventLabel, "followLastEventLabel");
        followLastEventLabel.Name = "followLastEventLabel";
        followLastEventLabel.Click += followLastEventLabel_Click;
        // 
        // eventsLabel
        // 
        resources.ApplyResources(eventsLabel, "eventsLabel");
        eventsLabel.Name = "eventsLabel";
        // 
        // manageEventsCheckBox
        // 
        resources.ApplyResources(manageEventsCheckBox, "manageEventsCheckBox");
        manageEventsCheckBox.AutoCheck = false;
        manageEventsCheckBox.ImageList = image18x10List;
        manageEventsCheckBox.Name = "manageEventsCheckBox";
        manageEventsCheckBox.ThreeState = true;
        manageEventsCheckBox.UseVisualStyleBackColor = true;
        manageEventsCheckBox.Click += manageEventsCheckBox_Click;
        // 
        // image18x10List
        // 
        image18x10List.ImageStream = (ImageListStreamer)resources.GetObject("image18x10List.ImageStream");
        image18x10List.TransparentColor = Color.Magenta;
        image18x10List.Images.SetKeyName(0, "ManageEvents18x10");
        // 
        // smallImageList
        // 
        smallImageList.ColorDepth = ColorDepth.Depth32Bit;
        resources.ApplyResources(smallImageList, "smallImageList");
        smallImageList.TransparentColor = Color.Magenta;
        // 
        // EventsPropertyGridPanel
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(eventsPanel);
        Controls.Add(eventButtonsPanel);
        Name = "EventsPropertyGridPanel";
        Load += EventsPropertyGridPanel_Load;
        SizeChanged += EventsPropertyGridPanel_SizeChanged;
        eventButtonsPanel.ResumeLayout(false);
        eventButtonsPanel.PerformLayout();
        ((ISupportInitialize)(numericUpDownMaximumEvents)).EndInit();
        eventsPanel.ResumeLayout(false);
        eventsTopPanel.ResumeLayout(false);
        eventsTopPanel.PerformLayout();
        ResumeLayout(false);
    }

    /// <summary>
    ///   Required designer variable.
    /// </summary>
    [CanBeNull]
    private IContainer components;


    [NotNull]
    private Panel eventButtonsPanel;
    [NotNull]
    private NumericUpDown numericUpDownMaximumEvents;
    [NotNull]
    private Label labelMaximumEvents;
    [NotNull]
    private Button clearEventsButton;
    [NotNull]
    private Button viewEventButton;
    [NotNull]
    private Panel eventsPanel;
    /// <summary>
    /// The grid shows _events, the DynamicProperties holding the logged entries. Its selection
    /// changes drive UpdateEventButtons.
    /// </summary>
    [NotNull]
    private PropertyGrid eventsPropertyGrid;
    [NotNull]
    private Panel eventsTopPanel;
    [NotNull]
    private CheckBox followLastEventCheckBox;
    [NotNull]
    private Label followLastEventLabel;
    [NotNull]
    private Label eventsLabel;
    [NotNull]
    private CheckBox manageEventsCheckBox;
    [NotNull]
    private ImageList image18x10List;
    /// <summary>
    /// MemberTypeImages fills this list in the constructor, and the popup event list uses it for
    /// its item images.
    /// </summary>
    [NotNull]
    private ImageList smallImageList;
    [NotNull]
    private ToolTip toolTip1;
    #endregion
}

}
