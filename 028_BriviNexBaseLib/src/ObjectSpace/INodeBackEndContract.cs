/*
 * Attaches to INodeBackEnd, through ContractClassFor, the postcondition that Name never returns
 * null; Dispose stays abstract and carries no contract.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.NodeSpace.Internal;

namespace BriviNex.BaseLib.ObjectSpace
{

#region INodeBackEndContract Class

[ContractClassFor(typeof(INodeBackEnd))]
abstract class INodeBackEndContract : INodeBackEnd
{

#region INodeBackEnd Members

    string INodeBackEnd.Name
    {
        get
        {
            // The postcondition is checked against each implementation's result, so an
            // implementation that returns a null name breaks the contract.
            ContractUtils.EnsuresNotNullResult<string>();

            return null;
        }
    }

    #endregion

    #region IDisposable Members

    public abstract void Dispose();

    #endregion
}

#endregion

}
