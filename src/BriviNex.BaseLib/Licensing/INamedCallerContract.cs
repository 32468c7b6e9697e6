/*
 * Contract class for INamedCaller, whose CallerName getter states only the postcondition that
 * every implementation returns a non-null name.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Licensing
{
    [ContractClassFor(typeof(INamedCaller))]
    internal abstract class INamedCallerContract : INamedCaller
    {
        #region Property implementations

        public string CallerName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                // This return value exists only so the getter compiles; the postcondition above is
                // what counts.
                return default(string);
            }
        }

        #endregion
    }

}
