#define CODE_ANALYSIS

using System; // for EventArgs
using System.Collections.Generic; // for List<>
using System.ComponentModel;
using System.Diagnostics; // for DebuggerBrowsable
using System.Drawing; // for Size
using System.Runtime.InteropServices; // for ComVisible
using System.Timers; // for Timer, ElapsedEventArgs
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms
{
	/// <summary>
	/// Parallel notifier form.
	/// </summary>
	[ComVisible(false)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
	public partial class ParallelNotifierForm : Form
	{
		/// <summary>
		/// Constant used for disabling the notification close button
		/// </summary>
		private const int CP_NOCLOSE_BUTTON = 0x200;

		[NotNull]
		private readonly System.Timers.Timer _timer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _sortByRemainingTime;

		[NotNull]
		private readonly List<ResultNotification> _inputNotificationQueue = new List<ResultNotification>();

		private bool _isActiveChanging;

		private bool _isUsed;

		[NotNull]
		private readonly ResultNotificationState[] _visibleStates = { ResultNotificationState.Waiting };

		[CanBeNull]
		private ResultNotification _selectedNotification;

		private int _addNotificationsFromQueueConsumerCount;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool _isActive;

		private bool _updatingNotification;

		/// <summary>
		/// Constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Mobility", "CA1601:DoNotUseTimersThatPreventPowerStateChanges")]
		public ParallelNotifierForm()
		{
			// Create the timer.
			var timer = new System.Timers.Timer();
			// Until the timer is handed off and the local is set to null, the finally block
			// disposes it if any later step throws.
			try
			{
				// Each tick counts every waiting notification down by this interval, so the
				// countdown is only as accurate as the tick rate: 100 ms means at most ten updates
				// a second.
				timer.Interval = 100; // ms
				timer.AutoReset = true;
				// The timer stays off until a notification with a finite timeout is added;
				// StartTimer turns it on and deactivation turns it off.
				timer.Enabled = false;

				_timer = timer;

				// IsActive follows the window handle, so countdowns and queue flushing only run
				// while there is a handle to marshal calls onto.
				HandleCreated += ParallelNotifierForm_HandleCreated;
				HandleDestroyed += ParallelNotifierForm_HandleDestroyed;

				// Call designer-generated method.
				InitializeComponent();

				// Load icons.
				LoadIcons();

				// Simulate arriving of a specific SizeChanged event.
				notificationListView_SizeChanged(notificationListView, new EventArgs());

				// Attach the timer.
				_timer.Elapsed += Timer_Elapsed;

				// Assign the reference
				timer = null;
			}
			finally
			{
				// if we still own it (e.g. exception)
				if (timer != null)
					timer.Dispose();
			}
		}

		private void ParallelNotifierForm_HandleDestroyed([NotNull] object sender, [NotNull] EventArgs e)
		{
			// Leaving the active state disables the timer before the flag drops, so no further
			// tick is marshalled onto a handle that is going away.
			IsActive = false;
		}

		private void ParallelNotifierForm_HandleCreated([NotNull] object sender, [NotNull] EventArgs e)
		{
			IsActive = true;
		}

		private void Timer_Elapsed([NotNull] object sender, [NotNull] ElapsedEventArgs e)
		{
			OnInterval();
		}

		/// <summary>
		/// Size of the custom panel.
		/// </summary>
		/// <remarks>
		/// Assigning this property does not affect the notification list or timing out. It merely makes the panel itself
		/// larger, supplying more space for the individual notifications.
		/// </remarks>
		public Size PanelSize
		{
			get { return customPanel.Size; }
			set
			{
				// Growing the whole form by the panel's size difference keeps the list's size and
				// position unchanged, since only the panel is meant to take the extra space.
				var adjustment = value - customPanel.Size;
				Size += adjustment;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsActive
		{
			get { return _isActive; }
			private set
			{
				if (_isActive != value)
				{
					if (value)
					{
						// Activation is refused without a handle or in the designer; the flag
						// stays false, so a later HandleCreated or VisibleChanged can still
						// activate it.
						if (!IsHandleCreated || DesignMode)
							return;
					}
					// Before-change, assign, after-change: the timer is disabled before the flag
					// clears, and activation work runs only after the flag is true.
					BeforeIsActiveChanged(value);
					_isActive = value;
					AfterIsActiveChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the notifications are sorted by their remaining time.
		/// </summary>
		public bool SortByRemainingTime
		{
			get { return _sortByRemainingTime; }
			set
			{
				if (_sortByRemainingTime != value)
				{
					_sortByRemainingTime = value;
					if (_sortByRemainingTime)
					{
						notificationListView.Sorting = SortOrder.Ascending;
						// The comparer is set together with Ascending because a ListView only
						// applies its item sorter when Sorting is not None.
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

		private void BeforeIsActiveChanged(bool newValue)
		{
			if (!newValue)
			{
				// Become inactive
				_timer.Enabled = false;
			}
		}

		private void AfterIsActiveChanged()
		{
			if (_isActive)
			{
				// Becoming active
				_isActiveChanging = true;
				// Refreshes the items that already exist before the queued ones are added,
				// dropping any that are no longer waiting.
				UpdateNotifications(notificationListView.Items.ToArray());
				FlushNotificationQueue();
				_isActiveChanging = false;
			}
			else
			{
				// Becoming inactive.
				// The worker thread AddNotificationsFromQueueAndUpdateControl is supposed to end by itself very quickly.
			}
		}

		internal void AddResultNotificationToQueue([NotNull] ResultNotification notification)
		{
			// Acquire-release
			lock (_inputNotificationQueue)
			{
				// _isUsed marks that the form has received work; the auto-close check requires it,
				// so a form that never got a notification does not close itself.
				_inputNotificationQueue.Add(notification);
				_isUsed = true;
			}
		}

		internal void FlushNotificationQueue()
		{
			// A background thread does not keep the process alive, and each add is marshalled back
			// to the UI thread with Invoke.
			var thread = new System.Threading.Thread(AddNotificationsFromQueue) {IsBackground = true};
			thread.Name = "ParallelNotifierForm.AddNotificationsFromQeue";
			thread.Start();
		}

		internal void Close(bool closeAllNotification)
		{
			// Thread safety
			if (InvokeRequired)
			{
				// Invoke blocks until the UI thread has run the call, so the close is complete
				// when this method returns.
				MethodInvoker method = () => Close(closeAllNotification);
				Invoke(method);
				return;
			}

			// Close all waiting notifications
			if (closeAllNotification)
			{
				// Flush the queue
				AddNotificationsFromQueue();

				// Setting Result on every listed notification marks it Done and signals its wait
				// handle, releasing any caller waiting on it.
				foreach (ListViewItem item in notificationListView.Items)
				{
					var notification = item.Tag as ResultNotification;
					if (notification != null)
					{
						notification.Result = notification.DefaultResult;
					}
				}
			}

			// Close the form by itself (no forced closing)
			_selectedNotification = null;
			// Goes through FormClosing, which cancels the close while a notification is selected;
			// clearing the selection first lets this close go through.
			Close();
		}

		private void AddNotificationsFromQueue()
		{
			// Note: The notifications are added sequentially, one by one, invoking every time, for two reasons:
			// - The form can be displayed before all queued notifications are added, seen as a flickering of the form.
			// - The form can even be closed with the AcceptButton, and the rest of the notifications will not be shown.
			// But it may be more effective to add them into the list in bulk, with only a little flickering (in case
			// the form is already displayed, which is usually a rare case).

			List<ResultNotification> notificationsToAdd;
			// Acquire-release
			lock (_inputNotificationQueue)
			{
				// The queue is copied and cleared under the lock so producers can keep adding
				// while the items are added without holding it.
				notificationsToAdd = new List<ResultNotification>(_inputNotificationQueue);
				_inputNotificationQueue.Clear();
				// A nonzero consumer count stops SelectedNotificationChanged from closing the form
				// while this pass is still adding items.
				_addNotificationsFromQueueConsumerCount++;
			}

			var needTestToClose = false;
			try
			{
				foreach (var notification in notificationsToAdd.ToArray())
				{
					MethodInvoker method = null;
					{
						var notification1 = notification;
						if (InvokeRequired)
						{
							// Stops adding once the form deactivates; the remaining items go back
							// to the queue below so a later activation can add them.
							if (!_isActive)
								break;

							if (method == null)
								method = () => AddResultNotification(notification1);
							Invoke(method);
						}
						else
						{
							if (!_isActive)
								break;

							AddResultNotification(notification);
						}
					}
					// Whatever is still in this list after the loop was not added and is put back
					// in the queue.
					notificationsToAdd.Remove(notification);
				}

				// Returns the "not yet added" notifications back to the queue.
				if (notificationsToAdd.Count > 0)
				{
					// Acquire-release
					lock (_inputNotificationQueue)
					{
						// These are appended after anything queued meanwhile, so their order
						// relative to newer arrivals is not kept.
						_inputNotificationQueue.AddRange(notificationsToAdd);
					}
				}
			}
			finally
			{
				// Acquire-release
				lock (_inputNotificationQueue)
				{
					// Decrements the consumer count. (Also, if the whole loop above was not entered, because we are still
					// in the process of activating, the consumer count would be zero, and we can't just decrement it.
					if (_addNotificationsFromQueueConsumerCount > 0)
						_addNotificationsFromQueueConsumerCount--;

					// Store the test-to-close condition
					if (!_isActiveChanging && _addNotificationsFromQueueConsumerCount <= 0)
						needTestToClose = true;
				}
			}

			// Test the condition to close
			if (needTestToClose)
			{
				// BeginInvoke needs a handle, so the close check is only posted while active.
				if (_isActive)
				{
					BeginInvoke(new MethodInvoker(SelectedNotificationChanged));
				}
			}
		}

		/// <summary>
		/// Adds the specified notification.
		/// </summary>
		/// <param name="notification">The notification.</param>
		private void AddResultNotification([NotNull] ResultNotification notification)
		{
			// Creates the control early, so an accept button found inside it is known before the
			// item is shown.
			notification.GetControl();
			// The image key is the icon name, matching the keys LoadIcons registers in both image
			// lists.
			var notifierListViewItem = new ListViewItem(notification.Description, notification.MessageBoxIcon.ToString())
			{
				Tag = notification,
			};

			// Add the item.
			notificationListView.Items.Add(notifierListViewItem);
			UpdateNotifications(new[] { notifierListViewItem });

			// -1 means no timeout, so such a notification never starts the timer.
			if (notification.TimeRemainingMilliseconds != -1)
				StartTimer();
		}

		protected override CreateParams CreateParams
		{
			[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
			[System.Security.SecuritySafeCritical]
			get
			{
				new System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode).Demand();
				CreateParams createParams = base.CreateParams;
				// This class style removes the title-bar close button, so the form is only closed
				// through the code paths here.
				createParams.ClassStyle = createParams.ClassStyle | CP_NOCLOSE_BUTTON;
				return createParams;
			}
		}

		private void LoadIcons()
		{
			// None is added first; the loop may add it again, and ImageList.Images.Add does not
			// reject a duplicate key.
			var icon = MessageBoxIcon.None.ToIcon();
			if (icon != null)
			{
				smallImageList.Images.Add(MessageBoxIcon.None.ToString(), icon.ToBitmap(smallImageList.ImageSize));
				largeImageList.Images.Add(MessageBoxIcon.None.ToString(), icon.ToBitmap(largeImageList.ImageSize));
			}

			foreach (MessageBoxIcon enumValues in Enum.GetValues(typeof (MessageBoxIcon)))
			{
				icon = enumValues.ToIcon();
				if (icon != null)
				{
					smallImageList.Images.Add(enumValues.ToString(), icon.ToBitmap(smallImageList.ImageSize));
					largeImageList.Images.Add(enumValues.ToString(), icon.ToBitmap(largeImageList.ImageSize));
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

		/// <summary>
		/// Updates the notifications.
		/// </summary>
		private void UpdateNotifications([NotNull] IEnumerable<ListViewItem> itemsToUpdate)
		{
			// While this is set, SelectedNotificationChanged ignores the selection events fired by
			// removing items.
			_updatingNotification = true;
			try
			{
				notificationListView.BeginUpdate();

				var timeRemainingIndex = timeRemainingColumnHeader.Index;
				var itemsToRemove = new List<ListViewItem>();
				foreach (var item in itemsToUpdate)
				{
					var notification = item.Tag as ResultNotification;
					var timeRemainingText = notification == null
						? null
						: TimeRemainingToString(notification.TimeRemainingMilliseconds);

					// A new item has only its description subitem, so the time text is appended;
					// existing items have it overwritten.
					if (timeRemainingIndex < item.SubItems.Count)
						item.SubItems[timeRemainingIndex].Text = timeRemainingText;
					else
						item.SubItems.Add(timeRemainingText);

					// Items whose notification is no longer Waiting, or that have none, are
					// removed and their controls disposed.
					if (notification == null || Array.IndexOf(_visibleStates, notification.State) < 0)
						itemsToRemove.Add(item);
				}
				foreach (var item in itemsToRemove)
				{
					notificationListView.Items.Remove(item);
					var notification = item.Tag as ResultNotification;
					if (notification != null)
						notification.DisposeControl();
				}
			}
			finally
			{
				notificationListView.EndUpdate();
				_updatingNotification = false;
			}

			// Selects the first item only when nothing is selected or focused, so the panel does
			// not stay empty.
			if (notificationListView.SelectedItems.Count <= 0 && notificationListView.Items.Count > 0 && notificationListView.FocusedItem == null)
			{
				notificationListView.Items[0].Selected = true;
			}

			SelectedNotificationChanged();
		}

		/// <summary>
		/// Updates a specific notification as well as its list view items.
		/// </summary>
		private void UpdateNotification([NotNull] ResultNotification notification)
		{
			var itemsToUpdate = new List<ListViewItem>();
			foreach (ListViewItem item in notificationListView.Items)
			{
				var itemNotification = item.Tag as ResultNotification;
				if (itemNotification == notification)
				{
					itemsToUpdate.Add(item);
				}
			}
			UpdateNotifications(itemsToUpdate);
		}

		[NotNull]
		private static string TimeRemainingToString(int timeRemainingMilliseconds)
		{
			if (timeRemainingMilliseconds == -1)
				return "";
			// Rounds to the nearest second: 1499 ms shows "1 seconds", 1500 ms shows "2 seconds".
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} seconds", ((timeRemainingMilliseconds + 500) / 1000));
		}

		private void StartTimer()
		{
			if (!_timer.Enabled)
				_timer.Enabled = true;
		}

		/// <summary>
		/// Called by timer on Interval.
		/// </summary>
		private void OnInterval()
		{
			if (!_isActive) return;

			// Elapsed runs on a thread-pool thread, so the list is read on the UI thread.
			if (notificationListView.InvokeRequired)
			{
				Invoke(new MethodInvoker(OnInterval));
				return;
			}

			var itemsToUpdate = new List<ListViewItem>();
			foreach (ListViewItem item in notificationListView.Items)
			{
				var notification = item.Tag as ResultNotification;
				// Every notification is counted down by the nominal interval, not by the time
				// actually elapsed between ticks.
				if (notification != null && notification.UpdateTimeRemaining(Convert.ToInt32(_timer.Interval)))
					itemsToUpdate.Add(item);
			}

			if (!_isActive) return;
			// Posted rather than run here, so UpdateNotifications runs after the current Invoke
			// has returned.
			BeginInvoke(new MethodInvoker(() => UpdateNotifications(itemsToUpdate)));
		}

		private void notificationListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			SelectedNotificationChanged();
		}

		private void SelectFocused()
		{
			if (notificationListView.SelectedItems.Count > 0)
				return;
			if (notificationListView.FocusedItem == null)
				return;
			notificationListView.FocusedItem.Selected = true;
		}

		private void SelectedNotificationChanged()
		{
			if (_updatingNotification) return;

			var newSelectedNotification = notificationListView.SelectedItems.Count > 0 && notificationListView.SelectedItems[0] != null
			                              	? notificationListView.SelectedItems[0].Tag as ResultNotification
			                              	: null;

			// Work around the case when there are no selected items, OR the selected item has
			// no tag, which would show empty space in the lower part of the form.
			if (newSelectedNotification == null && notificationListView.FocusedItem != null)
			{
				// Selecting the focused item later raises SelectedIndexChanged, which calls this
				// method again with a real selection.
				BeginInvoke(new MethodInvoker(SelectFocused));
				return;
			}

			// Has the selection changed?
			if (newSelectedNotification != _selectedNotification)
			{
				// The notification has changed.
				_selectedNotification = newSelectedNotification;
				// Show it.
				ShowSelectedNotification();
			}

			// Test the condition to close
			if (!_isActiveChanging && notificationListView.Items.Count <= 0)
			{
				// Acquire-release
				bool closeForms;
				lock (_inputNotificationQueue)
				{
					// Closes only with an empty list, no consumer running, nothing queued and at
					// least one notification received; clearing _isUsed makes the close happen
					// once.
					closeForms = (_addNotificationsFromQueueConsumerCount == 0) && (_inputNotificationQueue.Count <= 0) && _isUsed;
					if (closeForms)
					{
						_isUsed = false;
					}
				}
				if (closeForms)
				{
					// Close-dispose
					IsActive = false;
					_selectedNotification = null;
					Close();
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

			// AcceptButton is cleared before the control is swapped so it never points at a button
			// from the control just removed.
			AcceptButton = null;
			SetCustomControl(_selectedNotification.GetControl());
			AcceptButton = _selectedNotification.AcceptButton;
		}

		private void ParallelNotifierForm_FormClosing([NotNull] object sender, [NotNull] FormClosingEventArgs e)
		{
			MethodInvoker method = null;
			if (_selectedNotification != null)
			{
				// The form's DialogResult becomes the answer for the selected notification only;
				// the close is cancelled so the other notifications stay.
				_selectedNotification.Result = DialogResult;
				e.Cancel = true;
				if (!_isActive) return;
				if (method == null)
					method = () => UpdateNotification(_selectedNotification);
				BeginInvoke(method);
			}
		}

		private void notificationListView_SizeChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			// The description column takes the width left after the time column, scrollbar and a 5
			// px margin, and never drops below 60 px.
			descriptionColumnHeader.Width = Math.Max(60,
			                                         notificationListView.Width - timeRemainingColumnHeader.Width - SystemInformation.VerticalScrollBarWidth - 5);
		}

		private void ParallelNotifierForm_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
		{
			IsActive = Visible;
		}

		/// <summary>
		/// Disposes and cleans the unmanaged resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
			// The timer is disposed here because it was created directly and is not in the
			// components container.
			_timer.Dispose();
		}
	}
}
