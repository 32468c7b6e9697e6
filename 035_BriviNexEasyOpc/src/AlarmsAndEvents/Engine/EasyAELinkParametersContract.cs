/*
 * Declares Code Contracts preconditions for the setters of _EasyAELinkParameters. In any
 * implementation rewritten with contracts, a value that fails one of them raises
 * ArgumentOutOfRangeException. No getter contracts are given here.
 */
using System;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine
{
    [ContractClassFor(typeof(_EasyAELinkParameters))]
    internal abstract class EasyAELinkParametersContract : _EasyAELinkParameters
    {
        #region Construction

        protected EasyAELinkParametersContract()
        {
        }

        #endregion

        #region _EasyAELinkParameters

        public abstract string DisplayString { get; }

        public abstract string StandardName { get; set; }

        public int LinkRetrialDelay
        {
            set
            {
                // Zero is accepted; only negative delays are rejected, so 0 passes and -1 throws.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public int BufferSize
        {
            set
            {
                // The same bound as LinkRetrialDelay applies, so a buffer size of 0 passes.
                Contract.Requires<ArgumentOutOfRangeException>(value >= 0);
            }
        }

        public int FastestNotificationRate
        {
            set
            {
                // Both notification rates are checked by TimeoutUtilities.IsNonzeroTimeout rather
                // than by a plain range test, so the accepted values are whatever that helper
                // allows.
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

        public int SlowestNotificationRate
        {
            set
            {
                Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value));
            }
        }

        Type _EasyAELinkParameters.GetType() { return GetType(); }

        #endregion
    }
}
