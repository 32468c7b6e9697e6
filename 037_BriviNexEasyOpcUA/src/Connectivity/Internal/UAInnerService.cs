using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{
    /// <summary>
    /// An abstract <c>inner service</c> class. An inner service is an object that is created by a specific method of
    /// the <see cref="UAConnectivity"/> class in order to simplify access to an attribute by setting
    /// up its properties.
    /// </summary>
    [ComVisible(false)]
    public abstract class UAInnerService
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connectivity">
        /// A <see cref="UAConnectivity"/> object. Data extraction is performed through this object.
        /// </param>
        protected UAInnerService([NotNull] UAConnectivity connectivity)
        {
            // The null check comes before the assignment so that a constructed service always
            // holds a connectivity object, matching the NotNull contract on the property.
            Always.RequiresNotNull(connectivity, nameof(connectivity));

            Connectivity = connectivity;
        }

        /// <summary>
        /// The <see cref="UAConnectivity"/> object to use for data extraction.
        /// </summary>
        [NotNull]
        public UAConnectivity Connectivity { get; }

        #region ObjectInvariant
        /// <summary>
        /// Kept as a named hook for invariant checking; it has no body, so it enforces no rule on
        /// instance state.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
        #endregion
    }
}
