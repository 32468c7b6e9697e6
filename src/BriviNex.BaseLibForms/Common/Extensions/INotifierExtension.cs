using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Diagnostics;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Common.Extensions
{
    /// <summary>
    /// Defines extensions to the INotifier interface.
    /// </summary>
    /// <remarks>
    /// <para>
    /// These extension methods are provided to:
    /// </para>
    /// <list type="bullet">
    /// <item>
    /// <description>retain backward compatibility</description>
    /// </item>
    /// <item>
    /// <description>provide convenience functions.</description>
    /// </item>
    /// </list>
    /// </remarks>
    [ComVisible(false)]
    public static class INotifierExtension
    {
        /// <summary>
        /// Cancels all notifications with given cancellation group (that are not already cancelled or closed),
        /// using given dialog result in case a notification requires it.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="cancellationGroup">Notification cancellation group.</param>
        /// <param name="cancelResult">Result to be passed to <see cref="INotifierSyncNotifications.Cancel"/>.</param>
        /// <returns><b>true</b> if there was at least one notification with the cancellation group;
        /// <b>false</b> if there was no matching notification.</returns>
        public static bool CancelGroup([NotNull] this INotifier notifier, [NotNull] object cancellationGroup, DialogResult cancelResult)
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(cancellationGroup, nameof(cancellationGroup));

            // The dictionary is static and keyed only by group, so a group can hold handles shown
            // through different notifiers. Every handle in it is cancelled through the notifier
            // passed here. This same lock guards all reads and writes of the dictionary and of its
            // sets.
            lock (CancellationGroupNotificationHandleSetDictionary)
            {
                HashSet<object> notificationHandleSet;
                // Returns false both for a group that was never used and for one whose last waiter
                // already removed it.
                if (!CancellationGroupNotificationHandleSetDictionary.TryGetValue(cancellationGroup, out notificationHandleSet))
                    return false;
                // Every handle still registered is passed to Cancel. This includes handles whose
                // notification has closed but whose waiter has not yet taken the lock to
                // deregister.
                notificationHandleSet.ForAll((handle) => notifier.Cancel(handle, cancelResult));
                // Removing the group lets the waiters that return after these cancellations see
                // the group as settled, so they return their results without applying their
                // predicates.
                CancellationGroupNotificationHandleSetDictionary.RemoveExisting(cancellationGroup);
                return true;
            }
        }

        /// <summary>
        /// A dictionary that maps notification cancellation groups to sets of their notification handles.
        /// </summary>
        [NotNull]
        [ElementsNotNull]
        private static readonly Dictionary<object, HashSet<object>> CancellationGroupNotificationHandleSetDictionary = new Dictionary<object, HashSet<object>>(BriviNex.BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<object>.Default);

        /// <summary>
        /// Shows new notification.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="retrieveResultsAction">
        ///
        /// The action to be executed when the notification is closed.
        /// <para>
        /// This action has two parameters (<paramref name="defaultResult"/> argument is passed into the action):
        ///
        /// <para>
        /// <b>notificationControl</b> is the reference to the control that was created
        /// by the <paramref name="createControlFunction"/>.
        /// </para>
        ///
        /// <para>
        /// <b>dialogResult</b> is the dialog result. Usually, this contains <paramref name="defaultResult"/>.
        /// In case this notification was cancelled (on desktop), it contains the <b>cancelResult</b> argument that is passed
        /// to the <see cref="INotifierExtension.CancelGroup"/> method.
        /// </para>
        ///
        /// <para>
        /// The action should retrieve the contents of the control and use it to produce the dialog result for the
        /// notification. In this way, the dialog result will be available through the <see cref="INotifierAsyncNotifications.WaitFor"/>,
        /// <see cref="E:INotifierEvents.Notification"/> and <see cref="INotifierSyncNotifications.Wait"/>.
        /// </para>
        ///
        /// </para>
        /// </param>
        /// <param name="defaultResult">The default result used if the notification is closed without
        /// clicking a button explicitly (for example, event occurred first, or notification timed out).</param>
        /// <param name="millisecondsTimeout">The amount of ticks after which the notification should disappear
        /// if user does not respond. Higher priority notifications have their timeout multiplied by 2.
        /// If zero (0) is specified, the notification is not removed automatically.</param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        /// <param name="messageBoxIcon">Icon image to be shown on the desktop if the notification appears there.</param>
        /// <returns>A new handle to the new notification.</returns>
        [NotNull]
        public static object Show<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunction, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description, MessageBoxIcon messageBoxIcon)
            where TControl : Control
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // Func<TControl> needs no adaptation for the untyped call, but an Action<TControl,
            // DialogResult> cannot accept a Control, so it is wrapped with a cast. The cast holds
            // as long as the notifier passes back the control that createControlFunction created.
            return notifier.Show(() => createControlFunction(),
                (untypedControl, dialogResult) => retrieveResultsAction((TControl) untypedControl, dialogResult),
                defaultResult, millisecondsTimeout, description, messageBoxIcon);
        }

        /// <summary>
        /// Shows new notification and waits until it is closed.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="retrieveResultsAction">
        ///
        /// The action to be executed when the notification is closed.
        /// <para>
        /// This action has two parameters (<paramref name="defaultResult"/> argument is passed into the action):
        ///
        /// <para>
        /// <b>notificationControl</b> is the reference to the control that was created
        /// by the <paramref name="createControlFunction"/>.
        /// </para>
        ///
        /// <para>
        /// <b>dialogResult</b> is the dialog result. Usually, this contains <paramref name="defaultResult"/>.
        /// In case this notification was cancelled (on desktop), it contains the <b>cancelResult</b> argument that is passed
        /// to the <see cref="INotifierExtension.CancelGroup"/> method.
        /// </para>
        ///
        /// <para>
        /// The action should retrieve the contents of the control and use it to produce the dialog result for the
        /// notification. In this way, the dialog result will be available through the <see cref="INotifierAsyncNotifications.WaitFor"/>,
        /// <see cref="E:INotifierEvents.Notification"/> and <see cref="INotifierSyncNotifications.Wait"/>.
        /// </para>
        ///
        /// </para>
        /// </param>
        /// <param name="defaultResult">The default result used if the notification is closed without
        /// clicking a button explicitly (for example, event occurred first, or notification timed out).</param>
        /// <param name="millisecondsTimeout">The amount of ticks after which the notification should disappear
        /// if user does not respond. Higher priority notifications have their timeout multiplied by 2.
        /// If zero (0) is specified, the notification is not removed automatically.</param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        /// <param name="messageBoxIcon">Icon image to be shown on the desktop if the notification appears there.</param>
        public static DialogResult ShowAndWait<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunction, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description, MessageBoxIcon messageBoxIcon)
            where TControl : Control
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // Func<TControl> converts to Func<Control> through delegate covariance, because
            // TControl is a reference type. Only the result action needs the cast wrapper, as in
            // Show.
            var handle = notifier.Show(createControlFunction,
                (untypedControl, dialogResult) => retrieveResultsAction((TControl) untypedControl, dialogResult),
                defaultResult, millisecondsTimeout, description, messageBoxIcon);
            // Blocks the calling thread until the notification closes, is cancelled or times out.
            return notifier.Wait(handle);
        }

        /// <summary>
        /// Shows new notification and waits until it is closed.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="retrieveResultsAction">
        ///
        /// The action to be executed when the notification is closed.
        /// <para>
        /// This action has two parameters (<paramref name="defaultResult"/> argument is passed into the action):
        ///
        /// <para>
        /// <b>notificationControl</b> is the reference to the control that was created
        /// by the <paramref name="createControlFunction"/>.
        /// </para>
        ///
        /// <para>
        /// <b>dialogResult</b> is the dialog result. Usually, this contains <paramref name="defaultResult"/>.
        /// In case this notification was cancelled (on desktop), it contains the <b>cancelResult</b> argument that is passed
        /// to the <see cref="INotifierExtension.CancelGroup"/> method.
        /// </para>
        ///
        /// <para>
        /// The action should retrieve the contents of the control and use it to produce the dialog result for the
        /// notification. In this way, the dialog result will be available through the <see cref="INotifierAsyncNotifications.WaitFor"/>,
        /// <see cref="E:INotifierEvents.Notification"/> and <see cref="INotifierSyncNotifications.Wait"/>.
        /// </para>
        ///
        /// </para>
        /// </param>
        /// <param name="defaultResult">The default result used if the notification is closed without
        /// clicking a button explicitly (for example, event occurred first, or notification timed out).</param>
        /// <param name="millisecondsTimeout">The amount of ticks after which the notification should disappear
        /// if user does not respond. Higher priority notifications have their timeout multiplied by 2.
        /// If zero (0) is specified, the notification is not removed automatically.</param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        public static DialogResult ShowAndWait<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunction, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description)
            where TControl : Control
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // Without an icon argument, MessageBoxIcon.Asterisk is used.
            return notifier.ShowAndWait(createControlFunction, retrieveResultsAction, defaultResult,
                millisecondsTimeout, description, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Shows new notification and waits until it is closed.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="retrieveResultsAction">
        ///
        /// The action to be executed when the notification is closed.
        /// <para>
        /// This action has two parameters (<paramref name="defaultResult"/> argument is passed into the action):
        ///
        /// <para>
        /// <b>notificationControl</b> is the reference to the control that was created
        /// by the <paramref name="createControlFunction"/>.
        /// </para>
        ///
        /// <para>
        /// <b>dialogResult</b> is the dialog result. Usually, this contains <paramref name="defaultResult"/>.
        /// In case this notification was cancelled (on desktop), it contains the <b>cancelResult</b> argument that is passed
        /// to the <see cref="INotifierExtension.CancelGroup"/> method.
        /// </para>
        ///
        /// <para>
        /// The action should retrieve the contents of the control and use it to produce the dialog result for the
        /// notification. In this way, the dialog result will be available through the <see cref="INotifierAsyncNotifications.WaitFor"/>,
        /// <see cref="E:INotifierEvents.Notification"/> and <see cref="INotifierSyncNotifications.Wait"/>.
        /// </para>
        ///
        /// </para>
        /// </param>
        /// <param name="defaultResult">The default result used if the notification is closed without
        /// clicking a button explicitly (for example, event occurred first, or notification timed out).</param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        /// <returns>The dialog result.</returns>
        public static DialogResult ShowAndWait<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunction, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, [NotNull] string description)
            where TControl : Control
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // Without a timeout argument, Timeout.Infinite (-1) is passed on.
            return notifier.ShowAndWait(createControlFunction, retrieveResultsAction, defaultResult,
                Timeout.Infinite, description);
        }

        /// <summary>
        /// Shows new notification and waits until it is closed.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="retrieveResultsAction">
        ///
        /// The action to be executed when the notification is closed.
        /// <para>
        /// This action has two parameters (<paramref name="defaultResult"/> argument is passed into the action):
        ///
        /// <para>
        /// <b>notificationControl</b> is the reference to the control that was created
        /// by the <paramref name="createControlFunction"/>.
        /// </para>
        ///
        /// <para>
        /// <b>dialogResult</b> is the dialog result. Usually, this contains <paramref name="defaultResult"/>.
        /// In case this notification was cancelled (on desktop), it contains the <b>cancelResult</b> argument that is passed
        /// to the <see cref="INotifierExtension.CancelGroup"/> method.
        /// </para>
        ///
        /// <para>
        /// The action should retrieve the contents of the control and use it to produce the dialog result for the
        /// notification. In this way, the dialog result will be available through the <see cref="INotifierAsyncNotifications.WaitFor"/>,
        /// <see cref="E:INotifierEvents.Notification"/> and <see cref="INotifierSyncNotifications.Wait"/>.
        /// </para>
        ///
        /// </para>
        /// </param>
        /// <param name="defaultResult">The default result used if the notification is closed without
        /// clicking a button explicitly (for example, event occurred first, or notification timed out).</param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        /// <param name="icon">Icon image to be shown on the desktop if the notification appears there.</param>
        public static DialogResult ShowAndWait<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunction, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, [NotNull] string description, MessageBoxIcon icon)
            where TControl : Control
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // Same timeout default as above, keeping the caller's icon.
            return notifier.ShowAndWait(createControlFunction, retrieveResultsAction, defaultResult,
                Timeout.Infinite, description, icon);
        }

        /// <summary>
        /// Shows new notification and waits until it is closed.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="retrieveResultsAction">
        ///
        /// The action to be executed when the notification is closed.
        /// <para>
        /// This action has two parameters:
        ///
        /// <para>
        /// <b>notificationControl</b> is the reference to the control that was created
        /// by the <paramref name="createControlFunction"/>.
        /// </para>
        ///
        /// <para>
        /// <b>dialogResult</b> is the dialog result.
        /// In case this notification was cancelled (on desktop), it contains the <b>cancelResult</b> argument that is passed
        /// to the <see cref="INotifierExtension.CancelGroup"/> method.
        /// </para>
        ///
        /// <para>
        /// The action should retrieve the contents of the control and use it to produce the dialog result for the
        /// notification. In this way, the dialog result will be available through the <see cref="INotifierAsyncNotifications.WaitFor"/>,
        /// <see cref="E:INotifierEvents.Notification"/> and <see cref="INotifierSyncNotifications.Wait"/>.
        /// </para>
        ///
        /// </para>
        /// </param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        /// <returns>The dialog result.</returns>
        public static DialogResult ShowAndWait<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunction, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            [NotNull] string description)
            where TControl : Control
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // Without a default result, DialogResult.OK is used, so a close without a button click
            // reports OK.
            return notifier.ShowAndWait(createControlFunction, retrieveResultsAction, DialogResult.OK, description);
        }

        /// <summary>
        /// Shows new notification and waits until it is closed.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="retrieveResultsAction">
        ///
        /// The action to be executed when the notification is closed.
        /// <para>
        /// This action has two parameters:
        ///
        /// <para>
        /// <b>notificationControl</b> is the reference to the control that was created
        /// by the <paramref name="createControlFunction"/>.
        /// </para>
        ///
        /// <para>
        /// <b>dialogResult</b> is the dialog result.
        /// In case this notification was cancelled (on desktop), it contains the <b>cancelResult</b> argument that is passed
        /// to the <see cref="INotifierExtension.CancelGroup"/> method.
        /// </para>
        ///
        /// <para>
        /// The action should retrieve the contents of the control and use it to produce the dialog result for the
        /// notification. In this way, the dialog result will be available through the <see cref="INotifierAsyncNotifications.WaitFor"/>,
        /// <see cref="E:INotifierEvents.Notification"/> and <see cref="INotifierSyncNotifications.Wait"/>.
        /// </para>
        ///
        /// </para>
        /// </param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        /// <param name="icon">Icon image to be shown on the desktop if the notification appears there.</param>
        public static DialogResult ShowAndWait<TControl>([NotNull] this INotifier notifier,
            [NotNull] Func<TControl> createControlFunction, [NotNull] Action<TControl, DialogResult> retrieveResultsAction,
            [NotNull] string description, MessageBoxIcon icon)
            where TControl : Control
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // Same OK default as above, keeping the caller's icon.
            return notifier.ShowAndWait(createControlFunction, retrieveResultsAction, DialogResult.OK, description, icon);
        }

        /// <summary>
        /// Shows new notification and waits until it is closed.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        /// <param name="icon">Icon image to be shown on the desktop if the notification appears there.</param>
        public static DialogResult ShowAndWait([NotNull] this INotifier notifier,
            [NotNull] Func<Control> createControlFunction, [NotNull] string description, MessageBoxIcon icon)
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(description, nameof(description));

            // There is nothing to read back from the control. The result is the one the notifier
            // reports, with OK as the default.
            return notifier.ShowAndWait(
                createControlFunction, (_, _) => { /* Nothing to retrieve */ },
                DialogResult.OK, description, icon);
        }

        /// <summary>
        /// Shows a message box and waits until it is cancelled.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="text">The message text.</param>
        /// <param name="caption">The title bar caption.</param>
        /// <param name="buttons">The buttons to be shown.</param>
        /// <param name="icon">Icon image to be shown on the desktop if the notification appears there.</param>
        /// <param name="defaultButton">The default button.</param>
        /// <param name="millisecondsTimeout">The amount of ticks after which the notification should disappear
        /// if user does not respond. Higher priority notifications have their timeout multiplied by 2.
        /// If zero (0) is specified, the notification is not removed automatically.</param>
        /// <returns>The dialog result.</returns>
        public static DialogResult ShowMessageAndWait([NotNull] this INotifier notifier, [NotNull] [LocalizationRequired(true)] string text,
            [NotNull] [LocalizationRequired(true)] string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
            int millisecondsTimeout)
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(text, nameof(text));
            Always.RequiresNotNull(caption, nameof(caption));

            // Computed once from buttons and defaultButton, before the control exists. It is the
            // result used when the message closes without a button click.
            var defaultResult = MessageControl.GetDefaultResult(buttons, defaultButton);
            return notifier.ShowAndWait(
                () =>
                {
                    MessageControl control = null;
                    // If Create succeeds but setting Size throws, the catch disposes the control
                    // before rethrowing, so a half-set-up control is not leaked. A failure inside
                    // Create leaves control null, with nothing to dispose.
                    try
                    {
                        control = MessageControl.Create(text, buttons, defaultButton);
                        // The factory runs when the notifier calls it, so ControlAreaSize is read
                        // at that moment, not when ShowMessageAndWait is entered.
                        control.Size = notifier.ControlAreaSize;
                        return control;
                    }
                    catch (Exception)
                    {
                        // A.k.a. "try-create pattern"
                        control?.Dispose();
                        // A bare throw keeps the original stack trace for the caller of the
                        // factory.
                        throw;
                    }
                }, (_, _) => { /* Nothing to retrieve */ },
                defaultResult, millisecondsTimeout,
                caption, icon);
        }

        /// <summary>
        /// Shows new notification and waits until it is closed.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="createControlFunction">The function to be executed in order to create a control.</param>
        /// <param name="retrieveResultsAction">
        ///
        /// The action to be executed when the notification is closed.
        /// <para>
        /// This action has two parameters (<paramref name="defaultResult"/> argument is passed into the action):
        ///
        /// <para>
        /// <b>notificationControl</b> is the reference to the control that was created
        /// by the <paramref name="createControlFunction"/>.
        /// </para>
        ///
        /// <para>
        /// <b>dialogResult</b> is the dialog result. Usually, this contains <paramref name="defaultResult"/>.
        /// In case this notification was cancelled (on desktop), it contains the <b>cancelResult</b> argument that is passed
        /// to the <see cref="INotifierExtension.CancelGroup"/> method.
        /// </para>
        ///
        /// <para>
        /// The action should retrieve the contents of the control and use it to produce the dialog result for the
        /// notification. In this way, the dialog result will be available through the <see cref="INotifierAsyncNotifications.WaitFor"/>,
        /// <see cref="E:INotifierEvents.Notification"/> and <see cref="INotifierSyncNotifications.Wait"/>.
        /// </para>
        ///
        /// </para>
        /// </param>
        /// <param name="defaultResult">The default result used if the notification is closed without
        /// clicking a button explicitly (for example, event occurred first, or notification timed out).</param>
        /// <param name="millisecondsTimeout">The amount of ticks after which the notification should disappear
        /// if user does not respond. Higher priority notifications have their timeout multiplied by 2.
        /// If zero (0) is specified, the notification is not removed automatically.</param>
        /// <param name="description">The text to be shown on the desktop if the notification appears there.</param>
        /// <param name="messageBoxIcon">Icon image to be shown on the desktop if the notification appears there.</param>
        public static DialogResult ShowAndWait([NotNull] this INotifier notifier,
            [NotNull] Func<Control> createControlFunction, [NotNull] Action<Control, DialogResult> retrieveResultsAction,
            DialogResult defaultResult, int millisecondsTimeout, [NotNull] string description, MessageBoxIcon messageBoxIcon)
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // The action already takes Control, so it is passed through without a cast wrapper.
            var handle = notifier.Show(createControlFunction, retrieveResultsAction,
                defaultResult, millisecondsTimeout, description, messageBoxIcon);
            return notifier.Wait(handle);
        }

        /// <summary>
        /// Synchronous version of the <see cref="Show{TControl}(INotifier, Func{TControl},
        /// Action{TControl, DialogResult}, DialogResult, int, string, MessageBoxIcon)"/> method.
        /// May present a cancellation group feature.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="notifierShowFunction">A function that will be executed in order to show the notification
        ///  and return the notification handle.</param>
        /// <param name="cancellationPredicate">Predicate that determines whether the waiting should be cancelled and
        /// all notifications with the same cancellation group (if any) cancelled. Parameter of the predicate is
        /// the notification result that was just obtained. Return value of the predicate true means "cancel".</param>
        /// <param name="cancelResult">Notification result to be used as result when the waiting is cancelled.</param>
        /// <param name="cancellationGroup">Cancellation group. If null is specified, no cancellation will be done</param>
        /// <returns>The notification result.</returns>
        public static DialogResult ShowAndWaitInCancellationGroup([NotNull] this INotifier notifier,
            [NotNull] Func<object> notifierShowFunction,   [NotNull] Predicate<DialogResult> cancellationPredicate,
            DialogResult cancelResult, [CanBeNull] object cancellationGroup)
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(notifierShowFunction, nameof(notifierShowFunction));
            Always.RequiresNotNull(cancellationPredicate, nameof(cancellationPredicate));

            // The notification is shown before it is registered, outside the lock. A CancelGroup
            // that runs between this call and the registration below does not reach this
            // notification.
            var notificationHandle = notifierShowFunction();
            // With no group there is nothing to register or cancel, so cancellationPredicate and
            // cancelResult are not used.
            if (cancellationGroup == null)
                return notifier.Wait(notificationHandle);

            DialogResult result;

            lock (CancellationGroupNotificationHandleSetDictionary)
            {
                // Add notification handle to a set pertaining to the cancellation group
                HashSet<object> notificationHandleSet;
                if (!CancellationGroupNotificationHandleSetDictionary.TryGetValue(cancellationGroup,
                     out notificationHandleSet))
                {
                    // Handles are matched by reference, like the groups. Two distinct handle
                    // objects that are equal by Equals stay separate entries.
                    notificationHandleSet =
                        new HashSet<object>(BriviNex.BaseLib.Collections.Generic.Internal.ReferenceEqualityComparer<object>.Default);
                    CancellationGroupNotificationHandleSetDictionary.AddNew(cancellationGroup, notificationHandleSet);
                }
                notificationHandleSet.AddNew(notificationHandle);
            }

            // Waits outside the lock on purpose. CancelGroup and the other waiters in this group
            // need the same lock to cancel notifications or to deregister. Blocking here while
            // holding it would stall the whole group until this notification closed on its own.
            result = notifier.Wait(notificationHandle);

            lock (CancellationGroupNotificationHandleSetDictionary)
            {
                // Let us see whether this notification may have closed the cancellation group
                HashSet<object> notificationHandleSet;
                // A missing entry means another waiter's predicate or a CancelGroup call has
                // already cancelled the group and removed it. The result is then returned
                // unchanged, and the predicate is not evaluated for it.
                if (!CancellationGroupNotificationHandleSetDictionary.TryGetValue(cancellationGroup,
                     out notificationHandleSet))
                {
                    // Cancellation group gone (for whatever reason). No-op.
                    return result;
                }

                // This handle is deregistered first, so it is never cancelled below and the count
                // reflects only notifications still pending. HashSet.Remove does nothing when the
                // handle is absent, which happens when the set found here was created after the
                // group had been removed.
                notificationHandleSet.Remove(notificationHandle);

                // The predicate runs only while other notifications remain; the last one to close
                // just returns its result. Example with the default predicate: three notifications
                // are pending in one group and the first is answered No. The other two are
                // cancelled with cancelResult, and their waiters then find the group gone and
                // return what their own Wait produced.
                if ((notificationHandleSet.Count > 0) && cancellationPredicate(result))
                {
                    // Cancel all notifications with this cancellation group now
                    notificationHandleSet.ForAll(
                        (handle) => notifier.Cancel(handle, cancelResult));
                    // Emptying the set makes the check below remove the group. The cancelled
                    // waiters then take the "group gone" path instead of evaluating their own
                    // predicate.
                    notificationHandleSet.Clear();
                }

                // Empty sets are removed so the dictionary does not keep group objects alive. A
                // later use of the same group object then starts with a fresh set.
                if (notificationHandleSet.Count == 0)
                    CancellationGroupNotificationHandleSetDictionary.RemoveExisting(cancellationGroup);
            }

            return result;
        }

        /// <summary>
        /// Synchronous version of the <see cref="Show{TControl}(INotifier, Func{TControl},
        /// Action{TControl, DialogResult}, DialogResult, int, string, MessageBoxIcon)"/> method.
        /// May present a cancellation group feature.
        /// </summary>
        /// <param name="notifier">Reference to the INotifier object.</param>
        /// <param name="notifierShowFunction">A function that will be executed in order to show the notification
        ///  and return the notification handle.</param>
        /// <param name="cancellationGroup">Cancellation group. If null is specified, no cancellation will be done</param>
        /// <returns>The notification result.</returns>
        public static DialogResult ShowAndWaitInCancellationGroup([NotNull] this INotifier notifier,
            [NotNull] Func<object> notifierShowFunction,
            [CanBeNull] object cancellationGroup)
        {
            Always.RequiresNotNull(notifier, nameof(notifier));
            Always.RequiresNotNull(notifierShowFunction, nameof(notifierShowFunction));

            // Default policy: a Cancel, Abort or No answer settles the whole group, and the others
            // are cancelled with DialogResult.Cancel. OK, Yes, Retry, Ignore or None leave them
            // pending. For example, if one of several Yes/No questions is answered No, the rest
            // are cancelled with Cancel.
            return ShowAndWaitInCancellationGroup(notifier, notifierShowFunction,
                (result) => (result == DialogResult.Cancel) || (result == DialogResult.Abort) || (result == DialogResult.No),
                DialogResult.Cancel, cancellationGroup);
        }

        /// <summary>
        /// Class Invariant Validation.
        /// </summary>
        [UsedImplicitly]
        static void ClassInvariant()
        {
        }
    }
}
