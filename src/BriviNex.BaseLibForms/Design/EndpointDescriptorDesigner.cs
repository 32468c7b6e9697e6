using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{

/// <summary>
/// Provides a design-time representation in the Visual Studio .NET environment
/// for instances of the <see cref="EndpointDescriptor"/> class.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EndpointDescriptorDesigner : ResourceDescriptorDesigner
{
    /// <summary>
    /// Value of the component that is associated with this designer.
    /// </summary>
    [CanBeNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public new EndpointDescriptor Value
    {
        // The cast throws if the base value is not an EndpointDescriptor; null passes through.
        get { return (EndpointDescriptor)base.Value; }
    }
}

}
