/*
 * Gives IDAComponentBackEnd one postcondition: RootBackEnd must not return null. Dispose stays
 * abstract and carries no conditions.
 */
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(IDAComponentBackEnd))]
    internal abstract class IDAComponentBackEndContract : IDAComponentBackEnd
    {
        public IDABranchBackEnd RootBackEnd
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<IDABranchBackEnd>();
                // This return only satisfies the compiler; the contract call above is what
                // matters.
                return null;
            }
        }

        public abstract void Dispose();
    }
}
