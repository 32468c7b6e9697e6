/*
 * Declares code contracts for _UAWriteValueArguments. Clone is the only member with a body, and it
 * must return non-null. Value, SetValue and the inherited write members are abstract. This
 * contract therefore does not exclude a null value to write.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="_UAWriteValueArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_UAWriteValueArguments))]
    internal abstract class _UAWriteValueArgumentsContract : _UAWriteValueArguments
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
        #region _UAWriteValueArguments Members

        public abstract object Value { get; set; }

        /// <summary>
        /// SetValue takes an object with no precondition, so null is not rejected by this contract.
        /// </summary>
        public abstract void SetValue(object value);

        #endregion
    }
}
