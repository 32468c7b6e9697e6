/*
 * Declares Code Contracts conditions for _EasyAELinkParameters, which ContractClassFor attaches to
 * implementations of that interface. Clone must return non-null. LinkRetrialDelay and BufferSize
 * accept any non-negative value, zero included. The two notification rates must pass
 * TimeoutUtilities.IsNonzeroTimeout. Every failed setter check raises ArgumentOutOfRangeException.
 */
using System;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading.Utilities;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Engine.ComTypes
{
    #region _EasyAELinkParameters

    [ContractClassFor(typeof(_EasyAELinkParameters))]
    abstract class EasyAELinkParametersContract : _EasyAELinkParameters
    {
        #region Object cloning

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default;
        }

        #endregion

        public abstract string DisplayString { get; }

        public int LinkRetrialDelay
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
        }

        public int BufferSize
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(value >= 0); }
        }

        public int FastestNotificationRate
        {
            // Acceptance here is decided wholly by TimeoutUtilities.IsNonzeroTimeout, not by the
            // plain value >= 0 test used for the two setters above.
            set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
        }

        public int SlowestNotificationRate
        {
            set { Contract.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsNonzeroTimeout(value)); }
        }

        public abstract string StandardName
        {
            get;

            set;
        }

        #region Type Support

        System.Type _EasyAELinkParameters.GetType()
        {
            return GetType();
        }

        #endregion
    }

    #endregion
}
