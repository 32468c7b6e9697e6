using System.Linq;
using BriviNex.BaseLib.Composition;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Implementation
{
    #region Class EasyAEClientEnqueuingCompositor

    /// <summary>
    /// Provides access to enqueuing for a EasyAEClient object and forwards it to multiple implementation
    /// </summary>
    // ReSharper disable once RedundantNameQualifier
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class EasyAEClientEnqueuingCompositor : InterfaceCompositorBase<IEasyAEClientEnqueuing>, IEasyAEClientEnqueuing
    {
        #region Implementation of IEasyAEClientEnqueuing

        /// <summary>
        /// Capacity of the event pull queue for the notifications.
        /// </summary>
        public int PullNotificationQueueCapacity
        {
            // Reads only the first composed interface, assuming the setter has kept all of them
            // equal; throws InvalidOperationException when none are composed.
            get { return Interfaces.First().PullNotificationQueueCapacity; }
            // Sets every composed interface so later reads through the first one agree; with none
            // composed the value is dropped without error.
            set { foreach (var item in Interfaces) item.PullNotificationQueueCapacity = value; }
        }

        #endregion
    }

    #endregion
}
