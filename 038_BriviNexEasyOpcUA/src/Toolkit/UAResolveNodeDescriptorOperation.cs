/*
 * Operation that takes a node descriptor as its argument and reports a ValueResult carrying an SDK
 * NodeId to a completion callback. Both the descriptor and the callback must be non-null, and
 * everything else about running it comes from the generic Operation base.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
	using System;
	using System.Security;

	using JetBrains.Annotations;

	using Opc.Ua;

	using BriviNex.BaseLib.Collections.Specialized;
	using BriviNex.BaseLib.Diagnostics.Contracts;
	using BriviNex.BaseLib.OperationModel.Generic;
	using BriviNex.EasyOpc.UA.Engine;

	[SecuritySafeCritical]
	internal class UAResolveNodeDescriptorOperation : Operation<UANodeDescriptor, ValueResult<NodeId>>
	{
		[SecuritySafeCritical]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
		public UAResolveNodeDescriptorOperation([NotNull] UANodeDescriptor arguments, [NotNull] Action<ValueResult<NodeId>> onComplete)
			: base(arguments, onComplete)
		{
			ContractUtils.RequiresNotNull(arguments, "arguments");
			ContractUtils.RequiresNotNull(onComplete, "onComplete");
		}
	}
}
