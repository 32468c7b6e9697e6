namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
#if CONTRACTS_FULL

    //
    // The [ContractClassFor] means that this class defines the contracts for
    // its corresponding interface.
    //
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_UACertificateAcceptancePolicy))]
    internal abstract class _UACertificateAcceptancePolicyContract : _UACertificateAcceptancePolicy
    {
        #region _UACertificateAcceptancePolicy _Members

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

        public abstract bool AcceptAnyCertificate { get; set; }

        public abstract bool AllowUserAcceptCertificate { get; set; }

        public abstract bool IsEndpointUrlStringTrusted(string endpointUrlString);

        public abstract void TrustEndpointUrlString(string endpointUrlString);

        public abstract void DistrustEndpointUrlString(string endpointUrlString);

        #endregion

        #region Explicit interface implementation

        System.Type _UACertificateAcceptancePolicy.GetType()
        {
            return GetType();
        }

        #endregion

    }
#endif
}
