using System.Runtime.InteropServices;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Health
{
    /// <summary>
    /// Represents a composite instance of <see cref="IComponentHealth"/>.
    /// </summary>
    /// <remarks>
    ///  <para>
    /// <b>ComponentHealthCompositor</b> is a composite <see cref="IComponentHealth"/>. It also implements <see cref="IEnumerable{IComponentHealth}"/>.
    /// It allows to <see cref="InterfaceCompositorBase{T}.Add"/> or <see cref="InterfaceCompositorBase{T}.Remove"/> child instances of <see cref="IComponentHealth"/>
    /// one by one or <see cref="InterfaceCompositorBase{T}.AddRange"/> or <see cref="InterfaceCompositorBase{T}.RemoveRange"/> them via the
    /// <see cref="InterfaceCompositorBase{T}.Interfaces"/> collection.
    /// To test health of the component instance represented by the composition as a whole, call the <see cref="TestHealth"/> method on the
    /// <b>ComponentHealthCompositor</b> instance representing the entire composition.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ComponentHealthCompositor : InterfaceCompositorBase<IComponentHealth>, IComponentHealth
    {
        #region IComponentHealth Members

        /// <summary>
        /// Tests whether the component instance is in a healthy state; to be used for eliminating incorrectly working or leaking instances from a pool or from an IoC container.
        /// </summary>
        /// <exception cref="System.Exception">
        /// Unhealthy state was detected.
        /// </exception>
        /// <remarks>
        /// This method delegates to all child instances by calling their <see cref="TestHealth"/> methods (regardless whether <see cref="InterfaceCompositorBase{T}.Enabled"/> property is <b>true</b>
        /// for respective child instances or not.
        /// </remarks>
        public void TestHealth()
        {
            // Calls every child, whether or not it is enabled. An exception from one child reaches
            // the caller, so the whole composite reports unhealthy.
            Interfaces.ForAll(health => health.TestHealth());
        }

        #endregion
    }
}
