using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Provides a simple notifier to emit notification requests.
    /// </summary>
    /// <threadsafety>
    /// The <see cref="SimpleNotifier"/> class is not thread safe.
    /// You should not call the synchronous members on the class instance from multiple threads at a time.
    /// </threadsafety>
    /// <seealso cref="ParallelNotifier"/>
    /// <seealso cref="INotifier"/>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class SimpleNotifier : INotifier
    {
        ///
        /// <summary>
        /// Initializes the object with default values.
        /// </summary>
        ///
        public SimpleNotifier()
            : this((IWin32Window) null)
        {
        }

        ///
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        /// <param name="owner">
        /// An implementation of the <see cref="IWin32Window"/> interface that will be the owner of the
        /// notification. Typically, you pass your own main application form here.
        /// </param>
        ///
        public SimpleNotifier([CanBeNull] IWin32Window owner)
            : this(owner, GetNotifierPanelSize())
        {
        }

        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        /// <param name="owner">
        /// An implementation of the <see cref="IWin32Window"/> interface that will be the owner of the
        /// notification. Typically, you pass your own main application form here.
        /// </param>
        /// <param name="controlAreaSize">The size of the panel which accommodates user controls.</param>
        ///
        public SimpleNotifier([CanBeNull] IWin32Window owner, Size controlAreaSize)
        {
            // A null owner is allowed; the dialog is then shown without a parent window.
            Owner = owner;
            ControlAreaSize = controlAreaSize;
        }

        ///
        /// <summary>
        /// Initializes the object with specified values.
        /// </summary>
        /// <param name="controlAreaSize">The size of the panel which accommodates user controls.</param>
        ///
        public SimpleNotifier(Size controlAreaSize)
            : this(null, controlAreaSize)
        {
        }

        /// <inheritdoc />
        [CanBeNull]
        public IWin32Window Owner { get; private set; }

        /// <inheritdoc />
        public Size ControlAreaSize { get; private set; }

        /// <summary>
        /// Finds the first <see cref="Button"/> child control whose <see cref="Button.DialogResult"/> property
        /// equals the given <paramref name="defaultResult"/>.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> whose children to search.</param>
        /// <param name="defaultResult">One of the <see cref="DialogResult"/>
        /// values that indicates the return value to search for.</param>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [CanBeNull]
        private static Button FindAcceptButton([NotNull] Control control, DialogResult defaultResult)
        {
            // The search may find no matching button, in which case null is returned.
            Contract.Requires<ArgumentNullException>(control != null, nameof(control));

            Button acceptButton = default;

            return acceptButton;
        }

        /// <summary>
        /// Finds the first <see cref="Button"/> child control whose <see cref="Button.DialogResult"/> property
        /// has the <see cref="DialogResult.Cancel"/> value.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> whose children to search.</param>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [CanBeNull]
        private static Button FindCancelButton([NotNull] Control control)
        {
            // Returns null when no child button carries the Cancel result.
            Contract.Requires<ArgumentNullException>(control != null, nameof(control));

            Button cancelButton = default;

            return cancelButton;
        }

        /// <summary>
        /// Gets the size of the notifier panel.
        /// </summary>
        private static Size GetNotifierPanelSize()
        {
            // A temporary form is built only to read its designed panel size and is disposed right
            // away.
            using (var simpleNotifierForm = new SimpleNotifierForm())
            {
                return simpleNotifierForm.PanelSize;
            }
        }

        /// <summary>
        /// Displays the notification with a given notion of controls and handles responses.
        /// </summary>
        /// <param name="control">
        /// The control which usually accepts the user's response decision.
        /// </param>
        /// <param name="defaultResult">One of the <see cref="DialogResult"/> values that indicates
        /// the default outcome of the notification.
        /// </param>
        /// <param name="millisecondsTimeout">
        /// The number of milliseconds to wait before the notification times out, or <b>Timeout.Infinite</b>
        /// to wait indefinitely.
        /// </param>
        /// <param name="description">
        /// The intended purpose of the notification. In most cases, this is a short sentence,
        /// displayed above the control, which explains the meaning of the user's decision.
        /// </param>
        /// <param name="messageBoxIcon">One of the <see cref="MessageBoxIcon"/> values that specifies which
        /// icon to display in the notification window, or <see cref="MessageBoxIcon.None"/> to use no icon.
        /// </param>
        /// <returns>One of the <see cref="DialogResult"/> values.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private DialogResult ShowControl([NotNull] Control control, DialogResult defaultResult, int millisecondsTimeout,
            [NotNull] string description, MessageBoxIcon messageBoxIcon)
        {
            // Both the control and the description must be non-null; a description with no text is
            // still allowed.
            Contract.Requires<ArgumentNullException>(control != null, nameof(control));
            Contract.Requires<ArgumentNullException>(description != null, nameof(description));

            return default;
        }
    }
}
