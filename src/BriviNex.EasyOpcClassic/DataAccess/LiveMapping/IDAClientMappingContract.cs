// The contract class of IDAClientMapping (named by its ContractClass attribute), in the form of BaseLib's contract
// classes (e.g. IAbstractBindingContract).
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    [ContractClassFor(typeof(IDAClientMapping))]
    internal abstract class IDAClientMappingContract : IDAClientMapping
    {
        public void Get(DAClientOperationContext clientOperationContext) =>
            ContractUtils.RequiresNotNull(clientOperationContext, nameof(clientOperationContext));

        public void Read(DAClientOperationContext clientOperationContext) =>
            ContractUtils.RequiresNotNull(clientOperationContext, nameof(clientOperationContext));

        public void Subscribe(DAClientOperationContext clientOperationContext, bool active) =>
            ContractUtils.RequiresNotNull(clientOperationContext, nameof(clientOperationContext));

        public void Write(DAClientOperationContext clientOperationContext) =>
            ContractUtils.RequiresNotNull(clientOperationContext, nameof(clientOperationContext));
    }
}
