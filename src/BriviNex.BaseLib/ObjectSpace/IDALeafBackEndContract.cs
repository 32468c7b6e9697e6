/*
 * Registers a contract class for ILeafBackEnd that adds no conditions: Name and Dispose stay
 * abstract, so implementations are bound only by the interface itself.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.BaseLib.ObjectSpace
{

#region IDALeafBackEndContract Class

[ContractClassFor(typeof(ILeafBackEnd))]
abstract class IDALeafBackEndContract : ILeafBackEnd
{

#region ILeafBackEnd Members

    public abstract string Name { get; }

    #endregion


    #region IDisposable Members

    public abstract void Dispose();

    #endregion
}

#endregion

}
