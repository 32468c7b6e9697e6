using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Facets
{
    /// <summary>
    /// Specifies the methods and properties necessary to create a control.
    /// </summary>
#pragma warning disable 618
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
#pragma warning restore 618
    public abstract class ControlFacet
    {
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(Title != null);
        }


        /// <summary>
        /// Same as the two-argument form with no image.
        /// </summary>
        protected ControlFacet([NotNull] string title)
            : this(title, null)
        {
            ContractUtils.RequiresNotNull(title, nameof(title));
        }


        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected ControlFacet([NotNull] string title, [CanBeNull] Image image)
        {
            ContractUtils.RequiresNotNull(title, nameof(title));
            Title = title;
            Image = image;
        }


        /// <summary>
        /// Gets the image associated with this control facet.
        /// </summary>
        [CanBeNull]
        public Image Image { get; private set; }


        /// <summary>
        /// Gets the custom name of the control facet.
        /// </summary>
        [NotNull]
        public string Title  { get; private set; }


        /// <summary>
        /// When overridden in an inherited class, creates a control for display within a form.
        /// </summary>
        /// <returns>
        /// An instance of a control for display within a form.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public abstract Control CreateControl();
    }
}
