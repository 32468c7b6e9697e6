/*
 * Links the _FormCommonDialog interface to a contract class through the Code Contracts attribute,
 * so contract tooling reads that interface's conditions here; only the explicit GetType has a
 * body.
 */
using System.Diagnostics.Contracts;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms
{
    [ContractClassFor(typeof(_FormCommonDialog))]
    internal abstract class FormCommonDialogContract : _FormCommonDialog
    {
        /// <inheritdoc cref="_FormCommonDialog.DisplayString"/>
        public abstract string DisplayString { get; }

        /// <inheritdoc cref="_FormCommonDialog.Tag"/>
        public abstract object Tag { get; set; }

        public abstract bool RetainAppearance { get; set; }

        /// <inheritdoc cref="_FormCommonDialog.Reset"/>
        public abstract void Reset();

        public abstract void RevertAppearance();

        /// <inheritdoc cref="_FormCommonDialog.ShowDialog"/>
        public abstract DialogResult ShowDialog(IWin32Window owner = null);

        System.Type _FormCommonDialog.GetType()
        {
            // Simple name lookup skips explicit implementations, so this calls object.GetType and
            // returns the runtime type instead of recursing.
            return GetType();
        }
    }
}
