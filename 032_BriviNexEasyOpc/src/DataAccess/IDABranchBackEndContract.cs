/*
 * Links to IDABranchBackEnd through ContractClassFor so that Code Contracts can attach conditions
 * to its implementations. Every member here is left abstract, so no precondition or postcondition
 * is added for any of them.
 */
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;


namespace BriviNex.EasyOpc.DataAccess
{
    [ContractClassFor(typeof(IDABranchBackEnd))]
    internal abstract class IDABranchBackEndContract : IDABranchBackEnd
    {
        public abstract string Name
        {
            get;
        }

        public abstract IBranchBackEnd AddBranch(string name);

        public abstract ILeafBackEnd AddLeaf(string name);

        public abstract void RemoveAllNodes();

        public abstract void RemoveBranch(string name);

        public abstract void RemoveLeaf(string name);
        
        public abstract void Dispose();
    }
}
