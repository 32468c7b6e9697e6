namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
#if CONTRACTS_FULL

    //
    // The [ContractClassFor] means that this class defines the contracts for
    // its corresponding interface.
    //
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_UAEndpointSelectionPolicy))]
    internal abstract class _UAEndpointSelectionPolicyContract : _UAEndpointSelectionPolicy
    {
        #region _UAEndpointSelectionPolicy _Members

        //
        // All members of the interface must be stubbed out here.
        //

        public abstract string DisplayString { get; }

        public object Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public abstract string StandardName { get; set; }

        public abstract bool AllowZeroSecurityLevel { get; set; }

        public abstract UAMessageSecurityModes AllowedMessageSecurityModes { get; set; }

        public abstract bool EnforceSamePort { get; set; }

        public abstract bool EnforceSameSite { get; set; }

        public abstract BriviNex.BaseLib.Sign MessageSecurityPreference { get; set; }

        public string SecurityPolicyUriString
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set
            {
            }
        }

        #endregion

        #region Explicit interface implementation

        System.Type _UAEndpointSelectionPolicy.GetType()
        {
            return GetType();
        }

        #endregion

    }
#endif
}
