using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.AddressSpace;


namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Represents a background operation which can be performed by the <see cref="UAClientEngine"/> instance.
    /// </summary>
    internal class UACheckDataTypeOperation : Operation<System.Tuple<UANodeDescriptor, UAAttributeId>, OperationResult>
    {
        /// <summary>
        /// Creates a new instance of the <see cref="UACheckDataTypeOperation"/> class with
        /// the specified arguments and completion action.
        /// </summary>
        /// <param name="arguments">Arguments for the operation.</param>
        /// <param name="onComplete">Supplies a method to be executed at the completion of the operation.</param>
        public UACheckDataTypeOperation(
            [NotNull] System.Tuple<UANodeDescriptor, UAAttributeId> arguments,
            [NotNull] System.Action<OperationResult> onComplete)
            : base(
                Check.PassThroughNonNull(arguments),
                Check.PassThroughNonNull(onComplete))
        {
        }
    }
}
