/*
 * Declares contract assertions for _UAReadArguments. Clone must return non-null. ReadParameters
 * must be non-null on read and on write. The inherited endpoint, node, attribute and index range
 * members are abstract here and state no conditions.
 */
namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
    using System.Diagnostics.Contracts;
    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Contains contract assertions for <see cref="_UAReadArguments"/>.
    /// </summary>
    [ContractClassFor(typeof(_UAReadArguments))]
    internal abstract class _UAReadArgumentsContract : _UAReadArguments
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
        #region _UAAttributeArguments Members

        public abstract UAEndpointDescriptor EndpointDescriptor { get; set; }

        public abstract UANodeDescriptor NodeDescriptor { get; set; }

        public abstract UAAttributeId AttributeId { get; set; }

        public abstract UAIndexRangeList IndexRangeList { get; set; }
        
        #endregion

        #region _UAReadArguments Members

        /// <summary>
        /// The getter promises a non-null result, and the setter requires a non-null value.
        /// Implementations therefore cannot represent missing read parameters as null.
        /// </summary>
        public UAReadParameters ReadParameters
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAReadParameters>();

                return default(UAReadParameters);
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        #endregion
    }
}
