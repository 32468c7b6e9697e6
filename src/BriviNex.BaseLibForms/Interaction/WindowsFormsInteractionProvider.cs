using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.ComponentModel.Utilities;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Common.Extensions;
using BriviNex.BaseLib.Forms.Common.Utilities;
using BriviNex.BaseLib.Forms.Utilities;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Utilities;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.VisualStudio;

namespace BriviNex.BaseLib.Forms.Interaction
{
    /// <summary>
    /// Represents a Windows Forms implementation of <see cref="IInteractionProvider"/>
    /// </summary>
    [PublicAPI]
    [CLSCompliant(true)]
    [ComVisible(false)]
    public class WindowsFormsInteractionProvider : ServiceContainer, IInteractionProvider
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsFormsInteractionProvider"/> class.
        /// </summary>
        /// <param name="parameters">Interaction provider-defined parameters that affect its operation.</param>
        /// <param name="owner">The Win32 window that will own the dialog boxes created by the methods of the interaction provider.</param>
        /// <param name="getProvideControlFunction">Function to get an object that implements <see cref="IProvideControl"/>.</param>
        public WindowsFormsInteractionProvider([NotNull] WindowsFormsInteractionParameters parameters,
            [CanBeNull] IWin32Window owner, [CanBeNull] Func<IServiceProvider, IProvideControl> getProvideControlFunction)
        {
            // Only parameters is required. Owner and getProvideControlFunction may be null.
            Always.RequiresNotNull(parameters, nameof(parameters));

            // This must exist before the services are registered, since it is added at once and
            // passed to the object interaction below.
            this.GenericInteraction = new WindowsFormsGenericInteraction(this);

            // The factory reads parameters.ParallelInteraction when it is invoked, not here. The
            // notifier is reached only through Notifier.
            _initializeNotifier = new Initialize<INotifier>(() => CreateNotifier(owner, parameters.ParallelInteraction));

            this.Owner = owner;
            this.Parameters = parameters;

            this.AddService(typeof(IGenericInteraction), this.GenericInteraction);
            var controlInteraction = new WindowsFormsControlInteraction();
            this.AddService(typeof(IControlInteraction<Control>), controlInteraction);

            #region Object Interaction

            // Without a control factory, the object, view-value, view-sequence and edit-value
            // services are not registered in this container.
            if (getProvideControlFunction != null)
            {
                var objectInteraction = new ControlInteractionObjectInteraction<Control>(controlInteraction,
                    this.GenericInteraction, getProvideControlFunction);
                this.AddService(typeof(IObjectInteraction), objectInteraction);

                // All three wrappers share the one object interaction built above.
                this.AddService(typeof(IViewValueInteraction), new ObjectInteractionViewValueInteraction(objectInteraction));
                this.AddService(typeof(IViewSequenceInteraction), new ObjectInteractionViewSequenceInteraction(objectInteraction));
                this.AddService(typeof(IEditValueInteraction), new ObjectInteractionEditValueInteraction(objectInteraction));
            }

            #endregion // Object Interaction

            // Internet and system interactions receive this provider, which is not yet fully
            // built. Only the steps above have run at this point.
            var internetInteraction = new WindowsFormsInternetInteraction(this);
            this.AddService(typeof(IInternetInteraction), internetInteraction);

            var systemInteraction = new WindowsFormsSystemInteraction(this);
            this.AddService(typeof(ISystemInteraction), systemInteraction);
        }

        #endregion // Construction


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly Initialize<INotifier> _initializeNotifier;

        /// <summary>
        /// Both notifier kinds use the same 375 x 300 area. A new Size is built on each read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static Size NotifierControlAreaSize => new Size(375, 300);

        /// <summary>
        /// Built during type initialization, so its owner is whatever GetMainForm returns at that
        /// moment and is never re-read. ParallelInteraction false selects the simple notifier and
        /// plain message boxes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly WindowsFormsInteractionProvider UserDriven = new WindowsFormsInteractionProvider(
            new WindowsFormsInteractionParameters
            {
                ParallelInteraction = false
            },
            ApplicationUtilities.GetMainForm(), CreateProvideControl);


        [NotNull]
        private INotifier CreateNotifier([CanBeNull] IWin32Window owner, bool useParallelNotifier)
        {
            INotifier result;
            // True selects the parallel notifier and false the simple one. Both get the same
            // owner, which may be null, and the same area size.
            if (useParallelNotifier)
            {
                result = new ParallelNotifier(owner, NotifierControlAreaSize);
            }
            else
            {
                result = new SimpleNotifier(owner, NotifierControlAreaSize);
            }

            return result;
        }


        [NotNull]
        private static IProvideControl CreateProvideControl([NotNull] IServiceProvider serviceProvider)
        {
            #region Type Discovery Service (Design)

            // Both design-time services are optional. When the host lacks one, null is passed on
            // to ProvideControl.
            var typeResolutionService = (ITypeResolutionService) serviceProvider.GetService(typeof(ITypeResolutionService));
            var getTypeService = typeResolutionService == null
                ? null
                : TypeResolutionServiceGetTypeService.GetFrom(typeResolutionService);

            var typeDiscoveryService = (ITypeDiscoveryService) serviceProvider.GetService(typeof(ITypeDiscoveryService));
            var getTypesService = typeDiscoveryService == null
                ? null
                : TypeDiscoveryServiceGetTypesService.GetFrom(typeDiscoveryService);

            #endregion // Type Discovery Service (Design)

            // Design mode is assumed when either licensing reports design time or the process runs
            // inside Visual Studio.
            bool designMode = LicenseManagerUtilities.InDesigntimeMode() || VisualStudioUtilities.RunningInVS;
            return new BriviNex.BaseLib.Forms.Common.Utilities.ProvideControl(getTypeService, getTypesService, designMode);
        }


        #region Properties

        #region Notifier

        /// <summary>
        /// Gets the default Notifier.
        /// </summary>
        /// <value>
        /// The default Notifier.
        /// </value>
        [NotNull]
        public INotifier Notifier => _initializeNotifier.Value;

        #endregion // Notifier


        #region Owner

        /// <summary>
        /// Gets the Win32 window owner.
        /// </summary>
        /// <value>
        /// The Win32 window owner.
        /// </value>
        [CanBeNull]
        public IWin32Window Owner { get; }

        #endregion // Owner


        #region Parameters

        /// <summary>
        /// Gets parameters associated with this interaction provider.
        /// </summary>
        /// <value>
        /// The parameters associated with this interaction provider.
        /// </value>
        [NotNull]
        public WindowsFormsInteractionParameters Parameters { get; }

        #endregion // Parameters


        #endregion // Properties


        #region Shows

        #region ShowFaultNotification

        /// <summary>
        /// Closes the fault notification after given amount of time.
        /// </summary>
        /// <param name="millisecondsTimeout">The interaction timeout, in milliseconds.
        /// Value &lt;see cref="Timeout.Infinite"/&gt; is used for an infinite timeout.</param>
        /// <param name="title">The title string.</param>
        /// <param name="faultObject">The fault object.</param>
        [NotNull]
        public object ShowFaultNotification(int millisecondsTimeout, [NotNull] string title, [CanBeNull] object faultObject)
        {
            Always.RequiresNotNull(title, nameof(title));

            // The fault is shown in a red multiline text box filling the area. The result action
            // is empty because nothing is read back. OK is the default result.
            var (strTitle, strContents) = GenericInteractionUtilities.GetFaultElements(title, faultObject);

            return ShowNotification(() => new TextBox
            {
                Dock = DockStyle.Fill,
                ForeColor = Color.Red,
                Multiline = true,
                Text = strContents,
            },
                (control, result) => { }, DialogResult.OK, millisecondsTimeout,
                strTitle, MessageBoxIcon.Error);
        }

        #endregion // ShowFaultNotification


        #region ShowNotification

        /// <summary>
        /// Shows a new notification.
        /// </summary>
        /// <param name="createControlFunction">The actual notifier thread function to use.</param>
        /// <param name="retrieveResultsAction">The action to retrieve results of interaction before it is closed.</param>
        /// <param name="defaultResult"></param>
        /// <param name="millisecondsTimeout">The interaction timeout, in milliseconds.
        /// Value &lt;see cref="Timeout.Infinite"/&gt; is used for an infinite timeout.</param>
        /// <param name="description">Description of the notification.</param>
        /// <param name="messageBoxIcon">The icon to use with MessageBox, if any.</param>
        /// <returns>
        /// User settings (object).
        /// </returns>
        [NotNull]
        public object ShowNotification<TControl>([NotNull] Func<TControl> createControlFunction,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction, DialogResult defaultResult,
            int millisecondsTimeout,
            [NotNull] string description, MessageBoxIcon messageBoxIcon) where TControl : Control
        {
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // Returns the notifier's result object without waiting for the notification to close.
            return Notifier.Show(createControlFunction, retrieveResultsAction, defaultResult, millisecondsTimeout, description, messageBoxIcon);
        }


        /// <summary>
        /// Shows a new notification, and waits for its completion
        /// (regardless of whether it was closed by user or by countdown to a timeout).
        /// </summary>
        /// <param name="createControlFunction"></param>
        /// <param name="retrieveResultsAction"></param>
        /// <param name="defaultResult"></param>
        /// <param name="millisecondsTimeout"></param>
        /// <param name="description"></param>
        /// <param name="icon"></param>
        /// <param name="cancellationGroup"></param>
        public DialogResult ShowNotificationAndWait<TControl>([NotNull] Func<TControl> createControlFunction,
            [NotNull] Action<TControl, DialogResult> retrieveResultsAction, DialogResult defaultResult,
            int millisecondsTimeout, [LocalizationRequired(true)] [NotNull] string description, MessageBoxIcon icon,
            [CanBeNull] object cancellationGroup) where TControl : Control
        {
            Always.RequiresNotNull(createControlFunction, nameof(createControlFunction));
            Always.RequiresNotNull(retrieveResultsAction, nameof(retrieveResultsAction));
            Always.RequiresNotNull(description, nameof(description));

            // The Show call is passed as a delegate so the notifier can run it and wait within the
            // given cancellation group, which may be null.
            return Notifier.ShowAndWaitInCancellationGroup(() =>
                Notifier.Show(createControlFunction, retrieveResultsAction, defaultResult, millisecondsTimeout, description, icon),
            cancellationGroup);
        }

        #endregion // ShowNotification

        #endregion // Shows


        #region Implementation of ObjectInvariant

        // ReSharper disable once InconsistentNaming

        /// <summary>
        /// Defines invariant conditions for the whole class.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion // Implementation of ObjectInvariant


        [MustUseReturnValue]
        public override string ToString()
        {
            // Fixed identifier for this provider kind, independent of instance state.
            return @"WindowsForms";
        }


        public bool CanInteract()
        {
            // False in a non-interactive session such as a Windows service, and whenever
            // SafeGetTitle returns a non-empty title.
            return Environment.UserInteractive &&
                String.IsNullOrEmpty(ConsoleUtilities.SafeGetTitle());
        }


        public IGenericInteraction GenericInteraction { get; }


        /// <summary>
        /// Fixed values: this provider always asks to silence other console output and never to
        /// silence other windows.
        /// </summary>
        public bool SilenceOtherConsole => true;


        public bool SilenceOtherWindows => false;
    }
}
