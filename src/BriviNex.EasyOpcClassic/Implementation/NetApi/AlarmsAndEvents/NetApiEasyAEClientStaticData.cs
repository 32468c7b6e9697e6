using JetBrains.Annotations;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;

namespace BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents
{
    /// <summary>
    /// .NET API-specific implementation of the static data of the OPC-A&amp;E client (its own slot in the static
    /// storage, as NetApiEasyDAClientStaticData for OPC-DA).
    /// </summary>
    internal class NetApiEasyAEClientStaticData
        : EasyAEClientStaticDataBase
    {
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
