using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;
using OpcWizardServerLib;

namespace BriviNex.EasyOpc.DataAccess
{
    // ReSharper disable BitwiseOperatorOnEnumWithoutFlags

    /// <summary>
    /// Back-end side of a DA branch (any branch in the DA component tree, including the root branch).
    /// This class contains the back-end implementation that communicates with the OPC server
    /// and exposes properties, methods and events in the form required by the front-end.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// <strong>Important usage note</strong>:
    /// Do not use this class directly in client code.
    /// There should be no need for it, the class is used mainly by the front-end.
    /// </para>
    /// </remarks>
    /// 
    /// <seealso cref="OWLeafBackEnd"/>
    ///
    /// <threadsafety static="true" instance="false"/>
    internal sealed class OWBranchBackEnd : IDABranchBackEnd
    {
        /// <summary>
        /// This field may be null after Dispose. Reads should go through OWBranch, whose contract
        /// promises non-null.
        /// </summary>
        [CanBeNull]
        private IOWBranch _owBranch;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="owBranch">
        /// The underlying OWBranch object
        /// the newly created object should use.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="owBranch"/> is <see langword="null"/>.</para>
        /// </exception>
        public OWBranchBackEnd([NotNull] IOWBranch owBranch)
        {
            // A null branch is rejected, so each branch back-end must be built around an existing
            // COM branch.
            ContractUtils.RequiresNotNull(owBranch, "owBranch");
            _owBranch = owBranch;
        }

        #region // IDABranchBackEnd, IBranchBackEnd
        /// <summary>Unlinks the <see cref="OpcWizardServerLib.IOWBranch" /> object that is encapsulated by this object
        /// from this object.</summary>
        public void Dispose()
        {
            // Dispose only unlinks the COM branch and does not remove its nodes. It can be called
            // more than once.
            _owBranch = null;
        }

        /// <summary>
        /// This removes every child node, both branches and leaves, of the underlying branch in one
        /// call.
        /// </summary>
        public void RemoveAllNodes()
        {
            // The call goes through the property, so it relies on that property's non-null
            // contract.
            OWBranch.RemoveAllNodes();
        }
        #endregion // IDABranchBackEnd

        #region // IDANodeBackEnd, INodeBackEnd
        /// <summary>
        /// The suppression marks that this method states no non-null precondition on the name.
        /// Handling of a null name is left to the COM branch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public void RemoveBranch(string name)
        {
            // Removes the child branch with this name from the underlying COM branch.
            OWBranch.RemoveBranch(name);
        }

        /// <summary>
        /// As with RemoveBranch, no non-null precondition is stated on the name; the COM branch
        /// receives it unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public void RemoveLeaf(string name)
        {
            // Removes the child leaf with this name from the underlying COM branch.
            OWBranch.RemoveLeaf(name);
        }
        #endregion // IDANodeBackEnd

        #region // Non-public members
        #region // Non-public properties
        /// <summary>
        /// The contract promises a non-null branch to every member that reads this property.
        /// </summary>
        [NotNull]
        private IOWBranch OWBranch
        {
            // This getter carries the non-null postcondition that callers rely on.
            get
            {
                ContractUtils.EnsuresNotNullResult<IOWBranch>();
                return _owBranch;
            }
            // The setter accepts only a non-null branch; null is rejected with
            // ArgumentNullException.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        #endregion // Non-public properties

        #region // Methods
        // ReSharper disable UnusedParameter.Local
        // ReSharper disable UnusedMember.Local
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void OnOWBranchChange([CanBeNull] IOWBranch oldValue)
        {
        }
        // ReSharper restore UnusedMember.Local
        // ReSharper restore UnusedParameter.Local
        #endregion // Methods
        #endregion // Non-public members
    }
}
