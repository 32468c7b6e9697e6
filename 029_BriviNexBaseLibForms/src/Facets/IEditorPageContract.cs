// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Forms.Facets
{
    using System.Diagnostics.Contracts;
    using System.Windows.Forms;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    ///   Contract for the <see cref = "IEditorPage" /> class.
    /// </summary>
    [ContractClassFor(typeof(IEditorPage))]
    internal abstract class IEditorPageContract : IEditorPage
    {
        /// <summary>
        ///   Creates the control.
        /// </summary>
        public Control CreateControl()
        {
            // Implementers must return a non-null control. Under Code Contracts only the
            // postcondition in this body applies, not the value returned.
            ContractUtils.EnsuresNotNullResult<Control>();

            return default(Control);
        }

        /// <summary>
        ///   Gets a data from the specified control.
        /// </summary>
        /// <param name = "control">The control from which to get the data.</param>
        public void GetData(Control control)
        {
            // Implementers may assume the control is not null.
            ContractUtils.RequiresNotNull(control, "control");
        }

        /// <summary>
        ///   Puts data into the specified control.
        /// </summary>
        /// <param name = "control">The control into which to put the data.</param>
        public void SetData(Control control)
        {
            // Callers must pass a non-null control.
            ContractUtils.RequiresNotNull(control, "control");
        }
    }
}
