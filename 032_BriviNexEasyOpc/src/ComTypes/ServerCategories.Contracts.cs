/*
 * Contract class for _ServerCategories. The ContractClassFor attribute makes the contract tools
 * read the bodies below as conditions on every implementation of that interface. Only Clone states
 * one, a non-null result. Families and the boolean specification flags throw
 * NotImplementedException, so they leave implementations unconstrained.
 */
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;

namespace BriviNex.EasyOpc.ComTypes
{
    #region Class _ServerCategoriesContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_ServerCategories))]
    internal abstract class _ServerCategoriesContract : _ServerCategories
    {
        #region Properties

        public abstract string DisplayString { get; }

        /// <summary>
        /// Families has only a getter here. This contract states no rule relating it to the
        /// settable flags below, so any link between them is left to implementations.
        /// </summary>
        public ServerFamilies Families
        {
            get { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Each flag's getter and setter throw, so the contract places no restriction on which
        /// flags may be set together.
        /// </summary>
        public bool OpcAlarmsAndEvents10
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool OpcDataAccess10
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool OpcDataAccess20
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }

        public bool OpcDataAccess30
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }


        public bool OpcXmlDataAccess10
        {
            get { throw new System.NotImplementedException(); }
            set { throw new System.NotImplementedException(); }
        }


        /// <summary>
        /// Forwards to System.Object.GetType. The simple-name call cannot reach this explicit
        /// implementation, so there is no recursion.
        /// </summary>
        System.Type _ServerCategories.GetType()
        {
            return GetType();
        }
        #endregion // Properties

        #region Methods

        #region Reviewed
        /// <summary>
        /// The body returns default(object), which is null. The condition it states is that
        /// implementations return a non-null clone; contract class bodies supply conditions and are
        /// not called as ordinary code.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }
        #endregion // Reviewed

        #endregion // Methods
    }

    #endregion // Class _ServerCategoriesContract

}
