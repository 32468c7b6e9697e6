/*
 * Declares code contracts for _UACallArguments. Clone, InputArguments and MethodNodeDescriptor
 * carry non-null conditions. The getters ensure non-null results, and the setters require non-null
 * values. The type-related arrays and their Set methods are abstract and carry no conditions.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="_UACallArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_UACallArguments))]
    internal abstract class _UACallArgumentsContract : _UACallArguments
    {
        #region _OperationArguments Members

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();

            return default(object);
        }

        public abstract string DisplayString { get; }

        public abstract object State { get; set; }

        public abstract void SetState(object state);

        #endregion
        #region _OperationArguments Members

        public abstract UAEndpointDescriptor EndpointDescriptor { get; set; }

        public abstract UANodeDescriptor NodeDescriptor { get; set; }
        
        #endregion

        #region _UACallArguments Members

        /// <summary>
        /// Only the array reference must be non-null. Its length and its elements are
        /// unconstrained, so an empty array or null entries pass.
        /// </summary>
        public object[] InputArguments
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<object[]>();

                return default(object[]);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        
        /// <summary>
        /// InputTypeCodes, InputTypeFullNames and InputTypes state no conditions, so this contract
        /// does not exclude null for any of them.
        /// </summary>
        public abstract object[] InputTypeCodes { get; set; }

        public abstract object[] InputTypeFullNames { get; set; }
        
        public abstract object[] InputTypes { get; set; }
        
        /// <summary>
        /// The node of the method to call must be non-null when read and when assigned.
        /// </summary>
        public UANodeDescriptor MethodNodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();

                return default(UANodeDescriptor);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        
        /// <summary>
        /// The three Set methods take their arrays by ref, and the contract places no requirement
        /// on those arrays.
        /// </summary>
        public abstract void SetInputTypeCodes(ref object[] inputTypeCodes);
        
        public abstract void SetInputTypeFullNames(ref string[] inputTypeFullNames);
        
        public abstract void SetInputTypes(ref Type[] inputTypes);

        #endregion
    }
}
