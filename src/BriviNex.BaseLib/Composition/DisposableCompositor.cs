/*
 * Composes IDisposable instances; the factory hardcodes it for IDisposable.
 */
using System;

namespace BriviNex.BaseLib.Composition;

internal class DisposableCompositor : DisposableInterfaceCompositorBase<IDisposable>
{
}
