using System;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Internal. An improved common dialog.
    /// </summary>
    [ComVisible(false)]
    [System.ComponentModel.Description("Internal. An improved common dialog.")]
    [Annotations.Designable()]
    [System.ComponentModel.Designer(typeof(ConcreteCommonDialogDesigner))]
    [System.ComponentModel.DisplayName("Concrete Common Dialog")]
    [System.ComponentModel.ToolboxItem(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, " +
        "Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]

    public class ConcreteCommonDialog : CommonDialog, ILicensingContextHolder
    {
        /// <summary>
        /// Licensing context.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull] private LicensingContext _licensingContext = new LicensingContext();

        /// <summary>
        /// A public parameterless constructor is required for designer and tester instantiation.
        /// </summary>
        public ConcreteCommonDialog()
        {
        }

        /// <summary>
        /// Resets the properties of a common dialog box to their default values.
        /// </summary>
        public override void Reset()
        {
        }

        /// <summary>
        /// Sets an object associated with the dialog.
        /// </summary>
        /// <param name="tag"> The object to be stored in the dialog's <see cref="CommonDialog.Tag" /> property. </param>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        [System.ComponentModel.Description("Sets an object associated with the dialog.")]
        public void SetTag([CanBeNull] object tag)
        {
            // Tag is settable on CommonDialog; this method exposes the same assignment as a call,
            // and null is accepted.
            Tag = tag;
        }

        #region ILicensingContextHolder Members

        /// <summary>
        /// Gets sets the licensing context used in instances where the component has limited
        /// functionality in design mode, but lifts the limitations at run-time.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        LicensingContext ILicensingContextHolder.Context
        {
            get
            {
                var licensingContextHolder = ((System.ComponentModel.IComponent) this).GetSiteService<ILicensingContextHolder>();
                // A site service that also implements ILicensingContextHolder takes precedence, so
                // a dialog hosted in a designer or container shares that context; the stored field
                // is used only when no such service is found.
                return (licensingContextHolder != null) ? licensingContextHolder.Context : _licensingContext;
            }
            set
            {
                // A null context is rejected before assignment, so the field declared NotNull
                // never holds null.
                Always.RequiresNotNull(value, nameof(value));
                // While a site supplies a holder, this stored value is not returned by the getter;
                // it takes effect only once no such service is found.
                _licensingContext = value;
            }
        }

        #endregion

        /// <summary>
        /// No window is shown, so ShowDialog on this type always reports DialogResult.Cancel, as
        /// CommonDialog maps a false return to Cancel.
        /// </summary>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            return false;
        }

        /// <summary>
        /// Object invariant is a false method: satisfies Code Contracts.
        /// Source: http://stackoverflow.com/questions/17587275/code-contracts-invariants-what-is-going-on-with-objectinvariant-methods
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
