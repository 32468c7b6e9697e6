/*
 * Defines an operation that takes a node descriptor and reports a NodeId value result to its
 * completion callback; the constructor only null-checks both arguments and passes them to the
 * generic Operation base.
 */
using System;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer
{
    internal class UAResolveNodeDescriptorOperation
        : Operation<UANodeDescriptor, ValueResult<NodeId>>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UAResolveNodeDescriptorOperation([NotNull] UANodeDescriptor arguments,
            [NotNull] Action<ValueResult<NodeId>> onComplete)
            : base(Check.PassThroughNonNull(arguments, nameof(arguments)), Check.PassThroughNonNull(onComplete, nameof(onComplete)))
        {
        }
    }
}
