/*
 * Presents a set of enqueuing interfaces as one, through three queue-capacity properties. Each
 * getter reads only the first composed interface. Each setter writes the same value into every
 * composed interface, so the members stay in step as long as all writes go through this class.
 */
namespace BriviNex.EasyOpc.UA.Internal
{
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Testing;

#pragma warning restore 1591

#endregion

[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Enqueuing")]
[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
internal class EasyUAClientEnqueuingCompositor : InterfaceCompositorBase<IEasyUAClientEnqueuing>, IEasyUAClientEnqueuing
{
    #region IEasyUAClientEnqueuing Members

#pragma warning disable 1591

    public int PullDataChangeNotificationQueueCapacity
    {
        // LINQ First throws InvalidOperationException when Interfaces is empty, so reading needs
        // at least one composed interface.
        get { return Interfaces.First().PullDataChangeNotificationQueueCapacity; }
        set
        {
            // Writes to every element, so an empty Interfaces makes the assignment a silent no-op
            // instead of an error.
            foreach (var el in Interfaces)
            {
                el.PullDataChangeNotificationQueueCapacity = value;
            }
        }
    }

    public int PullEventNotificationQueueCapacity
    {
        get { return Interfaces.First().PullEventNotificationQueueCapacity; }
        set
        {
            foreach (var el in Interfaces)
            {
                el.PullEventNotificationQueueCapacity = value;
            }
        }
    }

    public int PullServerConditionChangedQueueCapacity
    {
        get { return Interfaces.First().PullServerConditionChangedQueueCapacity; }
        set
        {
            foreach (var el in Interfaces)
            {
                el.PullServerConditionChangedQueueCapacity = value;
            }
        }
    }

#pragma warning restore 1591

    #endregion
}
}
