/*
 * Presents several IEasyAEClientSettings members as one. Each property getter reads from the first
 * member only, and each setter writes the same value to every member. Members that disagree are
 * therefore reported by the first member's value until the next set aligns them.
 */
using System.Linq;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
// ReSharper disable ArrangeThisQualifier
// ReSharper disable CheckNamespace

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    #region Implementation class

    /// <remarks>
    /// This class implements all the methods and properties of the <see cref="IEasyAEClientSettings"/> interface,
    /// by delegating.
    /// </remarks>
    /// <exclude/>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class EasyAEClientSettingsCompositor : InterfaceCompositorBase<IEasyAEClientSettings>, IEasyAEClientSettings
    {
        #region IEasyAEClientSettings Members

        [InvalidValue((string)null, typeof(System.ArgumentNullException))]
        public EasyAEInstanceParameters InstanceParameters
        {
            // Enumerable.First throws InvalidOperationException when there are no members. The
            // same applies to the other getters.
            get { return Interfaces.First().InstanceParameters; }
            set
            {
                // The same instance is assigned to every member, not a copy per member. With no
                // members, the value is dropped and a later get throws.
                foreach (IEasyAEClientSettings interface2 in Interfaces)
                {
                    interface2.InstanceParameters = value;
                }
            }
        }


        // ------------------------------------------------------------------


        [InvalidValue((string)null, typeof(System.ArgumentNullException))]
        public EasyAEAdaptableParameters IsolatedParameters
        {
            get { return Interfaces.First().IsolatedParameters; }
            set
            {
                foreach (IEasyAEClientSettings interface2 in Interfaces)
                {
                    interface2.IsolatedParameters = value;
                }
            }
        }


        // ------------------------------------------------------------------


        public bool Isolated
        {
            // As with the other properties, this reports only the first member's flag, even if a
            // member was changed directly.
            get { return Interfaces.First().Isolated; }
            set
            {
                foreach (IEasyAEClientSettings interface2 in Interfaces)
                {
                    interface2.Isolated = value;
                }
            }
        }

        #endregion
    }

    #endregion
}
