using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using ClientServer = BriviNex.EasyOpc.UA.Toolkit.ClientServer;

namespace BriviNex.EasyOpc.UA.Toolkit.Client
{
    /// <summary>
    /// Represents a background operation which can be performed by the <see cref="UAClientEngine"/> instance.
    /// </summary>
    internal class UAResolveNodeDescriptorOperation : Operation<UANodeDescriptor, ValueResult<NodeId>>
    {
        /// <summary>
        /// Creates a new instance of the <see cref="UAResolveNodeDescriptorOperation"/> class with
        /// the specified arguments and completion action.
        /// </summary>
        /// <param name="arguments">Arguments for the operation.</param>
        /// <param name="onComplete">Supplies a method to be executed at the completion of the operation.</param>
        public UAResolveNodeDescriptorOperation(
            [NotNull] UANodeDescriptor arguments,
            [NotNull] System.Action<ValueResult<NodeId>> onComplete)
            : base(
                Check.PassThroughNonNull(arguments),
                Check.PassThroughNonNull(onComplete))
        {
        }
    }
}
