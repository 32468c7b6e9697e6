/*
 * Declares the Code Contracts for the _ComputerBrowserDialog interface. The SelectedName and
 * Description getters must return non-null strings, and the other members carry no contract. The
 * explicit GetType implementation forwards to object.GetType.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [ContractClassFor(typeof(_ComputerBrowserDialog))]
    internal abstract class _ComputerBrowserDialogContract : _ComputerBrowserDialog
    {
        #region Implementation of Interface _ComputerBrowserDialog

        public string SelectedName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
        }

        public abstract string DisplayString { get; }

        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            // This setter is empty, so no precondition is placed on values assigned to
            // Description.
            set { }
        }

        public abstract object Tag { get; set; }

        public abstract DialogResult ShowDialog(IWin32Window owner = null);

        /// <summary>
        /// Inside the explicit implementation the unqualified GetType() resolves to object.GetType,
        /// not to this method, so it does not recurse.
        /// </summary>
        Type _ComputerBrowserDialog.GetType()
        {
            return GetType();
        }

        public abstract void Reset();

        #endregion
    }
}
