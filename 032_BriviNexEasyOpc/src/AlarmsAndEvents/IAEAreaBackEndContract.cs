using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// Code Contracts reads the members of this class as the contract of the interface; the class
    /// is never instantiated or called directly.
    /// </summary>
    [ContractClassFor(typeof(IAEAreaBackEnd))]
    internal abstract class IAEAreaBackEndContract : IAEAreaBackEnd
    {
        #region Contract-only methods
        /// <summary>
        /// Implements <see cref="IDisposable.Dispose"/>.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Gets the area's name, which forms the last component of its <see cref="QualifiedName"/>. Never <see langword="null"/>.
        /// </summary>
        /// <seealso cref="QualifiedName"/>
        public abstract string Name
        {
            // The getter is abstract, so no non-null postcondition is declared here, although the
            // summary above promises a non-null name.
            get;
        }
        #endregion

        #region Contract-only methods - IBranchBackEnd

        /// <summary>
        /// Adds an new branch object to the address space child node list.
        /// </summary>
        /// <param name="name">The new branch's name. May not be <see langword="null"/>.</param>
        /// <seealso cref="IBranchBackEnd.AddBranch"/>
        public abstract IBranchBackEnd AddBranch(string name);

        /// <summary>
        /// Adds a new leaf object to the address space child node list.
        /// </summary>
        /// <param name="name">The new leaf's name. May not be <see langword="null"/>.</param>
        /// <seealso cref="IBranchBackEnd.AddLeaf"/>
        public abstract ILeafBackEnd AddLeaf(string name);

        /// <summary>
        /// Removes all child nodes (both branches and leafs) in this branch object from the address space.
        /// </summary>
        /// <seealso cref="IBranchBackEnd.RemoveAllNodes"/>
        public abstract void RemoveAllNodes();

        /// <summary>
        /// Removes a branch child node with a given name from the address space child node list.
        /// </summary>
        /// <param name="name">The name of the branch to remove. May not be <see langword="null"/>.</param>
        /// <seealso cref="IBranchBackEnd.RemoveBranch"/>
        public abstract void RemoveBranch(string name);

        /// <summary>
        /// Removes a leaf child node with a given name from the address space child node list.
        /// </summary>
        /// <param name="name">The name of the branch to remove. May not be <see langword="null"/>.</param>
        /// <seealso cref="IBranchBackEnd.RemoveLeaf"/>
        public abstract void RemoveLeaf(string name);
        #endregion
    }
}
