// ReSharper disable StringLiteralTypo

using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

#if BRIVINEX_CONTRACTS_ENABLED
using System.Diagnostics.Contracts;
#endif

namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
    /// <summary>
    /// An attribute used for live mapping to specify OPC-A&E node path (area, source) or qualified name.
    /// </summary>
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.AttributeUsage(System.AttributeTargets.Method | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [MeansImplicitUse]
    public sealed class AENodeAttribute : System.Attribute
    {
        [CanBeNull]
        public string BrowsePath { get; set; }

        [CanBeNull]
        public string QualifiedName { get; set; }
    }
}
