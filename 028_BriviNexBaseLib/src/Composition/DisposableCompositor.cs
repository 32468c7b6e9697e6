using System;

namespace BriviNex.BaseLib.Composition
{
    /// <exclude/>
    internal class DisposableCompositor : DisposableInterfaceCompositorBase<IDisposable>
    {
    }
}
