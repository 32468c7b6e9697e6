namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
#if CONTRACTS_FULL

    //
    // The [ContractClassFor] means that this class defines the contracts for
    // its corresponding interface.
    //
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_EasyUAEngineParameters))]
    internal abstract class _EasyUAEngineParametersContract : _EasyUAEngineParameters
    {
        #region _EasyUAEngineParameters _Members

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

        public float AutomaticPublishingFactor
        {
            set
            {
                //
                // Not NaN and not infinite
                // 
                System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(!float.IsNaN(value));
                System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(!float.IsInfinity(value));

                System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(value > 0.0f);
            }
        }

        public int FastestAutomaticPublishingInterval
        {
            set
            {
                System.Diagnostics.Contracts.Contract.Requires<System.ArgumentOutOfRangeException>(value > 0);
            }
        }

        public abstract int GarbageCollectionPeriod { get; set; }
        public abstract bool AllowCertificatePrompt { get; set; }
        public abstract string ApplicationCertificateStore { get; set; }
        public abstract string ApplicationCertificateSubject { get; set; }
        public abstract string ApplicationName { get; set; }
        public abstract string ApplicationUriString { get; set; }
        public abstract UAConfigurationSources ConfigurationSources { get; set; }
        public abstract string ProductUriString { get; set; }
        public abstract int RetrialDelay { get; set; }
        public abstract int ReconnectionPeriod { get; set; }
        public abstract string TrustedPeersCertificateStore { get; set; }
        public abstract bool UseParallelNotifier { get; set; }

        #endregion

        #region Explicit interface implementation

        System.Type _EasyUAEngineParameters.GetType()
        {
            return GetType();
        }

        #endregion

    }
#endif
}
