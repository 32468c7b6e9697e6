/*
 * Declares code contracts for _UAWriteArgumentsBase. Clone must return non-null. ValueTypeFullName
 * has a getter that ensures a non-null string. All other members are abstract and state nothing,
 * including AttributeType, ValueType and ValueTypeCode.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="_UAWriteArgumentsBase"/>.
    /// </summary>
    [ContractClassFor(typeof(_UAWriteArgumentsBase))]
    internal abstract class _UAWriteArgumentsBaseContract : _UAWriteArgumentsBase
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

        /// <summary>
        /// The getter guarantees a non-null string. The setter has an empty body, so this contract
        /// puts no precondition on assigned values.
        /// </summary>
        public string ValueTypeFullName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();

                return default(string);
            }
            set
            {
            }
        }

        public abstract TypeCode ValueTypeCode { get; set; }

        #endregion
    }
}
