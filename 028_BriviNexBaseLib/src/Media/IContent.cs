namespace BriviNex.BaseLib.Media
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    using JetBrains.Annotations;

    using Collections.Generic.Extensions;
    using Diagnostics.Contracts;

    #endregion

    /// <summary>
    /// Provides content of an object.
    /// </summary>
    /// <remarks>
    /// Provides content of an object in different formats.
    /// </remarks>
    [ContractClass(typeof (IContentContract))]
    public partial interface IContent
    {
        /// <summary>
        /// Gets the set of supported <i>media types</i> to ask for.
        /// </summary>
        /// <value>
        /// The set of supported media types to ask for.
        /// </value>
        /// <remarks>
        /// Typical values are <see cref="StdMediaTypes.Text"/>, <see cref="StdMediaTypes.Xml"/>, and <see cref="StdMediaTypes.JSon"/>.
        /// </remarks>
        [NotNull] ISet<string> MediaTypes { get; }

        /// <summary>
        /// Provides rendering of the content in the requested media type.
        /// </summary>
        /// <param name="mediaType">The requested media type.</param>
        /// <param name="rendering">
        /// Reserved. Must always be <c>null</c>.
        /// </param>
        /// <returns>
        /// A rendering of the content in the requested media type.
        /// </returns>
        /// <exception cref="MediaTypeNotSupportedException">The requested media type is not amongst supported media types.</exception>
        [CanBeNull] object GetMedia(string mediaType, [CanBeNull] [NoEnumeration] object rendering);
    }
}
