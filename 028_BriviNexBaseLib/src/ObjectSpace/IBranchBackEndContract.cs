/*
 * Declares, for the Code Contracts tools, the conditions every IBranchBackEnd implementation must
 * meet. AddBranch and AddLeaf take a non-null name and promise a non-null back end in return.
 * RemoveBranch and RemoveLeaf take a non-null name. RemoveAllNodes adds no condition, and Name and
 * Dispose stay abstract, so they carry no contract here.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ObjectSpace
{

#region IBranchBackEndContract Class

[ContractClassFor(typeof(IBranchBackEnd))]
abstract class IBranchBackEndContract : IBranchBackEnd
{

#region IBranchBackEnd Members

    public abstract string Name { get; }

    IBranchBackEnd IBranchBackEnd.AddBranch(string name)
    {
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.EnsuresNotNullResult<IBranchBackEnd>();

        return null;
    }

    ILeafBackEnd IBranchBackEnd.AddLeaf(string name)
    {
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.EnsuresNotNullResult<ILeafBackEnd>();

        return null;
    }

    void IBranchBackEnd.RemoveAllNodes()
    {
    }

    void IBranchBackEnd.RemoveBranch(string name)
    {
        ContractUtils.RequiresNotNull(name, "name");
    }

    void IBranchBackEnd.RemoveLeaf(string name)
    {
        ContractUtils.RequiresNotNull(name, "name");
    }

    #endregion

    #region IDisposable Members

    public abstract void Dispose();

    #endregion
}

#endregion

}
