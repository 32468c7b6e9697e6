using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    /// <summary>
    /// Implements the <c>CheckDataType</c> operation.
    /// </summary>
    internal class UACheckDataTypeOperation : Operation<System.Tuple<UANodeDescriptor, UAAttributeId>, OperationResult>
    {
        /// <summary>
        /// Initializes a new instance
        /// </summary>
        /// <param name="arguments">Operation arguments.</param>
        /// <param name="onComplete">Delegate to invoke when the operation is completed.</param>
        /// <remarks>
        /// Input argument specifies the node and OPC UA attribute to access.
        /// </remarks>
        public UACheckDataTypeOperation([NotNull] Tuple<UANodeDescriptor, UAAttributeId> arguments,
            [NotNull] Action<OperationResult> onComplete)
            : base(Check.PassThroughNonNull(arguments, nameof(arguments)), Check.PassThroughNonNull(onComplete, nameof(onComplete)))
        {
        }
    }
}
