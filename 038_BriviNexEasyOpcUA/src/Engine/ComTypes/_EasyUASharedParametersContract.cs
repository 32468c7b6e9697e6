namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
#if CONTRACTS_FULL

    //
    // The [ContractClassFor] means that this class defines the contracts for
    // its corresponding interface.
    //
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_EasyUASharedParameters))]
    internal abstract class _EasyUASharedParametersContract : _EasyUASharedParameters
    {
        #region _EasyUASharedParameters _Members

        //
        // All members of the interface must be stubbed out here.
        //

        public abstract string DisplayString { get; }

        public object Clone()
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }

        public EasyUAEngineParameters EngineParameters
        {
            get
            {
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<EasyUAEngineParameters>();
                return default(EasyUAEngineParameters);
            }
            set
            {
                //
                // None of the objects used for OPC client parameters are allowed to be null.
                //
                BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract string StandardName { get; set; }

        #endregion

        #region Explicit interface implementation

        System.Type _EasyUASharedParameters.GetType()
        {
            return GetType();
        }

        #endregion

    }
#endif
}
