using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Composition
{
    [ContractClassFor(typeof(IInterfaceCompositorFactory))]
    internal abstract partial class InterfaceCompositorFactoryContract : IInterfaceCompositorFactory
    {
    }
}
