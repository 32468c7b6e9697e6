/*
 * Contract class for _OpcComputerAndServerDialog. ServerDescriptor is the only member with
 * conditions: it is non-null on get and requires non-null on set. ManualNodes, ServerFamilies, the
 * ComputerElement and ServerElement results, the appearance members and the dialog members Tag,
 * Reset and ShowDialog are abstract and unconstrained.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Network;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcComputerAndServerDialog))]
    abstract class OpcComputerAndServerDialogContract : _OpcComputerAndServerDialog
    {
        #region Object Model

        public abstract string DisplayString { [Pure] get; }

        public abstract object Tag { get; set; }

        public abstract void Reset();

        /// <summary>
        /// Owner defaults to null, and no condition is placed on it.
        /// </summary>
        public abstract DialogResult ShowDialog(
            IWin32Window owner = null);

        #endregion

        #region _OpcComputerAndServerDialog Interface Implementation

        Type _OpcComputerAndServerDialog.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        public abstract bool ManualNodes { get; set; }

        public abstract ServerFamilies ServerFamilies { get; set; }

        public ServerDescriptor ServerDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return default(ServerDescriptor);
            }
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// These are getter-only with no null rule, so the contract does not promise these results
        /// exist.
        /// </summary>
        public abstract ComputerElement ComputerElement { get; }
        
        public abstract ServerElement ServerElement { get; }

        public abstract bool RetainAppearance { get; set; }

        public abstract void RevertAppearance();

        public abstract SizeF SizeFactor { get; set; }

        public abstract string SizeFactorName { get; set; }

        #endregion
    }
}
