using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    /// <summary>
    /// .NET API-specific implementation of interface EasyDAClientStaticDataBase.
    /// </summary>
    internal class NetApiEasyDAClientStaticData
        : EasyDAClientStaticDataBase
    {
        /// <summary>
        /// Marked UsedImplicitly so code analysis accepts it without a visible caller; the empty
        /// body checks no invariant on this type.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public NetApiEasyDAClientStaticData()
        {
        }
    }
}
