using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A tooltip component that extends the standard .NET
    /// <a href="https://learn.microsoft.com/en-us/dotnet/api/system.windows.forms.tooltip">ToolTip</a> component.
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [ToolboxItem(false)]
    [ComVisible(false)]
    public class ToolTip2: ToolTip
    {
        #region Constructors

        /// <summary>Constructor.</summary>
        /// <param name="container">The container (<a href="https://learn.microsoft.com/en-us/dotnet/api/system.componentmodel.container">Container</a>) for the tooltip.</param>
        [SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
        // ReSharper disable once SuggestBaseTypeForParameter
        public ToolTip2([NotNull] IContainer container)
            : base(container)
        {
            // The base constructor has already run by this check, so a null container is reported
            // here after base(container) has received it.
            ContractUtils.RequiresNotNull(container, nameof(container));
        }
        #endregion

        #region Public methods

        /// <summary>Shows the tooltip.</summary>
        /// <param name="control">The associated control.</param>
        /// <param name="caption">The tooltip caption.</param>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public void SetToolTip([NotNull] Control control, [CanBeNull] string caption)
        {
            // Null is rejected before the child-control hookup, which would otherwise act on a
            // missing control.
            PublicNoContract.RequiresNotNull(control, nameof(control));

            // We are displaying tooltips over the child controls as well.
            this.ShowToolTipOverChildControlsFor(control, true);

            // Call the base (all the code in this method is an extension)
            base.SetToolTip(control, caption);
        }
        #endregion
    }
}
