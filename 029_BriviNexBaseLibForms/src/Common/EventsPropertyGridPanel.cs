/*
 * Provides a user control that lists events in a property grid, with buttons to view or clear
 * entries, a count limit and a popup checked list for managing events. A change of the selected
 * type or instance leads to FillEvents with flags that depend on which of the two changed.
 * ClearEvents resets numbering, removes every entry and optionally refreshes the grid and the
 * button states. Deactivate clears only once after Activate. ShowManageEvents toggles a
 * three-state check box and pops the list view up above the grid. The ShouldSerialize and Reset
 * methods keep designer output limited to values that differ from their defaults or the initial
 * size.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    [ComVisible(false), Designable(true)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ToolboxItem(false)]
    public partial class EventsPropertyGridPanel : UserControl
    {
        /// <summary>
        /// With event number 3, empty modifiers, event name Click and type name Button, this format
        /// yields "#3 Click:Button".
        /// </summary>
        public const string DefaultDisplayNameFormat = "#{0} {1}{2}:{3}";

        /// <summary>
        /// Set by Activate; Deactivate clears events only while this is true, so a second
        /// Deactivate does not clear again.
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// Reset to zero by ClearEvents, so numbering restarts after every clear.
        /// </summary>
        private int _eventNumber;

        /// <summary>
        /// True between EventListViewBeginInit and EventListViewEndInit.
        /// </summary>
        private bool _eventListViewInitializing;

        /// <summary>
        /// Assigned through the out parameter in InitializeEventListView and disposed together with
        /// components in Dispose.
        /// </summary>
        [NotNull]
        private PopupListView _eventListView;

        /// <summary>
        /// While true, UpdateEventButtons returns at once and the button states are left as they
        /// were.
        /// </summary>
        private bool _freezeUpdateEventButtons;

        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TypeNameFormatInfo _typeNameFormatInfo;

        /// <summary>
        /// Null means no type is selected; ThisType and ThisInstance read and replace it.
        /// </summary>
        [CanBeNull]
        private TypeInstance _selectedTypeInstance;

        /// <summary>
        /// Baseline that ShouldSerializeSize compares against and ResetSize restores.
        /// </summary>
        private readonly Size _initialSize;


        /// <summary>
        /// Gets or sets the maximum count of displayed events.
        /// </summary>
        [DefaultValue(1000), Description("Gets or sets the maximum count of displayed events.")]
        public int MaximumEvents
        {
            // The designer limits Value to 1 through 1000000, so the conversion to int cannot
            // overflow.
            get { return Decimal.ToInt32(numericUpDownMaximumEvents.Value); }
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its Minimum and
            // Maximum, for example 0 or 2000000.
            set { numericUpDownMaximumEvents.Value = value; }
        }


        /// <summary>
        /// Type name format to display.
        /// </summary>
        [NotNull, DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Type name format to display.")]
        public TypeNameFormatInfo TypeNameFormatInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<TypeNameFormatInfo>();
                return default(TypeNameFormatInfo);
            }
        }


        /// <summary>
        /// Display name format ({0} event number, {1} event modifiers, {2} event name, {3} type name). Default format is "#{0} {1}{2}:{3}".
        /// </summary>
        [NotNull, Description(@"Display name format ({0} event number, {1} event modifiers, {2} event name, {3} type name). Default format is ""#{0} {1}{2}:{3}"".")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [LocalizationRequired(true)]
        public string DisplayNameFormat
        {
            get;
            set;
        }


        /// <summary>
        /// Same as ClearEvents(true): numbering restarts, all entries go, and the grid and buttons
        /// are refreshed.
        /// </summary>
        public void Clear()
        {
            ClearEvents(true);
        }


        /// <summary>
        /// With no imported namespaces and FullName as the format this returns false, and nothing
        /// is written by the designer.
        /// </summary>
        private bool ShouldSerializeTypeNameFormatInfo()
        {
            return _typeNameFormatInfo.ImportedNamespaces.Any() ||
                _typeNameFormatInfo.TypeNameFormat != TypeNameFormat.FullName;
        }


        /// <summary>
        /// A null format also counts as different from the default and is serialized.
        /// </summary>
        private bool ShouldSerializeDisplayNameFormat()
        {
            return !String.Equals(DisplayNameFormat, DefaultDisplayNameFormat);
        }


        private void ResetDisplayNameFormat()
        {
            DisplayNameFormat = DefaultDisplayNameFormat;
        }


        /// <summary>
        /// The designer finds this method and ResetSize by the ShouldSerialize and Reset naming
        /// convention through reflection, so it has no direct callers.
        /// </summary>
        [UsedImplicitly]
        private bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }


        [UsedImplicitly]
        private void ResetSize()
        {
            Size = _initialSize;
        }


        private void _typeNameFormatInfo_PropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        /// <summary>
        /// Redraws the grid so that the displayed names pick up the new type name format.
        /// </summary>
        private void TypeNameFormatInfoChanged()
        {
            eventsPropertyGrid.Refresh();
        }


        private void EventsPropertyGridPanel_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        private void EventsPropertyGridPanel_Disposed([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        /// <summary>
        /// A type change calls FillEvents(false, false, true); an instance change calls
        /// FillEvents(true, true, true).
        /// </summary>
        private void SelectedTypeInstanceChanged(bool typeChanged)
        {
            if (typeChanged)
                FillEvents(false, false, true);
            else
                FillEvents(true, true, true);
        }


        private void eventsPropertyGrid_SelectedGridItemChanged([NotNull] object sender, [NotNull] SelectedGridItemChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        /// <summary>
        /// View is enabled only when the selected grid entry holds a TypeInstance that can be shown
        /// in a property grid and is a property or a global object; Clear is enabled when at least
        /// one event is stored.
        /// </summary>
        private void UpdateEventButtons()
        {
            if (_freezeUpdateEventButtons)
                return;

            GridItemKind gridItemKind;
            bool entryFound;
            TypeInstance typeInstance = PropertyGridItemKindUtilities.GetSelectedPropertyGridEntryValue(eventsPropertyGrid, out gridItemKind, out entryFound);
            bool canView = PropertyGridItemKindUtilities.CanBeViewedInPropertyGrid(typeInstance) &&
                (PropertyGridItemKindUtilities.IsAnyProperty(typeInstance, gridItemKind) || PropertyGridItemKindUtilities.IsAnyGlobalObject(typeInstance, gridItemKind));
            viewEventButton.Enabled = canView;
            clearEventsButton.Enabled = _events.Count > 0;
        }


        private void manageEventsCheckBox_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        /// <summary>
        /// Runs as a small state machine on the sender check box; senders that are not a CheckBox
        /// are ignored.
        /// </summary>
        private void ShowManageEvents([CanBeNull] object sender)
        {
            var checkBox = sender as CheckBox;
            if (checkBox == null)
                return;

            // When the flag is false, this click only sets the flag and unchecks the box, so no
            // popup appears.
            if (!_manageEventsCanShowAfterClick)
            {
                _manageEventsCanShowAfterClick = true;
                checkBox.CheckState = CheckState.Unchecked;
                return;
            }

            // A checked or indeterminate box is unchecked and nothing is shown, which lets a click
            // close the toggle.
            if (checkBox.CheckState != CheckState.Unchecked)
            {
                checkBox.CheckState = CheckState.Unchecked;
                return;
            }

            checkBox.CheckState = CheckState.Checked;
            // The popup takes the grid's width, and its returned height places it above the grid:
            // with a height of 200 and a label height of 13 it opens at y = -213 relative to the
            // grid.
            Size size = _eventListView.SetSize(eventsPropertyGrid.Width, 20);
            _eventListView.Popup.Show(eventsPropertyGrid, 0, -size.Height - eventsLabel.Height);
            _eventListView.Focus();
        }


        private void viewEventButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        private void clearEventsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        /// <summary>
        /// Passing false skips the grid refresh and button update for callers that refresh
        /// afterwards.
        /// </summary>
        private void ClearEvents(bool refreshPropertGrid)
        {
            _eventNumber = 0;
            _events.RemoveAllProperties();
            if (refreshPropertGrid)
            {
                eventsPropertyGrid.Refresh();
                UpdateEventButtons();
            }
        }


        private void followLastEventLabel_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        /// <summary>
        /// Sets up a details view with check boxes, single selection, ascending sort and no header,
        /// and hooks ItemChecked and the popup's VisibleChanged.
        /// </summary>
        private void InitializeEventListView()
        {
            PopupListView.CreatePopupListView(out _eventListView);
            _eventListView.FullRowSelect = true;
            _eventListView.View = View.Details;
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
        }


        private void Popup_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        private void _eventListView_ItemChecked([NotNull] object sender, [NotNull] ItemCheckedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        /// <summary>
        /// Pair with EventListViewEndInit, which clears the flag and sizes the column to its
        /// content.
        /// </summary>
        private void EventListViewBeginInit(bool clear)
        {
            _eventListViewInitializing = true;
            if (clear)
                _eventListView.Items.Clear();
        }


        private void EventListViewEndInit()
        {
            _eventListViewInitializing = false;
            _eventListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }


        /// <summary>
        /// True for this control itself or for any control on the same form.
        /// </summary>
        private bool IsInstanceThisForm([CanBeNull] object instance)
        {
            if (instance == this)
                return true;

            var control = instance as Control;
            // A control outside any form also matches while this panel has no form, because both
            // FindForm calls return null.
            if (control != null && control.FindForm() == FindForm())
                return true;

            return false;
        }


        private void EventsPropertyGridPanel_Load([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }


        private void Activate()
        {
            _isActive = true;
        }


        /// <summary>
        /// Clears events with a full refresh only on the transition from active to inactive.
        /// </summary>
        private void Deactivate()
        {
            if (_isActive)
            {
                _isActive = false;
                ClearEvents(true);
            }
        }


        /// <summary>
        /// Code Contracts invariant listing every designer field, the event collections, the list
        /// view and DisplayNameFormat as non-null; the [ContractInvariantMethod] attribute means it
        /// has no direct callers.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(_events != null);
            Contract.Invariant(_eventListView != null);
            Contract.Invariant(eventsPropertyGrid != null);
            Contract.Invariant(eventsPanel != null);
            Contract.Invariant(eventsLabel != null);
            Contract.Invariant(eventButtonsPanel != null);
            Contract.Invariant(viewEventButton != null);
            Contract.Invariant(manageEventsCheckBox != null);
            Contract.Invariant(eventsTopPanel != null);
            Contract.Invariant(clearEventsButton != null);
            Contract.Invariant(followLastEventCheckBox != null);
            Contract.Invariant(followLastEventLabel != null);
            Contract.Invariant(numericUpDownMaximumEvents != null);
            Contract.Invariant(labelMaximumEvents != null);
            Contract.Invariant(smallImageList != null);
            Contract.Invariant(image18x10List != null);
            Contract.Invariant(toolTip1 != null);
            Contract.Invariant(_eventsWithInstance != null);
            Contract.Invariant(_typeNameFormatInfo != null);
            Contract.Invariant(DisplayNameFormat != null);
        }
    }
}
