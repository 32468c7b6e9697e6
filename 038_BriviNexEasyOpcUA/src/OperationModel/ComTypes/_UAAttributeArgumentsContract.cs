/*
 * Declares code contracts for _UAAttributeArguments. Clone must return non-null. IndexRangeList is
 * non-null in both directions: the getter ensures it and the setter requires it. Endpoint, node
 * and attribute members are abstract and state no condition.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains code contracts for <see cref="_UAAttributeArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_UAAttributeArguments))]
    internal abstract class _UAAttributeArgumentsContract : _UAAttributeArguments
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

        #region _UAAttributeArguments Members

        public abstract UAAttributeId AttributeId { get; set; }

        /// <summary>
        /// Callers may rely on never reading null here. Assigning null breaks the precondition in
        /// the setter.
        /// </summary>
        public UAIndexRangeList IndexRangeList
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAIndexRangeList>();

                return default(UAIndexRangeList);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion
    }
}
