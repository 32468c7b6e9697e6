using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

#if BRIVINEX_CONTRACTS_ENABLED
using System.Diagnostics.Contracts;
#endif

namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
    /// <summary>
    /// An attribute used for live mapping to denote that corresponding class is an AE type.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [MeansImplicitUse]
    public sealed class AETypeAttribute : System.Attribute
    {
        public AETypeAttribute()
        {
        }
    }
}
