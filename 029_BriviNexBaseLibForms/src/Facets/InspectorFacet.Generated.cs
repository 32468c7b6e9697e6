#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

#endregion


namespace BriviNex.BaseLib.Forms.Facets
{
    /// <summary>
    /// Represents an inspector facet.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    [ContractClass(typeof(InspectorFacetContract))]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public abstract class InspectorFacet
    {
        #region Construction

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="title"></param>
        protected InspectorFacet([NotNull] string title)
            : this(title, null)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(title, nameof(title));
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="title"></param>
        /// <param name="image"></param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected InspectorFacet([NotNull] string title, [CanBeNull] Image image)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(title, nameof(title));

            // Title and image are set once and have private setters, so a facet never changes
            // after construction.
            Title = title;
            Image = image;
        }

        #endregion

        #region Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(Title != null);
        }

        #endregion


        #region Creating Control

        /// <summary>
        /// Creates a control that will display the inspector facet.
        /// </summary>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [NotNull]
        public abstract Control CreateControl();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the image representing this facet.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This property may return null, which means that there is no image available. Typically, in such a case,
        /// the hosting application can decide to use one or more images depending on the nature (type) of this property.
        /// Thus this property makes it possible for an author of a property to customize the image for the specific
        /// property value it is presenting.
        /// </para>
        /// <para>
        /// The image should typically be small, 16x16 pixel size, possibly with a transparency.
        /// Host applications should be prepared to scale the image up if a bigger size is needed.
        /// </para>
        /// </remarks>
        [CanBeNull]
        public Image Image { get; private set; }

        /// <summary>
        /// Gets the title of this facet.
        /// </summary>
        /// <remarks>
        /// The title will typically be used as a tab page title, or a window title.
        /// </remarks>
        [NotNull]
        public string Title { get; private set; }

        #endregion
    }
}
