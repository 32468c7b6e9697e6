/*
 * Code Contracts contract class for IContent: its GetMedia body requires a non-null mediaType from
 * every caller of any IContent implementation, while MediaTypes carries no contract here.
 */
namespace BriviNex.BaseLib.Media
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    using Diagnostics.Contracts;

    #endregion

    [ContractClassFor(typeof(IContent))]
    internal abstract class IContentContract : IContent
    {
        #region Contract section for BriviNex.BaseLib.Media.IContent

        public abstract ISet<string> MediaTypes { get; }

        public object GetMedia(string mediaType, object rendering)
        {
            ContractUtils.RequiresNotNull(mediaType, "mediaType");

            return default(object);
        }

        #endregion
    }
}
