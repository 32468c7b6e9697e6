/*
 * Declares an empty internal class with no members, placed in the native alarms-and-events
 * implementation namespace.
 */
using System.ServiceModel;

namespace BriviNex.EasyOpc.Implementations.Native.AlarmsAndEvents
{
    internal class NamespaceDoc
    {
    }
}
