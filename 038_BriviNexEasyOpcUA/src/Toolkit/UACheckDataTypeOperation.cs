/*
 * Declares an operation whose input pairs a node descriptor with an attribute ID and whose
 * completion callback receives an OperationResult. The constructor passes both to the base
 * Operation and requires each to be non-null. Defining CODE_ANALYSIS keeps the SuppressMessage
 * attribute, which is conditional on that symbol.
 */
#define CODE_ANALYSIS

using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.UA.Toolkit
{
    [SecuritySafeCritical]
    internal class UACheckDataTypeOperation: Operation<Tuple<UANodeDescriptor, UAAttributeId>,
        OperationResult>
    {
        [SecuritySafeCritical]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public UACheckDataTypeOperation([NotNull] Tuple<UANodeDescriptor, UAAttributeId> arguments,
            [NotNull] Action<OperationResult> onComplete) : base(arguments, onComplete)
        {
            ContractUtils.RequiresNotNull(arguments, nameof(arguments));
            ContractUtils.RequiresNotNull(onComplete, nameof(onComplete));
        }
    }
}
