using System;
using System.Linq;

using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
/// <summary>
/// Compositor for <see cref="IEasyAEClientSettings"/>.
/// </summary>
/// <remarks>
/// <para>
/// This class inherits from <see cref="InterfaceCompositorBase{T}"/> to provide a composite realization of
/// <see cref="IEasyAEClientSettings"/> by keeping a collection of objects implementing
/// this interface. Settings properties are passed to all members of the collection.</para>
/// </remarks>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal sealed class EasyAEClientSettingsCompositor : InterfaceCompositorBase<IEasyAEClientSettings>, IEasyAEClientSettings
{
    #region IEasyAEClientSettings Members

    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyAEInstanceParameters InstanceParameters
    {
        // Reads come from the first member only and assume all members hold the same value. An
        // empty collection throws InvalidOperationException from First.
        get { return Interfaces.First().InstanceParameters; }
        set
        {
            // Writes go to every member, which keeps the values consistent with what the getter
            // reads.
            foreach (var clientSettings in Interfaces)
            {
                clientSettings.InstanceParameters = value;
            }
        }
    }

    [InvalidValue(null, typeof(ArgumentNullException))]
    public EasyAEAdaptableParameters IsolatedParameters
    {
        get { return Interfaces.First().IsolatedParameters; }
        set
        {
            foreach (var clientSettings in Interfaces)
            {
                clientSettings.IsolatedParameters = value;
            }
        }
    }

    public bool Isolated
    {
        get { return Interfaces.First().Isolated; }
        set
        {
            foreach (var clientSettings in Interfaces)
            {
                clientSettings.Isolated = value;
            }
        }
    }

    #endregion
}

} // namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
