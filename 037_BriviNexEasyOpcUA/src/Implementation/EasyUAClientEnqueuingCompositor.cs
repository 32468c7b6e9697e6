/*
 * Presents a set of IEasyUAClientEnqueuing instances, held by the compositor base, as one. Each
 * queue-capacity getter reports the first instance's value, and each setter pushes the value to
 * every instance, so instances set through here stay matched and the first is representative.
 */
using System.Linq;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.EventSourceReform;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Implementation
{
    /// <summary>
    /// A utility implementation class.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal sealed class EasyUAClientEnqueuingCompositor : InterfaceCompositorBase<IEasyUAClientEnqueuing>, IEasyUAClientEnqueuing
    {
        #region Queuing Behavior

        public int PullDataChangeNotificationQueueCapacity
        {
            // First() throws InvalidOperationException when no instances are composed, so read
            // only after at least one is present.
            get { return this.Interfaces.First().PullDataChangeNotificationQueueCapacity; }
            set
            {
                // An empty set makes this a no-op. The value is passed on unchecked, so each
                // instance applies its own range rules.
                foreach (var instance in this.Interfaces)
                {
                    instance.PullDataChangeNotificationQueueCapacity = value;
                }
            }
        }

        public int PullEventNotificationQueueCapacity
        {
            get { return this.Interfaces.First().PullEventNotificationQueueCapacity; }
            set
            {
                foreach (var instance in this.Interfaces)
                {
                    instance.PullEventNotificationQueueCapacity = value;
                }
            }
        }

        public int PullServerConditionChangedQueueCapacity
        {
            get { return this.Interfaces.First().PullServerConditionChangedQueueCapacity; }
            set
            {
                foreach (var instance in this.Interfaces)
                {
                    instance.PullServerConditionChangedQueueCapacity = value;
                }
            }
        }

        #endregion
    }
}
