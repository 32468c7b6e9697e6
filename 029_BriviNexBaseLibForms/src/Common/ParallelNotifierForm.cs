using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <include file='ApiDoc.xml' path='doc/class[@name="ParallelNotifierForm"]/*'/>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    internal partial class ParallelNotifierForm : Form
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sortByRemainingTime;

        private bool _isActiveChanging;

        private bool _isUsed;

        private const int CP_NOCLOSE_BUTTON = 0x200;

        [CanBeNull]
        private ResultNotification _selectedNotification;

        private int _addNotificationsFromQueueConsumerCount;

        [NotNull]
        private readonly List<ResultNotification> _inputNotificationQueue = new List<ResultNotification>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isActive;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isActive2;

        [NotNull]
        private readonly System.Timers.Timer _timer;

        [NotNull]
        private readonly ResultNotificationState[] _visibleStates = {ResultNotificationState.Waiting};

        [CanBeNull]
        private readonly string _initialText;

        [CanBeNull]
        private IContainer components;

        [NotNull]
        private Panel customPanel;

        [NotNull]
        private ListViewNoFlicker notificationListView;

        [NotNull]
        private ColumnHeader descriptionColumnHeader;

        [NotNull]
        private ColumnHeader timeRemainingColumnHeader;

        private bool _updatingNotification;

        [NotNull]
        private ImageList largeImageList;

        [NotNull]
        private ImageList smallImageList;

        /// <include file='ApiDoc.xml' path='doc/member[@name="ParallelNotifierForm.ParallelNotifierForm"]/*'/>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope"),
         SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
        public ParallelNotifierForm()
        {
            System.Timers.Timer timer = null;
            try
            {
                timer = new System.Timers.Timer { Interval = 100, AutoReset = true, Enabled = false };
// ReSharper disable HeuristicUnreachableCode, ConditionIsAlwaysTrueOrFalse
                _timer = timer;
// ReSharper restore ConditionIsAlwaysTrueOrFalse, HeuristicUnreachableCode
                HandleCreated += ParallelNotifierForm_HandleCreated;
                HandleDestroyed += ParallelNotifierForm_HandleDestroyed;
                InitializeComponent();
                _initialText = Text;
                LoadIcons();
                notificationListView_SizeChanged(notificationListView, new EventArgs());
                _timer.Elapsed += Timer_Elapsed;
                timer = null; // So that the finally clause does not have an effect
            }
            finally
            {
                timer?.Dispose();
            }
        }

        private void ParallelNotifierForm_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ParallelNotifierForm_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void Timer_Elapsed([NotNull] object sender, [NotNull] System.Timers.ElapsedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        public Size PanelSize
        {
            get { return customPanel.Size; }
            set
            {
                Size delta = value - customPanel.Size;
                Size += delta;
            }
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ParallelNotifierForm.IsActive"]/*'/>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            private set
            {
                if (_isActive != value)
                {
                    if (value)
                    {
                        if ((!IsHandleCreated) || DesignMode)
                        {
                            return;
                        }
                    }
                    BeforeIsActiveChanged(value);
                    _isActive2 = value;
                    _isActive = value;
                    AfterIsActiveChanged();
                }
            }
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ParallelNotifierForm.SortByRemainingTime"]/*'/>
        public bool SortByRemainingTime
        {
            get
            {
                return _sortByRemainingTime;
            }
            set
            {
                if (_sortByRemainingTime != value)
                {
                    _sortByRemainingTime = value;
                    if (_sortByRemainingTime)
                    {
                        notificationListView.Sorting = SortOrder.Ascending;
                        notificationListView.ListViewItemSorter = new ParallelNotifierListViewItemComparer();
                    }
                    else
                    {
                        notificationListView.Sorting = SortOrder.None;
                        notificationListView.ListViewItemSorter = null; // Set to null to use default comparer
                    }
                }
            }
        }

        private void BeforeIsActiveChanged(bool newValue)
        {
            // ReSharper disable InvertIf
            if (!newValue)
            {
                _timer.Enabled = false;
            }
            // ReSharper restore InvertIf
        }

        private void AfterIsActiveChanged()
        {
            if (_isActive)
            {
                _isActiveChanging = true;
                UpdateNotifications(notificationListView.Items.ToArray());
                FlushNotificationQueue();
                _isActiveChanging = false;
            }
        }

        internal void AddResultNotificationToQueue([NotNull] ResultNotification notification)
        {
            ContractUtils.RequiresNotNull(notification, "notification");
        }

        internal void FlushNotificationQueue()
        {
            var thread = new System.Threading.Thread(AddNotificationsFromQueue)
            {
                IsBackground = true,
                Name = "ParallelNotifierForm.AddNotificationsFromQeue"
            };
            thread.Start();
        }

        protected override CreateParams CreateParams
        {
            [SecuritySafeCritical]
            [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
            get
            {
                ContractUtils.EnsuresNotNullResult<CreateParams>();
                return default(CreateParams);
            }
        }

        private void AddResultNotification([NotNull] ResultNotification notification)
        {
            ContractUtils.RequiresNotNull(notification, "notification");
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ParallelNotifierForm.ResetText"]/*'/>
        protected void ResetText()
        {
            Text = _initialText;
        }

        /// <include file='ApiDoc.xml' path='doc/member[@name="ParallelNotifierForm.ShouldSerializeText"]/*'/>
        protected bool ShouldSerializeText()
        {
            return Text != _initialText;
        }

        private void LoadIcons()
        {
            Icon icon = MessageBoxIcon.None.ToIcon();
            if (icon != null)
            {
                smallImageList.Images.Add(MessageBoxIcon.None.ToString(), icon.ToBitmap(smallImageList.ImageSize));
                largeImageList.Images.Add(MessageBoxIcon.None.ToString(), icon.ToBitmap(largeImageList.ImageSize));
            }
            foreach (MessageBoxIcon m in (MessageBoxIcon[])Enum.GetValues(typeof(MessageBoxIcon)))
            {
                icon = m.ToIcon();
                if (icon != null)
                {
                    smallImageList.Images.Add(m.ToString(), icon.ToBitmap(smallImageList.ImageSize));
                    largeImageList.Images.Add(m.ToString(), icon.ToBitmap(largeImageList.ImageSize));
                }
            }
        }

        private void SetCustomControl([CanBeNull] Control customControl)
        {
            customPanel.Controls.Clear();
            if (customControl != null)
            {
                customPanel.Controls.Add(customControl);
            }
        }

        [SuppressMessage("BriviNex.Contracts", "CX5114:AssertOrAssumeWithNonPureFunctions", MessageId = "System.Windows.Forms.ListViewItem+ListViewSubItemCollection.get_Item(System.Int32), System.Windows.Forms.ListViewItem.get_SubItems")]
        private void UpdateNotifications([NotNull] IEnumerable<ListViewItem> itemsToUpdate)
        {
            ContractUtils.RequiresNotNull(itemsToUpdate, "itemsToUpdate");
        }

        private void UpdateNotification([NotNull] ResultNotification notification)
        {
            ContractUtils.RequiresNotNull(notification, "notification");
        }

        [NotNull]
        private static string TimeRemainingToString(int timeRemainingMilliseconds)
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }

        private void StartTimer()
        {
            // If the timer is enabled (due to local polling from notification), then just leave it. Otherwise, enable it.
            if (!_timer.Enabled)
            {
                _timer.Enabled = true;
            }
        }

#if CONTRACTS_FULL // Contract class invariants

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
// ReSharper disable HeuristicUnreachableCode
// ReSharper disable ConditionIsAlwaysTrueOrFalse
            Contract.Invariant(customPanel != null);
            Contract.Invariant(notificationListView != null);
            Contract.Invariant(descriptionColumnHeader != null);
            Contract.Invariant(timeRemainingColumnHeader != null);
            Contract.Invariant(smallImageList != null);
            Contract.Invariant(largeImageList != null);
// ReSharper restore ConditionIsAlwaysTrueOrFalse
// ReSharper restore HeuristicUnreachableCode
            Contract.Invariant(_timer != null);
            Contract.Invariant(_inputNotificationQueue != null);
            Contract.Invariant(_visibleStates != null);
        }

#endif // Contract class invariants

        private void notificationListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        void SelectFocused()
        {
            if (notificationListView.SelectedItems.Count > 0)
            {
                return;
            }
            if (notificationListView.FocusedItem == null)
            {
                return;
            }
            notificationListView.FocusedItem.Selected = true;
        }

        private void SelectedNotificationChanged()
        {
            if (_updatingNotification)
            {
                return;
            }

            ResultNotification selectedNotification;
            // ReSharper disable ConditionIsAlwaysTrueOrFalse
            selectedNotification = notificationListView.SelectedItems.Count <= 0 || notificationListView.SelectedItems[0] == null
                                      ? null
                                      : notificationListView.SelectedItems[0].Tag as ResultNotification;
            // ReSharper restore ConditionIsAlwaysTrueOrFalse
            // if no item is selected, then select focused one
            if ((selectedNotification == null) && (notificationListView.FocusedItem != null))
            {
                // ReSharper disable RedundantDelegateCreation
                MethodInvoker invoker = new MethodInvoker(SelectFocused);
                // ReSharper restore RedundantDelegateCreation
                BeginInvoke(invoker);
                return;
            }

            if (!ReferenceEquals(selectedNotification, _selectedNotification))
            {
                _selectedNotification = selectedNotification;
                ShowSelectedNotification();
            }

            if (!_isActiveChanging)
            {
                if (notificationListView.Items.Count <= 0)
                {
                    bool shouldCloseNotification = false;
                    lock (_inputNotificationQueue)
                    {
                        if ((_addNotificationsFromQueueConsumerCount == 0) && (_inputNotificationQueue.Count <= 0))
                        {
                            shouldCloseNotification = _isUsed;
                        }
                        if (shouldCloseNotification)
                        {
                            _isUsed = false;
                        }
                    }
                    if (shouldCloseNotification)
                    {
                        IsActive = false;
                        _selectedNotification = null;
                        Close();
                    }
                }
            }
        }

        private void ShowSelectedNotification()
        {
            if (_selectedNotification == null)
            {
                AcceptButton = null;
                SetCustomControl(null);
                return;
            }
            // First clear accept button, otherwise new won't accept property change
            AcceptButton = null;
            SetCustomControl(_selectedNotification.GetControl());
            AcceptButton = _selectedNotification.AcceptButton;
        }

        private void ParallelNotifierForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void notificationListView_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ParallelNotifierForm_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            _timer.Dispose();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParallelNotifierForm));
            this.customPanel = new System.Windows.Forms.Panel();
            this.notificationListView = new BriviNex.BaseLib.Forms.Common.ListViewNoFlicker();
            this.descriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.timeRemainingColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.largeImageList = new System.Windows.Forms.ImageList(this.components);
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // customPanel
            // 
            resources.ApplyResources(this.customPanel, "customPanel");
            this.customPanel.Name = "customPanel";
            // 
            // notificationListView
            // 
            resources.ApplyResources(this.notificationListView, "notificationListView");
            this.notificationListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.descriptionColumnHeader,
            this.timeRemainingColumnHeader});
            this.notificationListView.FullRowSelect = true;
            this.notificationListView.GridLines = true;
            this.notificationListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.notificationListView.HideSelection = false;
            this.notificationListView.LargeImageList = this.largeImageList;
            this.notificationListView.MultiSelect = false;
            this.notificationListView.Name = "notificationListView";
            this.notificationListView.SmallImageList = this.smallImageList;
            this.notificationListView.UseCompatibleStateImageBehavior = false;
            this.notificationListView.View = System.Windows.Forms.View.Details;
            this.notificationListView.SelectedIndexChanged += new System.EventHandler(this.notificationListView_SelectedIndexChanged);
            this.notificationListView.SizeChanged += new System.EventHandler(this.notificationListView_SizeChanged);
            // 
            // descriptionColumnHeader
            // 
            resources.ApplyResources(this.descriptionColumnHeader, "descriptionColumnHeader");
            // 
            // timeRemainingColumnHeader
            // 
            resources.ApplyResources(this.timeRemainingColumnHeader, "timeRemainingColumnHeader");
            // 
            // largeImageList
            // 
            this.largeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.largeImageList, "largeImageList");
            this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // smallImageList
            // 
            this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.smallImageList, "smallImageList");
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.notificationListView);
            this.Controls.Add(this.customPanel);
            this.Name = "ParallelNotifierForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParallelNotifierForm_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.ParallelNotifierForm_VisibleChanged);
            this.ResumeLayout(false);

        }
    }
}
