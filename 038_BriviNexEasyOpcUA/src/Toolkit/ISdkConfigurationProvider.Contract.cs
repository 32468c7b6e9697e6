/*
 * Ties an abstract class to ISdkConfigurationProvider through ContractClassFor, so Code Contracts
 * can take that interface's conditions from here.
 */
#region Using directives

using System.Diagnostics.Contracts;

#endregion

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [ContractClassFor(typeof(ISdkConfigurationProvider))]
    abstract class SdkConfigurationProviderContract : ISdkConfigurationProvider
    {
        protected SdkConfigurationProviderContract()
        {
        }
    }
}
