/*
 * Contract class bound by ContractClassFor to _OpcBrowseInputs. It states no conditions:
 * DisplayString and EnabledServerFamilies stay abstract, and the explicit GetType only forwards to
 * Object.GetType.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseInputs))]
    abstract class OpcBrowseInputsContract : _OpcBrowseInputs
    {
        #region Object Model

        public abstract string DisplayString { [Pure] get; }

        #endregion

        #region _OpcBrowseInputs Interface Implementation

        Type _OpcBrowseInputs.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        public abstract ServerFamilies EnabledServerFamilies { get; set; }

        #endregion
    }
}
