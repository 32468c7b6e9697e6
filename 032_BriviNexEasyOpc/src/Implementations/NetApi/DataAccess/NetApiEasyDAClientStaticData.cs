/*
 * Subclass of EasyDAClientStaticDataBase that adds no members; its invariant method is empty, so
 * contract checking adds no conditions of its own.
 */
#region Using directives

using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.EasyOpc.DataAccess.Internal;

#endregion

namespace BriviNex.EasyOpc.Implementations.NetApi.DataAccess
{
    internal class NetApiEasyDAClientStaticData : EasyDAClientStaticDataBase
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
