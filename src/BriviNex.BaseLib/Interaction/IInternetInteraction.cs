using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Interaction
{
    /// <summary>
    /// An interface through which interaction with the Internet can be requested.
    /// </summary>
    [ComVisible(false)]
    public interface IInternetInteraction : IInteraction, ICloneable
    {
        /// <summary>
        /// Asynchronously views an Internet resource referenced by a given <paramref name="urlString"/>.
        /// </summary>
        /// <param name="serviceProvider">A service provider.</param>
        /// <param name="urlString">An URL string.</param>
        /// <param name="mustNotBlock">Specifies whether this method must return immediately (possibly by blocking).</param>
        /// <remarks>
        /// The implementation can make a request authorization screen, information screens, or other screens than the
        /// one corresponding to the <paramref name="urlString"/> pointing to the resource intended
        /// to be viewed.
        /// </remarks>
        void ViewResource([NotNull] IServiceProvider serviceProvider,
            [NotNull] string urlString, bool mustNotBlock);
    }
}
