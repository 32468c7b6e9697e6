/*
 * Reports faults and warnings to the user as a balloon tip on a system tray icon. Fault and
 * Warning check their arguments and then queue the work on a shared static FifoExecution. The
 * queued work builds and shows the balloon, running on the main form's thread when a live main
 * form exists and directly otherwise. All notification state is static and shared by every
 * instance: one lazily created NotifyIcon, the last fault title and object, and the last tip
 * title, text and icon. Clicking the balloon replays the stored fault through the user-driven
 * generic interaction. Closing the balloon, unloading the domain or exiting the process hides the
 * icon and clears the stored fault.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Utilities;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Utilities;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Extensions;

namespace BriviNex.BaseLib.Forms.Interaction
{
    /// <summary>
    /// Provides methods belonging to general user interface of the system, which can be then used for presenting
    /// various aspects of user interface.
    /// </summary>
    /// <resource file="InteractionProviders.xml" path="doc/Class[@name='WindowsFormsSystemInteraction']/*" />
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [SurfacesPublicly(typeof(ISystemInteraction))]
    internal class WindowsFormsSystemInteraction : WindowsFormsInteractionBase, ISystemInteraction
    {
        /// <resource file="InteractionProviders.xml" path="doc/Class[@name='WindowsFormsSystemInteraction']/Field[@name='TipTimeout']/*" />
        public const int TipTimeout = 20000;

        /// <resource file="InteractionProviders.xml" path="doc/Class[@name='WindowsFormsSystemInteraction']/Constructor[@name='WindowsFormsSystemInteraction.String']/*" />
        public WindowsFormsSystemInteraction(
            [NotNull]
            WindowsFormsInteractionProvider windowsFormsInteractionProvider)
            : base(windowsFormsInteractionProvider.PassThroughNonNull(nameof(windowsFormsInteractionProvider)))
        {
        }

        /// <resource file="InteractionProviders.xml" path="doc/Class[@name='WindowsFormsSystemInteraction']/Constructor[@name='WindowsFormsSystemInteraction.WindowsFormsSystemInteraction']/*" />
        public WindowsFormsSystemInteraction(
            [NotNull]
            WindowsFormsSystemInteraction windowsFormsSystemInteraction)
            : base(windowsFormsSystemInteraction.PassThroughNonNull(nameof(windowsFormsSystemInteraction)))
        {
        }

        /// <summary>
        /// Static holder shared by all instances; it is only read through the FifoExecution
        /// property below.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Initialize<FifoExecution> InitializeFifoExecution =
            new Initialize<FifoExecution>();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static FifoExecution FifoExecution
        {
            get { return InitializeFifoExecution.Value; }
        }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #region Notify icon

        /// <summary>
        /// Lazy runs CreateNotifyIcon once, so the balloon handlers and the domain hooks are
        /// attached a single time.
        /// </summary>
        [NotNull]
        private static readonly Lazy<NotifyIcon> LazyNotifyIcon =
            new Lazy<NotifyIcon>(CreateNotifyIcon);

        [NotNull]
        private static NotifyIcon CreateNotifyIcon()
        {
            var result = new NotifyIcon();
            // A click replays the stored fault in full; closing the balloon hides the icon again.
            result.BalloonTipClicked += NotifyIconOnBalloonTipClicked;
            result.BalloonTipClosed += NotifyIconOnBalloonTipClosed;

            // Hide the notify icon when domain is unloaded.
            AppDomain.CurrentDomain.DomainUnload += CurrentDomainOnDomainUnload;
            // Hide the notify icon when process is exited.
            AppDomain.CurrentDomain.ProcessExit += CurrentDomainOnProcessExit;

            return result;
        }

        private static void CurrentDomainOnDomainUnload([CanBeNull] object sender, [NotNull] EventArgs e)
        {
            HideNotifyIcon();
        }

        private static void CurrentDomainOnProcessExit([CanBeNull] object sender, [CanBeNull] EventArgs e)
        {
            HideNotifyIcon();
        }

        private static void HideNotifyIcon()
        {
            // With no main form, the icon is hidden on the thread that raised the unload or exit
            // event. Otherwise the work is passed to the main form's InvokeIfRequired.
            var mainForm = ApplicationUtilities.GetMainForm();
            if (mainForm is null)
                InternalHideNotifyIcon();
            else
                mainForm.InvokeIfRequired(InternalHideNotifyIcon);
        }

        private static void InternalHideNotifyIcon()
        {
            // The last tip fields are left as they are. The repeat check in InternalNotifyBalloon
            // also requires Visible, so once the icon is hidden the same message can show again.
            NotifyIcon.Icon = null;
            NotifyIcon.Visible = false;
            _lastFaultObject = null;
            _lastFaultTitle = "";
        }

        private static void InternalNotifyBalloon([NotNull] string title, [CanBeNull] object faultObject, ToolTipIcon tipIcon)
        {
            // These are stored before the repeat check, so a click replays the latest fault even
            // when its balloon was suppressed as a repeat.
            _lastFaultObject = faultObject;
            _lastFaultTitle = title;

            var (tipTitle, tipText) = GenericInteractionUtilities.GetFaultElements(title, faultObject);
            // A string fault longer than 67 characters is cut with Ellipt(64) and followed by a
            // blank line and the click prompt. For any other fault object, text longer than 100
            // characters is replaced by the prompt alone. For example, 150 characters of text from
            // a non-string object show only "Click here to view more."
            var tipTextWithMore = (faultObject is string)
                ? ((tipText.Length <= 67) ? tipText :
                    tipText.Ellipt(64) + Environment.NewLine + Environment.NewLine + "Click here to view more.")
                : ((tipText.Length <= 100) ? tipText : "Click here to view more.");

            // Do not show twice in a row.
            // This prevents annoying many repeated messages when the call is in a loop.
            // However, this is slightly risky and might prevent the message from being shown if there is another one shown in between,
            // but this is not here to guarantee that each new message is displayed, this is more for annoying repeated messages.
            if (NotifyIcon.Visible && tipTitle == _lastTipTitle && tipTextWithMore == _lastTipText && tipIcon == _lastTipIcon)
                return;

            // These are remembered only when a balloon is actually shown, and they feed the next
            // call's repeat check.
            _lastTipTitle = tipTitle;
            _lastTipText = tipTextWithMore;
            _lastTipIcon = tipIcon;

            var window = ApplicationUtilities.GetMainForm();
            // A missing or disposed main form gives a null window icon, as does a form without an
            // icon. In either case the tray shows SystemIcons.Information.
            var windowIcon = (window?.IsDisposed ?? true) ? null : window.Icon;
            var icon = windowIcon ?? SystemIcons.Information;

            NotifyIcon.Icon = icon;
            NotifyIcon.Visible = true;
            // TipTimeout, 20000 milliseconds, is passed as the balloon timeout.
            NotifyIcon.ShowBalloonTip(TipTimeout, tipTitle, tipTextWithMore, tipIcon);
        }

        private static void NotifyBalloon([NotNull] string title, [CanBeNull] object faultObject, ToolTipIcon tipIcon)
        {
            // The main form is looked up inside the queued closure, not at call time, so the check
            // reflects the form's state when the work actually runs.
            FifoExecution.Queue(() =>
            {
                var mainForm = ApplicationUtilities.GetMainForm();
                if ((mainForm is null) || mainForm.IsDisposed)
                {
                    InternalNotifyBalloon(title, faultObject, tipIcon);
                }
                else
                {
                    mainForm.InvokeIfRequired(() => InternalNotifyBalloon(title, faultObject, tipIcon));
                }
            });
        }

        private static void NotifyIconOnBalloonTipClicked([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Tips raised by Warning replay as a warning, and any other icon, such as Error from
            // Fault, replays as a fault. NullServiceProvider is used because the original caller's
            // provider is not kept.
            var mainWindowInteractionProvider = WindowsFormsInteractionProvider.UserDriven;
            if (_lastTipIcon == ToolTipIcon.Warning)
                mainWindowInteractionProvider.GenericInteraction.Warning(NullServiceProvider.Instance, _lastFaultTitle, _lastFaultObject);
            else
                mainWindowInteractionProvider.GenericInteraction.Fault(NullServiceProvider.Instance, _lastFaultTitle, _lastFaultObject);
        }

        private static void NotifyIconOnBalloonTipClosed([NotNull] object sender, [NotNull] EventArgs e)
        {
            // This also clears the stored fault, so a later click cannot replay it.
            InternalHideNotifyIcon();
        }

        /// <summary>
        /// Exposed to derived classes; the first read creates the icon and hooks its events.
        /// </summary>
        [NotNull]
        protected static NotifyIcon NotifyIcon
        {
            get { return LazyNotifyIcon.Value; }
        }
        #endregion

        #region Class ISystemInteraction implementation
        /// <resource file="InteractionProviders.xml" path="doc/Class[@name='WindowsFormsSystemInteraction']/Method[@name='ISystemInteraction.Fault']/*" />
        public void Fault(IServiceProvider serviceProvider, string title, object faultObject)
        {
            // serviceProvider must be non-null but is not otherwise used here.
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));

            // The Error icon makes a later click replay this fault through
            // GenericInteraction.Fault.
            NotifyBalloon(title, faultObject, ToolTipIcon.Error);
        }

        /// <resource file="InteractionProviders.xml" path="doc/Class[@name='WindowsFormsSystemInteraction']/Method[@name='ISystemInteraction.Warning']/*" />
        public void Warning(IServiceProvider serviceProvider, string title, object faultObject)
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
            Always.RequiresNotNull(title, nameof(title));

            // The Warning icon makes a later click replay this through GenericInteraction.Warning
            // instead of Fault.
            NotifyBalloon(title, faultObject, ToolTipIcon.Warning);
        }
        #endregion

        #region Class System.ICloneable implementation
        /// <resource file="InteractionProviders.xml" path="doc/Class[@name='WindowsFormsSystemInteraction']/Method[@name='ICloneable.Clone']/*" />
        public virtual object Clone()
        {
            // The copy goes through the copying constructor. This class adds no instance fields,
            // and every notification state is static and stays shared with the original.
            return DeepClone();
        }

        [NotNull]
        private WindowsFormsSystemInteraction DeepClone()
        {
            return new WindowsFormsSystemInteraction(this);
        }
        #endregion

        #region Message handling

        /// <summary>
        /// The last fault title and object, replayed when the balloon is clicked; hiding the icon
        /// resets them to null and "".
        /// </summary>
        [CanBeNull]
        private static object _lastFaultObject;

        [NotNull]
        private static string _lastFaultTitle = "";

        /// <summary>
        /// The last shown tip's icon, title and text. The icon also decides between Warning and
        /// Fault on click. The None and empty starting values let the first message through.
        /// </summary>
        private static ToolTipIcon _lastTipIcon = ToolTipIcon.None;

        [NotNull]
        private static string _lastTipText = "";

        [NotNull]
        private static string _lastTipTitle = "";
        #endregion
    }
}
