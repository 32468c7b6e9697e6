namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
#if CONTRACTS_FULL

    //
    // The [ContractClassFor] means that this class defines the contracts for
    // its corresponding interface.
    //
    [System.Diagnostics.Contracts.ContractClassFor(typeof(_EasyUAClientMode))]
    internal abstract class _EasyUAClientModeContract : _EasyUAClientMode
    {
        #region _EasyUAClientMode _Members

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

        #endregion

        #region Explicit interface implementation

        System.Type _EasyUAClientMode.GetType()
        {
            return GetType();
        }

        #endregion

    }
#endif
}
