using System.Windows.Forms;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Controls
{
    /// <summary>
    /// A set of helper methods operating on <see cref="Control"/>s.
    /// </summary>
    internal static class ControlHelper
    {
        /// <summary>
        /// Checks whether the specified control or any of the deeper controls have a focus.
        /// </summary>
        /// <param name="c">
        /// A control to test.
        /// </param>
        /// <returns>
        /// true if the control or any deeper control has a focus; otherwise false.
        /// </returns>
        /// <remarks>
        /// <para>
        /// This method goes down the tree of controls and tests the focus for each one of them (unless
        /// it is determined that the control has no other controls inside).
        /// This way, the method detects the situation when the control specified, or some of its controls contained,
        /// has a focus. This would otherwise not be detected with the <b>Focused</b> property, which only reports
        /// for the control that itself has the focus without additional interpretation in case its contents
        /// have a focus.
        /// </para>
        /// </remarks>
        [ContractAnnotation("c: null => false")]
        public static bool IsFocused([CanBeNull] Control c)
        {
            // A null control never counts as focused, matching the contract annotation.
            if (c == null)
                return false;
            // Checked before recursion so a directly focused control returns without walking its
            // children.
            if (c.Focused)
                return true;
            if (c.Controls.Count == 0)
                return false; // That's our "can't get any deeper" base case
            // Depth-first search that stops at the first focused descendant, so later siblings are
            // not visited.
            foreach (Control control in c.Controls)
            {
                if (IsFocused(control))
                    return true;
            }
            // Reached only when neither this control nor any visited descendant reported focus.
            return false;
        }

        /// <summary>
        /// Physically transfers focus to the specified control, or to any deeper control if the control itself
        /// can physically not receive the focus.
        /// </summary>
        /// <param name="c">
        /// A control to receive focus.
        /// </param>
        /// <returns>
        /// true if a control has received focus; otherwise false.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Unlike the <b>Focus</b> method, this method does more than just the call to <b>Focus</b>.
        /// </para>
        /// <para>
        /// Because not every control can be focused directly, or because some controls are
        /// containers (panels for example) that themselves cannot get a focus (yet, their contents may
        /// be focusable), this method checks whether the physical transfer was performed on the topmost level.
        /// There may of course be situation when there are no focusable controls in any deeper levels and
        /// the focus cannot be transferred, but it usually works reasonably - better than the plain
        /// <b>Focus</b> call.
        /// </para>
        /// <para>
        /// This method is intended to be invoked from the command handler handling the
        /// <see cref="Command.ActivatePrimary"/> command for the main GUI element.
        /// </para>
        /// </remarks>
        [ContractAnnotation("c: null => false")]
        public static bool FocusControlOrDeeper([CanBeNull] Control c)
        {
            // A null control never receives focus, matching the contract annotation.
            if (c == null)
                return false;
            // Already focused counts as success, which avoids a redundant Focus call.
            if (c.Focused)
                return true;
            // Only tab stops are asked to take focus directly; containers fall through to their
            // children.
            if (c.TabStop)
            {
                // Focus can return false even for a tab stop, for example when hidden or disabled,
                // so children are still tried.
                if (c.Focus())
                    return true;
            }
            // Children are tried in collection order, and the first one that takes focus ends the
            // search.
            foreach (Control control in c.Controls)
            {
                if (FocusControlOrDeeper(control))
                    return true;
            }
            return false; // Beware: We do not try to implicitly carry the handling to form-owned windows.
        }
    }
}
