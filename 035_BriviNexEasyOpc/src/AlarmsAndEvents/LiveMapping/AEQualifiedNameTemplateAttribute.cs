using JetBrains.Annotations;

#if BRIVINEX_CONTRACTS_ENABLED
using System.Diagnostics.Contracts;
#endif

namespace BriviNex.EasyOpc.AlarmsAndEvents.LiveMapping
{
    /// <summary>
    /// An attribute used for live mapping to specify OPC-A&E path qualified name template.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public sealed class AEQualifiedNameTemplateAttribute : System.Attribute
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public AEQualifiedNameTemplateAttribute([CanBeNull] string templateString)
        {
            TemplateString = templateString;
        }

        [CanBeNull]
        public string TemplateString { get; private set; }
    }
}
