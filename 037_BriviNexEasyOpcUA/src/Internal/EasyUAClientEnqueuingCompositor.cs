/*
 * Presents several IEasyUAClientEnqueuing implementations as one: each capacity setter writes the
 * same value to every member of Interfaces, and each getter reads it back from the first member
 * only.
 */
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;
using System.Linq;

namespace BriviNex.EasyOpc.UA.Internal
{
    /// <summary>
    /// The internal %EasyUAClientEnqueuing Compositor class.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.54.1311.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class EasyUAClientEnqueuingCompositor : InterfaceCompositorBase<IEasyUAClientEnqueuing>, IEasyUAClientEnqueuing
    {
        public int PullDataChangeNotificationQueueCapacity
        {
            // The first member stands for the group because the setter keeps all members equal. If
            // Interfaces is empty, First() throws InvalidOperationException.
            get { return Interfaces.First().PullDataChangeNotificationQueueCapacity; }
            // An empty Interfaces makes this a no-op.
            set { foreach (var i in Interfaces) { i.PullDataChangeNotificationQueueCapacity = value; } }
        }

        /// <summary>
        /// Reads from the first member and writes to all of them, like the data-change capacity.
        /// </summary>
        public int PullEventNotificationQueueCapacity
        {
            get { return Interfaces.First().PullEventNotificationQueueCapacity; }
            set { foreach (var i in Interfaces) { i.PullEventNotificationQueueCapacity = value; } }
        }

        /// <summary>
        /// Same first-read, all-write pattern as the two capacities above.
        /// </summary>
        public int PullServerConditionChangedQueueCapacity
        {
            get { return Interfaces.First().PullServerConditionChangedQueueCapacity; }
            set { foreach (var i in Interfaces) { i.PullServerConditionChangedQueueCapacity = value; } }
        }
    }
}
