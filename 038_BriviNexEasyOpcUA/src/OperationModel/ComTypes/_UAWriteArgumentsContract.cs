/*
 * Declares code contracts for _UAWriteArguments. Clone must return non-null, and AttributeData
 * must be non-null on read and on write. ValueTypeFullName is abstract here, so this contract
 * repeats none of the non-null guarantee from the _UAWriteArgumentsBase contract.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="_UAWriteArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_UAWriteArguments))]
    internal abstract class _UAWriteArgumentsContract : _UAWriteArguments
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
        #region _UAWriteArgumentsBase Members

        public abstract UAEndpointDescriptor EndpointDescriptor { get; set; }

        public abstract UANodeDescriptor NodeDescriptor { get; set; }

        public abstract UAAttributeId AttributeId { get; set; }

        public abstract UAIndexRangeList IndexRangeList { get; set; }

        public abstract Type AttributeType { get; }

        public abstract Type ValueType { get; set; }

        public abstract string ValueTypeFullName { get; set; }

        public abstract TypeCode ValueTypeCode { get; set; }

        #endregion
        #region _UAWriteArguments Members

        /// <summary>
        /// The getter ensures a non-null result, and the setter requires a non-null value. The data
        /// to write therefore can never be null through this contract.
        /// </summary>
        public UAAttributeData AttributeData
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAAttributeData>();

                return default(UAAttributeData);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion
    }
}
