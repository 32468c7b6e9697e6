/*
 * Contract class for _DAPropertyElement. The ContractClassFor attribute has the contract tools
 * apply these bodies' conditions to every implementation. The getters for Description, ItemId,
 * ItemPath, QualifiedNameString and PropertyId, and Clone, all state non-null results. Two setters
 * also state conditions on their value: PropertyId needs a non-null value, and DataType needs a
 * non-null value that DAUtilities.IsValidDataType accepts.
 */
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts.GeneralMethods;

namespace BriviNex.EasyOpc.DataAccess.AddressSpace.ComTypes
{
    #region Class DAPropertyElementContract

    [System.Diagnostics.Contracts.ContractClassFor(typeof(_DAPropertyElement))]
    internal abstract class DAPropertyElementContract : _DAPropertyElement
    {
        #region Properties

        public abstract string DisplayString { get; }

        /// <summary>
        /// DataType appears here with a setter alone. The contract constrains values written to it
        /// and says nothing about reads.
        /// </summary>
        public VarType DataType
        {
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // The value == null branch keeps this condition from failing on null, leaving the
                // null case to the check above. A non-null VarType must pass
                // DAUtilities.IsValidDataType, or the condition raises ArgumentException.
                System.Diagnostics.Contracts.Contract.Requires<System.ArgumentException>((value == null) || DAUtilities.IsValidDataType(value));
            }
        }

        public string Description
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new System.NotImplementedException(); }
        }

        public string ItemId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// Name has only a getter and no condition, unlike the other string getters in this class.
        /// </summary>
        public string Name
        {
            get { throw new System.NotImplementedException(); }
        }

        public string ItemPath
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new System.NotImplementedException(); }
        }

        /// <summary>
        /// PropertyId is the second property with conditions on both accessors: the getter's result
        /// and the setter's value must both be non-null.
        /// </summary>
        public DAPropertyId PropertyId
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAPropertyId>();
                return default(DAPropertyId);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public string QualifiedNameString
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(string);
            }
            set { throw new System.NotImplementedException(); }
        }

        #endregion // Properties

        #region Methods

        #region Reviewed
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return default(object);
        }
        #endregion // Reviewed

        #endregion // Methods

        /// <summary>
        /// Forwards to System.Object.GetType. The simple-name call cannot reach this explicit
        /// implementation, so there is no recursion.
        /// </summary>
        System.Type _DAPropertyElement.GetType()
        {
            return GetType();
        }
    }

    #endregion // Class DAPropertyElementContract

}
