/*
 * Contract class for _OpcBrowseMode. Apart from the explicit GetType, which forwards to
 * Object.GetType, every member is left abstract. No conditions therefore apply to the anchor and
 * selection element types or to the ManualNodes, MultiSelect and ShowListBranches flags.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseMode))]
    abstract class OpcBrowseModeContract : _OpcBrowseMode
    {
        #region Object Model

        public abstract string DisplayString { [Pure] get; }

        #endregion

        #region _OpcBrowseMode Interface Implementation

        Type _OpcBrowseMode.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        public abstract OpcElementType AnchorElementType { get; set; }

        public abstract bool ManualNodes { get; set; }

        public abstract bool MultiSelect { get; set; }

        public abstract OpcElementType SelectElementType { get; set; }

        public abstract bool ShowListBranches { get; set; }

        #endregion
    }
}
