using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using System.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// A simple notifier.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class SimpleNotifier : INotifier
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SimpleNotifier() :
            this(null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">
        ///   The object that owns the notifier.
        /// </param>
        public SimpleNotifier([CanBeNull] IWin32Window owner) :
            this(owner, GetNotifierPanelSize())
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="owner">
        ///   The object that owns the notifier.
        /// </param>
        /// <param name="controlAreaSize">The size of the contol area.</param>
        public SimpleNotifier([CanBeNull] IWin32Window owner, Size controlAreaSize)
        {
            // Owner may be null, meaning the notifier has no owning window. ControlAreaSize is
            // taken as given, with no range check.
            Owner = owner;
            ControlAreaSize = controlAreaSize;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="controlAreaSize">The size of the contol area.</param>
        public SimpleNotifier(Size controlAreaSize) :
            this(null, controlAreaSize)
        {
        }

        /// <summary>
        /// Returns the first Button from GetChildControlTreeEnumerable whose DialogResult equals
        /// defaultResult. Returns null when none matches, and when several match, enumeration order
        /// decides which is returned.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private static Button FindAcceptButton([NotNull] Control control, DialogResult defaultResult)
        {
            ContractUtils.RequiresNotNull(control, "control");
            return control.GetChildControlTreeEnumerable().OfType<Button>().
                FirstOrDefault(c => c.DialogResult == defaultResult);
        }

        /// <summary>
        /// Like FindAcceptButton, but always looks for DialogResult.Cancel. Returns null if the
        /// control has no such button.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        private static Button FindCancelButton([NotNull] Control control)
        {
            ContractUtils.RequiresNotNull(control, "control");
            return control.GetChildControlTreeEnumerable().OfType<Button>().
                FirstOrDefault(c => c.DialogResult == DialogResult.Cancel);
        }

        /// <summary>
        /// Each call builds a SimpleNotifierForm and disposes it, only to read its PanelSize. Both
        /// the parameterless and the owner-only constructors pay this cost on every construction.
        /// </summary>
        private static Size GetNotifierPanelSize()
        {
            using (SimpleNotifierForm form = new SimpleNotifierForm())
            {
                return form.PanelSize;
            }
        }

        #region Private methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private DialogResult ShowControl([NotNull] Control control, DialogResult defaultResult,
            int millisecondsTimeout, [NotNull] string description, MessageBoxIcon messageBoxIcon)
        {
            // Both arguments must be non-null. An empty description is still accepted.
            ContractUtils.RequiresNotNull(control, "control");
            ContractUtils.RequiresNotNull(description, "description");
            return default(DialogResult);
        }

        #endregion

        #region INotifier Members

        /// <summary>
        /// Gets the owner of the notifier.
        /// </summary>
        [CanBeNull]
        public IWin32Window Owner { get; private set; }

        /// <summary>
        /// Gets the size of the content area that a notification window can hold.
        /// </summary>
        public Size ControlAreaSize { get; private set; }

        #endregion
    }
}
