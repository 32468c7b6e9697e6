using JetBrains.Annotations;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Facets
{
    /// <summary>
    /// A facet that supplies a <see cref="Control"/> used to inspect an object.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class InspectorFacet
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [PublicAPI]
        protected InspectorFacet([NotNull] string title)
            : this(Always.PassThroughNonNull(title, nameof(title)), null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [PublicAPI]
        protected InspectorFacet([NotNull] string title, [CanBeNull] Image image)
        {
            // The title is checked here as well, since derived classes may call this constructor
            // directly.
            Always.RequiresNotNull(title, nameof(title));
            // The image may be null, meaning no image is shown for the facet.
            Image = image;
            Title = title;
        }

        /// <summary>
        /// <see cref="Image"/> associated with the <see cref="InspectorFacet"/>.
        /// </summary>
        [CanBeNull]
        [PublicAPI]
        public Image Image { get; private set; }

        /// <summary>
        /// Creates and populates a <see cref="Control"/> that the facet is providing.
        /// </summary>
        /// <returns>A <see cref="Control"/> containing inspection data about the object.</returns>
        [NotNull]
        [PublicAPI]
        public abstract Control CreateControl();

        /// <summary>
        /// Title of the <see cref="InspectorFacet"/>.
        /// </summary>
        [NotNull]
        [PublicAPI]
        public string Title { get; }
    }
}
