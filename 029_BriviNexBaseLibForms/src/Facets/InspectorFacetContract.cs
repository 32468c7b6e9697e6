/*
 * Pairs with InspectorFacet through the Code Contracts attributes: ContractClassFor here and
 * ContractClass there link the two, so the conditions stated in this class apply to
 * InspectorFacet's members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Facets
{
    [ContractClassFor(typeof(InspectorFacet))]
    internal abstract class InspectorFacetContract : InspectorFacet
    {
        private InspectorFacetContract([NotNull] string title, [CanBeNull] Image image)
            : base(title, image)
        {
        }

        /// <summary>
        /// Requires every CreateControl override to return a non-null control.
        /// </summary>
        public override Control CreateControl()
        {
            // Contract ensures
            ContractUtils.EnsuresNotNullResult<Control>();
            return default(Control);
        }
    }
}
