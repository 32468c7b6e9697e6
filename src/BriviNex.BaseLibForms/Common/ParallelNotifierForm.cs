/*
 * Shows queued result notifications in a list and lets the user answer them one at a time;
 * notifications can be queued from any thread. Other threads call AddResultNotificationToQueue and
 * FlushNotificationQueue. A background thread then drains the queue and moves each notification
 * onto the UI thread, where it becomes a list item tagged with the notification. A 100 ms
 * System.Timers.Timer counts down remaining times, and UpdateNotifications refreshes the list and
 * drops every item whose state is no longer Waiting. The selection decides which notification's
 * control fills the custom panel. When the list has emptied and nothing is left queued or being
 * drained, the form deactivates and closes itself. IsActive follows handle creation, handle
 * destruction and visibility, and it gates most of this work.
 */
namespace BriviNex.BaseLib.Forms.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Security;
    using System.Security.Permissions;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Forms.Extensions;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Threading.Utilities;

    using Timer = System.Timers.Timer;

    /// <summary>
    /// Provides a form used for a parallel notification, i.e. one notification running in a different thread from the main thread.
    /// </summary>
    /// <remarks>
    /// This support, while presented as internal, is likely to change. You might consider
    /// using the class in your own project only with a risk.
    /// </remarks>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class ParallelNotifierForm : Form
    {
        // Windows API constants.
        private const int CP_NOCLOSE_BUTTON = 0x200;
        /// <summary>
        /// WndProc watches for SC_CLOSE in the wParam of a WM_SYSCOMMAND message, which is what the
        /// caption's close button and the system menu's Close send. CreateParams applies the 0x200
        /// class style, which disables that button, when closing is not allowed.
        /// </summary>
        private const int SC_CLOSE = 61536;
        private const int WM_SYSCOMMAND = 274;

        // States of notifications that should be visible in the list of notifications.
        [NotNull]
        private readonly ResultNotificationState[] _visibleStates = new [] { ResultNotificationState.Waiting };

        // Notifications entering the form using multithread-safe method.
        [NotNull]
        [ItemNotNull]
        private readonly List<ResultNotification> _inputNotificationQueue = new List<ResultNotification>();
        /// <summary>
        /// Set by WndProc when a close comes from the close button. FormClosing reads and clears
        /// it, so only the very next closing is treated as an X click.
        /// </summary>
        private bool _xButtonPressed;
        /// <summary>
        /// True only while DelayedClose calls Close, so FormClosing lets that close through instead
        /// of cancelling it.
        /// </summary>
        private bool _delayedClosing;
        /// <summary>
        /// Set whenever a notification is queued and cleared under the queue lock when the form
        /// decides to close itself, so an empty form closes only after it has received something.
        /// </summary>
        private bool _isUsed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _sortByRemainingTime;
        /// <summary>
        /// True while AfterIsActiveChanged refreshes items after activation. It stops an empty list
        /// from closing the form and stops AddNotificationsFromQueue from scheduling a selection
        /// check during that refresh.
        /// </summary>
        private bool _isActiveChanging;
        /// <summary>
        /// Raised while UpdateNotifications edits the list, so the selection events that item
        /// removal fires are ignored until the edit is finished.
        /// </summary>
        private bool _updatingNotification;
        [NotNull]
        private readonly System.Timers.Timer _timer;
        [CanBeNull]
        private ResultNotification _selectedNotification;
        /// <summary>
        /// Number of AddNotificationsFromQueue calls currently running, guarded by the queue lock.
        /// The form closes itself only when it is zero.
        /// </summary>
        private int _addNotificationsFromQueueConsumerCount;
        /// <summary>
        /// The main activity flag. The IsActive setter writes it last, and threads read it without
        /// a lock because it is volatile.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private volatile bool _isActive;
        /// <summary>
        /// Written just before _isActive with the same value. OnInterval and the button handler
        /// check it after their loop, so they skip the list refresh if the form was deactivated
        /// during that loop.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private volatile bool _isActive2;
        [CanBeNull]
        private readonly string _initialText;
        /// <summary>
        /// Set when the close button minimized the form instead of closing it. Restore then brings
        /// back _originalWindowState once a new notification arrives.
        /// </summary>
        private bool _hideAndWorking;
        private FormWindowState _originalWindowState;
        private bool _settingShowInTaskbar;
        /// <summary>
        /// Fixed at construction. When false, CreateParams disables the window's close button.
        /// </summary>
        private readonly bool _canClose;
        /// <summary>
        /// Horizontal space the form uses outside the custom panel, measured as the form width
        /// minus the spacer panel width. It keeps its default until that panel has a width.
        /// </summary>
        private int _neighborhoodWidth = 28;
        /// <summary>
        /// Largest width and height seen among custom controls. The panel is grown to it and never
        /// shrunk.
        /// </summary>
        private Size _maximumCustomControlSize = Size.Empty;

        [CanBeNull]
        private IContainer components;
        /// <summary>
        /// Hosts the control of the selected notification, docked at the top under the caption and
        /// spacer.
        /// </summary>
        [NotNull]
        private Panel customPanel;
        [NotNull]
        private ListView2 notificationListView;
        [NotNull]
        private ColumnHeader descriptionColumnHeader;
        [NotNull]
        private ColumnHeader timeRemainingColumnHeader;
        [NotNull]
        private ImageList largeImageList;
        [NotNull]
        private ImageList smallImageList;
        [NotNull]
        private Button okToAllButton;
        [NotNull]
        private ImageList imageList10;
        [NotNull]
        private Panel notificationsPanel;
        [NotNull]
        private Panel buttonsPanel;
        [NotNull]
        private Panel captionPanel;
        [NotNull]
        private Label iconLabel;
        [NotNull]
        private Label captionLabel;
        [NotNull]
        private ToolTip toolTip1;
        [NotNull]
        private Panel notificationListPanel;
        /// <summary>
        /// Docked-top spacer whose width equals the client width, so PanelSize uses it to measure
        /// the form's side borders.
        /// </summary>
        [NotNull]
        private Panel captionCustomDistancePanel;
        [NotNull]
        private Panel customNotificationsDistancePanel;

        /// <summary>
        /// Defaults to a form whose close button stays enabled.
        /// </summary>
        public ParallelNotifierForm()
            : this(true)
        {
        }

        /// <summary>
        /// To solve the problem with the X button.
        /// </summary>
        public ParallelNotifierForm(bool canClose)
        {
            _canClose = canClose;

            // The timer is held in a local until setup succeeds. If InitializeComponent or
            // LoadIcons throws, the finally block disposes it, and on success the local is nulled
            // so the disposal is skipped.
            Timer timer = null;
            try
            {
                timer = new Timer
                {
                    Interval = 100,
                    AutoReset = true,
                    Enabled = false
                };
                _timer = timer;
                // Handle creation and destruction switch IsActive. They are hooked before
                // InitializeComponent so no handle event is missed.
                HandleCreated += ParallelNotifierForm_HandleCreated;
                HandleDestroyed += ParallelNotifierForm_HandleDestroyed;

                InitializeComponent();

                // Captured after InitializeComponent sets the designer text, so ResetText and
                // ShouldSerializeText compare against it.
                _initialText = Text;

                LoadIcons();
                // Sizes the description column once, since the list may not raise SizeChanged
                // before it is first shown.
                notificationListView_SizeChanged(notificationListView, EventArgs.Empty);

                // Elapsed is hooked last, after every control it touches exists.
                _timer.Elapsed += Timer_Elapsed;
                timer = null;
            }
            finally
            {
                timer?.Dispose();
            }
        }

        /// <summary>
        /// Size available to a notification's custom control. The width is derived from the form,
        /// because a top-docked panel always spans the client area.
        /// </summary>
        public Size PanelSize
        {
            get {
                // A zero panel width, as happens while the form is minimized, falls back to
                // RestoreBounds. For example, a restore width of 300 with a neighborhood of 28
                // gives 272.
                if (customPanel.Width == 0)
                {
                    if (captionCustomDistancePanel.Width > 0)
                    {
                        _neighborhoodWidth = Width - captionCustomDistancePanel.Width;
                    }
                    return new Size(RestoreBounds.Width - _neighborhoodWidth, customPanel.Height);
                }
                return customPanel.Size;
            }
            set
            {
                if (captionCustomDistancePanel.Width > 0)
                {
                    _neighborhoodWidth = Width - captionCustomDistancePanel.Width;
                }
                // The form is resized by the difference between the requested and current panel
                // size. For example, a form width of 300 with a neighborhood of 28 and a requested
                // width of 400 adds 128 to give 428. A panel height of 238 with a requested height
                // of 300 adds 62.
                Size originalSize = WindowState == FormWindowState.Normal ? Size : RestoreBounds.Size;
                int newWidthAdjustment = value.Width - (originalSize.Width - _neighborhoodWidth);
                int newHeightAdjustment = value.Height - customPanel.Height;
                Size adjustmentSize = new Size(newWidthAdjustment, newHeightAdjustment);
                Size newSize = originalSize + adjustmentSize;
                Size = newSize;
                // A docked-top panel does not grow with the form, so its height is set explicitly
                // after the form resize.
                customPanel.Height = value.Height;
            }
        }

        /// <summary>
        /// Toggles the whole right-hand panel, not just the button, so the list widens to fill the
        /// space.
        /// </summary>
        public bool OkToAllButtonVisible
        {
            get => buttonsPanel.Visible;
            set => buttonsPanel.Visible = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsActive
        {
            get => _isActive;
            // Activation is refused while no handle exists or in design mode. Deactivation is
            // always accepted.
            private set
            {
                if (_isActive != value)
                {
                    if (value)
                    {
                        // Main thred creates handle after AppUtilities constructor is finished.
                        if (!IsHandleCreated || DesignMode)
                        {
                            return;
                        }
                    }

                    // The timer is stopped before the flags fall, and the refresh runs only after
                    // both flags are set, so it sees the form as active.
                    BeforeIsActiveChanged(value);
                    _isActive2 = value;
                    _isActive = value;
                    AfterIsActiveChanged();
                }
            }
        }

        /// <summary>
        /// When enabled, the list sorts ascending through ParallelNotifierListViewItemComparer.
        /// Disabling it removes the comparer and leaves the items in their current order.
        /// </summary>
        public bool SortByRemainingTime
        {
            get => _sortByRemainingTime;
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
                        notificationListView.ListViewItemSorter = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds a given Notification to the collection used to transfer Notifications to the form.
        /// </summary>
        internal void AddResultNotificationToQueue([NotNull] ResultNotification notification)
        {
            // The queue's lock also guards the consumer count and _isUsed, so adding and closing
            // decisions never interleave.
            lock (_inputNotificationQueue)
            {
                _inputNotificationQueue.Add(notification);
                _isUsed = true;
            }
        }

        /// <summary>
        /// Adds all Notifications in the queue used to transfer Notifications to the form to the durable colelction.
        /// </summary>
        internal void FlushNotificationQueue()
        {
            // See why new thread is better than thread pool thread:
            // http://msdn.microsoft.com/en-us/library/z89er8tz%28v=VS.80%29.aspx

            Thread thread = ThreadFactory.Instance.Create(AddNotificationsFromQueue);
            // A background thread does not keep the process alive if the form is abandoned
            // mid-drain.
            thread.IsBackground = true;
            thread.Name = ThreadUtilities.FormatSpawnedThreadName(Thread.CurrentThread,
                "BriviNex.ParallelNotifierForm.AddNotificationsFromQueue");
            thread.Start();
        }

        /// <summary>
        /// Cancels a given notification, unless the notification has already been cancelled.
        /// </summary>
        /// <remarks>
        /// This method is thread-safe.
        /// </remarks>
        internal void CancelNotification([NotNull] ResultNotification notification, DialogResult cancelResult,
            [CanBeNull] object requestHandle)
        {
            // Both early returns leave the notification untouched when the form cannot show it.
            // The marshalled call repeats these checks on the UI thread.
            if (!_isActive)
            {
                return;
            }
            if (IsDisposed)
            {
                return;
            }

            try
            {
                if (InvokeRequired)
                {
                    BeginInvoke((MethodInvoker) delegate
                    {
                        CancelNotification(notification, cancelResult, requestHandle);
                    });
                    return;
                }

                // Drains the queue first, so a notification cancelled right after being queued
                // already has a list item to find.
                AddNotificationsFromQueue();

                foreach (ListViewItem listViewItem in notificationListView.Items)
                {
                    // Items are matched by reference to their tag. A notification with no item is
                    // left without a result.
                    if (listViewItem?.Tag == notification)
                    {
                        notification.SetResult(new ResultWithState(cancelResult, ResultNotificationState.Cancelled,
                            requestHandle));
                        // The Cancelled state is not in _visibleStates, so this refresh removes
                        // the item and disposes its control.
                        UpdateNotifications(new[] { listViewItem });
                        return;
                    }
                }
            }
            catch
            {
                // Need to catch exceptions here - the main thread may be over everything - but the AppDomain still
                // waiting for the other thread.
            }
        }

        /// <summary>
        /// Closes the form, closing all notifications either normally, or cancelling them all.
        /// </summary>
        internal void Close(bool closeAllNotification)
        {
            if (InvokeRequired)
            {
                // Invoke waits, so callers on other threads return only after the form has closed.
                Invoke((MethodInvoker) delegate
                {
                    Close(closeAllNotification);
                });
                return;
            }

            // Every listed notification, including any drained from the queue, is accepted with
            // its own default result before the close.
            if (closeAllNotification)
            {
                AddNotificationsFromQueue();

                foreach (ListViewItem listViewItem in notificationListView.Items)
                {
                    if (listViewItem.Tag is ResultNotification notification)
                    {
                        notification.SetResult(new ResultWithState(notification.DefaultResult,
                            ResultNotificationState.Accepted));
                    }
                }
            }

            // Clearing the selection first keeps FormClosing from answering it with the form's
            // DialogResult and cancelling this close.
            _selectedNotification = null;
            Close();
        }

        protected override CreateParams CreateParams
        {
            [SecuritySafeCritical]
            get
            {
                // Reading the window creation parameters demands unmanaged-code permission before
                // returning them.
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Demand();
                CreateParams result = base.CreateParams;

                if (!_canClose)
                {
                    result.ClassStyle |= CP_NOCLOSE_BUTTON;
                }

                return result;
            }
        }

        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_SYSCOMMAND)
            {
                if (msg.WParam.ToInt32() == SC_CLOSE)
                {
                    _xButtonPressed = true;
                }
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// ResetText and ShouldSerializeText follow the designer pattern, so Text is serialized
        /// only when it differs from the text set at construction.
        /// </summary>
        protected void ResetText()
        {
            Text = _initialText;
        }

        protected bool ShouldSerializeText()
        {
            return Text != _initialText;
        }

        /// <summary>
        /// Moves the notifications from the queue, where they were transferred by a unsafe thread, to the collection used
        /// in the form.
        /// </summary>
        private void AddNotificationsFromQueue()
        {
            // The current queue already contains some items - move them to a durable location, where the items
            // are removed only when and after their enumeration is finished.
            List<ResultNotification> notifications;
            // Records whether this call was the last running consumer, so the selection check,
            // which may close an empty form, runs only once everything queued is listed.
            bool tryStartTimer = false;
            lock (_inputNotificationQueue)
            {
                // Snapshot and clear under the lock, so producers can keep queueing while the
                // items are added without the lock.
                notifications = new List<ResultNotification>(_inputNotificationQueue);
                _inputNotificationQueue.Clear();
                _addNotificationsFromQueueConsumerCount++;
            }

            // I am now the only consumer of the notificationsQueue.

            try
            {
                // Iterates a copy because successfully added items are removed from the list
                // inside the loop.
                foreach (ResultNotification notification in notifications.ToArray())
                {
                    ResultNotification localNotification = notification;

                    if (InvokeRequired)
                    {
                        if (!_isActive)
                        {
                            break;
                        }
                        // Invoke is synchronous, so each item is listed before the next is
                        // processed, and a deactivation between items is noticed.
                        Invoke((MethodInvoker) delegate
                        {
                            AddResultNotification(localNotification);
                        });
                    }
                    else
                    {
                        if (!_isActive)
                        {
                            break;
                        }
                        AddResultNotification(localNotification);
                    }

                    notifications.Remove(notification);
                }

                // Items skipped because the form went inactive are appended back to the queue,
                // after anything queued meanwhile. For example, with A and B drained and
                // deactivation after A, B returns to the queue.
                if (notifications.Count > 0)
                {
                    // Were there any items which failed to move from memory to Form?
                    lock (_inputNotificationQueue)
                    {
                        _inputNotificationQueue.AddRange(notifications);
                    }
                }
            }
            finally
            {
                // The count is decremented even if adding threw, and never goes below zero.
                lock (_inputNotificationQueue)
                {
                    if (_addNotificationsFromQueueConsumerCount > 0)
                    {
                        _addNotificationsFromQueueConsumerCount--;
                    }
                    if (!_isActiveChanging && _addNotificationsFromQueueConsumerCount <= 0)
                    {
                        tryStartTimer = true;
                    }
                }
            }

            // Hence timer is started from thread pool thread.
            if (tryStartTimer && _isActive)
            {
                // BeginInvoke posts the check to the UI thread from whichever thread runs the
                // drain.
                BeginInvoke((MethodInvoker) SelectedNotificationChanged);
            }
        }

        /// <summary>
        /// Adds a given Notification to the form, i.e. puts it to the GUI.
        /// </summary>
        /// <remarks>
        /// This method must be called only from the main thread.
        /// </remarks>
        private void AddResultNotification([NotNull] ResultNotification notification)
        {
            // Will cause the Notification to essentially create the control.
            notification.GetControl();

            // The image key is the icon's enum name, which matches the keys LoadIcons used.
            ListViewItem listViewItem = new ListViewItem(notification.Description,
                notification.MessageBoxIcon.ToString())
            {
                Tag = notification
            };

            notificationListView.Items.Add(listViewItem);

            // A notification that is no longer Waiting is removed again by this refresh, right
            // after it is added.
            UpdateNotifications(new[] { listViewItem });

            // Note that the time remaining may be not set yet.
            if (notification.TimeRemainingMilliseconds != -1)
            {
                // Notification takes care of the time-out flag and result.
                StartTimer();
            }

            // A form minimized by the close button reappears when new work arrives.
            Restore();
        }

        private void BeforeIsActiveChanged(bool newValue)
        {
            if (!newValue)
            {
                // Only deactivation touches the timer here. AddResultNotification restarts it as
                // notifications with a time limit arrive.
                _timer.Enabled = false;
            }
        }

        private void AfterIsActiveChanged()
        {
            if (_isActive)
            {
                // Re-renders every item, then starts a background drain for anything queued while
                // the form was inactive.
                _isActiveChanging = true;
                UpdateNotifications(notificationListView.Items.ToArray());
                FlushNotificationQueue();
                _isActiveChanging = false;
            }
        }

        /// <summary>
        /// Fills both image lists under the enum names. Icons for which ToIcon returns null get no
        /// image, so items using that key show none.
        /// </summary>
        private void LoadIcons()
        {
            Icon icon = MessageBoxIcon.None.ToIcon();
            if (icon != null)
            {
                smallImageList.Images.Add("None", icon.ToBitmap(smallImageList.ImageSize));
                largeImageList.Images.Add("None", icon.ToBitmap(largeImageList.ImageSize));
            }

            // Load MessageBoxIcon icons
            foreach (MessageBoxIcon messageBoxIcon in (MessageBoxIcon[]) Enum.GetValues(typeof (MessageBoxIcon)))
            {
                icon = messageBoxIcon.ToIcon();
                if (icon != null)
                {
                    smallImageList.Images.Add(messageBoxIcon.ToString(), icon.ToBitmap(smallImageList.ImageSize));
                    largeImageList.Images.Add(messageBoxIcon.ToString(), icon.ToBitmap(largeImageList.ImageSize));
                }
            }
        }

        /// <summary>
        /// The old control is removed before the new one is added. The panel grows only when the
        /// new control exceeds the stored maximum in either dimension.
        /// </summary>
        private void SetCustomControl([CanBeNull] Control customControl)
        {
            customPanel.Controls.Clear();
            if (customControl != null)
            {
                customPanel.Controls.Add(customControl);

                // Enlarges if neccessary.
                Size maximumCustomControlSize = _maximumCustomControlSize;
                bool isBigger = false;
                // Each dimension is compared separately. For example, a maximum of 300×200 and a
                // control of 250×260 give 300×260, and PanelSize is set to that.
                if (maximumCustomControlSize.Height < customControl.Height)
                {
                    maximumCustomControlSize.Height = customControl.Height;
                    isBigger = true;
                }
                if (maximumCustomControlSize.Width < customControl.Width)
                {
                    maximumCustomControlSize.Width = customControl.Width;
                    isBigger = true;
                }
                if (isBigger)
                {
                    _maximumCustomControlSize = maximumCustomControlSize;
                    PanelSize = maximumCustomControlSize;
                }
            }
        }

        private void UpdateNotifications([NotNull, ItemNotNull] IEnumerable<ListViewItem> itemsToUpdate)
        {
            // Set before the edits and cleared in finally, so a failed update never leaves
            // selection handling disabled.
            _updatingNotification = true;

            try
            {
                notificationListView.BeginUpdate();
                // Items are created with only their description, so the first refresh appends the
                // remaining-time sub-item and later refreshes overwrite it.
                int index = timeRemainingColumnHeader.Index;

                List<ListViewItem> itemsToRemove = new List<ListViewItem>();

                // Enlarge the time out column.
                foreach (ListViewItem listViewItem in itemsToUpdate)
                {
                    ResultNotification notification = listViewItem.Tag as ResultNotification;
                    string remainingTimeString = notification == null
                        ? null
                        : TimeRemainingToString(notification.TimeRemainingMilliseconds);
                    if (index < listViewItem.SubItems.Count)
                    {
                        listViewItem.SubItems[index].Text = remainingTimeString;
                    }
                    else
                    {
                        listViewItem.SubItems.Add(remainingTimeString);
                    }

                    // Items without a notification tag, or whose state is not in _visibleStates,
                    // are collected first and removed after the loop, which may be enumerating the
                    // list itself.
                    if (notification == null || Array.IndexOf(_visibleStates, notification.ResultWithState.State) < 0)
                    {
                        itemsToRemove.Add(listViewItem);
                    }
                }
                foreach (ListViewItem listViewItem in itemsToRemove)
                {
                    // A removed item's notification also loses its custom control.
                    notificationListView.Items.Remove(listViewItem);
                    ResultNotification notification = listViewItem.Tag as ResultNotification;
                    if (notification != null)
                    {
                        notification.DisposeControl();
                    }
                }
            }
            finally
            {
                notificationListView.EndUpdate();
                _updatingNotification = false;
            }

            // Select first item if no item is selected & focused.
            if (notificationListView.SelectedItems.Count <= 0 && notificationListView.Items.Count > 0 &&
                notificationListView.FocusedItem == null)
            {
                // Runs after EndUpdate and the flag reset, so this selection change is handled
                // normally.
                notificationListView.Items[0].Selected = true;
            }

            SelectedNotificationChanged();

            UpdateOkButton();
        }

        /// <summary>
        /// Sets the button text to one symbol for each kind of default result present. Results of
        /// None add nothing, and the scan stops once all four kinds are found.
        /// </summary>
        private void UpdateOkButton()
        {
            bool foundForAll = false;
            bool foundCancel = false;
            bool foundRetry = false;
            bool foundIgnore = false;

            foreach (ListViewItem listViewItem in notificationListView.Items)
            {
                ResultNotification notification = listViewItem.Tag as ResultNotification;
                if (notification != null)
                {
                    switch (notification.DefaultResult)
                    {
                        case DialogResult.None:
                            break;
                        case DialogResult.OK:
                        case DialogResult.Yes:
                            foundForAll = true;
                            break;
                        case DialogResult.Cancel:
                        case DialogResult.No:
                        case DialogResult.Abort:
                            foundCancel = true;
                            break;
                        case DialogResult.Retry:
                            foundRetry = true;
                            break;
                        case DialogResult.Ignore:
                            foundIgnore = true;
                            break;
                    }
                }

                if (foundForAll && foundCancel && foundRetry && foundIgnore)
                    break;
            }

            okToAllButton.Text = (foundForAll ? "✓" : "") + (foundCancel ? "✗" : "") + (foundRetry ? "↺" : "") +
                                 (foundIgnore ? "–" : "");
        }

        /// <summary>
        /// Refreshes every item tagged with this notification. If there is none, it still refreshes
        /// selection and the button.
        /// </summary>
        private void UpdateNotification([NotNull] ResultNotification notification)
        {
            List<ListViewItem> listViewItems = new List<ListViewItem>();
            foreach (ListViewItem listViewItem in notificationListView.Items)
            {
                if (notification == listViewItem.Tag as ResultNotification)
                {
                    listViewItems.Add(listViewItem);
                }
            }
            UpdateNotifications(listViewItems);
        }

        private void ParallelNotifierForm_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Losing the handle deactivates the form and stops the timer.
            IsActive = false;
        }

        private void ParallelNotifierForm_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
        {
            IsActive = true;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so OnInterval marshals
        /// itself to the UI thread.
        /// </summary>
        private void Timer_Elapsed([NotNull] object sender, [NotNull] ElapsedEventArgs e)
        {
            OnInterval();
        }

        [NotNull]
        private static string TimeRemainingToString(int timeRemainingMilliseconds)
        {
            // -1 marks an unset time and shows an empty cell.
            if (timeRemainingMilliseconds == -1)
            {
                return "";
            }

            // Round up.
            return String.Format(CultureInfo.CurrentCulture, "{0} seconds", (timeRemainingMilliseconds + 500) / 1000);
        }

        private void StartTimer()
        {
            if (!_timer.Enabled)
            {
                _timer.Enabled = true;
            }
        }

        /// <summary>
        /// Each tick subtracts the timer interval from every listed notification. Only the items
        /// whose UpdateTimeRemaining returns true are refreshed.
        /// </summary>
        private void OnInterval()
        {
            if (!_isActive)
            {
                return;
            }
            if (IsDisposed)
            {
                return;
            }

            try
            {
                if (notificationListView.InvokeRequired)
                {
                    BeginInvoke((MethodInvoker) OnInterval);
                    return;
                }

                List<ListViewItem> updatedListViewItems = new List<ListViewItem>();

                foreach (ListViewItem listViewItem in notificationListView.Items)
                {
                    ResultNotification notification = listViewItem.Tag as ResultNotification;
                    if ((notification != null) &&
                        notification.UpdateTimeRemaining(Convert.ToInt32(_timer.Interval)))
                    {
                        updatedListViewItems.Add(listViewItem);
                    }
                }

                // Deactivation can occur while the loop runs, so the refresh is skipped if it did.
                if (!_isActive2)
                {
                    return;
                }
                UpdateNotifications(updatedListViewItems);
            }
            catch
            {
                // Need to catch exceptions here - the main thread may be over everything - but the AppDomain still
                // waiting for the other thread.
            }
        }

        private void notificationListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            SelectedNotificationChanged();
        }

        /// <summary>
        /// Posted from SelectedNotificationChanged. It selects the focused item only if nothing
        /// else got selected in the meantime.
        /// </summary>
        private void SelectFocused()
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

            ResultNotification newSelectedNotification =
                notificationListView.SelectedItems.Count <= 0 || notificationListView.SelectedItems[0] == null
                    ? null
                    : notificationListView.SelectedItems[0].Tag as ResultNotification;

            // With no selection but a focused item, the choice is deferred to SelectFocused. This
            // avoids showing an empty panel when one item is deselected before another is
            // selected.
            if (newSelectedNotification == null && notificationListView.FocusedItem != null)
            {
                // Delay the select.
                BeginInvoke((MethodInvoker) SelectFocused);
                return;
            }

            if (newSelectedNotification != _selectedNotification)
            {
                _selectedNotification = newSelectedNotification;
                ShowSelectedNotification();
            }

            // Closes the form only when the list is empty, no drain is running, nothing is queued
            // and something was queued since the last close. IsActive is dropped first, so timer
            // ticks and drains stop.
            if (!_isActiveChanging && notificationListView.Items.Count <= 0)
            {
                bool dontCloseYet;

                lock (_inputNotificationQueue)
                {
                    if (_addNotificationsFromQueueConsumerCount == 0 && _inputNotificationQueue.Count <= 0)
                    {
                        dontCloseYet = _isUsed;
                    }
                    else
                    {
                        dontCloseYet = false;
                    }

                    if (dontCloseYet)
                    {
                        _isUsed = false;
                    }
                }

                if (dontCloseYet)
                {
                    IsActive = false;
                    _selectedNotification = null;

                    // Because the show method is blocking.
                    BeginInvoke((MethodInvoker) DelayedClose);
                }
            }
        }

        /// <summary>
        /// AcceptButton is cleared before the custom control is swapped, so the form never refers
        /// to a button of a removed control.
        /// </summary>
        private void ShowSelectedNotification()
        {
            if (_selectedNotification == null)
            {
                // Set to null first, so that no exception whatsoever 
                // gets thrown (truly impossible flow of control).
                AcceptButton = null;
                SetCustomControl(null);
                captionLabel.Text = String.Empty;
                iconLabel.ImageKey = null;
                return;
            }
            AcceptButton = null;
            SetCustomControl(_selectedNotification.GetControl());
            Button acceptButton = _selectedNotification.AcceptButton;
            AcceptButton = acceptButton;
            iconLabel.ImageKey = _selectedNotification.MessageBoxIcon.ToString();
            captionLabel.Text = _selectedNotification.Description;
            // Focus moves to the accept button, or to the list when there is none, but is left
            // alone if the list or the relevant button already has it.
            if (acceptButton == null)
            {
                if (!notificationListView.Focused && !okToAllButton.Focused)
                {
                    notificationListView.Select();
                }
            }
            else if (!acceptButton.Focused & !notificationListView.Focused)
            {
                acceptButton.Select();
            }
        }

        private void ParallelNotifierForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
        {
            // Closes from DelayedClose, and while _settingShowInTaskbar is set, pass through
            // without changing any notification.
            if (_settingShowInTaskbar)
            {
                return;
            }
            if (_delayedClosing)
            {
                return;
            }

            // A user close from the X button is cancelled, and the form is minimized after this
            // handler returns.
            if (e.CloseReason == CloseReason.UserClosing && _xButtonPressed)
            {
                _xButtonPressed = false;

                e.Cancel = true;
                // Cannot do it here, because Show() doesn't like to be called from here.
                BeginInvoke((MethodInvoker) HideAndWorking);
                return;
            }
            _xButtonPressed = false;

            // Any other close answers the selected notification with the form's DialogResult and
            // cancels the close. The later refresh removes the answered item.
            if (_selectedNotification != null)
            {
                _selectedNotification.SetResult(new ResultWithState(DialogResult, ResultNotificationState.Accepted));
                e.Cancel = true;
                if (!_isActive)
                {
                    return;
                }
                BeginInvoke((MethodInvoker) delegate
                {
                    UpdateNotification(_selectedNotification);
                });
            }
        }

        /// <summary>
        /// Remembers the window state so Restore can return to it when the next notification is
        /// added.
        /// </summary>
        private void HideAndWorking()
        {
            _hideAndWorking = true;
            _originalWindowState = WindowState;
            WindowState = FormWindowState.Minimized;
            try
            {
                // If the window is minimized when there are no notifications,
                // it actually shows & hides the window instead.
                _settingShowInTaskbar = true;
            }
            finally
            {
                _settingShowInTaskbar = false;
            }
        }

        private void Restore()
        {
            if (_hideAndWorking && WindowState == FormWindowState.Minimized)
            {
                WindowState = _originalWindowState;
            }
            _hideAndWorking = false;
        }

        /// <summary>
        /// The flag makes FormClosing let this close through even if a notification is still
        /// selected.
        /// </summary>
        private void DelayedClose()
        {
            _delayedClosing = true;
            Close();
            _delayedClosing = false;
        }

        private void notificationListView_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The description column takes the width the timeout column and scroll bar leave,
            // minus 5, with a minimum of 60. For example, a 256-pixel list with an 80-pixel
            // timeout column and a 17-pixel scroll bar gives 154.
            descriptionColumnHeader.Width = Math.Max(60, notificationListView.Width - timeRemainingColumnHeader.Width -
                                                         SystemInformation.VerticalScrollBarWidth - 5);
        }

        private void ParallelNotifierForm_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Showing the form activates it once a handle exists, and hiding deactivates it.
            IsActive = Visible;
        }

        /// <summary>
        /// Accepts every listed notification that has a default result other than None.
        /// Notifications with None stay listed and need an individual answer.
        /// </summary>
        private void okToAllButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (!_isActive)
            {
                return;
            }

            List<ListViewItem> updatedListViewItems = new List<ListViewItem>();

            foreach (ListViewItem listViewItem in notificationListView.Items)
            {
                if (listViewItem.Tag is ResultNotification notification &&
                    notification.DefaultResult != DialogResult.None)
                {
                    notification.SetResult(new ResultWithState(notification.DefaultResult,
                        ResultNotificationState.Accepted));
                    updatedListViewItems.Add(listViewItem);
                }
            }

            if (!_isActive2)
            {
                return;
            }
            UpdateNotifications(updatedListViewItems);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the image lists and the tooltip. The timer is separate and is
            // disposed after the base form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            _timer.Dispose();
        }

        /// <summary>
        /// Controls are added in reverse of their visual order because the control added last docks
        /// first. The caption, spacer, custom panel and second spacer stack from the top, and the
        /// notifications panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ParallelNotifierForm));
            this.customPanel = new Panel();
            this.notificationListView = new ListView2();
            this.descriptionColumnHeader = new ColumnHeader();
            this.timeRemainingColumnHeader = new ColumnHeader();
            this.largeImageList = new ImageList(this.components);
            this.smallImageList = new ImageList(this.components);
            this.okToAllButton = new Button();
            this.imageList10 = new ImageList(this.components);
            this.notificationsPanel = new Panel();
            this.notificationListPanel = new Panel();
            this.buttonsPanel = new Panel();
            this.captionPanel = new Panel();
            this.captionLabel = new Label();
            this.iconLabel = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.captionCustomDistancePanel = new Panel();
            this.customNotificationsDistancePanel = new Panel();
            this.notificationsPanel.SuspendLayout();
            this.notificationListPanel.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.captionPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // customPanel
            //
            this.customPanel.Dock = DockStyle.Top;
            this.customPanel.Location = new Point(6, 32);
            this.customPanel.Name = "customPanel";
            this.customPanel.Size = new Size(272, 238);
            this.customPanel.TabIndex = 1;
            //
            // notificationListView
            //
            this.notificationListView.Columns.AddRange(new ColumnHeader[] {
                this.descriptionColumnHeader,
                this.timeRemainingColumnHeader});
            this.notificationListView.Dock = DockStyle.Fill;
            this.notificationListView.FullRowSelect = true;
            this.notificationListView.GridLines = true;
            this.notificationListView.HeaderStyle = ColumnHeaderStyle.None;
            this.notificationListView.HideSelection = false;
            this.notificationListView.LargeImageList = this.largeImageList;
            this.notificationListView.Location = new Point(0, 1);
            this.notificationListView.MultiSelect = false;
            this.notificationListView.Name = "notificationListView";
            this.notificationListView.Size = new Size(256, 104);
            this.notificationListView.SmallImageList = this.smallImageList;
            this.notificationListView.TabIndex = 2;
            this.notificationListView.UseCompatibleStateImageBehavior = false;
            this.notificationListView.View = View.Details;
            this.notificationListView.SelectedIndexChanged += new EventHandler(this.notificationListView_SelectedIndexChanged);
            this.notificationListView.SizeChanged += new EventHandler(this.notificationListView_SizeChanged);
            //
            // descriptionColumnHeader
            //
            this.descriptionColumnHeader.Text = "Description";
            this.descriptionColumnHeader.Width = 196;
            //
            // timeRemainingColumnHeader
            //
            this.timeRemainingColumnHeader.Text = "Timeout";
            this.timeRemainingColumnHeader.TextAlign = HorizontalAlignment.Right;
            this.timeRemainingColumnHeader.Width = 80;
            //
            // largeImageList
            //
            this.largeImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.largeImageList.ImageSize = new Size(32, 32);
            this.largeImageList.TransparentColor = Color.Transparent;
            //
            // smallImageList
            //
            this.smallImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.smallImageList.ImageSize = new Size(16, 16);
            this.smallImageList.TransparentColor = Color.Transparent;
            //
            // okToAllButton
            //
            this.okToAllButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.okToAllButton.Location = new Point(0, 0);
            this.okToAllButton.Margin = new Padding(0);
            this.okToAllButton.Name = "okToAllButton";
            this.okToAllButton.Size = new Size(16, 106);
            this.okToAllButton.TabIndex = 3;
            this.toolTip1.SetToolTip(this.okToAllButton, "Default to all");
            this.okToAllButton.UseVisualStyleBackColor = true;
            this.okToAllButton.Click += new EventHandler(this.okToAllButton_Click);
            //
            // imageList10
            //
            this.imageList10.ImageStream = (ImageListStreamer) resources.GetObject("imageList10.ImageStream");
            this.imageList10.TransparentColor = Color.Magenta;
            this.imageList10.Images.SetKeyName(0, "Apply10a.bmp");
            //
            // notificationsPanel
            //
            this.notificationsPanel.Controls.Add(this.notificationListPanel);
            this.notificationsPanel.Controls.Add(this.buttonsPanel);
            this.notificationsPanel.Dock = DockStyle.Fill;
            this.notificationsPanel.Location = new Point(6, 276);
            this.notificationsPanel.Name = "notificationsPanel";
            this.notificationsPanel.Size = new Size(272, 106);
            this.notificationsPanel.TabIndex = 2;
            //
            // notificationListPanel
            //
            this.notificationListPanel.Controls.Add(this.notificationListView);
            this.notificationListPanel.Dock = DockStyle.Fill;
            this.notificationListPanel.Location = new Point(0, 0);
            this.notificationListPanel.Name = "notificationListPanel";
            this.notificationListPanel.Padding = new Padding(0, 1, 0, 1);
            this.notificationListPanel.Size = new Size(256, 106);
            this.notificationListPanel.TabIndex = 4;
            //
            // buttonsPanel
            //
            this.buttonsPanel.Controls.Add(this.okToAllButton);
            this.buttonsPanel.Dock = DockStyle.Right;
            this.buttonsPanel.Location = new Point(256, 0);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new Size(16, 106);
            this.buttonsPanel.TabIndex = 3;
            //
            // captionPanel
            //
            this.captionPanel.BackColor = SystemColors.ActiveCaption;
            this.captionPanel.Controls.Add(this.captionLabel);
            this.captionPanel.Controls.Add(this.iconLabel);
            this.captionPanel.Dock = DockStyle.Top;
            this.captionPanel.Location = new Point(6, 6);
            this.captionPanel.Name = "captionPanel";
            this.captionPanel.Size = new Size(272, 20);
            this.captionPanel.TabIndex = 3;
            //
            // captionLabel
            //
            this.captionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.captionLabel.AutoEllipsis = true;
            this.captionLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.captionLabel.Location = new Point(26, 4);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new Size(240, 13);
            this.captionLabel.TabIndex = 1;
            this.captionLabel.UseMnemonic = false;
            //
            // iconLabel
            //
            this.iconLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.iconLabel.ImageList = this.smallImageList;
            this.iconLabel.Location = new Point(4, 2);
            this.iconLabel.Margin = new Padding(0);
            this.iconLabel.Name = "iconLabel";
            this.iconLabel.Size = new Size(16, 16);
            this.iconLabel.TabIndex = 0;
            //
            // captionCustomDistancePanel
            //
            this.captionCustomDistancePanel.Dock = DockStyle.Top;
            this.captionCustomDistancePanel.Location = new Point(6, 26);
            this.captionCustomDistancePanel.Name = "captionCustomDistancePanel";
            this.captionCustomDistancePanel.Size = new Size(272, 6);
            this.captionCustomDistancePanel.TabIndex = 4;
            //
            // customNotificationsDistancePanel
            //
            this.customNotificationsDistancePanel.Dock = DockStyle.Top;
            this.customNotificationsDistancePanel.Location = new Point(6, 270);
            this.customNotificationsDistancePanel.Name = "customNotificationsDistancePanel";
            this.customNotificationsDistancePanel.Size = new Size(272, 6);
            this.customNotificationsDistancePanel.TabIndex = 5;
            //
            // ParallelNotifierForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 388);
            this.Controls.Add(this.notificationsPanel);
            this.Controls.Add(this.customNotificationsDistancePanel);
            this.Controls.Add(this.customPanel);
            this.Controls.Add(this.captionCustomDistancePanel);
            this.Controls.Add(this.captionPanel);
            this.Icon = (Icon) resources.GetObject("$this.Icon");
            this.Name = "ParallelNotifierForm";
            this.Padding = new Padding(6);
            this.Text = "Notifications";
            this.FormClosing += new FormClosingEventHandler(this.ParallelNotifierForm_FormClosing);
            this.VisibleChanged += new EventHandler(this.ParallelNotifierForm_VisibleChanged);
            this.notificationsPanel.ResumeLayout(false);
            this.notificationListPanel.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            this.captionPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
