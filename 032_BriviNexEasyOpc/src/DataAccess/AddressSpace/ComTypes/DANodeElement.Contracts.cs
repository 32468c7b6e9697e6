/*
 * Contract class for _DANodeElement in the Data Access address space. ContractClassFor tells the
 * contract tools to apply the conditions in these bodies to each implementation. The only
 * conditions are non-null results for the Name getter and for Clone. The node kind flags, paths
 * and ItemId throw NotImplementedException, so the contract says nothing about how those values
 * relate to one another.
 */
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.BooleanMethods;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;
using BriviNex.BaseLib.Navigation;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    #region Class DANodeElementContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_DANodeElement))]
    internal abstract class DANodeElementContract : _DANodeElement
    {

        #region Properties
        /// <summary>
        /// Abstract, so DisplayString gets no condition from this contract.
        /// </summary>
        public abstract string DisplayString { get; }

        public BriviNex.BaseLib.Navigation.BrowsePath BrowsePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool HasChildren
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// IsBranch and IsLeaf are both settable and have no condition linking them. This contract
        /// therefore does not rule out a node flagged as both, or as neither.
        /// </summary>
        public bool IsBranch
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool IsLeaf
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }


        /// <summary>
        /// IsHint, IsItem and IsRoot have only getters here, unlike IsBranch and IsLeaf, and none
        /// of them states a condition.
        /// </summary>
        public bool IsHint
        {
            get { throw new System.NotImplementedException(); }
        }


        public bool IsItem
        {
            get { throw new System.NotImplementedException(); }
        }


        public bool IsRoot
        {
            get { throw new System.NotImplementedException(); }
        }

        public string ItemId
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Name's getter must return a non-null value. The setter states no rule on the value
        /// written.
        /// </summary>
        public string Name
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new System.NotImplementedException(); }
        }

        public string NodePath
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Forwards to System.Object.GetType. The simple-name call cannot reach this explicit
        /// implementation, so it does not call itself.
        /// </summary>
        System.Type _DANodeElement.GetType()
        {
            return GetType();
        }

        #endregion // Properties

        #region Methods

        #region Reviewed
        /// <summary>
        /// Implementations must return a non-null clone.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }
        #endregion // Reviewed

        #endregion // Methods

    }

    #endregion // Class DANodeElementContract

}
