using System.Collections.Generic;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;
using BriviNex.BaseLib.Media;

namespace BriviNex.BaseLib
{
    [System.CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public abstract class ContentObject<TData> : IContent
    {
        /// <summary>
        /// Initializes a new instance of the content object for the specified data.
        /// </summary>
        /// <param name="data">The data that the content presents. Must not be <c>null</c>.</param>
        protected ContentObject([NotNull] TData data)
        {
            Data = data;
        }

        public abstract ISet<string> MediaTypes { get; }

        /// <summary>
        /// Gets the piece of the content.
        /// </summary>
        /// <param name="mediaType">The content type.</param>
        /// <param name="rendering">An object that is a "rendering" or "view" of the content.</param>
        public abstract object GetMedia(string mediaType, object rendering);

        /// <summary>
        /// Represents the native data.
        /// </summary>
        [NotNull]
        public TData Data { get; private set; }


        /// <summary>
        /// Under runtime contract checking this invariant is checked after each public member.
        /// </summary>
        [System.Diagnostics.Contracts.ContractInvariantMethod]
        protected virtual void ObjectInvariant()
        {
            // Data must never be null. Because its setter is private, derived classes cannot
            // assign it.
            Contract.Invariant(Data != null);
        }
    }
}
