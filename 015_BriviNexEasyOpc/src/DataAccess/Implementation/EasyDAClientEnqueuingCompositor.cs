using System.Linq;
using BriviNex.BaseLib.Composition;

namespace BriviNex.EasyOpc.DataAccess.Implementation
{
    #region Class EasyDAClientEnqueuingCompositor

    /// <summary>
    /// Provides access to enqueuing for a EasyDAClient object and forwards it to multiple implementation
    /// </summary>
    // ReSharper disable once RedundantNameQualifier
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class EasyDAClientEnqueuingCompositor : InterfaceCompositorBase<IEasyDAClientEnqueuing>, IEasyDAClientEnqueuing
    {
        #region Implementation of IEasyDAClientEnqueuing

        /// <summary>
        /// Capacity of the event pull queue for the item changes.
        /// </summary>
        public int PullItemChangedQueueCapacity
        {
            // Reads only the first composed interface, relying on the setter to keep all equal;
            // throws InvalidOperationException when none are composed.
            get { return Interfaces.First().PullItemChangedQueueCapacity; }
            // Sets every composed interface; when none are composed the value is dropped without
            // error.
            set { foreach (var item in Interfaces) item.PullItemChangedQueueCapacity = value; }
        }

        #endregion
    }

    #endregion
}
