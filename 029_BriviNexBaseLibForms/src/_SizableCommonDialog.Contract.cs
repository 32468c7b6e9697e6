/*
 * Links the _SizableCommonDialog interface to its Code Contracts contract class. It lists the same
 * members as the _FormCommonDialog contract plus SizeFactor and SizeFactorName, all abstract
 * except the explicit GetType.
 */
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Being abstract and internal, it cannot be instantiated and is not visible outside this
    /// assembly.
    /// </summary>
    [ContractClassFor(typeof(_SizableCommonDialog))]
    internal abstract class SizableCommonDialogContract : _SizableCommonDialog
    {
        /// <inheritdoc cref="_SizableCommonDialog.DisplayString"/>
        public abstract string DisplayString { get; }

        /// <inheritdoc cref="_SizableCommonDialog.Tag"/>
        public abstract object Tag { get; set; }

        /// <inheritdoc cref="_SizableCommonDialog.RetainAppearance"/>
        public abstract bool RetainAppearance { get; set; }

        /// <inheritdoc cref="_SizableCommonDialog.SizeFactor"/>
        public abstract SizeF SizeFactor { get; set; }

        /// <inheritdoc cref="_SizableCommonDialog.SizeFactorName"/>
        public abstract string SizeFactorName { get; set; }

        /// <inheritdoc cref="_SizableCommonDialog.Reset"/>
        public abstract void Reset();

        /// <inheritdoc cref="_SizableCommonDialog.RevertAppearance"/>
        public abstract void RevertAppearance();

        /// <inheritdoc cref="_SizableCommonDialog.ShowDialog"/>
        public abstract DialogResult ShowDialog(IWin32Window owner = null);

        System.Type _SizableCommonDialog.GetType()
        {
            // An explicit interface member is not found by simple name, so this reaches
            // object.GetType and does not recurse.
            return GetType();
        }
    }
}
